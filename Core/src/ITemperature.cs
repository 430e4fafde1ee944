/*
 * Contract exposing a single temperature reading in kelvin and Celsius.
 */
namespace Core
{
    public interface ITemperature
    {
        double GetKelvin();
        double GetCelcius();
    }
}
