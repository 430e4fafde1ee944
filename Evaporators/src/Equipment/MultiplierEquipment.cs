/*
 * One attraction whose evaporation contribution is a fixed multiplier times an adjustable value,
 * limited to a range given at construction, with a unit string for display.
 */
using System;

namespace Evaporators.Equipment
{
    [Serializable]
    public class MultiplierEquipment : IEvaporation
    {
        private int identifier;
        public int Identifier
        {
            get
            {
                return identifier;
            }
        }

        public MultiplierEquipment(int id, string name, double _alphaMultiplier, double _minValue, double _maxValue, string _unit)
        {
            identifier = id;
            SetName(name);
            alphaMultiplier = _alphaMultiplier;
            minValue = _minValue;
            maxValue = _maxValue;
            unit = _unit;
        }

        private double alphaMultiplier;
        private double minValue;
        private double maxValue;
        private string unit;

        /// <summary>
        /// Starts at 0, so the item contributes nothing until SetValue is called; the constructor
        /// does not check 0 against the range.
        /// </summary>
        private double value;

        private string name;


        public double GetValue()
        {
            return value;
        }
        /// <summary>
        /// Both bounds are inclusive; outside them ArgumentOutOfRangeException is thrown.
        /// </summary>
        public void SetValue(double _value)
        {
            value = _value;
            if (_value < minValue || _value > maxValue)
            {
                throw new ArgumentOutOfRangeException("Value should be between " + minValue.ToString() + " to " + maxValue.ToString());
            }
        }

        public string GetName()
        {
            return name;
        }
        public void SetName(string value)
        {
            name = value;
        }
        public string GetUnit()
        {
            return unit;
        }

        /// <summary>
        /// There is no installed flag: the value itself switches the item on or off. With
        /// multiplier 5 and value 2 the contribution is 10.
        /// </summary>
        public double GetOccupiedEvaporation()
        {
            return alphaMultiplier * value;
        }
        public double GetUnOccupiedEvaporation()
        {
            return 0;
        }
    }
}
