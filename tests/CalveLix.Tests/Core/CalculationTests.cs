using CalveLix.Locations;
using Core;
using Xunit;

namespace CalveLix.Tests
{
    public class CalculationTests
    {
        [Fact]
        public void EvaporationFromWaterSurface()
        {
            // Hall 30 °C at 53 % RH, water 28 °C, factor 9.5 on 50 m². Saturation pressures from
            // tables: 37.8 hPa at 28 °C and 42.46 hPa at 30 °C, so the difference is
            // 37.8 - 0.53 * 42.46 = 15.3 hPa, and 9.5 / (461.52 * 302.15 K) * 1530 Pa * 50 = 5.21.
            var water = new Temperature();
            water.SetCelcius(28);

            double evaporation = Calculation.GetEvaporation(new PoolHall(), water, 9.5, 50);

            Assert.InRange(evaporation, 5.16, 5.26);
        }

        [Fact]
        public void SaturatedVapourPressureFollowsKnownPhysics()
        {
            var temperature = new Temperature();
            temperature.SetCelcius(20);
            Assert.InRange(Calculation.GetPd(temperature), 23.3, 23.5);

            temperature.SetCelcius(30);
            Assert.InRange(Calculation.GetPd(temperature), 42.3, 42.6);
        }
    }
}
