/*
 * Waypoint label display options for a property grid. They cover the zoom for labels, the name
 * length, what goes in the upper and lower labels, and two yes/no flags. Public fields hold the
 * data, and each display-named property passes straight through to one of them.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using GalveDex.Core.Converters;
using GalveDex.GUI.Drawing;

namespace GalveDex.XML.Structure.Settings
{
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class WaypointSettings
    {
        public int zoom;

        /// <summary>
        /// Holds a WpLenOptions value as an int. The Len property converts it in both directions.
        /// </summary>
        public int len;

        public WpLabel labelOne;

        public WpLabel labelTwo;

        public bool colorizeLabel;

        public bool singleLineLabel;

        [DisplayName("Label zoom [m]"), TypeConverter(typeof(SpinZoomConverter))]
        public int Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }
        [DisplayName("Name length")]
        public WpLenOptions Len
        {
            // The cast does not check range, so an int with no matching WpLenOptions member comes
            // back as that raw value.
            get { return (WpLenOptions)len; }
            set { len = (int)value; }
        }
        [DisplayName("Upper label")]
        public WpLabel LabelOne
        {
            get { return labelOne; }
            set { labelOne = value; }
        }
        [DisplayName("Lower label")]
        public WpLabel LabelTwo
        {
            get { return labelTwo; }
            set { labelTwo = value; }
        }

        [DisplayName("Colorize labels"), TypeConverter(typeof(YesNoConverter))]
        public bool ColorizeLabel
        {
            get { return colorizeLabel; }
            set { colorizeLabel = value; }
        }
        [DisplayName("Single label"), TypeConverter(typeof(YesNoConverter))]
        public bool SingleLineLabel
        {
            get { return singleLineLabel; }
            set { singleLineLabel = value; }
        }
        public override string ToString() { return ""; }
    }
}
