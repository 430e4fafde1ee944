/*
 * Checks how dehumidifiers and ventilation units are picked from their default catalogues, using a
 * default PoolHall or fixed moisture contents. A dehumidifier pick takes the first unit whose
 * capacity at the hall's temperature and humidity is strictly above the evaporation. It can also
 * require an air volume or outdoor-air support, tries combined units after single ones, and
 * returns null when nothing fits. A ventilator pick turns a moisture load into an outside-air
 * volume from the moisture difference. It then chooses from separate heat-pump and non-heat-pump
 * lists, again requiring the rating to be strictly above the demand.
 */
using System;
using System.Linq;
using CalveLix.Locations;
using Core;
using Products.Dehumidification;
using Products.Ventilation;
using Xunit;

namespace CalveLix.Tests
{
    /// <summary>
    /// Air with a fixed moisture content, for the figures worked out in the catalogues' comments.
    /// </summary>
    class MoistAir : IAir
    {
        private readonly double moistureContent;
        public MoistAir(double moistureContent) { this.moistureContent = moistureContent; }
        public double GetMoistureContent() { return moistureContent; }
        /// <summary>
        /// Temperature and humidity throw, so MoistAir only works where code reads nothing but the
        /// moisture content.
        /// </summary>
        public ITemperature GetTemperature() { throw new NotSupportedException(); }
        public double GetHymidity() { throw new NotSupportedException(); }
    }

    public class DehymidifiersTests
    {
        private readonly PoolHall hall = new PoolHall();
        /// <summary>
        /// The catalogue is populated in the constructor, which xUnit runs before each test.
        /// </summary>
        private readonly Dehymidifiers dehymidifiers = new Dehymidifiers();

        public DehymidifiersTests()
        {
            dehymidifiers.PupulateWithDefaultData();
        }

        private double Capacity(string name)
        {
            // Single throws unless exactly one unit has this name, so a misspelt or duplicated
            // name fails the test.
            return dehymidifiers.GetAllDehumidifiers().Single(x => x.Name == name).getCapacity(hall.GetTemperature(), hall.GetHymidity());
        }

        [Fact]
        public void PicksADehumidifier()
        {
            // At 30 °C the 53 % hall uses the 55 % curves: CDP 70 gives 2.93 l/h, CDP 75 2.87 and
            // CDP 125 0.9 + 4.026 + 0.1186 = 5.04.
            Assert.Equal(5.0446, Capacity("CDP 125"), 3);
            // 4.0 is above the capacities of CDP 70 and 75 (2.93 and 2.87), so the first large
            // enough unit is CDP 125.
            Assert.Equal("CDP 125", dehymidifiers.getDehymidifier(4.0, hall).Name);
            Assert.Equal("CDP 70", dehymidifiers.getDehymidifier(2.9, hall).Name);
            // Here the image name is the unit name followed by .png.
            Assert.Equal("CDP 70.png", dehymidifiers.getDehymidifier(2.9, hall).ImageWithoutOutdoorAir);
        }

        [Fact]
        public void CapacityMustBeStrictlyAboveTheEvaporation()
        {
            // An evaporation equal to CDP 125's own capacity rules it out, so the pick moves on to
            // CDP 165.
            Assert.Equal("CDP 165", dehymidifiers.getDehymidifier(Capacity("CDP 125"), hall).Name);
        }

        [Fact]
        public void NullWhenNoUnitIsLargeEnough()
        {
            var largest = dehymidifiers.GetAllDehumidifiers().Max(x => x.getCapacity(hall.GetTemperature(), hall.GetHymidity()));

            // At the largest capacity no unit is strictly above, so the result is null.
            Assert.Null(dehymidifiers.getDehymidifier(largest, hall));
        }

        [Fact]
        public void CombinedUnitsComeAfterSingleOnes()
        {
            var largestSingle = dehymidifiers.UniqueUnitList.Max(x => x.getCapacity(hall.GetTemperature(), hall.GetHymidity()));

            var unit = dehymidifiers.getDehymidifier(largestSingle, hall);

            // Just above the largest single unit, the pick is a combined set that is not in
            // UniqueUnitList.
            Assert.Equal("2 VelreLia AF 7/14s", unit.Name);
            Assert.DoesNotContain(unit, dehymidifiers.UniqueUnitList);
        }

