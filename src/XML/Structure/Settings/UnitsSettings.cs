/*
 * Holds display units for distance, altitude, speeds, pressure, load, weight, temperature and
 * volume, plus the coordinate format, the course reference, the UTC offset and the ballast units.
 * Setting System to Metric or Imperial runs a preset that assigns each of those eleven units
 * through its property. Every one of those setters switches System to Custom, and the System
 * setter then stores the requested value last. Editing a single unit later marks the system
 * Custom. The UTC offset is stored as a fraction of a day but shown in hours, and Load and Save
 * map everything to a "units" element.
 */
using System;
using System.Linq;
using GalveDex.Core;
using GalveDex.Core.Enums;

namespace GalveDex.XML.Structure.Settings
{
    [Serializable()]
    public class UnitsSettings : SettingsBase
    {
        UnitSystem system;
        UnitsDistance _Distance;
        UnitsDistance _Altitude;
        UnitsSpeed _Speed;
        UnitsSpeed _XCSpeed;
        UnitsSpeed _WindSpeed;
        UnitsSpeed _VertSpeed;
        UnitsPressure _Pressure;
        UnitsLoad _uLoad;
        UnitsWeight _Weight;
        UnitsTemp _Temp;
        UnitsVolume _Volume;
        UnitsLoLa _LoLaFormat;
        double _MagVar;
        bool _UseMagVar;
        /// <summary>
        /// Fraction of a day: one hour is 1/24, about 0.0417.
        /// </summary>
        double _UTCOffset;
        UnitsBalast _Ballast;
        UnitsDumpRate _BallastDumpRate;

