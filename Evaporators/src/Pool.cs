/*
 * Models a swimming pool whose daytime evaporation coefficient comes from its usage type, or from
 * a user-entered value when the type is ManualCoefficient, and whose night coefficient comes from
 * whether it is covered. Both rates go through the shared evaporation calculation with the pool's
 * air, water temperature and size. AdditionalEquipment also reads its air, temperature and size
 * from the pool. A new pool is private, 28 °C, 50 m², open at night, with a manual coefficient of
 * 10 that is ignored until the type is switched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Evaporators
{
    [Serializable]
    public class Pool : CommonProperties
    {
        //+-------------------+
        //|       Enums       |
        //+-------------------+

        //+-------------------+
        //|     Pool type     |
        //+-------------------+
        /// <summary>
        /// Pool type enum type.
        /// </summary>
        public enum PoolType
        {
            /// <summary>
            /// Private pool.
            /// </summary>
            [Description("Private pool")]
            Private,

            /// <summary>
            /// Hotel pool normal activity
            /// </summary>
            [Description("Hotel pool normal activity")]
            HotelNormalActivity,

            /// <summary>
            /// Hotel pool high activity
            /// </summary>
            [Description("Hotel pool high activity")]
            HotelHighActivity,

            /// <summary>
            /// Therapy pool.
            /// </summary>
            [Description("Therapy pool")]
            Therapy,

            /// <summary>
            /// Pool deeper than 1.35m
            /// </summary>
            [Description("Public >1.35m")]
            PublicDeep,

            /// <summary>
            /// Pool shallower than 1.35m
            /// </summary>
            [Description("Public <1.35m")]
            PublicShallow,

            /// <summary>
            /// Public wave pool.
            /// </summary>
            [Description("Public wave pool")]
            PublicWavePool,
            
            /// <summary>
            /// Manual coefficient.
            /// </summary>
            [Description("Manual coefficient")]
            ManualCoefficient

        }

        /// <summary>
        /// Covered When Unoccupied enum type.
        /// </summary>
        public enum CoverWhenUnoccupied
        {
            /// <summary>
            /// A separate enum from Jacuzzi.CoverWhenUnoccupied with the same members; values of
            /// one cannot be passed where the other is expected.
            /// </summary>
            Covered,
            Open
        }

        //+-------------------+
        //|    Dictionaries   |
        //+-------------------+
        /// <summary>
        /// Pool type dictionary.
        /// </summary>
        public static Dictionary<PoolType, string> TypeName { get; } = new Dictionary<PoolType, string>
        {
            { PoolType.Private,             "Private pool" },
            { PoolType.HotelNormalActivity, "Hotel pool normal activity" },
            { PoolType.HotelHighActivity,   "Hotel pool high activity" },
            { PoolType.Therapy,             "Therapy pool" },
            { PoolType.PublicDeep,          "Public >1.35m" },
            { PoolType.PublicShallow,       "Public <1.35m" },
            { PoolType.PublicWavePool,      "Public wave pool" },
            { PoolType.ManualCoefficient,   "Manual coefficient" },
        };

        /// <summary>
        /// Dictionary that relates the pool type with the proper emprical factors.
        /// </summary>
        public static Dictionary<PoolType, double> EmpiricalFactorDay { get; } = new Dictionary<PoolType, double>
        {
            { PoolType.Private,             9.5 },
            { PoolType.HotelNormalActivity, 11 },
            { PoolType.HotelHighActivity,   18 },
            { PoolType.Therapy,             14 },
            { PoolType.PublicDeep,          28 },
            { PoolType.PublicShallow,       40 },
            { PoolType.PublicWavePool,      50 },
        };

        /// <summary>
        /// Yes/No labels for the cover state, read by Debug; a static table shared by all pools,
        /// unlike EmpiricalFactorNight, which each pool holds separately.
        /// </summary>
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

        /// <summary>
        /// Selects the daytime coefficient; every type except ManualCoefficient has an entry in
        /// EmpiricalFactorDay.
        /// </summary>
        private PoolType type;
        private CoverWhenUnoccupied coveredWhenUnoccupied;
        /// <summary>
        /// Used only when the type is ManualCoefficient; must stay above 0.
        /// </summary>
        private double manualCoefficient;


        //+-------------------+
        //|    Constructor    |
        //+-------------------+
        public Pool(string name, Core.IAir ambitenAir)
        {
            this.SetName(name);
            this.SetAmbientAir(ambitenAir);
            // Goes through the override, so the default has to fall inside 20 to 36 °C.
            this.SetWaterTemperature(28);
            this.SetSize(50);
            this.type = PoolType.Private;
            coveredWhenUnoccupied = CoverWhenUnoccupied.Open;
            manualCoefficient = 10.0;
        }

        /// <summary>
        /// Limits pool water to 20–36 °C; outside that range ArgumentOutOfRangeException is thrown.
        /// </summary>
        public override void SetWaterTemperature(double value)
        {
            base.SetWaterTemperature(value);
            if (value < 20 || value > 36)
            {
                throw new ArgumentOutOfRangeException("Water temperature should be between 20 to 36 °C");
            }
        }

        public PoolType GetPoolType()
        {
            return type;
        }

        public void SetPoolType(PoolType value)
        {
            this.type = value;
        }

        public CoverWhenUnoccupied GetCoveredWhenUnoccupied()
        {
            return coveredWhenUnoccupied;
        }

        public void SetCoveredWhenUnoccupied(CoverWhenUnoccupied value)
        {
            this.coveredWhenUnoccupied = value;
        }

        public double GetManualCoefficient()
        {
            return manualCoefficient;
        }
        public void SetManualCoefficient(double value)
        {
            this.manualCoefficient = value;
            // Zero is rejected along with negative values.
            if (value <= 0)
            {
                throw new ArgumentOutOfRangeException("Manual water transfer coeffcient must be greater than 0 m/h");
            }
        }

        /// <summary>
        /// Get water transfer coeffcient
        /// </summary>
        public double GetWaterTransferCoeffient()
        {
            // This branch must come first: EmpiricalFactorDay has no ManualCoefficient key, so the
            // lookup below would throw KeyNotFoundException for it.
            if(this.GetPoolType() == PoolType.ManualCoefficient)
            {
                return this.GetManualCoefficient();
            }
            // For example, HotelHighActivity returns 18 and PublicWavePool returns 50.
            return EmpiricalFactorDay[this.GetPoolType()];
        }

        public override double GetOccupiedEvaporation()
        {
            // The coefficient is chosen by GetWaterTransferCoeffient on each call, so a change of
            // type or manual coefficient takes effect on the next call.
            return Core.Calculation.GetEvaporation(this.GetAmbientAir(), this.GetWaterTemperature(), this.GetWaterTransferCoeffient(), this.GetSize());
        }

        public override double GetUnOccupiedEvaporation()
        {
            // The night coefficient is 0.7 covered or 7 open, regardless of pool type or manual
            // coefficient.
            return Core.Calculation.GetEvaporation(this.GetAmbientAir(), this.GetWaterTemperature(), EmpiricalFactorNight[GetCoveredWhenUnoccupied()], this.GetSize());
        }

        /// <summary>
        /// Debug function to print all values set in this instance.
        /// </summary>
        public override void Debug()
        {
            Console.WriteLine("------ Pool ------ ");
            base.Debug();
            Console.WriteLine("Type: '" + TypeName[this.GetPoolType()] + "'");
            // Printed for every pool type, even when the coefficient is not in use.
            Console.WriteLine("Manual coefficient: " + this.GetManualCoefficient().ToString());
            Console.WriteLine("Unoccupied: '" + CoveredWhenUnoccupied[GetCoveredWhenUnoccupied()] + "'");
            Console.WriteLine("Evaporation occupired (day): " + (this.GetOccupiedEvaporation()).ToString() + "[L/h]");
            Console.WriteLine("Evaporation unoccupired (night): " + this.GetUnOccupiedEvaporation().ToString() + "[L/h]");
            Console.WriteLine("------ ---- ------ ");
        }
    }
}
