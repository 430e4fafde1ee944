using System;


using Core;

namespace CalveLix.Locations
{
    /// <summary>
    /// Pool hall
    /// Location here the air being processed is examined
    /// </summary>
    [Serializable()]
    public class PoolHall : IAir
    {
        #region Private fields

        private double volume;          // [m³] Air in the room
        private double hymidity;        // [%] RH Relative humidity 0-100% 
        private Temperature temperature = new Temperature(); // Temperature object

        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public PoolHall()
        {
            // Each default lies inside the range its setter accepts, so constructing with no
            // arguments never throws.
            SetTemperature(30.0);	// Setting pool hall air temperature
            SetHymidity(53.0);		// Setting pool hall hymidity
            SetVolume(4000.0);		// Setting pool hall volume
        }

        /// <summary>
        /// Copy constructor 
        /// Create from another element
        /// </summary>
        /// <param name="other"></param>
        public PoolHall(PoolHall other)
        {
            this.volume = other.volume;
            this.hymidity = other.hymidity;
            // The copy keeps its own Temperature object, so a temperature change through either
            // instance is not seen by the other.
            this.temperature.SetKelvin(other.temperature.GetKelvin());
        }
        #endregion

        #region Get/Set methods
        /// <summary>
        /// Get pool hall air volume
        /// </summary>
        /// <returns></returns>
        public double GetVolume()
        {
            return this.volume;
        }

        /// <summary>
        /// Set pool hall air volume
        /// </summary>
        /// <param name="value"></param>
        public void SetVolume(double value)
        {
            this.volume = value;
            // Zero is rejected as well as negatives, so a volume that passed this check is always
            // positive.
            if (value <= 0.0) throw new ArgumentOutOfRangeException("Air volume pool hall must be greater than 0 m³");
        }

        /// <summary>
        /// Get pool hall air Hymidity
        /// </summary>
        /// <returns></returns>
        public double GetHymidity()
        {
            return this.hymidity;
        }

        /// <summary>
        /// Get pool hall air Moisture content (g/kg) of dry air
        /// </summary>
        /// <returns></returns>
        public double GetMoistureContent()
        {
            // Calculation.GetPd supplies the pressure term in pascals for the current air
            // temperature, so it is read on every call and always follows the latest
            // SetTemperature.
            double pd = Calculation.GetPd(temperature);								// [Pa]
            // Humidity ratio 0.622 * pv / (p - pv) with p fixed at 101325 Pa, standard sea-level
            // pressure, scaled by 1000 from kg/kg to g per kg of dry air.
            return ((0.622 * ((this.hymidity * pd) / (101325 - this.hymidity * pd)))) * 1000;	// [g/kg air dum]
        }

        /// <summary>
        /// Set pool hall air Hymidity
        /// </summary>
        /// <param name="value"></param>
        public void SetHymidity(double value)
        {
            this.hymidity = value;
            // Accepted range is 40 to 65 % RH inclusive; both limits themselves are allowed.
            if (value < 40.0 || value > 65.0) throw new ArgumentOutOfRangeException("Hymidityshould be between 40-65 % RH");
        }

        /// <summary>
        /// Get pool hall air temperature
        /// </summary>
        /// <returns></returns>
        public ITemperature GetTemperature()
        {
            return this.temperature;
        }

        /// <summary>
        /// Set pool hall air temperature
        /// </summary>
        /// <param name="value"></param>
        public void SetTemperature(double value)
        {
            this.temperature.SetCelcius(value);
            // Accepted range is 18 to 34 °C inclusive, checked on the Celsius value passed in.
            if (value < 18.0 || value > 34.0) throw new ArgumentOutOfRangeException("Air temperature should be between 18 to 34 °C");
        }
        #endregion

        /// <summary>
        /// Write to console
        /// </summary>
        public void Debug()
        {
            System.Console.WriteLine("------ Pool hall ------ ");
            System.Console.WriteLine("Volume: " + this.GetVolume());
            System.Console.WriteLine("Hymidity: " + this.GetHymidity() + "[% rh]");
            System.Console.WriteLine("Air temperature: " + this.GetTemperature().GetCelcius() + " [°C]");
            System.Console.WriteLine("------ ---- ------ ");
        }
    }
}
