/*
 * Builds a fixed catalogue of dehumidifier units and picks the first one whose computed capacity
 * exceeds a required evaporation. Each unit carries a capacity curve for each pool-hall humidity.
 * PupulateWithDefaultData fills two lists, one of single units and one of multi-unit combinations,
 * and it must run before any lookup because every lookup reads both lists through
 * GetAllDehumidifiers. Every lookup walks the single units first and then the combinations, in the
 * order they were added, and returns the first match or null. The outdoor-air lookups also pass a
 * moisture-difference factor into each unit's capacity calculation, and the air-volume lookups
 * also require TotalAirVolumen to reach the requested amount.
 */
using Core;
using Products.Dehumidification.Formulas;
using System.Collections.Generic;
using System.Linq;

namespace Products.Dehumidification
{
    /// <summary>
    /// Holds no units until PupulateWithDefaultData runs. Before that both list fields are null, so
    /// GetAllDehumidifiers would hand a null list to Concat, which throws ArgumentNullException.
    /// </summary>
    public class Dehymidifiers
    {
        const string CDPWithoutOutdoorAirDescription = "Zalbelix CDP swimming pool dehumidifiers are designed to endure the aggressive conditions in swimming pools. All metal parts and internal surfaces are powder coated before assembly and evaporator and condenser coils are made of epoxycoated aluminium. The corrosion protection is in accordance with EN/ISO 12944-2, class C4. The CDP swimming pool dehumidifiers recirculate the humid pool air through an evaporator, remove the moisture and deliver dry, warm air back to the pool hall. In this way the CDP swimming pool dehumidifier maintains a comfortable humidity, minimises condensation and keeps heating costs at the lowest possible level. The CDP also comes in a CDP-T through the wall version.";
        const string CDPWithOutdoorAirDescription = "Zalbelix CDP swimming pool dehumidifiers are designed to endure the aggressive conditions in swimming pools. All metal parts and internal surfaces are powder coated before assembly and evaporator and condenser coils are made of epoxycoated aluminium. The corrosion protection is in accordance with EN/ISO 12944-2, class C4. A fan draws the humid air over the evaporator in the cooling unit, and the water vapour in the air condenses and is led to the drain. The CDP Zalbelix pool dehumidifiers are condense dehumidifiers and a condense dehumidifier generates energy because of the condensation process and the compressor and fan power input. If desired, the surplus energy or some of it can periodically be removed via a water-cooled condenser.";
        /// <summary>
        /// The two VelreLia texts are identical, so those units show the same description with or
        /// without outdoor air.
        /// </summary>
        const string LanvodexXAFNoAirDescription = "The VelreLia AF is a very effective heat pump dehumidification system, which perfectly controls the humidity and indoor temperature while offering significant running cost reductions. This system is the obvious choice where only limited space is available, or for pools with limited use, as for instance hotel pools or in case an older ventilation plant needs replacing. Optionally it is also possible to install the unit suspended under the ceiling of the pool room. For further energy optimization, a water-cooled condenser can be integrated into the heat pump. This allows the excess heat, to be transferred to the pool or the hot water supply, where the energy is efficiently reused.";
        const string LanvodexXAFWithAirDescription = "The VelreLia AF is a very effective heat pump dehumidification system, which perfectly controls the humidity and indoor temperature while offering significant running cost reductions. This system is the obvious choice where only limited space is available, or for pools with limited use, as for instance hotel pools or in case an older ventilation plant needs replacing. Optionally it is also possible to install the unit suspended under the ceiling of the pool room. For further energy optimization, a water-cooled condenser can be integrated into the heat pump. This allows the excess heat, to be transferred to the pool or the hot water supply, where the energy is efficiently reused.";

        /// <summary>
        /// Single units, added in ascending order of the second constructor argument. Because the
        /// field is public, a caller can replace or edit it, and that changes what the lookups see.
        /// </summary>
        public  List<Dehymidifier> UniqueUnitList;
        /// <summary>
        /// Multi-unit entries that reuse a single model's coefficients with a multiplier of 2 or 3.
        /// </summary>
        List<Dehymidifier> CombinedUnitList;

        /// <summary>
        /// Shared description, images and size for every VelreLia entry, both single and combined.
        /// </summary>
        private void setVelreLiaGeneraltData(Dehymidifier unit)
        {
            unit.DescriptionWithoutOutdoorAir = LanvodexXAFNoAirDescription;
            unit.DescriptionWithOutdoorAir = LanvodexXAFWithAirDescription;
            unit.ImageWithOutdoorAir = "VelreLia AF+air.png";
            unit.ImageWithoutOutdoorAir = "VelreLia AF-air.png";
            unit.UnitSize = GeneraltCapacity.Large;
        }

