/*
 * Holds five groups of warning settings: airspace, altitude, time alarm, waypoint distance and
 * landing gear. Each is a SettingsBase whose attributed properties set its category, label and
 * value converter in a property grid. Each constructor calls Init to fill in defaults before
 * setting Text, and a later Load overwrites only the values found in the XML. Load walks the
 * children of the group's element and writes straight into backing fields. Save writes one wrapper
 * element with a child per value. The airspace, altitude, waypoint and gear groups keep
 * unrecognised children in OtherChilds and write them back through SaveOthers.
 */
using System;
using System.Collections.Generic;
using GalveDex.Core;
using GalveDex.Core.Converters;
using AirClasses = GalveDex.Core.AsElement;
using static GalveDex.Core.Enums.Units;
using System.Xml;
using System.Xml.XPath;
using System.Drawing.Design;
using System.ComponentModel;

namespace GalveDex.XML.Structure.Settings
{
	[Serializable]
	public class AirspaceWarningsSettings : SettingsBase
	{
		private bool showAsWarning;
		private bool confirmAsWarning;
		/// <summary>
		/// One flag per airspace kind, indexed 0 to 16. This array is what Save writes as
		/// "warnzones" and what Load fills from it, so the order of its indices is the stored
		/// format.
		/// </summary>
		private bool[] warnAirspace = new bool[17]; 
		private int asWarnMeTime;
        private double asWarnMeDis;
        private double asWarnMeAlt;
		private int asWarningMinutesOff;

