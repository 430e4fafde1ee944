/*
 * Holds outside air whose only supported quantity is the absolute moisture content in g/kg,
 * starting at 9.0. The copy constructor takes over that value, and reading humidity or temperature
 * through IAir throws NotSupportedException.
 */
using System;
using Core;

namespace CalveLix.Locations
{
    [Serializable]
    public class Outside : IAir
    {
        private double moistureContent = 9.0;

        public Outside()
        {
        }

        public Outside(Outside other)
        {
            moistureContent = other.moistureContent;
        }

        public double GetMoistureContent()
        {
            return moistureContent;
        }

        public void SetMoistureContent(double value)
        {
            moistureContent = value;
            // The accepted range is 9.0 to 12.0 inclusive: 12.0 passes, while 12.1 or 8.9 throws.
            if (value < 9.0 || value > 12.0)
            {
                throw new ArgumentOutOfRangeException("The value should be between 9.0 (Northern Europa) and 12 g/kg");
            }
        }

        double IAir.GetHymidity()
        {
            throw new NotSupportedException();
        }

        ITemperature IAir.GetTemperature()
        {
            throw new NotSupportedException();
        }
    }
}