        /// <summary>
        /// Replaces both lists with new ones on each call, so repeated calls drop earlier entries
        /// instead of duplicating them. Insertion order decides lookup results, because the
        /// searches return the first qualifying unit, so a model placed earlier wins over any later
        /// one that also qualifies.
        /// </summary>
        public void PupulateWithDefaultData()
        {
            UniqueUnitList = new List<Dehymidifier>();
            CombinedUnitList = new List<Dehymidifier>();

            // A and B are reused for each VelreLia model. Each new model gets freshly created formula
            // objects, so earlier units keep their own instances.
            IFormula A, B, C;
            Dehymidifier unit;

            // Each formula list runs in humidity order 50, 55, 60. Each CDPFormula is a quadratic
            // in temperature: at temperature 28 the 50 curve here gives -0.0014*784 + 0.1242*28 -
            // 1.4086 ≈ 0.971.
            unit = new Dehymidifier("CDP 40", 400, 0,
                new List<IFormula> {
                    new CDPFormula(50.0, -0.0014,    0.1242,   -1.4086),
                    new CDPFormula(55.0, -0.0026,    0.1981,   -2.3043),
                    new CDPFormula(60.0, -0.004000,  0.2755,   -3.1636)
                }
            );
            // The small CDP models take no outdoor air, so they set only the without-outdoor-air
            // description and image. The other two fields are left unset here.
            unit.DescriptionWithoutOutdoorAir = CDPWithoutOutdoorAirDescription;
            unit.ImageWithoutOutdoorAir = "CDP 40.png";
            unit.UnitSize = GeneraltCapacity.Small;
            UniqueUnitList.Add(unit);

            unit = new Dehymidifier("CDP 50", 680, 0,
                new List<IFormula> { 
                    new CDPFormula(50.0, 0.0014, 0.0201, -0.2157), 
                    new CDPFormula(55.0, -0.001, 0.1617, -1.9571), 
                    new CDPFormula(60.0, -0.004, 0.339, -4.245)
                }
            );
            unit.DescriptionWithoutOutdoorAir = CDPWithoutOutdoorAirDescription;
            unit.ImageWithoutOutdoorAir = "CDP 50.png";
            unit.UnitSize = GeneraltCapacity.Small;
            UniqueUnitList.Add(unit);

            unit = new Dehymidifier("CDP 70", 900, 0,
                new List<IFormula> { 
                    new CDPFormula(50.0, 0.0026, 0.0085, -0.0371), 
                    new CDPFormula(55.0, 0.005, -0.1032, 1.525), 
                    new CDPFormula(60.0, 0.0069, -0.1964, 2.9479) 
                }
            );
            unit.DescriptionWithoutOutdoorAir = CDPWithoutOutdoorAirDescription;
            unit.ImageWithoutOutdoorAir = "CDP 70.png";
            unit.UnitSize = GeneraltCapacity.Small;
            UniqueUnitList.Add(unit);

            unit = new Dehymidifier("CDP 75", 1500, 15,
                new List<IFormula> { 
                    new CDPFormula(50.0, 0.000016, 0.095, -0.41), 
                    new CDPFormula(55.0, 0.0005, 0.0786, 0.0636), 
                    new CDPFormula(60.0, 0.001, 0.063, 0.5186) 
                }
            );
            unit.DescriptionWithoutOutdoorAir = CDPWithoutOutdoorAirDescription;
            unit.DescriptionWithOutdoorAir = CDPWithOutdoorAirDescription;
            unit.ImageWithOutdoorAir = "CDP 75.png";
            // Both image fields name the same file for this model, so the picture is the same with
            // or without outdoor air.
            unit.ImageWithoutOutdoorAir = unit.ImageWithOutdoorAir;
            unit.UnitSize = GeneraltCapacity.Small;
            UniqueUnitList.Add(unit);

            unit = new Dehymidifier("CDP 125", 2500, 15,
                new List<IFormula> { 
                    new CDPFormula(50.0, 0.0029, 0.0018, 1.6829), 
                    new CDPFormula(55.0, 0.001, 0.1342, 0.1186), 
                    new CDPFormula(60.0, 0.0011, 0.2725, -1.5186) 
                }
            );
            unit.DescriptionWithoutOutdoorAir = CDPWithoutOutdoorAirDescription;
            unit.DescriptionWithOutdoorAir = CDPWithOutdoorAirDescription;
            unit.ImageWithOutdoorAir = "CDP 125.png";
            unit.ImageWithoutOutdoorAir = unit.ImageWithOutdoorAir;
            unit.UnitSize = GeneraltCapacity.Small;
            UniqueUnitList.Add(unit);

            unit = new Dehymidifier("CDP 165", 3600, 15,
                new List<IFormula> {
                    new CDPFormula(50.0, -0.0041, 0.4399, -4.2936), 
                    new CDPFormula(55.0, -0.0036, 0.4500, -4.0086), 
                    new CDPFormula(60.0, -0.0025, 0.4442, -3.4943) 
                }
            );
            unit.DescriptionWithoutOutdoorAir = CDPWithoutOutdoorAirDescription;
            unit.DescriptionWithOutdoorAir = CDPWithOutdoorAirDescription;
            unit.ImageWithOutdoorAir = "CDP 165.png";
            unit.ImageWithoutOutdoorAir = unit.ImageWithOutdoorAir;
            unit.UnitSize = GeneraltCapacity.Small;
            UniqueUnitList.Add(unit);

            // VelreLia data gives exponential curves only at 50 and 60 humidity. The 55 curve is the
            // mean of those two at the same temperature.
            A = new VelreLiaFormula(50.0, 18.212, 20.861);
            B = new VelreLiaFormula(60.0, 24.707, 21.518);
            // C keeps references to A and B and averages them on every call. At temperature 28, A
            // gives exp(46.212 / 20.861) ≈ 9.16 and B gives exp(52.707 / 21.518) ≈ 11.58, so C
            // returns about 10.37.
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("VelreLia AF 3/6", 4850, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );

            setVelreLiaGeneraltData(unit);
            UniqueUnitList.Add(unit);

            A = new VelreLiaFormula(50.0, 26.876, 20.818);
            B = new VelreLiaFormula(60.0, 33.781, 21.524);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("VelreLia AF 5/10", 7300, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );

            setVelreLiaGeneraltData(unit);
            UniqueUnitList.Add(unit);


            A = new VelreLiaFormula(50.0, 32.289, 20.844);
            B = new VelreLiaFormula(60.0, 39.29, 21.523);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("VelreLia AF 5/10s", 9500, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );


            setVelreLiaGeneraltData(unit);
            UniqueUnitList.Add(unit);


            A = new VelreLiaFormula(50.0, 37.02, 20.853);
            B = new VelreLiaFormula(60.0, 44.143, 21.522);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("VelreLia AF 7/14", 12000, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );

            setVelreLiaGeneraltData(unit);
            UniqueUnitList.Add(unit);

            A = new VelreLiaFormula(50.0, 41.402, 20.845);
            B = new VelreLiaFormula(60.0, 48.716, 21.529);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("VelreLia AF 7/14s", 14000, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );

            setVelreLiaGeneraltData(unit);
            UniqueUnitList.Add(unit);



            A = new VelreLiaFormula(50.0, 49.406, 21.523);
            B = new VelreLiaFormula(60.0, 74.076, 26.442);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("VelreLia AF 12/24", 19000, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );

            setVelreLiaGeneraltData(unit);
            UniqueUnitList.Add(unit);

            A = new VelreLiaFormula(50.0, 51.512, 20.842);
            B = new VelreLiaFormula(60.0, 59.133, 21.519);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("VelreLia AF 12/24s", 24000, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );

            setVelreLiaGeneraltData(unit);
            UniqueUnitList.Add(unit);

            // Uses the same coefficients as the single 7/14s entry, scaled by 2.0. At temperature
            // 28 the 50 curve gives 2 * exp(69.402 / 20.845) ≈ 2 * 27.92 ≈ 55.8. C averages these
            // already scaled curves, so it is doubled as well.
            A = new VelreLiaFormula(50.0, 41.402, 20.845, 2.0);
            B = new VelreLiaFormula(60.0, 48.716, 21.529, 2.0);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("2 VelreLia AF 7/14s", 28000, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );

            setVelreLiaGeneraltData(unit);
            // Goes to CombinedUnitList, so the lookups reach it only after every single unit has
            // failed their test.
            CombinedUnitList.Add(unit);

            A = new VelreLiaFormula(50.0, 49.406, 21.523, 2.0);
            B = new VelreLiaFormula(60.0, 74.076, 26.442, 2.0);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("2 VelreLia AF 12/24", 38000, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );


            setVelreLiaGeneraltData(unit);
            CombinedUnitList.Add(unit);


            A = new VelreLiaFormula(50.0, 51.512, 20.842, 2.0);
            B = new VelreLiaFormula(60.0, 59.133, 21.519, 2.0);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("2 VelreLia AF 12/24s", 48000, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );

            setVelreLiaGeneraltData(unit);
            CombinedUnitList.Add(unit);

            // The three-unit entries reuse the 12/24 and 12/24s coefficients with multiplier 3.0,
            // which gives 1.5 times the two-unit curve at any temperature.
            A = new VelreLiaFormula(50.0, 49.406, 21.523, 3.0);
            B = new VelreLiaFormula(60.0, 74.076, 26.442, 3.0);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("3 VelreLia AF 12/24", 57000, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );

            setVelreLiaGeneraltData(unit);
            CombinedUnitList.Add(unit);

            A = new VelreLiaFormula(50.0, 51.512, 20.842, 3.0);
            B = new VelreLiaFormula(60.0, 59.133, 21.519, 3.0);
            C = new VelreLiaAvarageFormula(55.0, A, B);
            unit = new Dehymidifier("3 VelreLia AF 12/24s", 72000, 30,
                new List<IFormula> {
                    A,
                    C,
                    B
                }
            );

            setVelreLiaGeneraltData(unit);
            CombinedUnitList.Add(unit);
        }

