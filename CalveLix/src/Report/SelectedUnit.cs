/*
 * Holds the unit chosen for the report: its name, image path, description and rows of label, value
 * and unit text. ProjectReport draws the rows in list order, the image only if its file exists,
 * and the description only if it is non-null.
 */
using System.Collections.Generic;
using PdfSharp.Drawing;

namespace CalveLix.Report
{
    class SelectedUnitProperties
    {
        public string Description;
        public string Value;
        public string Unit;
        public SelectedUnitProperties(string description, string value, string unit)
        {
            Description = description;
            Value = value;
            Unit = unit;
            
        }
    }
    class SelectedUnit
    {
        public string Name;
        public List<SelectedUnitProperties> Properties; 
        public string ImagePath;
        public string Description;


        public SelectedUnit(string name, string imagePath, string description)
        {
            Name = name;
            ImagePath = imagePath;
            Description = description;
            // The row list starts empty and is filled by callers.
            Properties = new List<SelectedUnitProperties>();
        }
        
    }
}
