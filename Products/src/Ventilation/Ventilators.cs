/*
 * Holds a fixed catalog of ventilation units and picks the smallest unit whose air volume covers a
 * demand. PupulateWithDefaultData must run first, since every lookup concatenates the four lists
 * and Concat throws on a null list. Demand either comes directly as a volume or is derived from
 * pool evaporation and the moisture difference between pool hall and outside air, which
 * GetMaxOutsideAir turns into a required volume. The selection relies on each searched list being
 * in ascending volume order.
 */
using Products.Dehumidification.Formulas;
using Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Products.Ventilation
{
    /// <summary>
    /// A single catalog entry: the name, size class, air volume, and the description and image file
    /// shown for it.
    /// </summary>
    public class Ventilator : ProductProperties
    {
        public String Image;
        public String Description;
        public double TotalAirVolumen;

        public Ventilator(string name, double totalAirVolumen, String description, String image, GeneraltCapacity unitSize)
        {
            Name = name;
            UnitSize = unitSize;
            TotalAirVolumen = totalAirVolumen;
            Description = description;
            Image = image;
        }
    }

    public class Ventilators
    {
        /// <summary>
        /// Description texts shared by all entries of the same series, so each series has one text
        /// and one image name.
        /// </summary>
        private const String XDDescription = "The VelreLia XD is an air dehumidification system with a high efficient double cross flow heat exchanger. This system perfectly controls the humidity and indoor temperature while offering significant running cost reductions due to energy saving of up to 90%. The integrated mixing section ensures that only the exact quantity of outside air needed is supplied - which keeps running costs at a minimum.";
        private const String HPDescription = "The VelreLia HP combines the best advantages of a heat pump and outside air dehumidification system. The combination of heat pump and highly efficient double cross flow exchanger is designed to prefectly control the humidity and indoor temperature. Significant running cost reductions due to energy savings up to 100% make this system the obvious choice in climates with low outside winter temperatures. The integrated mixing section ensures that only the exact quantity of outside air required to sustain comfortable conditions is supplied. For further energy optimization, a water-cooled condenser can be integrated into the heat pump. This allows the excess heat, to be transferred to the pool or the hot water supply, where the energy is efficiently re-used.";
        private const String XKSDescription = "The VelreLia XKS is an air dehumidification system with high efficient cross flow heat exchanger. This system perfectly controls the humidity and indoor temperature while offering significant cost reductions due to energy saving of up to 80%. The integrated mixing section ensures that only the exact quantity of outdoor air needed is supplied - which keeps running costs at a minimum.";
        private const String XWPSXWPRSDescription = "The VelreLia XWPS/XWPRS combines the best advantages of a heat pump and outside air dehumidification system. The combination of heat pump and highly efficient cross flow exchanger is designed to prefectly control the humidity and indoor temperature. Significant running cost reductions due to energy savings up to 100% make this system the obvious choice in climates with low outside winter temperatures. The integrated mixing section ensures that only the exact quantity of outside air required to sustain comfortable conditions is supplied. For further energy optimization, a water-cooled condenser can be integrated into the heat pump. This allows the excess heat, to be transferred to the pool or the hot water supply, where the energy is efficiently re-used."; 

        /// <summary>
        /// Unique lists hold single units; combined lists hold multi-unit sets whose volumes all
        /// exceed the largest single unit, so unique followed by combined stays ascending.
        /// </summary>
        public List<Ventilator> UniqueUnitNoHeatPumpList;
        public List<Ventilator> CombinedUnitNoHeatPumpList;
        public List<Ventilator> UniqueUnitWithHeatPumpList;
        public List<Ventilator> CombinedUnitWithHeatPumpList;

        /// <summary>
        /// Rebuilds all four lists from scratch, replacing any earlier contents.
        /// </summary>
        public void PupulateWithDefaultData()
        {
            generateNoHeatPumpList();
            generateHeatPumpeList();
        }

        private void generateNoHeatPumpList()
        {
            UniqueUnitNoHeatPumpList = new List<Ventilator>();
            CombinedUnitNoHeatPumpList = new List<Ventilator>();

            // Volumes ascend from 1201 to 28001; getUnit depends on this order, so new entries
            // must be inserted in place.
            UniqueUnitNoHeatPumpList.Add(new Ventilator("VelreLia 1 XD", 1201, XDDescription, "VelreLia XD.png", GeneraltCapacity.Small));
            UniqueUnitNoHeatPumpList.Add(new Ventilator("VelreLia 2 XD", 2001, XDDescription, "VelreLia XD.png", GeneraltCapacity.Small));
            UniqueUnitNoHeatPumpList.Add(new Ventilator("VelreLia 3 XD", 3501, XDDescription, "VelreLia XD.png", GeneraltCapacity.Small));
            UniqueUnitNoHeatPumpList.Add(new Ventilator("VelreLia XKS 2/4", 4101, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));
            UniqueUnitNoHeatPumpList.Add(new Ventilator("VelreLia XKS 3/6", 5301, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));
            UniqueUnitNoHeatPumpList.Add(new Ventilator("VelreLia XKS 5/10", 9701, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));
            UniqueUnitNoHeatPumpList.Add(new Ventilator("VelreLia XKS 7/14", 14001, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));
            UniqueUnitNoHeatPumpList.Add(new Ventilator("VelreLia XKS 9/18", 18201, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));
            UniqueUnitNoHeatPumpList.Add(new Ventilator("VelreLia XKS 12/24", 25001, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));
            UniqueUnitNoHeatPumpList.Add(new Ventilator("VelreLia XKS 16/32", 28001, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));

            // Combined sets continue the ascending order from 36201 to 75001.
            CombinedUnitNoHeatPumpList.Add(new Ventilator("2 VelreLia XKS 9/18", 36201, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));
            CombinedUnitNoHeatPumpList.Add(new Ventilator("2 VelreLia XKS 12/24", 50001, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));
            CombinedUnitNoHeatPumpList.Add(new Ventilator("2 VelreLia XKS 16/32", 57001, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));
            CombinedUnitNoHeatPumpList.Add(new Ventilator("3 VelreLia XKS 12/24", 75001, XKSDescription, "VelreLia XKS.png", GeneraltCapacity.Large));
        }

        /// <summary>
        /// Uses the same volume steps as the no-heat-pump lists, so both families switch unit at
        /// the same demand.
        /// </summary>
        private void generateHeatPumpeList()
        {
            UniqueUnitWithHeatPumpList = new List<Ventilator>();
            CombinedUnitWithHeatPumpList = new List<Ventilator>();

            UniqueUnitWithHeatPumpList.Add(new Ventilator("VelreLia 1 HP", 1201, HPDescription, "VelreLia HP.png", GeneraltCapacity.Small));
            UniqueUnitWithHeatPumpList.Add(new Ventilator("VelreLia 2 HP", 2001, HPDescription, "VelreLia HP.png", GeneraltCapacity.Small));
            UniqueUnitWithHeatPumpList.Add(new Ventilator("VelreLia 3 HP", 3501, HPDescription, "VelreLia HP.png", GeneraltCapacity.Small));
            UniqueUnitWithHeatPumpList.Add(new Ventilator("VelreLia XWPS/XWPRS 2/4", 4101, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
            UniqueUnitWithHeatPumpList.Add(new Ventilator("VelreLia XWPS/XWPRS 3/6", 5301, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
            UniqueUnitWithHeatPumpList.Add(new Ventilator("VelreLia XWPS/XWPRS 5/10", 9701, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
            UniqueUnitWithHeatPumpList.Add(new Ventilator("VelreLia XWPS/XWPRS 7/14", 14001, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
            UniqueUnitWithHeatPumpList.Add(new Ventilator("VelreLia XWPS/XWPRS 9/18", 18201, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
            UniqueUnitWithHeatPumpList.Add(new Ventilator("VelreLia XWPS/XWPRS 12/24", 25001, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
            UniqueUnitWithHeatPumpList.Add(new Ventilator("VelreLia XWPS/XWPRS 16/32", 28001, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
            CombinedUnitWithHeatPumpList.Add(new Ventilator("2 VelreLia XWPS/XWPRS 9/18", 36201, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
            CombinedUnitWithHeatPumpList.Add(new Ventilator("2 VelreLia XWPS/XWPRS 12/24", 50001, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
            CombinedUnitWithHeatPumpList.Add(new Ventilator("2 VelreLia XWPS/XWPRS 16/32", 57001, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
            CombinedUnitWithHeatPumpList.Add(new Ventilator("3 VelreLia XWPS/XWPRS 12/24", 75001, XWPSXWPRSDescription, "VelreLia XWPS-XWPRS.png", GeneraltCapacity.Large));
        }

        /// <summary>
        /// Order is no-heat-pump then heat-pump, so volumes restart partway through and this list
        /// is not suited to getUnit.
        /// </summary>
        public List<Ventilator> getAllVentilators()
        {
            return UniqueUnitNoHeatPumpList.Concat(CombinedUnitNoHeatPumpList).Concat(UniqueUnitWithHeatPumpList).Concat(CombinedUnitWithHeatPumpList).ToList();
        }

        /// <summary>
        /// Returns the first entry with a volume strictly greater than the demand, e.g. a demand of
        /// exactly 3501 skips the 3501 entry and returns the 4101 one. Returns null when no entry
        /// exceeds it.
        /// </summary>
        public Ventilator getUnit(double airVolumen, List<Ventilator> list)
        {
            foreach (Ventilator v in list)
            {
                if (v.TotalAirVolumen > airVolumen)
                {
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Air volume needed to carry away the evaporation: evaporation*1000 divided by the
        /// moisture difference times 1.2. With evaporation 10 and difference 5 this gives 10000/6 ≈
        /// 1666.7.
        /// </summary>
        public double GetMaxOutsideAir(double evaporation, IAir poolHall, IAir outsideAir)
        {
           // With equal moisture contents the divisor is 0, so a positive evaporation yields
           // infinity and getUnit finds no unit.
           return evaporation * 1000 / ((poolHall.GetMoistureContent() - outsideAir.GetMoistureContent()) * 1.2);
        }

        /// <summary>
        /// Inverse of GetMaxOutsideAir: 1666.7 with a difference of 5 gives 1666.7*6/1000 ≈ 10.
        /// </summary>
        public double GetMaxDehymidification(double air, IAir poolHall, IAir outsideAir)
        {
            // Prints the inputs to the console on every call.
            System.Console.WriteLine(air + " " + poolHall.GetMoistureContent() + " " + outsideAir.GetMoistureContent()); 
            return air * ((poolHall.GetMoistureContent() - outsideAir.GetMoistureContent()) * 1.2) / 1000;
        }

        /// <summary>
        /// The derived volume from the 1666.7 example selects the 2001 entry, the first one larger
        /// than it.
        /// </summary>
        public Ventilator getNoHeatPump(double evaporation, IAir poolHall, IAir outsideAir)
        {
            double minOutsideAir = GetMaxOutsideAir(evaporation, poolHall, outsideAir);
            return getUnit(minOutsideAir, UniqueUnitNoHeatPumpList.Concat(CombinedUnitNoHeatPumpList).ToList());
        }

        /// <summary>
        /// The value is compared directly against TotalAirVolumen, so it must be in the same unit
        /// as the catalog volumes.
        /// </summary>
        public Ventilator getNoHeatPump(double capacity)
        {
            return getUnit(capacity, UniqueUnitNoHeatPumpList.Concat(CombinedUnitNoHeatPumpList).ToList());
        }

        /// <summary>
        /// Same selection as getNoHeatPump, searched over the heat-pump lists.
        /// </summary>
        public Ventilator getWithHeatPump(double evaporation, IAir poolHall, IAir outsideAir)
        {
            double minOutsideAir = GetMaxOutsideAir(evaporation, poolHall, outsideAir);
            return getUnit(minOutsideAir, UniqueUnitWithHeatPumpList.Concat(CombinedUnitWithHeatPumpList).ToList());
        }

        /// <summary>
        /// Direct volume lookup over the heat-pump lists; null when the demand reaches 75001 or
        /// more.
        /// </summary>
        public Ventilator getWithHeatPump(double volumen)
        {
            return getUnit(volumen, UniqueUnitWithHeatPumpList.Concat(CombinedUnitWithHeatPumpList).ToList());
        }
    }
}
