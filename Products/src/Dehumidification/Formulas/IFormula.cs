/*
 * Capacity curve keyed by humidity and evaluated at a given temperature.
 */
namespace Products.Dehumidification.Formulas
{
    public interface IFormula
    {
        double GetHymidity();
        double GetCapacity(double temperature);
    }
}
