/*
 * Holds one observation zone: a direction style, two radii, three angles, several flags and an
 * elevation. The angle fields are in radians, but the properties show and take degrees; reads are
 * rounded to one decimal and writes are clamped. The two radius setters clamp against each other
 * so that R1 stays at least 100 above R2. Init sets raw defaults. Callers such as TaskSettings may
 * write the public fields directly, which skips every clamp.
 */
using System;
using System.Linq;

namespace GalveDex.XML.Structure.Settings
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ObsZoneBase
    {
        /// <summary>
        /// The fields are public, so code can store raw radians and radii without passing through
        /// the clamping setters below.
        /// </summary>
        public GalveDex.XML.Structure.Settings.OzStyle style;
        public double a12;
        public bool lineOnly;
        public int r1;
        public double a1;
        public int r2;
        public double a2;
        public bool isAat;
        public bool isAutoNext;
        public double elev;


        [System.ComponentModel.DisplayName("Direction")]
        public GalveDex.XML.Structure.Settings.OzStyle Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
            }
        }
        [System.ComponentModel.DisplayName("Angle 12")]
        public double A12
        {
            get
            {
                // Converts radians to degrees rounded to a tenth, e.g. a12 = 0.7854 gives 45.0004
                // * 10 = 450.004, which rounds to 450, so the result is 45.0.
                return Math.Round((this.a12 * 180.0 / Math.PI) * 10) / 10;
            }
            set
            {
                // Clamps to 0..360 degrees and then stores radians, e.g. 400 becomes 360, which is
                // stored as 2π.
                this.a12 = Math.Min(Math.Max(value, 0.0), 360) / 180.0 * Math.PI;
            }
        }
        [System.ComponentModel.DisplayName("Line only")]
        [System.ComponentModel.TypeConverter(typeof(GalveDex.Core.Converters.YesNoConverter))]
        public bool LineOnly
        {
            get
            {
                return this.lineOnly;
            }
            set
            {
                this.lineOnly = value;
            }
        }
        [System.ComponentModel.DisplayName("Radius 1")]
        public int R1
        {
            get
            {
                return this.r1;
            }
            set
            {
                // The lower bound depends on the current r2, so setting R2 first can raise R1. For
                // example, with r2 = 0 a value of 50 becomes 100. When both radii grow, set R1
                // first so that R2's upper bound of r1 - 100 allows the new value.
                this.r1 = Math.Min(Math.Max(value, this.r2 + 100), 999000);
            }
        }
        [System.ComponentModel.DisplayName("Angle 1")]
        public double A1
        {
            get
            {
                return Math.Round((this.a1 * 180.0 / Math.PI) * 10) / 10;
            }
            set
            {
                // Limited to 0..180 degrees. Init's a1 = π is the top of this range.
                this.a1 = Math.Min(Math.Max(value, 0.0), 0.5 * 360) / 180.0 * Math.PI;
            }
        }
        [System.ComponentModel.DisplayName("Radius 2")]
        public int R2
        {
            get
            {
                return this.r2;
            }
            set
            {
                // Capped at r1 - 100 and floored at 0. With Init's r1 = 10 the cap is -90, so any
                // R2 becomes 0.
                this.r2 = Math.Max(Math.Min(value, this.r1 - 100), 0);
            }
        }
        [System.ComponentModel.DisplayName("Angle 2")]
        public double A2
        {
            get
            {
                return Math.Round((this.a2 * 180.0 / Math.PI) * 10) / 10;
            }
            set
            {
                this.a2 = Math.Min(Math.Max(value, 0.0), 0.5 * 360) / 180.0 * Math.PI;
            }
        }
        [System.ComponentModel.DisplayName("Is AAT")]
        [System.ComponentModel.TypeConverter(typeof(GalveDex.Core.Converters.YesNoConverter))]
        public bool IsAat
        {
            get
            {
                return this.isAat;
            }
            set
            {
                this.isAat = value;
            }
        }
        [System.ComponentModel.DisplayName("Is auto next")]
        [System.ComponentModel.TypeConverter(typeof(GalveDex.Core.Converters.YesNoConverter))]
        public bool IsAutoNext
        {
            get
            {
                return this.isAutoNext;
            }
            set
            {
                this.isAutoNext = value;
            }
        }
        /// <summary>
        /// An empty string is returned, so the collapsed row of this expandable object shows no
        /// summary text.
        /// </summary>
        public override string ToString()
        {
            return "";
        }

        public void Init()
        {
            this.style = OzStyle.Unknown;
            this.lineOnly = false;
            this.isAat = false;
            this.isAutoNext = true;
            // No property exposes elev, so only direct field access reads or writes it.
            this.elev = Core.Globals.NODATA;
            // Written to the field directly. Through the R1 setter, 10 would be raised to r2 + 100
            // = 100.
            this.r1 = 10;
            this.r2 = 0;
            this.a1 = Math.PI;
            this.a2 = 0;
            this.a12 = 0;
        }
    }
}
