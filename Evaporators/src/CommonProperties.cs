/*
 * Shared state and validation for water bodies that evaporate: name, surface size, water
 * temperature and the surrounding air. Subclasses supply the occupied and unoccupied evaporation
 * and may override SetWaterTemperature to add their own range.
 */
using System;
using Core;

namespace Evaporators
{
    [Serializable]
    public abstract class CommonProperties : IEvaporation
    {
        /// <summary>
        /// Created at declaration so derived constructors can call SetWaterTemperature before
        /// anything else assigns it.
        /// </summary>
        protected Core.Temperature waterTemperature = new Core.Temperature();

        private Core.IAir ambientAir;
        private string name;
        private double size;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CommonProperties()
        {
        }

        public void SetAmbientAir(Core.IAir value)
        {
            this.ambientAir = value;
        }

        public Core.IAir GetAmbientAir()
        {
            return this.ambientAir;
        }

        public Core.ITemperature GetWaterTemperature()
        {
            return this.waterTemperature;
        }

        /// <summary>
        /// Virtual so each subclass can add its own temperature range on top of storing the value.
        /// </summary>
        public virtual void SetWaterTemperature(double value)
        {
            waterTemperature.SetCelcius(value);
        }

        public string GetName()
        {
            return name;
        }
        public void SetName(string value)
        {
            this.name = value;
        }

        public double GetSize()
        {
            return size;
        }
        /// <summary>
        /// Size must be above 0 m²; zero or negative throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetSize(double value)
        {
            this.size = value;
            if (value <= 0)
            {
                throw new ArgumentOutOfRangeException("Size must be greater than 0 m²");
            }
        }


        /// <summary>
        /// Debug function to print all values set in this instance.
        /// </summary>
        public virtual void Debug()
        {
            // Reads through the ambient air below, so SetAmbientAir must have been given a
            // non-null value first.
            Console.WriteLine("Name: '" + this.GetName() + "'");
            Console.WriteLine("Size: " + this.GetSize().ToString() + " [m2]");
            Console.WriteLine("Water temperature: " + this.GetWaterTemperature().GetCelcius().ToString() + " [°C]");
            Console.WriteLine("Air temperature: " + this.GetAmbientAir().GetTemperature().GetCelcius().ToString() + " [°C]");
            Console.WriteLine("Air hymidity: " + this.GetAmbientAir().GetHymidity().ToString() + " [% rh]");
        }

        public abstract double GetOccupiedEvaporation();

        public abstract double GetUnOccupiedEvaporation();
    }
}
