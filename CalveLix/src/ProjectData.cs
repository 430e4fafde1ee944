/*
 * Holds one serializable project: its descriptive properties, the outside and pool-hall locations,
 * and four lists of evaporating equipment. getEvaporators merges the four lists into one
 * IEvaporation list in a fixed order. The two total methods sum occupied or unoccupied evaporation
 * over that list. PupulateWithDefaultData fills a fresh project with a configured pool hall, one
 * pool built from it and one additional-equipment item linked to that pool, then prints both
 * totals.
 */
using System;
using System.Windows;

namespace CalveLix
{
    [Serializable]
    public class ProjectData
    {
        [Serializable]
        public class ProjectProperties
        {
            public String Name;
            public String Auther;
            public String Company;
            public String Version;
            public String Date;
            /// <summary>
            /// Date is stored as text in the current culture's short date format, taken at the
            /// moment the object is created.
            /// </summary>
            public ProjectProperties()
            {
                Name = "New project";
                Auther = "";
                Company = "";
                Version = "1";
                Date = DateTime.Now.ToShortDateString();
            }
        }

        public ProjectProperties Properties;

        public Locations.Outside Outside;
        public Locations.PoolHall PoolHall;
        public System.Collections.Generic.List<Evaporators.Pool> Pools;
        public System.Collections.Generic.List<Evaporators.Jacuzzi> Jacuzzis;
        public System.Collections.Generic.List<Evaporators.Slide> Slides;
        public System.Collections.Generic.List<Evaporators.AdditionalEquipment> AdditionalEquipments;

        /// <summary>
        /// Every location and list starts non-null, and the lists start empty, so both totals
        /// return 0 on a new project rather than failing.
        /// </summary>
        public ProjectData()
        {
            Properties = new ProjectProperties();
            Outside = new Locations.Outside();
            PoolHall = new Locations.PoolHall();
            Pools = new System.Collections.Generic.List<Evaporators.Pool>();
            Jacuzzis = new System.Collections.Generic.List<Evaporators.Jacuzzi>();
            Slides = new System.Collections.Generic.List<Evaporators.Slide>();
            AdditionalEquipments = new System.Collections.Generic.List<Evaporators.AdditionalEquipment>();
        }

        /// <summary>
        /// A new list is built on each call, so adding to or removing from the result leaves the
        /// four project lists unchanged; order is pools, jacuzzis, slides, then additional
        /// equipment.
        /// </summary>
        public System.Collections.Generic.List<Evaporators.IEvaporation> getEvaporators()
        {
            var evaporators = new System.Collections.Generic.List<Evaporators.IEvaporation>();
            evaporators.AddRange(Pools);
            evaporators.AddRange(Jacuzzis);
            evaporators.AddRange(Slides);
            evaporators.AddRange(AdditionalEquipments);
            return evaporators;
        }

        /// <summary>
        /// Sums each evaporator's occupied rate; for example, items giving 2.5 and 1.0 return 3.5,
        /// which the console line below labels L/h.
        /// </summary>
        public double GetOccupiedEvaporation()
        {
            var evaporators = getEvaporators();
            double evaporation = 0;
            foreach( var evaporator in evaporators ) {
                evaporation += evaporator.GetOccupiedEvaporation();
            }
            return evaporation;
        }

        public double GetUnOccupiedEvaporation()
        {
            var evaporators = getEvaporators();
            double evaporation = 0;
            foreach( var evaporator in evaporators ) {
                evaporation += evaporator.GetUnOccupiedEvaporation();
            }
            return evaporation;
        }

        /// <summary>
        /// Nothing is cleared first, so a second call adds another pool and another extra item and
        /// the printed totals grow.
        /// </summary>
        public void PupulateWithDefaultData()
        {
            //Pool Hall
            PoolHall.SetTemperature(30);
            PoolHall.SetHymidity(53);
            PoolHall.SetVolume(4000);

            //Pool
            Evaporators.Pool pool = new Evaporators.Pool("Pool 1", PoolHall);
            Pools.Add(pool);

            Evaporators.AdditionalEquipment extra = new Evaporators.AdditionalEquipment();
            AdditionalEquipments.Add(extra);
            // The item is already in AdditionalEquipments when SetPool links it, so the totals
            // printed next include it.
            extra.SetPool(pool);

            System.Console.WriteLine("Total evaporation: Occupied:" + GetOccupiedEvaporation() + "L/h, UnOccupied: " + GetUnOccupiedEvaporation() + "L/h");
        }
	}
}
