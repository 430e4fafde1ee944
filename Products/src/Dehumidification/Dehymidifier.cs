/*
 * Models a dehumidifier whose capacity comes from a set of formulas, each tied to one reference
 * humidity, optionally topped up by outdoor-air dehumidification. Formulas come from a constructor
 * or AddFormula, and each capacity query picks the formula nearest the requested humidity and
 * evaluates it at the temperature in Celsius.
 */
using Core;
using Products.Dehumidification.Formulas;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Products.Dehumidification
{
    public class Dehymidifier : ProductProperties {
        public String ImageWithOutdoorAir;
        public String DescriptionWithOutdoorAir;
        public String ImageWithoutOutdoorAir;
        public String DescriptionWithoutOutdoorAir;
        public double TotalAirVolumen;
        public double OutdoorAir;
        private List<IFormula> hymidityFormula;
        
        public void AddFormula(IFormula formula) {
            hymidityFormula.Add(formula);
        }

        /// <summary>
        /// Keeps whichever formula lies closer to the target; on a tie the later one wins because
        /// the comparison is strict. An empty list makes Aggregate throw.
        /// </summary>
        private IFormula GetBestHymidityFormula(double hymidity) {
            return hymidityFormula.Aggregate((x,y) => { return Math.Abs(x.GetHymidity() - hymidity) < Math.Abs(y.GetHymidity() - hymidity) ? x : y; });
        }

        public double getCapacity(ITemperature temperature, double hymidity) {
            return GetBestHymidityFormula(hymidity).GetCapacity(temperature.GetCelcius());
        }

        public double getCapacity(ITemperature temperature, double hymidity, double outdoorAirDehumidificationFactor)
        {
            // The result is 0, not the base capacity, when OutdoorAir is 0; otherwise OutdoorAir
            // is a percentage of TotalAirVolumen, e.g. 20 of 3000 with factor 0.5 adds
            // 0.2*3000*0.5 = 300.
            if (OutdoorAir == 0)
                return 0; /* No outside air based dehumidifiers can give extra dehummidification using outside air */
            return getCapacity(temperature, hymidity) + ((OutdoorAir / 100D) * TotalAirVolumen * outdoorAirDehumidificationFactor);
        }

        public Dehymidifier(string name, double totalAirVolumen, double outdoorAir) {
            hymidityFormula = new List<IFormula>();
            Name = name;
            TotalAirVolumen = totalAirVolumen;
            OutdoorAir = outdoorAir;
        }

        public Dehymidifier(string name, double totalAirVolumen, double outdoorAir, List<IFormula> formulas)
        {
            // The caller's list is stored by reference, so AddFormula also grows that list.
            hymidityFormula = formulas;
            Name = name;
            TotalAirVolumen = totalAirVolumen;
            OutdoorAir = outdoorAir;
        }
    }
}
