/*
 * Estimates evaporation from ambient air and water temperatures. GetP1 evaluates a
 * logarithmic-polynomial fit of kelvin temperature, and GetPd exponentiates that fit into a
 * pressure-like value. GetEvaporation compares the water's value with the humidity-scaled ambient
 * value and scales the difference by the empirical factor and surface size.
 */
namespace Core
{
    public class Calculation
    {
        static double GetP1(ITemperature temperature)
        {
            var T = temperature.GetKelvin();
            return -(2892.37 / T) + 19.3011 - 1.2563 * System.Math.Log(T) - 4.93697 * System.Math.Pow(10, -3) * T
                + 5.6069 * System.Math.Pow(10, -6) * System.Math.Pow(T, 2) - 4.64587 * System.Math.Pow(10, -9) * System.Math.Pow(T, 3)
                + 3.7874 * System.Math.Pow(10, -12) * System.Math.Pow(T, 4);
        }

        public static double GetPd(ITemperature temperature)
        {
            return (133.322d * System.Math.Exp(2.30258 * GetP1(temperature))) / 100;
        }

        /// <summary>
        /// Calculates the evaporated water per second [g/m/s]
        /// </summary>
        /// <param name="surfaceSize">Size in m2</param>
        public static double GetEvaporation(IAir ambitenAir, ITemperature waterTemperature, double empiricalFactor, double surfaceSize)
        {
            // Humidity is treated as a percentage, so a humidity of 50 halves the ambient GetPd
            // value.
            double pda = (GetPd(ambitenAir.GetTemperature()) * ambitenAir.GetHymidity()) / 100;
            // Divides by the mean of both kelvin temperatures, and yields a negative result when
            // the ambient value exceeds the water's.
            return ((empiricalFactor) / (461.52 * ((waterTemperature.GetKelvin() + ambitenAir.GetTemperature().GetKelvin()) / 2))) * (GetPd(waterTemperature) - pda) * 100 * surfaceSize;
        }
    }
}