        /// <summary>
        /// Builds a new list on each call, with single units first and then combinations. The list
        /// is new but holds the same Dehymidifier objects, so changing a unit through it changes
        /// the catalogue.
        /// </summary>
        public List<Dehymidifier> GetAllDehumidifiers()
        {
            return UniqueUnitList.Concat(CombinedUnitList).ToList();
        }
        /// <summary>
        /// First-fit search by moisture capacity alone. Temperature and humidity are read from the
        /// pool hall on each pass and handed to the unit's getCapacity. A unit qualifies only if
        /// its capacity is strictly greater than evaporation, so a capacity exactly equal to the
        /// load is rejected.
        /// </summary>
        public Dehymidifier getDehymidifier(double evaporation, IAir poolHall)
        {
            // GetAllDehumidifiers returns a new list, so changes to the lists during the loop do
            // not affect the iteration.
            foreach (var unit in GetAllDehumidifiers())
            {
                var capacity = unit.getCapacity(poolHall.GetTemperature(), poolHall.GetHymidity());
                if (capacity > evaporation)
                    return unit;
            }
            // Null means no unit in either list has enough capacity, so callers must check for it.
            return null;
        }

        /// <summary>
        /// Works like the evaporation-only search but also requires TotalAirVolumen to be at least
        /// requiredAirCapacity. Equality passes here, unlike the strict moisture test. A unit with
        /// enough moisture capacity but too little air volume is skipped, and the search goes on to
        /// later entries.
        /// </summary>
        public Dehymidifier getDehymidifier(double requiredAirCapacity, double evaporation, IAir poolHall)
        {
            foreach (var unit in GetAllDehumidifiers())
            {
                var capacity = unit.getCapacity(poolHall.GetTemperature(), poolHall.GetHymidity());
                var airCapacity = unit.TotalAirVolumen;
                if (capacity > evaporation && airCapacity >= requiredAirCapacity)
                    return unit;
            }
            return null;
        }

