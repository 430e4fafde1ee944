/*
 * Capacity curve for one fixed humidity, computed as the quadratic A*t² + B*t + C in temperature
 * t. GetHymidity reports the humidity the curve belongs to.
 */
using System;

namespace Products.Dehumidification.Formulas
{
    class CDPFormula : IFormula
    {
        private double Hymidity;
        private double A;
        private double B;
        private double C;
        public CDPFormula(double hymidity, double a, double b, double c)
        {
            Hymidity = hymidity;
            A = a;
            B = b;
            C = c;
        }

        public double GetHymidity()
        {
            return Hymidity;
        }

        public double GetCapacity(double temperature)
        {
            return (A* Math.Pow(temperature, 2)) + (B * temperature) + C;
        }

    }
}
