/*
 * One attraction with a fixed evaporation contribution that counts only while it is marked
 * installed; new instances start uninstalled.
 */
using System;

namespace Evaporators.Equipment
{
    [Serializable]
    public class ConstantEquipment : IEvaporation
    {
        /// <summary>
        /// Set once in the constructor and read-only afterwards; AdditionalEquipment matches items
        /// by it when copying.
        /// </summary>
        private int identifier;
        public int Identifier
        {
            get
            {
                return identifier;
            }
        }

        public ConstantEquipment(int id, string name, double _constantEvaporationContribution)
        {
            identifier = id;
            SetName(name);
            constantEvaporationContribution = _constantEvaporationContribution;
        }

        private double constantEvaporationContribution;
        private bool installed;

        private string name;

        public bool GetInstalled()
        {
            return installed;
        }

        public void SetInstalled(bool value)
        {
            installed = value;
        }

        public string GetName()
        {
            return name;
        }
        public void SetName(string value)
        {
            name = value;
        }

        /// <summary>
        /// Returns the constant given to the constructor when installed, else 0; an installed item
        /// built with 30 yields 30.
        /// </summary>
        public double GetOccupiedEvaporation()
        {

            if (installed)
            {
                return constantEvaporationContribution;
            }
            else return 0;
        }
        public double GetUnOccupiedEvaporation()
        {
            return 0;
        }
    }
}
