/*
 * Contract supplying an air sample's temperature, humidity and moisture content.
 */
namespace Core
{
    public interface IAir
    {
        ITemperature GetTemperature();
        double GetHymidity();
        double GetMoistureContent();
    }
}