        /// <summary>
        /// Multiplies the moisture-content difference between pool hall and outside air by 1.175
        /// and divides by 1000. For example, pool 14 and outside 6 give 1.175 * 8 / 1000 = 0.0094.
        /// The result is zero when both are equal and negative when the outside air holds more
        /// moisture.
        /// </summary>
        public double GetOutdoorAirDehumidificationFactor(IAir outsideAir, IAir poolHall)
        {
            return (1.175 * (poolHall.GetMoistureContent() - outsideAir.GetMoistureContent()))/1000;
        }

        /// <summary>
        /// Outdoor-air variant of the evaporation-only search, with the same first-fit order and
        /// strict comparison. Each unit's capacity also receives the factor from
        /// GetOutdoorAirDehumidificationFactor.
        /// </summary>
        public Dehymidifier getDehymidifier(double evaporation, IAir poolHall, IAir outsideAir)
        {
            foreach (var unit in GetAllDehumidifiers())
            {
                // The factor depends only on the two air objects, so it has the same value for
                // every unit even though it is recomputed on each pass.
                var capacity = unit.getCapacity(poolHall.GetTemperature(), poolHall.GetHymidity(), GetOutdoorAirDehumidificationFactor(outsideAir, poolHall));
                if (capacity > evaporation)
                    return unit;
            }
            return null;
        }

        /// <summary>
        /// Applies both extra conditions at once: the outdoor-air factor goes into the capacity,
        /// and TotalAirVolumen must be at least requiredAirCapacity. Returns the first unit meeting
        /// both, or null.
        /// </summary>
        public Dehymidifier getDehymidifier(double requiredAirCapacity, double evaporation, IAir poolHall, IAir outsideAir)
        {
            foreach (var unit in GetAllDehumidifiers())
            {
                var capacity = unit.getCapacity(poolHall.GetTemperature(), poolHall.GetHymidity(), GetOutdoorAirDehumidificationFactor(outsideAir, poolHall));
                var airCapacity = unit.TotalAirVolumen;
                if (capacity > evaporation && airCapacity >= requiredAirCapacity)
                    return unit;
            }
            return null;
        }
    }
}
