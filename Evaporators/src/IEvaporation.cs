/*
 * Common contract for evaporation sources: a name plus occupied and unoccupied evaporation.
 */
namespace Evaporators
{
    public interface IEvaporation
    {
        string GetName();
        double GetOccupiedEvaporation();
        double GetUnOccupiedEvaporation();
    }
}
