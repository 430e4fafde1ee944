/*
 * Exercises the evaporation sources of a pool hall: pools, jacuzzis, slides and the additional
 * equipment fitted to a pool. Most tests compare an object's occupied and unoccupied evaporation
 * with Calculation.GetEvaporation called directly on the same hall, water temperature, coefficient
 * and area. Those expectations therefore follow the hall's defaults instead of hard-coding them.
 * Additional equipment is given a pool before its evaporation is read, and its area is that pool's
 * 50 m² scaled by running time. Setters are also checked for ArgumentOutOfRangeException at their
 * limits.
 */
using System;
using CalveLix.Locations;
using Core;
using Evaporators;
using Xunit;

namespace CalveLix.Tests
{
    using AdditionalEquipment = global::Evaporators.AdditionalEquipment;

    public class PoolTests
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for each test, so every test gets its own
        /// hall.
        /// </summary>
        private readonly PoolHall hall = new PoolHall();

        [Fact]
        public void OccupiedAndUnoccupiedEvaporation()
        {
            // Private pool (9.5) of 50 m² at 28 °C in a hall of 30 °C and 53 % RH: 5.21 l/h; open
            // at night the factor is 7 instead.
            var pool = new Pool("Pool 1", hall);

            Assert.InRange(pool.GetOccupiedEvaporation(), 5.16, 5.26);
            // Unoccupied evaporation is the occupied value scaled by 7 / 9.5, so 5.21 becomes
            // about 3.84. The comparison runs to 10 decimal places.
            Assert.Equal(pool.GetOccupiedEvaporation() * 7 / 9.5, pool.GetUnOccupiedEvaporation(), 10);
        }

        [Fact]
        public void TypeSetsTheCoefficientAndManualCoefficientUsesTheValueGivenByHand()
        {
            var pool = new Pool("Pool 1", hall);
            // The manual coefficient is stored before any type is chosen. It only takes effect
            // once the type is ManualCoefficient, which the second half of the test checks.
            pool.SetManualCoefficient(12);

            pool.SetPoolType(Pool.PoolType.PublicWavePool);
            // A public wave pool maps to 50, so the stored manual 12 is ignored while this type is
            // set.
            Assert.Equal(50, pool.GetWaterTransferCoeffient());
            // The area stays at the default 50 m², so only the coefficient differs between the two
            // expected values.
            Assert.Equal(Calculation.GetEvaporation(hall, pool.GetWaterTemperature(), 50, 50), pool.GetOccupiedEvaporation(), 10);

            pool.SetPoolType(Pool.PoolType.ManualCoefficient);
            Assert.Equal(12, pool.GetWaterTransferCoeffient());
            Assert.Equal(Calculation.GetEvaporation(hall, pool.GetWaterTemperature(), 12, 50), pool.GetOccupiedEvaporation(), 10);
        }

        [Fact]
        public void CoveredPoolLosesATenthOfAnOpenOneWhenUnoccupied()
        {
            var pool = new Pool("Pool 1", hall);
            // This is read before covering, so it is the open-pool unoccupied figure with factor
            // 7.
            double open = pool.GetUnOccupiedEvaporation();

            pool.SetCoveredWhenUnoccupied(Pool.CoverWhenUnoccupied.Covered);

            // Covering scales the unoccupied value by 0.1.
            Assert.Equal(open * 0.1, pool.GetUnOccupiedEvaporation(), 10);
        }

