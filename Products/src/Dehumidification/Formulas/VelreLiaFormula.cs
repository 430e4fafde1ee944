/*
 * Exponential capacity curve for one humidity, computed as Multiplier * e^((temperature + A) / B).
 * The optional multiplier defaults to 1.0, and values such as 2 or 3 scale the whole curve by that
 * factor.
 */
using System;

namespace Products.Dehumidification.Formulas
{
    class VelreLiaFormula : IFormula
    {
        private double Hymidity;
        private double A;
        private double B;
        private double Multiplier;
        public VelreLiaFormula(double hymidity, double a, double b, double multiplier = 1.0)
        {
            Hymidity = hymidity;
            A = a;
            B = b;
            Multiplier = multiplier;
        }
        public double GetHymidity()
        {
            return Hymidity;
        }

        public double GetCapacity(double temperature)
        {
            return Multiplier * (Math.Exp((temperature + A) / B));
        }
    }
}
