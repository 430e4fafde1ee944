/*
 * Checks the hall's computed moisture content against psychrometric values. It also checks that a
 * copied PoolHall keeps its own temperature and that out-of-range setters throw
 * ArgumentOutOfRangeException.
 */
using System;
using CalveLix.Locations;
using Xunit;

namespace CalveLix.Tests
{
    public class LocationsTests
    {
        [Fact]
        public void PoolHallMoistureContent()
        {
            // Psychrometric tables: air at 30 °C and 53 % RH holds about 14.1 g of water per kg of
            // dry air; at 25 °C about 10.5.
            var hall = new PoolHall();
            Assert.InRange(hall.GetMoistureContent(), 14.0, 14.2);

            hall.SetTemperature(25);
            Assert.InRange(hall.GetMoistureContent(), 10.4, 10.6);
        }

        [Fact]
        public void CopyHasItsOwnTemperature()
        {
            var hall = new PoolHall();
            var copy = new PoolHall(hall);

            copy.SetTemperature(25);

            // The third argument is the decimal precision. The source hall stays at its default 30
            // °C after the copy is changed.
            Assert.Equal(30, hall.GetTemperature().GetCelcius(), 10);
            Assert.Equal(25, copy.GetTemperature().GetCelcius(), 10);
        }

        [Fact]
        public void RangeChecksThrow()
        {
            var hall = new PoolHall();

            // Each value lies just past a limit: 35 is over 34 °C, 66 is over 65 % RH, volume is
            // 0, and 12.1 is over 12.0 g/kg.
            Assert.Throws<ArgumentOutOfRangeException>(() => hall.SetTemperature(35));
            Assert.Throws<ArgumentOutOfRangeException>(() => hall.SetHymidity(66));
            Assert.Throws<ArgumentOutOfRangeException>(() => hall.SetVolume(0));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Outside().SetMoistureContent(12.1));
        }
    }
}
