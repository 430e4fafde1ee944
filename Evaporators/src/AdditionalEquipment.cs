/*
 * Models the optional attractions of a pool and turns them into one extra occupied evaporation
 * rate. A fixed table of equipment types and display names feeds two lists: items that add a fixed
 * amount when installed, and the water mushroom, whose amount scales with a user value.
 * GetOccupiedEvaporation sums the contributions of both lists and converts the sum through a cubic
 * into a water transfer coefficient. It passes that coefficient, with the attached pool's air and
 * water temperature, to the shared evaporation calculation over the pool area scaled by running
 * time. SetPool must be called first, because the name, evaporation and Debug methods all read
 * through the pool.
 */
using System;
using System.Collections.Generic;
using Evaporators.Equipment;

namespace Evaporators
{
    [Serializable]
    public class AdditionalEquipment : IEvaporation
    {
        public enum Type
        {
            WildWaterChannel,
            WaterMushroom,
            CounterCurrentSwimmingFacility,
            NeckMassageShower,
            UnderwaterJets,
            BubbleFountain,
            Geyser,
            ChildrenSlide,
            MassageArea,
            Lounger,
            Seat
        }

        /// <summary>
        /// Display names for every Type value; the constructor reads them to name each item, and
        /// Copy prints the name when an item fails to copy.
        /// </summary>
        public static Dictionary<Type, string> EquipmentName { get; } = new Dictionary<Type, string>
        {
            { Type.WildWaterChannel, "Wild-water channel" },
            { Type.WaterMushroom, "Water mushroom [ø]"},
            { Type.CounterCurrentSwimmingFacility, "Counter-current swimming facility"},
            { Type.NeckMassageShower, "Neck-massage shower"},
            { Type.UnderwaterJets, "Underwater jets"},
            { Type.BubbleFountain, "Bubble fountain"},
            { Type.Geyser, "Geyser"},
            { Type.ChildrenSlide, "Children slide"},
            { Type.MassageArea, "Massage area"},
            { Type.Lounger, "Lounger"},
            { Type.Seat, "Seat"},
        };

        /// <summary>
        /// Each entry's Identifier is its Type value cast to int, which Copy uses to match items
        /// between two instances; every type except WaterMushroom is here.
        /// </summary>
        public List<ConstantEquipment> ConstantEquipmentList;

        /// <summary>
        /// Holds only the water mushroom: factor 5 per unit, value allowed from 0 to 7, unit "m".
        /// </summary>
        public List<MultiplierEquipment> MultiplierEquipmentList;

        private Pool pool;
        /// <summary>
        /// Minutes per hour the equipment runs, 0 to 60; it starts at 0, which gives an evaporation
        /// area of 0 until SetRunningTime is called.
        /// </summary>
        private double runningTime;

        public AdditionalEquipment()
        {
            ConstantEquipmentList = new List<ConstantEquipment>()
            {
                new ConstantEquipment((int)Type.WildWaterChannel,                   EquipmentName[Type.WildWaterChannel],   30),
                new ConstantEquipment((int)Type.CounterCurrentSwimmingFacility,     EquipmentName[Type.CounterCurrentSwimmingFacility],     20),
                new ConstantEquipment((int)Type.NeckMassageShower,                  EquipmentName[Type.NeckMassageShower],  6),
                new ConstantEquipment((int)Type.UnderwaterJets,                     EquipmentName[Type.UnderwaterJets],     4),
                new ConstantEquipment((int)Type.BubbleFountain,                     EquipmentName[Type.BubbleFountain],     3),
                new ConstantEquipment((int)Type.Geyser,                             EquipmentName[Type.Geyser],             3),
                new ConstantEquipment((int)Type.ChildrenSlide,                      EquipmentName[Type.ChildrenSlide],      3),
                new ConstantEquipment((int)Type.MassageArea,                        EquipmentName[Type.MassageArea],        4),
                new ConstantEquipment((int)Type.Lounger,                            EquipmentName[Type.Lounger],            2),
                new ConstantEquipment((int)Type.Seat,                               EquipmentName[Type.Seat],               2),
            };

            MultiplierEquipmentList = new List<MultiplierEquipment>()
            {
                new MultiplierEquipment((int)Type.WaterMushroom,                    EquipmentName[Type.WaterMushroom],      5, 0, 7, "m"),
            };
        }

        /// <summary>
        /// Copies the pool reference and running time, then transfers installed flags and mushroom
        /// values onto this instance's own items by Identifier; the lists themselves are not
        /// replaced. If no item matches, Find returns null and the call throws, and SetValue throws
        /// for an out-of-range value; either failure is caught per item, logged, and the loop
        /// carries on.
        /// </summary>
        public void Copy(AdditionalEquipment other)
        {
            this.pool = other.pool;
            this.runningTime = other.runningTime;
            
            foreach(var otherEquipment in other.ConstantEquipmentList)
            {
                try
                {
                    this.ConstantEquipmentList.Find(x => x.Identifier == otherEquipment.Identifier).SetInstalled(otherEquipment.GetInstalled());
                }
                catch
                {
                    Console.WriteLine("Problem in copy of " + otherEquipment.GetName());
                }
            }

            foreach (var otherEquipment in other.MultiplierEquipmentList)
            {
                try
                {
                    this.MultiplierEquipmentList.Find(x => x.Identifier == otherEquipment.Identifier).SetValue(otherEquipment.GetValue());
                }
                catch
                {
                    Console.WriteLine("Problem in copy of " + otherEquipment.GetName());
                }
            }
        }

        public string GetName()
        {
            return "Additional equipment in " + pool.GetName();
        }

        public void SetPool(Pool value)
        {
            this.pool = value;
        }

        public Pool GetPool()
        {
            return this.pool;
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

        public double GetOccupiedEvaporation()
        {
            double x = 0;
            foreach (ConstantEquipment equip in ConstantEquipmentList)
            {
                x += equip.GetOccupiedEvaporation();
            }
            foreach (MultiplierEquipment equip in MultiplierEquipmentList)
            {
                x += equip.GetOccupiedEvaporation();
            }

            // Maps the summed contribution x to a coefficient. Example: only the wild-water
            // channel installed gives x = 30, so 0.00004·27000 − 0.0094·900 + 0.8375·30 = 1.08 −
            // 8.46 + 25.125 = 17.745.
            double additionalEquipmentWaterTransferCoeffient = 0.00004 * Math.Pow(x, 3) - 0.0094 * Math.Pow(x, 2) + 0.8375 * x;

            // The area is the pool size weighted by the share of each hour the equipment runs: 15
            // minutes on a 50 m² pool gives 0.25 · 50 = 12.5.
            return Core.Calculation.GetEvaporation(pool.GetAmbientAir(), pool.GetWaterTemperature(), additionalEquipmentWaterTransferCoeffient, (GetRunningTime() / 60.0) * pool.GetSize());
        }

        /// <summary>
        /// Equipment is counted only while the pool is occupied, so the unoccupied rate is always
        /// 0.
        /// </summary>
        public double GetUnOccupiedEvaporation()
        {
            return 0;
        }

        public void Debug()
        {
            Console.WriteLine("------ Additional equipment to '" + pool.GetName() + "' ------ ");
            Console.WriteLine("Evaporation occupired (day): " + (GetOccupiedEvaporation()).ToString() + "[L/h]");
            Console.WriteLine("Evaporation unoccupired (night): " + GetUnOccupiedEvaporation().ToString() + "[L/h]");
            Console.WriteLine("------ ---- ------ ");
        }

    }
}
