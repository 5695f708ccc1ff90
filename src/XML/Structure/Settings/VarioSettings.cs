/*
 * Holds vario parameters: needle and sound filters, range, SC tab, integrator time, auto SC and
 * smart filter modes, beep settings, and four filter values that have no property. Properties
 * clamp their input, map stored ints or doubles to enums, and show the sound angle in whole
 * degrees while storing radians. Init sets most values through those setters. Load reads values
 * straight into the fields without any clamp, and Save writes the fields inside a "vario" element
 * followed by the kept unknown children.
 */
using System;
using System.Linq;

namespace GalveDex.XML.Structure.Settings
{
    [Serializable()]
    public class VarioSettings : SettingsBase
    {
        double varNeedleFil;
        double varSoundFil;
        double variorange;
        double scTab;
        int varAvg;
        int autoScInd;
        int smartDiff;
        double varioTASound;
        double tASoundSec;
        bool scResetInt;
        eTASound tASound;
        double TASoundAngle;
        int nettoFilterIndex;
        int scFilterIndex;
        int relFilterIndex;
        int nettoAvg;

        [System.ComponentModel.Category(" ")]
        [System.ComponentModel.DisplayName("Vario needle filter")]
        public double VarNeedleFil
        {
            get { return this.varNeedleFil; }
            // Clamped to 0..5, e.g. 7 becomes 5.
            set { this.varNeedleFil = Math.Min(Math.Max(value, 0), 5); }
        }

        [System.ComponentModel.DisplayName("Vario sound filter")]
        [System.ComponentModel.Category(" ")]
        public double VarSoundFil
        {
            get { return this.varSoundFil; }
            // Unlike the needle filter, the lower bound here is 0.1.
            set { this.varSoundFil = Math.Min(Math.Max(value, 0.1), 5); }
        }

        [System.ComponentModel.Category(" ")]
        [System.ComponentModel.DisplayName("Vario range")]
        public CustomVarioRange VarioRange
        {
            // The stored range is half the enum number; the product is truncated, e.g. 2.7 * 2 =
            // 5.4 gives 5.
            get { return (CustomVarioRange)(int)(variorange * 2); }
            // Enum number 10 is stored as 5.0.
            set { variorange = (int)value / 2.0; }
        }

        [System.ComponentModel.DisplayName("SC tab")]
        [System.ComponentModel.Category(" ")]
        public double ScTab
        {
            get { return this.scTab; }
            set { this.scTab = Math.Min(Math.Max(value, 0.1), 5); }
        }

        [System.ComponentModel.Category(" ")]
        [System.ComponentModel.DisplayName("Integrator time")]
        public int VarAvg
        {
            get { return this.varAvg; }
            // Clamped to 5..60, e.g. 3 becomes 5.
            set { this.varAvg = Math.Min(Math.Max(value, 5), 60); }
        }

        [System.ComponentModel.DisplayName("Auto SC")]
        [System.ComponentModel.Category(" ")]
        public CustomAutoSc AutoScInd
        {
            // A plain int cast, so a loaded number with no matching enum member passes through
            // unchanged.
            get { return (CustomAutoSc)this.autoScInd; }
            set { this.autoScInd = (int)value; }
        }

        [System.ComponentModel.Category(" ")]
        [System.ComponentModel.DisplayName("Smart vario filter")]
        public CustomSmartVar SmartDiff
        {
            get { return (CustomSmartVar)this.smartDiff; }
            set { this.smartDiff = (int)value; }
        }

        [System.ComponentModel.DisplayName("Beep at max")]
        [System.ComponentModel.Category(" ")]
        public CustomTAVar VarioTASound
        {
            // The stored double is truncated, e.g. 1.9 gives enum number 1. The setter stores only
            // whole numbers.
            get { return (CustomTAVar)(int)varioTASound; }
            set { varioTASound = (int)value; }
        }

        [System.ComponentModel.DisplayName("Beep before max")]
        [System.ComponentModel.Category(" ")]
        public double TASoundSec
        {
            get { return this.tASoundSec; }
            // Clamped to 0..9.9.
            set { this.tASoundSec = Math.Min(Math.Max(value, 0), 9.9); }
        }

        [System.ComponentModel.DisplayName("Auto reset integrator")]
        [System.ComponentModel.Category(" ")]
        [System.ComponentModel.TypeConverter(typeof(Core.Converters.YesNoConverter))]
        public bool ScResetInt
        {
            get { return this.scResetInt; }
            set { this.scResetInt = value; }
        }

        [System.ComponentModel.Category("Other")]
        [System.ComponentModel.DisplayName("TA Sound")]
        public eTASound TASound
        {
            get
            {
                return this.tASound;
            }
            set
            {
                this.tASound = value;
            }
        }