        [Fact]
        public void RangeChecksThrow()
        {
            var pool = new Pool("Pool 1", hall);

            // 37 °C is above the pool's range, while a jacuzzi accepts up to 40, as the jacuzzi
            // tests show.
            Assert.Throws<ArgumentOutOfRangeException>(() => pool.SetWaterTemperature(37));
            // Both a zero size and a zero coefficient are rejected.
            Assert.Throws<ArgumentOutOfRangeException>(() => pool.SetSize(0));
            Assert.Throws<ArgumentOutOfRangeException>(() => pool.SetManualCoefficient(0));
        }
    }

    public class JacuzziTests
    {
        private readonly PoolHall hall = new PoolHall();

        [Fact]
        public void OccupiedEvaporationBlendsJetsOnAndOff()
        {
            // 15 of 60 minutes with jets: 40 * 0.25 + 7 * 0.75 = 15.25, on the default 15 m² at 35 °C.
            var jacuzzi = new Jacuzzi("Jacuzzi 1", hall);

            Assert.Equal(Calculation.GetEvaporation(hall, jacuzzi.GetWaterTemperature(), 15.25, 15), jacuzzi.GetOccupiedEvaporation(), 10);
            // Unoccupied evaporation ignores the jets and uses the base 7 alone.
            Assert.Equal(Calculation.GetEvaporation(hall, jacuzzi.GetWaterTemperature(), 7, 15), jacuzzi.GetUnOccupiedEvaporation(), 10);
        }

        [Fact]
        public void RunningTimeOfNoneAndAllMinutes()
        {
            var jacuzzi = new Jacuzzi("Jacuzzi 1", hall);

            // With 0 minutes the blend is 40 * 0 + 7 * 1 = 7, the same as unoccupied.
            jacuzzi.SetRunningTime(0);
            Assert.Equal(Calculation.GetEvaporation(hall, jacuzzi.GetWaterTemperature(), 7, 15), jacuzzi.GetOccupiedEvaporation(), 10);

            jacuzzi.SetRunningTime(60);
            // With 60 minutes the blend is 40 * 1 + 7 * 0 = 40.
            Assert.Equal(Calculation.GetEvaporation(hall, jacuzzi.GetWaterTemperature(), 40, 15), jacuzzi.GetOccupiedEvaporation(), 10);

            // Running time is minutes per hour, so 61 is rejected.
            Assert.Throws<ArgumentOutOfRangeException>(() => jacuzzi.SetRunningTime(61));
        }

        [Fact]
        public void WaterTemperatureRangeIsWiderThanAPools()
        {
            var jacuzzi = new Jacuzzi("Jacuzzi 1", hall);

            // 40 °C is accepted for a jacuzzi but rejected for a pool, and 41 is over the
            // jacuzzi's limit.
            jacuzzi.SetWaterTemperature(40);
            Assert.Throws<ArgumentOutOfRangeException>(() => new Pool("Pool 1", hall).SetWaterTemperature(40));
            Assert.Throws<ArgumentOutOfRangeException>(() => jacuzzi.SetWaterTemperature(41));
        }
    }

    public class SlideTests
    {
        [Fact]
        public void OccupiedWithCoefficient50AndNothingWhenUnoccupied()
        {
            var hall = new PoolHall();
            var slide = new Slide("Slide 1", hall);

            // A slide uses coefficient 50 over 50 m².
            Assert.Equal(Calculation.GetEvaporation(hall, slide.GetWaterTemperature(), 50, 50), slide.GetOccupiedEvaporation(), 10);
            Assert.True(slide.GetOccupiedEvaporation() > 0);
            Assert.Equal(0, slide.GetUnOccupiedEvaporation());
        }
    }

    public class AdditionalEquipmentTests
    {
        private readonly PoolHall hall = new PoolHall();

        /// <summary>
        /// Builds equipment for the given pool with only the wild-water channel switched on. The
        /// item is found by the Identifier that matches the enum value.
        /// </summary>
        private AdditionalEquipment WildWaterChannel(Pool pool, double runningTime)
        {
            var equipment = new AdditionalEquipment();
            equipment.SetPool(pool);
            // List.Find returns null when no item has this identifier, so the SetInstalled call
            // would then throw.
            equipment.ConstantEquipmentList.Find(x => x.Identifier == (int)AdditionalEquipment.Type.WildWaterChannel).SetInstalled(true);
            equipment.SetRunningTime(runningTime);
            return equipment;
        }

        [Fact]
        public void AttractionsOfAPool()
        {
            // A wild-water channel alone maps to 17.745; 15 minutes on 50 m² counts as 12.5 m².
            var pool = new Pool("Pool 1", hall);
            var equipment = WildWaterChannel(pool, 15);

            // Attractions add nothing when the hall is unoccupied.
            Assert.Equal(Calculation.GetEvaporation(hall, pool.GetWaterTemperature(), 17.745, 12.5), equipment.GetOccupiedEvaporation(), 10);
            Assert.Equal(0, equipment.GetUnOccupiedEvaporation());
        }

        [Fact]
        public void NothingInstalledGivesNothing()
        {
            var equipment = new AdditionalEquipment();
            equipment.SetPool(new Pool("Pool 1", hall));
            equipment.SetRunningTime(60);

            // With nothing installed, the occupied result is 0 even at a full hour of running.
            Assert.Equal(0, equipment.GetOccupiedEvaporation());
        }

        [Fact]
        public void RunningTimeScalesTheArea()
        {
            var pool = new Pool("Pool 1", hall);

            // 60 minutes uses the whole 50 m², while 0 minutes leaves no area and so no
            // evaporation.
            Assert.Equal(Calculation.GetEvaporation(hall, pool.GetWaterTemperature(), 17.745, 50), WildWaterChannel(pool, 60).GetOccupiedEvaporation(), 10);
            Assert.Equal(0, WildWaterChannel(pool, 0).GetOccupiedEvaporation());
        }

        [Fact]
        public void WaterMushroomAddsFivePerUnit()
        {
            // Value 2 gives 10: 0.04 - 0.94 + 8.375 = 7.475.
            var pool = new Pool("Pool 1", hall);
            var equipment = new AdditionalEquipment();
            equipment.SetPool(pool);
            // The first multiplier item is treated as the water mushroom, and its value counts
            // units.
            equipment.MultiplierEquipmentList[0].SetValue(2);
            equipment.SetRunningTime(60);

            Assert.Equal(Calculation.GetEvaporation(hall, pool.GetWaterTemperature(), 7.475, 50), equipment.GetOccupiedEvaporation(), 10);
        }

        [Fact]
        public void CopyCarriesFlagsValueRunningTimeAndPool()
        {
            var pool = new Pool("Pool 1", hall);
            var other = WildWaterChannel(pool, 20);
            other.MultiplierEquipmentList[0].SetValue(3);

            var copy = new AdditionalEquipment();
            // Copy fills a freshly built object, and each following assert checks one carried
            // part.
            copy.Copy(other);

            // Assert.Same shows the pool is shared by reference rather than duplicated.
            Assert.Same(pool, copy.GetPool());
            Assert.Equal(20, copy.GetRunningTime());
            Assert.Equal(3, copy.MultiplierEquipmentList[0].GetValue());
            Assert.True(copy.ConstantEquipmentList.Find(x => x.Identifier == (int)AdditionalEquipment.Type.WildWaterChannel).GetInstalled());
            // A seat that was never installed stays off, so flags are carried one by one rather
            // than all switched on.
            Assert.False(copy.ConstantEquipmentList.Find(x => x.Identifier == (int)AdditionalEquipment.Type.Seat).GetInstalled());
            // Identical inputs must give identical evaporation.
            Assert.Equal(other.GetOccupiedEvaporation(), copy.GetOccupiedEvaporation(), 10);
        }

        [Fact]
        public void RangeChecksThrow()
        {
            var equipment = new AdditionalEquipment();

            // 61 minutes is more than an hour. A value of 8 is rejected for the first multiplier
            // item.
            Assert.Throws<ArgumentOutOfRangeException>(() => equipment.SetRunningTime(61));
            Assert.Throws<ArgumentOutOfRangeException>(() => equipment.MultiplierEquipmentList[0].SetValue(8));
        }
    }
}