        [System.ComponentModel.Category(" ")]
        [System.ComponentModel.DisplayName("Unit System")]
        public UnitSystem System
        {
            get { return this.system; }
            // The preset runs before the field is assigned because each unit setter it calls sets
            // System to Custom. The final assignment overwrites that. Choosing Custom directly
            // changes no units.
            set
            {
                switch (value)
                {
                    case UnitSystem.Metric:
                        SetToMetric();
                        break;
                    case UnitSystem.Imperial:
                        SetToImperial();
                        break;
                }
                this.system = value;
            }
        }
        [System.ComponentModel.Category("Units")]
        public CustomDistanceUnits Distance
        {
            // The stored UnitsDistance is cast by number, so the shown value depends on both enums
            // giving matching members the same number.
            get { return (CustomDistanceUnits)_Distance; }
            set
            {
                _Distance = (UnitsDistance)value;
                // Any manual unit change through this or the other ten unit setters marks the
                // system as Custom.
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        public CustomAltitudeUnits Altitude
        {
            // Altitude shares the UnitsDistance storage type with distance and is cast the same
            // way.
            get { return (CustomAltitudeUnits)_Altitude; }
            set
            {
                _Altitude = (UnitsDistance)value;
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        public UnitsSpeed Speed
        {
            get { return _Speed; }
            set
            {
                _Speed = value;
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        [System.ComponentModel.DisplayName("XC Speed")]
        public UnitsSpeed XCSpeed
        {
            get { return _XCSpeed; }
            set
            {
                _XCSpeed = value;
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        [System.ComponentModel.DisplayName("Wind Speed")]
        public UnitsSpeed WindSpeed
        {
            get { return _WindSpeed; }
            set
            {
                _WindSpeed = value;
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        [System.ComponentModel.DisplayName("Vertical Speed")]
        public UnitsSpeed VertSpeed
        {
            get { return _VertSpeed; }
            set
            {
                _VertSpeed = value;
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        public UnitsPressure Pressure
        {
            get { return _Pressure; }
            set
            {
                _Pressure = value;
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        [System.ComponentModel.DisplayName("Load")]
        public UnitsLoad uLoad
        {
            get { return _uLoad; }
            set
            {
                _uLoad= value;
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        public UnitsWeight Weight
        {
            get { return _Weight; }
            set
            {
                _Weight = value;
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        public UnitsTemp Temperature
        {
            get { return _Temp; }
            set
            {
                _Temp = value;
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        public UnitsVolume Volume
        {
            get { return _Volume; }
            set
            {
                _Volume = value;
                this.System = UnitSystem.Custom;
            }
        }
        [System.ComponentModel.Category("Units")]
        [System.ComponentModel.DisplayName("Latitude/Longitude")]
        public UnitsLoLa LoLaFormat
        {
            // Unlike the unit setters, this does not change System; neither do MagVar, course, UTC
            // offset or the ballast settings.
            get { return _LoLaFormat; }
            set
            {
                _LoLaFormat = value;
            }
        }
        /// <summary>
        /// Hidden from the property grid. Init starts it at Globals.NODATA.
        /// </summary>
        [System.ComponentModel.Category("?")]
        [System.ComponentModel.DisplayName("Mag Var")]
        [System.ComponentModel.TypeConverter(typeof(DoubleNodataConverter))]
        [System.ComponentModel.Browsable(false)]
        public double MagVar
        {
            get { return _MagVar; }
            set
            {
                _MagVar = value;
            }
        }
        [System.ComponentModel.Category("Units")]
        [System.ComponentModel.DisplayName("Course")]
        public UnitsCourse UseMagVar
        {
            // true maps to Magnetic and false to Geographic.
            get { return _UseMagVar? UnitsCourse.Magnetic : UnitsCourse.Geographic; }
            set
            {
                // Any value other than Magnetic stores false.
                _UseMagVar = (value == UnitsCourse.Magnetic);
            }
        }
        [System.ComponentModel.Category("Units")]
        [System.ComponentModel.DisplayName("UTC Offset")]
        public double UTCOffset
        {
            // Converts the day fraction to hours, e.g. 0.125 gives 3.
            get { return _UTCOffset * 24; }
            set
            {
                // Rounds to the nearest half hour, e.g. 5.7 * 2 = 11.4, which rounds to 11, giving
                // 5.5. Math.Round sends midpoints to even numbers, so 5.75 gives 6.0 and 5.25
                // gives 5.0.
                double d = Math.Round(value*2)/2.0;
                // Clamped to -14..14 hours.
                d = Math.Min(Math.Max(d, -14), 14);
                // Stored as a day fraction, e.g. 5.5 / 24 ≈ 0.229.
                _UTCOffset = d / 24;
            }
        }
        [System.ComponentModel.Category("Units")]
        public UnitsBalast Ballast
        {
            get { return _Ballast; }
            set { _Ballast = value; }
        }
        [System.ComponentModel.Category("Units")]
        public UnitsDumpRate BallastDumpRate
        {
            get { return _BallastDumpRate; }
            set { _BallastDumpRate = value; }
        }

        public UnitsSettings()
        {
            Init();
            this.Text = "Units";
        }

        public override void Init()
        {
            // The UTC offset goes through its setter (0 stays 0), but _UseMagVar is written to the
            // field.
            this.UTCOffset = 0;
            this.MagVar = Globals.NODATA;
            this._UseMagVar = false;
            this.LoLaFormat = UnitsLoLa.DDMMmmm;
            this.Ballast = UnitsBalast.Overload;
            this.BallastDumpRate = UnitsDumpRate.PerMinute;
            // Set last. This runs SetToMetric, which fills all eleven unit fields, and leaves
            // System as Metric.
            this.System = UnitSystem.Metric;
        }

        public override bool Load(System.Xml.XPath.XPathNavigator e)
        {
            OtherChilds.Clear();
            if (!e.HasChildren)
                return false;

            // One scratch value serves both time zone elements. If both appear, the later one in
            // the document wins.
            int tzone = 0;
            e.MoveToFirstChild();
            do
            {
                switch (e.LocalName)
                {
                    case "dist":
                        // The parse helpers write straight into the fields by ref, so loading
                        // changes no System value. It stays as it was, e.g. Metric after
                        // construction, even if the loaded units are imperial.
                        Globals.ParseDistanceUnit(e.Value, ref _Distance);
                        break;
                    case "alt":
                        Globals.ParseDistanceUnit(e.Value, ref _Altitude);
                        break;
                    case "speed":
                        Globals.ParseSpeedUnit(e.Value, ref _Speed);
                        break;
                    case "xcspeed":
                        Globals.ParseSpeedUnit(e.Value, ref _XCSpeed);
                        break;
                    case "wind":
                        Globals.ParseSpeedUnit(e.Value, ref _WindSpeed);
                        break;
                    case "vertspeed":
                        Globals.ParseSpeedUnit(e.Value, ref _VertSpeed);
                        break;
                    case "pressure":
                        Globals.ParsePressureUnit(e.Value, ref _Pressure);
                        break;
                    case "load":
                        Globals.ParseLoadUnit(e.Value, ref _uLoad);
                        break;
                    case "weight":
                        Globals.ParseWeightUnit(e.Value, ref _Weight);
                        break;
                    case "temp":
                        Globals.ParseTemperatureUnit(e.Value, ref _Temp);
                        break;
                    case "volume":
                        Globals.ParseVolumeUnit(e.Value, ref _Volume);
                        break;
                    case "lolafmt":
                        ReadEnum<UnitsLoLa>(e, ref _LoLaFormat);
                        break;
                    case "ballast":
                        ReadEnum<UnitsBalast>(e, ref _Ballast);
                        break;
                    case "ballastdumprate":
                        ReadEnum<UnitsDumpRate>(e, ref _BallastDumpRate);
                        break;
                    case "timezone":
                        // Hours: tzone = 2 gives 7200 / 86400.0 ≈ 0.0833, i.e. 2/24. This path
                        // skips the half-hour rounding and the ±14 clamp of the UTCOffset setter.
                        if (ReadInt(e, ref tzone))
                            _UTCOffset = tzone * 3600 / 86400.0;
                        break;
                    case "timezonesec":
                        // Seconds: 19800 gives 0.229, i.e. 5.5 hours. This path also skips the
                        // setter's rounding and clamp.
                        if (ReadInt(e, ref tzone))
                            _UTCOffset = tzone / 86400.0;
                        break;
                    case "magvar":
                        // Read raw; NODATA or any other value is kept as is.
                        ReadDouble(e, ref _MagVar);
                        break;
                    case "usemagvar":
                        ReadBool(e, ref this._UseMagVar);
                        break;
                    default:
                        OtherChilds.Add(e.Clone());
                        break;
                }
            } while (e.MoveToNext());

            return true;
        }

        /// <summary>
        /// Units are written as strings through the Globals converters and the enums as ints. The
        /// time zone is always written as "timezonesec", so a file loaded with "timezone" is saved
        /// in seconds.
        /// </summary>
        public override void Save(System.Xml.XmlWriter e)
        {
            e.WriteStartElement("units");

            // Casts the shown enum back to UnitsDistance, the inverse of the getter's cast.
            WriteString(e, "dist", Globals.DistanceUnitToString((UnitsDistance)this.Distance));
            WriteString(e, "alt", Globals.DistanceUnitToString((UnitsDistance)this.Altitude));
            WriteString(e, "speed", Globals.SpeedUnitToString(this.Speed));
            WriteString(e, "xcspeed", Globals.SpeedUnitToString(this.XCSpeed));
            WriteString(e, "wind", Globals.SpeedUnitToString(this.WindSpeed));
            WriteString(e, "vertspeed", Globals.SpeedUnitToString(this.VertSpeed));
            WriteString(e, "pressure", Globals.PressureUnitToString(this.Pressure));
            WriteString(e, "load", Globals.LoadUnitToString(this.uLoad));
            WriteString(e, "weight", Globals.WeightUnitToString(this.Weight));
            WriteString(e, "temp", Globals.TemperatureUnitToString(this.Temperature));
            WriteString(e, "volume", Globals.VolumeUnitToString(this.Volume));
            // Written as numbers; Load reads these three back with ReadEnum.
            WriteInt(e, "lolafmt", (int)this.LoLaFormat);
            WriteInt(e, "ballast", (int)this.Ballast);
            WriteInt(e, "ballastdumprate", (int)this.BallastDumpRate);
            // Converts back to whole seconds, e.g. 5.5 / 24 * 86400 = 19800.
            WriteInt(e, "timezonesec", (int)Math.Round(_UTCOffset * 86400));
            WriteDouble(e, "magvar", this.MagVar);
            WriteBool(e, "usemagvar", _UseMagVar);

            SaveOthers(e);

            e.WriteEndElement();
        }

        /// <summary>
        /// Assigns through the properties, so each line sets System to Custom. The calling System
        /// setter then stores Metric.
        /// </summary>
        private void SetToMetric()
        {
            Distance = CustomDistanceUnits.Km;
            Altitude = CustomAltitudeUnits.M;
            Speed = UnitsSpeed.Kph;
            XCSpeed = UnitsSpeed.Kph;
            WindSpeed = UnitsSpeed.Kph;
            VertSpeed = UnitsSpeed.Ms;
            Pressure = UnitsPressure.Mbar;
            uLoad = UnitsLoad.KgM2;
            Weight = UnitsWeight.Kg;
            Temperature = UnitsTemp.Celsius;
            Volume = UnitsVolume.Liter;
        }

        /// <summary>
        /// This preset keeps XCSpeed in kph while the other speeds are in knots, including vertical
        /// speed.
        /// </summary>
        private void SetToImperial()
        {
            Distance = CustomDistanceUnits.Nm;
            Altitude = CustomAltitudeUnits.Ft;
            Speed = UnitsSpeed.Kts;
            XCSpeed = UnitsSpeed.Kph;
            WindSpeed = UnitsSpeed.Kts;
            VertSpeed = UnitsSpeed.Kts;
            Pressure = UnitsPressure.InHg;
            uLoad = UnitsLoad.LbFt2;
            Weight = UnitsWeight.Lbs;
            Temperature = UnitsTemp.Farnheit;
            Volume = UnitsVolume.Gallon;
        }
    }
}
