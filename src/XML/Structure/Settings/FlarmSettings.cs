/*
 * Holds Flarm device options as fields that are exposed through PropertyGrid attributes, and loads
 * and saves them as a flarm element. Init sets the defaults and runs from the constructor, so a
 * new object already has them. Load assigns child values only for the elements it finds, leaving
 * missing ones at their current values. Mode, bearing, competition and reduce travel as attributes
 * and the rest as child elements. Any child that Load does not recognise is kept in OtherChilds
 * for SaveOthers.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.XPath;
using GalveDex.Core.Converters;

namespace GalveDex.XML.Structure.Settings
{
    [Serializable]
    public class FlarmSettings : SettingsBase
    {
        /// <summary>
        /// Receive range has no property, so it is not shown in a property grid and changes only
        /// through Init and Load, while Save writes it.
        /// </summary>
        int range;

        private bool showTraffic;
        /// <summary>
        /// Stored as an int so Load can read it as a number; the ShowWarning property casts it to
        /// and from FlarmAlarm.
        /// </summary>
        private int showWarning;
        private bool showObstracle;
        private bool showAlertZone;
        private bool showHorzDist;
        private bool showVertDist;
        private FlarmBrgMode brgMode;
        private bool showClock;
        private string selectedTarget;
        private FlarmMode mode;
        private bool competitionMode;
        private bool reduceWarning;
        private bool sendDeclaration;
        private bool noTracking;

        [TypeConverter(typeof(YesNoConverter))]
        [DisplayName("Traffic")]
        [Category("Warn me about")]
        public bool ShowTraffic
        {
            get { return showTraffic; }
            set { showTraffic = value; }
        }

        [DisplayName("Alarm")]
        [Category("Warn me about")]
        public FlarmAlarm ShowWarning
        {
            get { return (FlarmAlarm)showWarning; }
            set { showWarning = (int)value; }
        }

        [Category("Warn me about")]
        [DisplayName("Obstacles")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool ShowObstracle
        {
            get { return showObstracle; }
            set { showObstracle = value; }
        }

        [TypeConverter(typeof(YesNoConverter))]
        [DisplayName("Alert zones")]
        [Category("Warn me about")]
        public bool ShowAlertZone
        {
            get { return showAlertZone; }
            set { showAlertZone = value; }
        }

        [TypeConverter(typeof(YesNoConverter))]
        [DisplayName("Horizontal distance")]
        [Category("Warning includes")]
        public bool ShowHorzDist
        {
            get { return showHorzDist; }
            set { showHorzDist = value; }
        }

        [DisplayName("Vertical distance")]
        [Category("Warning includes")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool ShowVertDist
        {
            get { return showVertDist; }
            set { showVertDist = value; }
        }

        [DisplayName("Bearing")]
        [Category("Warning includes")]
        public FlarmBrgMode BrgMode
        {
            get { return brgMode; }
            set { brgMode = value; }
        }

        [Category("Warning includes")]
        [DisplayName("Graphical presentation")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool ShowClock
        {
            get { return showClock; }
            set { showClock = value; }
        }

        /// <summary>
        /// Browsable(false) hides it from a PropertyGrid, yet it is still loaded and saved.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Device ID")]
        [Category(" ")]
        public string SelectedTarget
        {
            get { return selectedTarget; }
            set { selectedTarget = value; }
        }

        [DisplayName("Mode")]
        [Category("Hardware")]
        public FlarmMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        [TypeConverter(typeof(OnOffConverter))]
        [Category("Hardware")]
        [DisplayName("Competition mode")]
        public bool CompetitionMode
        {
            get { return competitionMode; }
            set { competitionMode = value; }
        }

        [Category("Hardware")]
        [TypeConverter(typeof(YesNoConverter))]
        [DisplayName("Reduce warnings")]
        public bool ReduceWarning
        {
            get { return reduceWarning; }
            set { reduceWarning = value; }
        }

        [DisplayName("Send declaration")]
        [Category("Hardware")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool SendDeclaration
        {
            get { return sendDeclaration; }
            set { sendDeclaration = value; }
        }

        [Category("Hardware")]
        [DisplayName("No tracking")]
        [TypeConverter(typeof(OnOffConverter))]
        public bool NoTracking
        {
            get { return noTracking; }
            set { noTracking = value; }
        }

        public FlarmSettings()
        {
            Init();
            Text = "Flarm";
        }

        /// <summary>
        /// Sets all fifteen option fields to their defaults, such as range 25500 and target "---";
        /// OtherChilds is left as it is.
        /// </summary>
        public override void Init()
        {
            this.Mode = FlarmMode.On;
            this.BrgMode = FlarmBrgMode.Relative;
            this.CompetitionMode = false;
            this.ReduceWarning = false;
            this.range = 25500;
            this.ShowTraffic = false;
            this.ShowWarning = FlarmAlarm.Low;
            this.ShowObstracle = true;
            this.ShowAlertZone = true;
            this.ShowHorzDist = true;
            this.ShowVertDist = true;
            this.ShowClock = true;
            this.SendDeclaration = true;
            this.NoTracking = false;
            this.SelectedTarget = "---";
        }

        public override bool Load(XPathNavigator e)
        {
            // Unknown elements from an earlier load are dropped, so only this file's unknown
            // elements are kept.
            OtherChilds.Clear();
            if (e.HasAttributes)
            {
                // Attributes are read straight into the fields by ref, bypassing the property
                // setters.
                ReadEnumAttr<FlarmMode>(e, "mode", ref mode);
                ReadEnumAttr<FlarmBrgMode>(e, "brg", ref brgMode);
                ReadBoolAttr(e, "comp", ref competitionMode);
                ReadBoolAttr(e, "reduce", ref reduceWarning);
            }

            // Returns false when there are no child elements, after the attributes have already
            // been applied.
            if (!e.HasChildren) return false;

            // e itself is moved onto the children and ends on the last one; the caller's navigator
            // is not restored.
            e.MoveToFirstChild();

            do
            {
                switch (e.LocalName)
                {
                    case "showtraffic": ReadBool(e, ref showTraffic); break;
                    case "showwarning":
                        ReadInt(e, ref showWarning);
                        // Values below 1 are raised to 1, so a stored 0 or -3 becomes 1; there is
                        // no upper bound.
                        if (showWarning < 1) showWarning = 1;
                        break;
                    case "showobstracle": ReadBool(e, ref showObstracle); break;
                    case "showalertzone": ReadBool(e, ref showAlertZone); break;
                    case "showhorzdist": ReadBool(e, ref showHorzDist); break;
                    case "showvertdist": ReadBool(e, ref showVertDist); break;
                    case "showclock": ReadBool(e, ref showClock); break;
                    case "rxrange": ReadInt(e, ref range); break;
                    case "selectedtarget": ReadString(e, ref selectedTarget); break;
                    case "senddecl": ReadBool(e, ref sendDeclaration); break;
                    case "notrack": ReadBool(e, ref noTracking); break;
                    // A clone is stored because e keeps moving over the siblings.
                    default: OtherChilds.Add(e.Clone()); break;
                }
            } while (e.MoveToNext());

            return true;
        }

        public override void Save(XmlWriter e)
        {
            e.WriteStartElement("flarm");
            // Enums are written as their integer values and flags as 1 or 0, so a true
            // CompetitionMode writes comp="1".
            e.WriteAttributeString("mode", ((int)Mode).ToString());
            e.WriteAttributeString("brg", ((int)BrgMode).ToString());
            e.WriteAttributeString("comp", CompetitionMode ? "1" : "0");
            e.WriteAttributeString("reduce", ReduceWarning ? "1" : "0");

            // These element names must match the cases in Load, including the spelling
            // showobstracle; otherwise the value lands in OtherChilds on the next load.
            WriteBool(e, "showtraffic", ShowTraffic);
            WriteInt(e, "showwarning", (int)ShowWarning);
            WriteBool(e, "showobstracle", ShowObstracle);
            WriteBool(e, "showalertzone", ShowAlertZone);
            WriteBool(e, "showhorzdist", ShowHorzDist);
            WriteBool(e, "showvertdist", ShowVertDist);
            WriteBool(e, "showclock", ShowClock);
            WriteInt(e, "rxrange", range);
            WriteString(e, "selectedtarget", SelectedTarget);
            WriteBool(e, "senddecl", SendDeclaration);
            WriteBool(e, "notrack", this.NoTracking);

            // Unknown elements kept by Load are written after the known ones, inside the flarm
            // element.
            SaveOthers(e);
            e.WriteEndElement();
        }
    }
}
