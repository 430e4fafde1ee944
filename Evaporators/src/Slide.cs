/*
 * Models a slide with its collecting pool: a water body with a fixed occupied water transfer
 * coefficient of 50 and, by definition, no evaporation when unoccupied. Defaults are 50 m² and 28
 * °C water.
 */
using System;

namespace Evaporators
{
    [Serializable]
    public class Slide : CommonProperties
    {
        public Slide(string name, Core.IAir ambientAir)
        {
            this.SetName(name);
            this.SetAmbientAir(ambientAir);
            this.SetSize(50);
            this.SetWaterTemperature(28);
        }

        /// <summary>
        /// Checks the 20–36 °C range before storing, so a rejected value leaves the previous
        /// temperature unchanged.
        /// </summary>
        public override void SetWaterTemperature(double value)
        {
            if (value < 20 || value > 36)
            {
                throw new ArgumentOutOfRangeException("Water temperature should be between 20 to 36 °C");
            }
            base.SetWaterTemperature(value);
        }

        public override double GetOccupiedEvaporation()
        {
            // Independent of pool type, running time or cover; only air, water temperature and
            // size change the result.
            double waterTransferCoefficient = 50;
            return Core.Calculation.GetEvaporation(this.GetAmbientAir(), this.GetWaterTemperature(), waterTransferCoefficient, this.GetSize());
        }

        public override double GetUnOccupiedEvaporation()
        {
            /// Per definition = 0.
            return 0;
        }

        public override void Debug()
        {
            Console.WriteLine("------ Slide and collecting pool ------ ");
            base.Debug();
            Console.WriteLine("Evaporation occupired (day): " + (this.GetOccupiedEvaporation()).ToString() + "[L/h]");
            Console.WriteLine("Evaporation unoccupired (night): " + this.GetUnOccupiedEvaporation().ToString() + "[L/h]");
            Console.WriteLine("------ ------- ------ ");
        }

    }
}
