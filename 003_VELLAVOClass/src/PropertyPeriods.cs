/*
 * Holds named on/off flags built from "caption,flag" strings such as "Date,1". A flag is true only
 * when the text after the first comma is exactly "1", so "Date,0" and "Date, 1" are both off.
 * IndexOf returns the flag of the first entry with the given caption, or false when there is none.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ClassLibrary;

namespace VELLAVO.Class
{
    public class PropertyPeriod
    {
        private string caption = "";
        private bool isuse = false;
        public bool Isuse { get { return isuse; } set { isuse = value; } }
        public string Caption { get { return caption; } set { caption = value; } }
        public PropertyPeriod()
        {
        }
    }
    public class PropertyPeriods : List<PropertyPeriod >
    {
        private ElementLabelType  option = ElementLabelType.eltNull;
        public ElementLabelType  Option { get { return option; } set { option = value; } }
        private void AddPropertyPeriod( bool isuse, string caption)
        {
            PropertyPeriod pp = new PropertyPeriod();
            pp.Caption = caption;
            pp.Isuse = isuse;
            Add(pp);
        }
        public PropertyPeriods(ElementLabelType o, string[] strs )
        {
            option = o; 
            
            for (int i = 0; i < strs.Length; i++)
            {
                // A string with no comma has no parts[1] and throws; any text after a second comma
                // is ignored.
                string[] parts = strs[i].Split(',');
                bool b = parts[1]=="1";
                AddPropertyPeriod(b , parts[0]);
            }
        }

        /// <summary>
        /// Returns the flag, not a position; a missing caption and an off flag both give false.
        /// </summary>
        public bool IndexOf(string value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Caption  == value)
                {
                    return this[i].Isuse;
                }
            }
            return false;
        }
    }

}