        [System.ComponentModel.Category("Other")]
        [System.ComponentModel.DisplayName("Sound Angle")]
        public int SoundAngleDeg
        {
            // Radians to whole degrees, e.g. π/3 gives 60.
            get { return (int)Math.Round(TASoundAngle * 180 / Math.PI); }
            set
            {
                // Normalises into 0..359, since % keeps the sign: -90 becomes 270, and 450 becomes
                // 90.
                int tmp = value % 360;
                if (tmp < 0) tmp += 360;
                TASoundAngle = tmp  / 180.0 * Math.PI;
            }
        }

        public VarioSettings()
        {
            this.Text = "Vario";
            Init();
        }

        public override void Init()
        {
            // Written to the field, so VarioRange then reports enum number 10.
            variorange = 5;
            AutoScInd = CustomAutoSc.ScOFF;
            VarNeedleFil = 1.5;
            VarSoundFil = 1.5;
            VarAvg = 20;
            ScResetInt = true;
            ScTab = 1.0;
            SmartDiff = CustomSmartVar.OFF;
            VarioTASound = CustomTAVar.OFF;
            TASound = eTASound.Second;
            TASoundSec = 3;
            // Stored as π/3 radians.
            SoundAngleDeg = 60;

            // These four values have no property; only Init, Load and Save touch them.
            nettoFilterIndex = 0;
            scFilterIndex = 0;
            relFilterIndex = 0;
            nettoAvg = 20;
        }

        /// <summary>
        /// Values are read raw into the fields, so for example a loaded needlefilter of 8 stays 8
        /// until it is set through the property.
        /// </summary>
        public override bool Load(System.Xml.XPath.XPathNavigator e)
        {
            OtherChilds.Clear();
            if (!e.HasChildren)
                return false;

            e.MoveToFirstChild();
            do
            {
                switch (e.LocalName)
                {
                    case "needlefilter": 
                        ReadDouble(e, ref this.varNeedleFil);
                        break;
                    case "soundfilter": 
                        ReadDouble(e, ref this.varSoundFil);
                        break;
                    case "avgtime": 
                        ReadInt(e, ref this.varAvg);
                        break;
                    case "autoscind":
                        ReadInt(e, ref this.autoScInd);
                        break;
                    case "smartdiff":
                        ReadInt(e, ref this.smartDiff);
                        break;
                    case "scresetint":
                        ReadBool(e, ref this.scResetInt);
                        break;
                    case "nettoavgtime":
                        ReadInt(e, ref this.nettoAvg);
                        break;
                    case "nettofilterind":
                        ReadInt(e, ref this.nettoFilterIndex);
                        break;
                    case "scfilterind":
                        ReadInt(e, ref this.scFilterIndex);
                        break;
                    case "relfilterind":
                        ReadInt(e, ref this.relFilterIndex);
                        break;
                    case "thasminvar":
                        ReadDouble(e, ref this.varioTASound);
                        break;
                    case "thastype":
                        // The enum type is inferred from the eTASound field.
                        ReadEnum(e, ref this.tASound);
                        break;
                    case "thastime":
                        ReadDouble(e, ref this.tASoundSec);
                        break;
                    case "thasangle":
                        // The angle is kept in radians, matching how Save writes it.
                        ReadDouble(e, ref this.TASoundAngle);
                        break;
                    case "range":
                        // The stored value is half the VarioRange enum number.
                        ReadDouble(e, ref this.variorange);
                        break;
                    case "tab":
                        ReadDouble(e, ref this.scTab);
                        break;
                    default:
                        OtherChilds.Add(e.Clone());
                        break;
                }
            } while (e.MoveToNext());

            return true;
        }

        public override void Save(System.Xml.XmlWriter e)
        {
            e.WriteStartElement("vario");

            WriteDouble(e, "needlefilter", this.varNeedleFil);
            WriteDouble(e, "soundfilter", this.varSoundFil);
            WriteInt(e, "avgtime", this.varAvg);
            WriteInt(e, "autoscind", this.autoScInd);
            WriteInt(e, "smartdiff", this.smartDiff);
            WriteBool(e, "scresetint", this.scResetInt);
            WriteInt(e, "nettoavgtime", this.nettoAvg);
            WriteInt(e, "nettofilterind", this.nettoFilterIndex);
            WriteInt(e, "scfilterind", this.scFilterIndex);
            WriteInt(e, "relfilterind", this.relFilterIndex);
            WriteDouble(e, "thasminvar", this.varioTASound);
            // The enum is written as its number, which ReadEnum reads back.
            WriteInt(e, "thastype", (int)this.tASound);
            WriteDouble(e, "thastime", this.tASoundSec);
            WriteDouble(e, "thasangle", this.TASoundAngle);
            WriteDouble(e, "range", this.variorange);
            WriteDouble(e, "tab", this.scTab);
            
            // Unknown children from the last Load are written after the known elements.
            SaveOthers(e);

            e.WriteEndElement();
        }
    }
}
