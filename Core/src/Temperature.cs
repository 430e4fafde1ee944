/*
 * Holds a temperature only as kelvin, and the Celsius getter and setter convert through the fixed
 * offset.
 */
namespace Core
{
    [global::System.Serializable]
    public class Temperature : ITemperature
    {
        const double offset = 273.15;
        /// <summary>
        /// Defaults to zero kelvin until a setter runs.
        /// </summary>
        double tempKelvin;
        public double GetKelvin()
        {
            return tempKelvin;
        }
        public void SetKelvin(double value)
        {
            this.tempKelvin = value;
        }
        public double GetCelcius()
        {
            return (tempKelvin - offset);
        }

        public void SetCelcius(double value)
        {
            // For example, setting 20 stores 293.15 kelvin.
            this.tempKelvin = value + offset;
        }
    }
}