		[Category(" ")]
		[DisplayName("Show")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool ShowAsWarning
		{
			get { return this.showAsWarning; }
			set { this.showAsWarning = value; }
		}

		[Category(" ")]
		[DisplayName("Confirm dismiss")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool ConfirmAsWarning
		{
			get { return this.confirmAsWarning; }
			set { this.confirmAsWarning = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Class A")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool ClassA
		{
			get { bool val = warnAirspace[0]; return val; }
			set { warnAirspace[0] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Class B")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool ClassB
		{
			get { bool val = warnAirspace[1]; return val; }
			set { warnAirspace[1] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Class C")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool ClassC
		{
			get { bool val = warnAirspace[2]; return val; }
			set { warnAirspace[2] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Class D")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool ClassD
		{
			get { bool val = warnAirspace[3]; return val; }
			set { warnAirspace[3] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("ClassE")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool ClassE
		{
			get { bool val = warnAirspace[4]; return val; }
			set { warnAirspace[4] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("ClassF")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool ClassF
		{
			get { bool val = warnAirspace[5]; return val; }
			set { warnAirspace[5] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Control Zone")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool ControlZone
		{
			get { bool val = warnAirspace[6]; return val; }
			set { warnAirspace[6] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Restricted Zone")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool RestrictedZone
		{
			get { bool val = warnAirspace[7]; return val; }
			set { warnAirspace[7] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Prohibited Zone")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool ProhibitedZone
		{
			get { bool val = warnAirspace[8]; return val; }
			set { warnAirspace[8] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Dangerous Zone")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool DangerousZone
		{
			get { bool val = warnAirspace[9]; return val; }
			set { warnAirspace[9] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("GliderSector")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool GliderSector
		{
			get { bool val = warnAirspace[10]; return val; }
			set { warnAirspace[10] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Airway")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool Airway
		{
			get { bool val = warnAirspace[11]; return val; }
			set { warnAirspace[11] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Transponder Mandatory Zone")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool TransponderMandatoryZone
		{
			get { bool val = warnAirspace[12]; return val; }
			set { warnAirspace[12] = value; }
		}

		[Category("Classes and types")]
		[DisplayName("Military Zone")]
		[TypeConverter(typeof(OnOffConverter))]
		public bool MilitaryZone
		{
			get { bool val = warnAirspace[13]; return val; }
			set { warnAirspace[13] = value; }
		}

        /// <summary>
        /// RadioMandatoryZone uses index 15, NOTAM uses 16 and Other uses 14, so the order of these
        /// properties differs from the order of their array slots.
        /// </summary>
        [Category("Classes and types")]
        [DisplayName("Radio Mandatory Zone")]
        [TypeConverter(typeof(OnOffConverter))]
        public bool RadioMandatoryZone
        {
            get { bool val = warnAirspace[15]; return val; }
            set { warnAirspace[15] = value; }
        }

        [Category("Classes and types")]
        [DisplayName("NOTAM")]
        [TypeConverter(typeof(OnOffConverter))]
        public bool NOTAM
        {
            get { bool val = warnAirspace[16]; return val; }
            set { warnAirspace[16] = value; }
        }

        [Category("Classes and types")]
        [DisplayName("Other")]
        [TypeConverter(typeof(OnOffConverter))]

        public bool Other
		{
			get { bool val = warnAirspace[14]; return val; }
			set { warnAirspace[14] = value; }
		}

        

		[Category(" ")]
		[DisplayName("Time [s]")]
		public int AsWarnMeTime
		{
			get { return this.asWarnMeTime; }
			// Clamped to the range 1 to 300 seconds, so 0 becomes 1 and 500 becomes 300.
			set { this.asWarnMeTime = Math.Min(Math.Max(value, 1), 300); } // 5 min
        }

		[Category(" ")]
		[DisplayName("Horizontal buffer [m]")]
        [TypeConverter(typeof(SpinZoomConverter))]
		public double AsWarnMeDis
		{
			get { return this.asWarnMeDis; }
			// Clamped to the range 1 to 2000, so a value of 2500 is stored as 2000.
			set { this.asWarnMeDis = Math.Min(Math.Max(value, 1), 2000); } // at least 1m
        }

		[Category(" ")]

		[DisplayName("Vertical buffer [m]")]
		public double AsWarnMeAlt
		{
            get { return this.asWarnMeAlt; }
            // Clamped to the range 0 to 200, so a negative value becomes 0 and 350 becomes 200.
            set { this.asWarnMeAlt = Math.Min(Math.Max(value, 0), 200); } // >= 0
        }

		[Category(" ")]
		[DisplayName("Dismiss for [min]")]
		public int AsWarningMinutesOff
		{
			get { return this.asWarningMinutesOff; }
			// Clamped to the range 1 to 10, so 0 becomes 1 and 15 becomes 10.
			set { this.asWarningMinutesOff = Math.Min(Math.Max(value, 1), 10); } // 10 min
        }
		
		public AirspaceWarningsSettings()
		{
			// Init must run before Load, because Load changes only the entries present in the XML
			// and leaves the defaults in every other slot.
			Init();
			this.Text = "Airspace Warnings";
		}

		public override void Init()
		{
			// Clears every flag first, so any slot that is not listed below starts switched off.
			for(int i=0; i<this.warnAirspace.Length; i++)
				this.warnAirspace[i] = false;

			// These indices come from casting the AirClasses enum, while the properties above use
			// literal indices. The two only line up when the enum values equal those literals.
			this.warnAirspace[(int)AirClasses.ClassA] = true;
			this.warnAirspace[(int)AirClasses.ClassB] = true;
			this.warnAirspace[(int)AirClasses.ClassC] = true;
			this.warnAirspace[(int)AirClasses.ClassD] = true;
			this.warnAirspace[(int)AirClasses.ControlZone] = true;
			this.warnAirspace[(int)AirClasses.RestrictedZone] = true;
			this.warnAirspace[(int)AirClasses.ProhibitedZone] = true;
			this.warnAirspace[(int)AirClasses.DangerousZone] = true;
			this.warnAirspace[(int)AirClasses.Airway] = true;
			this.warnAirspace[(int)AirClasses.TransponderMandatoryZone] = true;
			this.warnAirspace[(int)AirClasses.Other] = true;
			this.warnAirspace[(int)AirClasses.MilitaryZone] = true;
            this.warnAirspace[(int)AirClasses.RadioMandatoryZone] = true;
			
			// Goes through the clamping setters. The values given here already fall inside each
			// range.
			this.AsWarningMinutesOff = 5;

			this.AsWarnMeTime = 180;
			this.AsWarnMeAlt = 100;
			this.AsWarnMeDis = 1000;

			this.ShowAsWarning = true;
			this.ConfirmAsWarning = false;
		}

        /// <summary>
        /// Returns false and leaves the navigator where it was when the element has no children.
        /// Otherwise it moves the navigator onto the first child and walks its siblings, so the
        /// caller's navigator ends on the last child. The Read helpers write into the backing
        /// fields, so the clamping in the property setters does not apply to loaded values.
        /// </summary>
        public override bool Load(XPathNavigator e)
        {
            // Cleared first so that a repeated Load does not pile up unknown children from earlier
            // calls.
            OtherChilds.Clear();
            if (!e.HasChildren) return false;

            e.MoveToFirstChild();
            do
            {
                switch (e.LocalName)
                {
                    case "enable":
                        SettingsBase.ReadBool(e, ref showAsWarning);
                        break;
                    case "confirm":
                        SettingsBase.ReadBool(e, ref confirmAsWarning);
                        break;
                    case "warnzones":
                        // Each character maps to one flag: '1' gives true and any other character
                        // gives false. At most 17 characters are read, and flags past the end of a
                        // shorter string keep their current value. For example, "10" sets index 0
                        // on and index 1 off, and leaves indices 2 to 16 unchanged.
                        string str = e.Value;
                        int len = Math.Min(17, str.Length);
                        for (int i = 0; i < len; i++) warnAirspace[i] = (str[i] == '1');
                        break;
                    case "offtime":
                        SettingsBase.ReadInt(e, ref asWarningMinutesOff); 
                        break;
                    case "warnmetime":
                        SettingsBase.ReadInt(e, ref asWarnMeTime);
                        break;
                    case "warnmealt":
                        SettingsBase.ReadDouble(e, ref asWarnMeAlt); 
                        break;
                    case "warnmedis":
                        SettingsBase.ReadDouble(e, ref asWarnMeDis);
                        break;
                    default:
                        // Unknown elements are cloned, because the navigator itself keeps moving.
                        OtherChilds.Add(e.Clone());
                        break;
                }
            }
            while (e.MoveToNext());

            return true;
        }

        public override void Save(XmlWriter e)
        {
            e.WriteStartElement("airspacewarnings");
            SettingsBase.WriteBool(e, "enable", ShowAsWarning);
            SettingsBase.WriteBool(e, "confirm", ConfirmAsWarning);
            // The flags go out as one "warnzones" element, which Load reads back one character per
            // flag.
            SettingsBase.WriteBoolArray(e, "warnzones", warnAirspace);
            SettingsBase.WriteInt(e, "offtime", AsWarningMinutesOff);
            SettingsBase.WriteInt(e, "warnmetime", AsWarnMeTime);
            SettingsBase.WriteDouble(e, "warnmealt", AsWarnMeAlt);
            SettingsBase.WriteDouble(e, "warnmedis", AsWarnMeDis);
            // Unknown children collected by Load are written after the known ones, inside the same
            // wrapper element.
            this.SaveOthers(e);
            e.WriteEndElement();
        }
    }

	[Serializable]
	public class AltWarningsSettings : SettingsBase
	{
		public enum AltWarnFrom
		{
			Below,
			Above
		}

        [TypeConverter(typeof(EnumDescConverter))]
        public enum AltWarnUnit
        {
            [Description("ft MSL")]
            FTMSL,
            [Description("m MSL")]
            MMSL,
            [Description("FL")]
            FL,
            [Description("ft AGL")]
            FTAGL,
            [Description("m AGL")]
            MAGL

        }
	
		/// <summary>
		/// One altitude threshold. dAlt is kept in a base unit, and Altitude shows it converted by
		/// the factor that GetK chooses from the unit.
		/// </summary>
		[Serializable]
        [TypeConverter(typeof(ExpandableObjectConverter))]
		public class SAltWarnItem
		{
			public double dAlt;
			public int iUnit;
			public AltWarnFrom eFrom;

			public SAltWarnItem()
			{
				dAlt = 0;
				iUnit = 0;
				eFrom = AltWarnFrom.Above;
			}

            /// <summary>
            /// Getting multiplies by the factor and rounds to 5 decimals. Setting rounds the input
            /// to a whole number and then divides by the factor. With metre units the factor is 1,
            /// so setting 152.7 stores dAlt = 153. RefreshProperties makes the grid redraw every
            /// row, because changing Unit changes the number Altitude shows.
            /// </summary>
            [RefreshProperties(RefreshProperties.All)]
			public double Altitude
			{
				get { return Math.Round(dAlt * GetK() * 100000) / 100000; }
				set { dAlt = Math.Round(value) / GetK(); }
			}

			[RefreshProperties(RefreshProperties.All)]
            public AltWarnUnit Unit
			{
                // Changing the unit does not change dAlt. It only changes the factor used to
                // display it.
                get { return (AltWarnUnit)iUnit; }
				set { iUnit = (int)value; }
			}

			public override string  ToString()
			{
				// A threshold of zero or below counts as switched off.
				return dAlt > 0 ? "On" : "Off";
			}
		
			private double GetK()
			{
				// Picks the factor by unit. Feet-based units share M2FT, metre-based units use 1,
				// and FL has its own constant.
				switch (Unit)
				{
                    case AltWarnUnit.FL: // convert to m MSL
						return 0.032808399;
                    case AltWarnUnit.FTMSL: // convert to m MSL
                    case AltWarnUnit.FTAGL: // convert to m AGL
						return M2FT;
                    case AltWarnUnit.MMSL:
                    case AltWarnUnit.MAGL:
						return 1;
					default:
						// Reached only when iUnit is outside the enum, for example a unit number
						// loaded from XML. The factor then follows the program's default altitude
						// unit.
						return DefaultUnits.Altitude == CustomAltitudeUnits.Ft ? M2FT : 1;
				}
			}
		}
        
        /// <summary>
        /// The number of items per direction. Indices 0 to ALTWARN_COUNT-1 are the "below" items
        /// and the next ALTWARN_COUNT are the "above" items.
        /// </summary>
        const int ALTWARN_COUNT = 2;

		private int altWarnMeTime;
		private int altVertBuffer;
		private SAltWarnItem[] AltWarnings = new SAltWarnItem[2* ALTWARN_COUNT];

		[DisplayName("Time [s]")]
		[Category(" ")]
		public int AltWarnMeTime
		{
			get { return this.altWarnMeTime; }
			// Clamped to the range 1 to 300 seconds. AltVertBuffer below is stored unclamped.
			set { this.altWarnMeTime = Math.Min(Math.Max(value, 1), 300); } // min 1s, max 5 min
		}

		[DisplayName("Vertical buffer [m]")]
		[Category(" ")]
		public int AltVertBuffer
		{
			get { return this.altVertBuffer; }
			set { this.altVertBuffer = value; }
		}

		[DisplayName("Below 1")]
		[Category("Approaching from")]
		public SAltWarnItem Below1
		{
			get { return this.AltWarnings[0]; }
			set { this.AltWarnings[0] = value; }
		}

		[DisplayName("Below 2")]
		[Category("Approaching from")]
		public SAltWarnItem Below2
		{
			get { return this.AltWarnings[1]; }
			set { this.AltWarnings[1] = value; }
		}

		[DisplayName("Above 1")]
		[Category("Approaching from")]
		public SAltWarnItem Above1
		{
			// The above items start at offset ALTWARN_COUNT, so Above1 is slot 2 and Above2 is
			// slot 3.
			get { return this.AltWarnings[ALTWARN_COUNT]; }
			set { this.AltWarnings[ALTWARN_COUNT] = value; }
		}

		[DisplayName("Above 2")]
		[Category("Approaching from")]
		public SAltWarnItem Above2
		{
			get { return this.AltWarnings[ALTWARN_COUNT + 1]; }
			set { this.AltWarnings[ALTWARN_COUNT + 1] = value; }
		}
		
		public AltWarningsSettings()
		{
			Init();
			this.Text = "Altitude Warnings";
		}

		public override void Init()
		{
			this.AltWarnMeTime = 60;
			this.AltVertBuffer = 50;

			// Builds fresh items and sets eFrom by index. Load and Save derive each item's element
			// name from eFrom, so this split fixes the names below0, below1, above0 and above1.
			for (int i = 0; i < AltWarnings.Length; ++i)
			{
				AltWarnings[i] = new SAltWarnItem();
				AltWarnings[i].dAlt = 0;
				AltWarnings[i].iUnit = (int)AltWarnUnit.MMSL;
				AltWarnings[i].eFrom = (i < ALTWARN_COUNT) ? AltWarnFrom.Below : AltWarnFrom.Above;
			}
		}

        /// <summary>
        /// Reads warnmetime and vertbuff directly. Any other child is matched against the four item
        /// names, and names that match nothing go to OtherChilds.
        /// </summary>
        public override bool Load(XPathNavigator e)
        {
            OtherChilds.Clear();
            if (!e.HasChildren) return false;

            // Records which item names have already been read, so that only the first of several
            // duplicate elements takes effect.
            List<string> loaded = new List<string>();
            e.MoveToFirstChild();
            do
            {
                switch (e.LocalName)
                {
                    case "warnmetime":
                        SettingsBase.ReadInt(e, ref altWarnMeTime);
                        break;
                    case "vertbuff":
                        SettingsBase.ReadInt(e, ref altVertBuffer);
                        break;
                    default:
                        {
                            bool iswit = false;
                            string what;
                            for (int i = 0; i < AltWarnings.Length; ++i)
                            {
                                SAltWarnItem item = AltWarnings[i];
                                // An above item's number is its offset from ALTWARN_COUNT. Slot 3
                                // gives "above1", and slot 1 gives "below1".
                                if (item.eFrom == AltWarnFrom.Above) what = "above" + (i - ALTWARN_COUNT);
                                else what = "below" + i;

                                if (e.LocalName == what)
                                {
                                    if (!loaded.Contains(what))
                                    {
                                        // A missing or unreadable attribute leaves the current
                                        // value in place. eFrom is never read from the XML.
                                        item.dAlt = Tools.ReadDoubleAttrDef(e, "alt", item.dAlt);
                                        item.iUnit = Tools.ReadIntAttrDef(e, "unit", item.iUnit);
                                        loaded.Add(what);
                                    }

                                    // A duplicate still counts as matched, so it is dropped rather
                                    // than stored in OtherChilds.
                                    iswit = true;
                                    break;
                                }
                            }

                            if (!iswit)
                                OtherChilds.Add(e.Clone());
                        } break;
                }
            }
            while (e.MoveToNext());

            return true;
        }

		public override void Save(XmlWriter e)
		{
			e.WriteStartElement("altwarnings");

			SettingsBase.WriteInt(e, "warnmetime", AltWarnMeTime);
			SettingsBase.WriteInt(e, "vertbuff", AltVertBuffer);
			
			// Writes all four items, including switched-off ones, using the same naming rule that
			// Load matches against.
			for (int i = 0; i < AltWarnings.Length; ++i)
			{
				SAltWarnItem item = AltWarnings[i];

				string what;
				if (item.eFrom == AltWarnFrom.Above) what = "above" + (i - ALTWARN_COUNT);
				else what = "below" + i;

				e.WriteStartElement(what);
				e.WriteAttributeString("alt", Tools.DoubleToString(item.dAlt));
				e.WriteAttributeString("unit", item.iUnit.ToString());
				e.WriteEndElement();
			}

			this.SaveOthers(e);
			e.WriteEndElement();
		}
	}

	[Serializable]
	public class TimeWarningsSettings : SettingsBase
	{
		const int TIMEALARM_N = 3;

		private CTimeAlarmSettings[] timeAlarm = new CTimeAlarmSettings[TIMEALARM_N];
		
		[Category(" ")]
		[DisplayName("Alarm 1")]
		public CTimeAlarmSettings a1
		{
			get { return this.timeAlarm[0]; }
			set { this.timeAlarm[0] = value; }
		}

		[Category(" ")]
		[DisplayName("Alarm 2")]
		public CTimeAlarmSettings a2
		{
			get { return this.timeAlarm[1]; }
			set { this.timeAlarm[1] = value; }
		}
		
		[Category(" ")]
		[DisplayName("Alarm 3")]
		public CTimeAlarmSettings a3
		{
			get { return this.timeAlarm[2]; }
			set { this.timeAlarm[2] = value; }
		}
		
		public TimeWarningsSettings()
		{
			Init();
			this.Text = "Time Alarm Warnings";
		}

		public override void Init()
		{
			for (int i = 0; i < TIMEALARM_N; ++i)
			{
				// The default periods are 5, 10 and 15 for alarms 0, 1 and 2. Each alarm starts
				// disabled with an empty name.
				timeAlarm[i] = new CTimeAlarmSettings();
				timeAlarm[i].enabled = false;
				timeAlarm[i].Name = "";
				timeAlarm[i].Period = 5 * (i + 1);
				timeAlarm[i].HoursMinutes = "--:--";
			}
		}

        /// <summary>
        /// Looks each expected child up by name instead of walking siblings, and returns the
        /// navigator to the parent after each one. Missing children leave the current value in
        /// place. Children with other names are not collected.
        /// </summary>
        public override bool Load(XPathNavigator e)
        {
            OtherChilds.Clear();
            if (!e.HasChildren) return false;

            // These are shared across all reads. Each value is assigned only when the Read call
            // reports success, so a leftover value from an earlier read is never applied.
            bool value = false;
            int ivalue = 0;
            for (int i = 0; i < TIMEALARM_N; ++i)
            {
                if (e.MoveToChild("enable" + i, ""))
                {
                    if (SettingsBase.ReadBool(e, ref value)) timeAlarm[i].enabled = value;
                    e.MoveToParent();
                }
                if (e.MoveToChild("name" + i, ""))
                {
                    // The name is taken as raw text, with no parsing.
                    if (e.Value != null) timeAlarm[i].Name = e.Value;
                    e.MoveToParent();
                }
                if (e.MoveToChild("period" + i, ""))
                {
                    // The parsed values go into the period, iHours and iMinutes members rather
                    // than through Period and HoursMinutes.
                    if (SettingsBase.ReadInt(e, ref ivalue)) timeAlarm[i].period = ivalue;
                    e.MoveToParent();
                }
                if (e.MoveToChild("h" + i, ""))
                {
                    if (SettingsBase.ReadInt(e, ref ivalue)) timeAlarm[i].iHours = ivalue;
                    e.MoveToParent();
                }
                if (e.MoveToChild("m" + i, ""))
                {
                    if (SettingsBase.ReadInt(e, ref ivalue)) timeAlarm[i].iMinutes = ivalue;
                    e.MoveToParent();
                }
            }

            return true;
        }

		public override void Save(XmlWriter e)
		{
			e.WriteStartElement("timewarnings");

			for (int i = 0; i < TIMEALARM_N; ++i)
			{
				SettingsBase.WriteBool(e, "enable" + i, timeAlarm[i].enabled);
				// An empty name is not written, so on load that alarm keeps whatever name it
				// already has.
				if (!string.IsNullOrEmpty(timeAlarm[i].Name))
					SettingsBase.WriteString(e, "name" + i, timeAlarm[i].Name);
				SettingsBase.WriteInt(e, "period" + i, timeAlarm[i].period);
				SettingsBase.WriteInt(e, "h" + i, timeAlarm[i].iHours);
				SettingsBase.WriteInt(e, "m" + i, timeAlarm[i].iMinutes);
			}

			e.WriteEndElement();
		}
	}

	[Serializable]
	public class WaypointWarningSettings : SettingsBase
	{
		private bool wpDistWarn;
		private double wpDistDistance;

		[DisplayName("Show warning")]
		[TypeConverter(typeof(YesNoConverter))]
		[Category(" ")]
		public bool WpDistWarn
		{
			get { return this.wpDistWarn; }
			set { this.wpDistWarn = value; }
		}

		[Category(" ")]
		[DisplayName("Distance [m]")]
		public double WpDistDistance
		{
			get { return this.wpDistDistance; }
			set { this.wpDistDistance = value; }
		}
		
		public WaypointWarningSettings()
		{
			Init();
			this.Text = "Waypoint Warnings";
		}

		public override void Init()
		{
			this.wpDistWarn = true;
			this.wpDistDistance = 3000;
		}

        public override bool Load(XPathNavigator nav)
        {
            OtherChilds.Clear();
            if (!nav.HasChildren) return false;

            nav.MoveToFirstChild();
            do
            {
                switch (nav.LocalName)
                {
                    case "enabled":
                        // Here the Read helpers take the node's text value rather than the
                        // navigator.
                        SettingsBase.ReadBool(nav.Value, ref wpDistWarn);
                        break;
                    case "distance":
                        SettingsBase.ReadDouble(nav.Value, ref wpDistDistance);
                        break;
                    default:
                        OtherChilds.Add(nav.Clone());
                        break;
                }
            }
            while (nav.MoveToNext());

            return true;
        }


        public override void Save(XmlWriter e)
        {
            // The stored element name is "distancewarnings", not a name based on the class.
            e.WriteStartElement("distancewarnings");
            SettingsBase.WriteBool(e, "enabled", WpDistWarn);
            SettingsBase.WriteDouble(e, "distance", wpDistDistance);
            this.SaveOthers(e);
            e.WriteEndElement();
        }
	}

    [Serializable]
    public class GearWarningSettings : SettingsBase
    {
        private bool showGearWarnAlt;
        private double gearWarnAlt;
        
        [Category(" ")]
        [DisplayName("Show warning")]
        [TypeConverter(typeof(YesNoConverter))]
        public bool ShowGearWarnAlt
        {
            get { return this.showGearWarnAlt; }
            set { this.showGearWarnAlt = value; }
        }

        [Category(" ")]
        [DisplayName("AGL [m]")]
        public double GearWarnAlt
        {
            get { return this.gearWarnAlt; }
            set { this.gearWarnAlt = value; }
        }
        
        public GearWarningSettings()
        {
            Init();
            this.Text = "Gear Warnings";
        }

        public override void Init()
        {
            this.showGearWarnAlt = true;
            this.gearWarnAlt = 200;
        }


        /// <summary>
        /// Follows the same sibling walk as the airspace group. "enable" and "agl" go into the
        /// backing fields, and other children are kept for SaveOthers.
        /// </summary>
        public override bool Load(XPathNavigator e)
        {
            OtherChilds.Clear();
            if (!e.HasChildren) return false;
 
            e.MoveToFirstChild();
            do
            {
                switch (e.LocalName)
                {
                    case "enable":
                        SettingsBase.ReadBool(e, ref this.showGearWarnAlt);
                        break;
                    case "agl":
                        SettingsBase.ReadDouble(e, ref this.gearWarnAlt);
                        break;
                    default:
                        OtherChilds.Add(e.Clone());
                        break;
                }
            }
            while (e.MoveToNext());

            return true;

        }

        public override void Save(XmlWriter e)
        {
            e.WriteStartElement("gearwarnings");
            SettingsBase.WriteBool(e, "enable", ShowGearWarnAlt);
            SettingsBase.WriteDouble(e, "agl", GearWarnAlt);
            this.SaveOthers(e);
            e.WriteEndElement();
        }
    }
}
