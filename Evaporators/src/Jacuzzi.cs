/*
 * Models a jacuzzi as a water body whose occupied evaporation depends on how many minutes per hour
 * it runs, and whose unoccupied evaporation depends on whether it is covered. Both paths pass the
 * air, water temperature, a water transfer coefficient and the size to the shared evaporation
 * calculation; only the coefficient differs. Defaults are 35 °C water, 15 m², open when unoccupied
 * and 15 minutes running per hour.
 */
using System;
using System.Collections.Generic;

namespace Evaporators
{
    [Serializable]
    public class Jacuzzi: CommonProperties
    {
        /// <summary>
        /// Covered When Unoccupied enum type.
        /// </summary>
        public enum CoverWhenUnoccupied
        {
            Covered,
            Open
        }

        public static Dictionary<CoverWhenUnoccupied, string> CoveredWhenUnoccupied { get; } = new Dictionary<CoverWhenUnoccupied, string>
        {
            { CoverWhenUnoccupied.Covered,  "Yes" },
            { CoverWhenUnoccupied.Open,     "No" },
        };

        /// <summary>
        /// Dictionary that relates the cover state with the proper emprical factors.
        /// </summary>
        public Dictionary<CoverWhenUnoccupied, double> EmpiricalFactorNight { get; } = new Dictionary<CoverWhenUnoccupied, double>
        {
            { CoverWhenUnoccupied.Covered,          0.7 },
            { CoverWhenUnoccupied.Open,             7 },
        };

        private CoverWhenUnoccupied unoccupied;

        /// <summary>
        /// Minutes per hour the jets run, 0 to 60, enforced by SetRunningTime.
        /// </summary>
        private double runningTime;

        //+-------------------+
        //|    Constructor    |
        //+-------------------+
        public Jacuzzi(string name, Core.IAir ambitenAir)
        {
            this.SetName(name);
            this.SetAmbientAir(ambitenAir);
            // Calls the overriding setter, so the default must lie inside 20 to 40 °C or the
            // constructor throws.
            this.SetWaterTemperature(35);
            this.SetSize(15);
            this.unoccupied = CoverWhenUnoccupied.Open;
            this.runningTime = 15;
        }

        /// <summary>
        /// Allows 20–40 °C, above the 36 °C limit used by Pool and Slide.
        /// </summary>
        public override void SetWaterTemperature(double value)
        {
            base.SetWaterTemperature(value);
            if (value < 20 || value > 40)
            {
                throw new ArgumentOutOfRangeException("Water temperature should be between 20 to 40 °C");
            }
        }

        public CoverWhenUnoccupied GetCoveredWhenUnoccupied()
        {
            return this.unoccupied;
        }

        public void SetCoveredWhenUnoccupied(CoverWhenUnoccupied value)
        {
            this.unoccupied = value;
        }

        public double GetRunningTime()
        {
            return runningTime;
        }

        public void SetRunningTime(double value)
        {
            runningTime = value;
            if (value < 0 || value > 60)
            {
                throw new ArgumentOutOfRangeException("Running time should be between 0 and 60 minutes pr hour");
            }
        }

        public override double GetOccupiedEvaporation()
        {
            // Blends 40 for running minutes with 7 for idle minutes. At the default 15 minutes:
            // 40·0.25 + 7·0.75 = 10 + 5.25 = 15.25; 0 minutes gives 7 and 60 gives 40.
            double waterTransferCoefficient = 40.0 * (GetRunningTime() /60.0)  + 7.0 * ((60.0 - GetRunningTime()) / 60.0);
            return Core.Calculation.GetEvaporation(this.GetAmbientAir(), this.GetWaterTemperature(), waterTransferCoefficient, this.GetSize());
        }

        public override double GetUnOccupiedEvaporation()
        {
            // The coefficient is 0.7 when covered and 7 when open, looked up in this instance's
            // own EmpiricalFactorNight.
            return Core.Calculation.GetEvaporation(this.GetAmbientAir(), this.GetWaterTemperature(), EmpiricalFactorNight[GetCoveredWhenUnoccupied()], this.GetSize());
        }

        public override void Debug()
        {
            Console.WriteLine("------ Jacuzzi ------ ");
            base.Debug();
            Console.WriteLine("Unoccupied: '" + CoveredWhenUnoccupied[GetCoveredWhenUnoccupied()] + "'");
            Console.WriteLine("Running time: " + GetRunningTime().ToString() + " [min/h]");
            Console.WriteLine("Evaporation occupired (day): " + (GetOccupiedEvaporation()).ToString() + "[L/h]");
            Console.WriteLine("Evaporation unoccupired (night): " + GetUnOccupiedEvaporation().ToString() + "[L/h]");
            Console.WriteLine("------ ------- ------ ");
        }
    }
}
