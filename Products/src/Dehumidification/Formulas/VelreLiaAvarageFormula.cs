/*
 * Capacity curve whose value is the arithmetic mean of two other curves at the same temperature,
 * tagged with its own humidity. It holds references to those curves, so any multiplier they carry
 * applies to it too.
 */
namespace Products.Dehumidification.Formulas
{
    class VelreLiaAvarageFormula : IFormula
    {
        private double Hymidity;
        private IFormula A;
        private IFormula B;
        public VelreLiaAvarageFormula(double hymidity, IFormula a, IFormula b)
        {
            Hymidity = hymidity;
            A = a;
            B = b;
        }
        public double GetHymidity()
        {
            return Hymidity;
        }

        public double GetCapacity(double temperature)
        {
            return (A.GetCapacity(temperature) + B.GetCapacity(temperature)) / 2;
        }
    }
}