        [Fact]
        public void RequiredAirVolumeIsReachedOrEqualled()
        {
            // CDP 40 to 70 are large enough for 0.5 l/h, but move less than 1500 m³/h.
            Assert.Equal("CDP 40", dehymidifiers.getDehymidifier(0.5, hall).Name);
            // CDP 75 meets 1500 m³/h exactly, and one more cubic metre moves the pick to CDP 125.
            Assert.Equal("CDP 75", dehymidifiers.getDehymidifier(1500, 0.5, hall).Name);
            Assert.Equal("CDP 125", dehymidifiers.getDehymidifier(1501, 0.5, hall).Name);
            // With outdoor air, 2500 m³/h still leads to CDP 125.
            Assert.Equal("CDP 125", dehymidifiers.getDehymidifier(2500, 0.5, hall, new Outside()).Name);
        }

        [Fact]
        public void WithOutdoorAirOnlyUnitsWithOutdoorAirQualify()
        {
            var outside = new Outside();
            var unit = dehymidifiers.getDehymidifier(0.5, hall, outside);

            Assert.Equal("CDP 75", unit.Name);
            double factor = dehymidifiers.GetOutdoorAirDehumidificationFactor(outside, hall);
            // With outdoor air, the capacity is the plain capacity plus 0.15 * 1500 * factor,
            // where 1500 is the m³/h that CDP 75 was shown to meet.
            Assert.Equal(Capacity("CDP 75") + 0.15 * 1500 * factor, unit.getCapacity(hall.GetTemperature(), hall.GetHymidity(), factor), 10);
        }

        [Fact]
        public void OutdoorAirDehumidificationFactor()
        {
            // Hall 14 and outside 6 g/kg: 1.175 * 8 / 1000.
            Assert.Equal(0.0094, dehymidifiers.GetOutdoorAirDehumidificationFactor(new MoistAir(6), new MoistAir(14)), 10);
        }
    }

    public class VentilatorsTests
    {
        private readonly Ventilators ventilators = new Ventilators();

        public VentilatorsTests()
        {
            ventilators.PupulateWithDefaultData();
        }

        [Fact]
        public void PicksAVentilationUnit()
        {
            // 10 l/h with hall 14 and outside 6 g/kg needs 10000 / (8 * 1.2) = 1042 m³/h.
            var hall = new MoistAir(14);
            var outside = new MoistAir(6);

            Assert.Equal(1041.67, ventilators.GetMaxOutsideAir(10, hall, outside), 2);
            // The two conversions are inverses: 10000 / 9.6 m³/h gives back 10 l/h.
            Assert.Equal(10, ventilators.GetMaxDehymidification(10000 / 9.6, hall, outside), 10);
            Assert.Equal("VelreLia 1 XD", ventilators.getNoHeatPump(10, hall, outside).Name);
            // The same demand picks VelreLia 1 XD without a heat pump and VelreLia 1 HP with one.
            Assert.Equal("VelreLia 1 HP", ventilators.getWithHeatPump(10, hall, outside).Name);
        }

        [Fact]
        public void RatingMustBeStrictlyAboveTheDemand()
        {
            // A demand equal to a rating skips that unit, so 2000 lands on VelreLia 2 XD and 3501
            // on XKS 2/4.
            Assert.Equal("VelreLia 2 XD", ventilators.getNoHeatPump(2000).Name);
            Assert.Equal("VelreLia XKS 2/4", ventilators.getNoHeatPump(3501).Name);
        }

        [Fact]
        public void NullAboveTheLargestSet()
        {
            // 75000 is still met by the top combined set, and 75001 gives null from both lists.
            Assert.Equal("3 VelreLia XKS 12/24", ventilators.getNoHeatPump(75000).Name);
            Assert.Null(ventilators.getNoHeatPump(75001));
            Assert.Null(ventilators.getWithHeatPump(75001));
        }

        [Fact]
        public void WithAndWithoutHeatPumpUseTheirOwnLists()
        {
            Assert.Equal("VelreLia 2 HP", ventilators.getWithHeatPump(2000).Name);
            // Above 28000, each list moves to its own combined set.
            Assert.Equal("2 VelreLia XWPS/XWPRS 9/18", ventilators.getWithHeatPump(28001).Name);
            Assert.Equal("2 VelreLia XKS 9/18", ventilators.getNoHeatPump(28001).Name);
        }
    }
}
