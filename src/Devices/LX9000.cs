/*
 * Describes a device model that can be portrait or landscape, chosen once in the constructor and
 * stored in a single field. The screen size, screen position, frame image, default profile and the
 * data and zoom symbol sizes all test that field against the portrait value and fall back to
 * landscape otherwise. The other styles and symbol sizes do not depend on orientation and match
 * EC10. It also overrides the five GUI text sizes, which EC10, LX8000 and LX8080 do not.
 */
namespace GalveDex.Devices
{
    using System;
    using System.Drawing;

    using GalveDex.Core;
    using GalveDex.Core.Enums;
    using GalveDex.Symbols.Base;
    using GalveDex.Properties;

    [Serializable]
    public class LX9000 : LXDevice
    {
        #region Declarations

        /// <summary>
        /// Set only by the constructor and never changed afterward, so one instance keeps one
        /// orientation for its lifetime. As a plain field of a [Serializable] class it is stored
        /// with the object.
        /// </summary>
        LXDeviceType deviceType;

        #endregion

        #region Implementation of LXDevice

        public override LXDeviceType DeviceType
        {
            get { return deviceType; }
        }

        public override Size ScreenSize
        {
            get
            {
                // Every getter tests only for portrait, so any other value, landscape included,
                // takes the else branch. Portrait swaps the dimensions: 480x640 against 640x480.
                if (deviceType == LXDeviceType.LX9000Portrait) return new Size(480, 640);
                else return new Size(640, 480);
            }
        }

        public override Point ScreenPosition
        {
            get
            {
                // The offset changes with orientation: (74,84) in portrait, (84,71) in landscape.
                if (deviceType == LXDeviceType.LX9000Portrait) return new Point(74, 84);
                else return new Point(84, 71);
            }
        }

        public override Image DeviceFrame
        {
            get
            {
                if (deviceType == LXDeviceType.LX9000Portrait) return Resources.LX9000P;
                else return Resources.LX9000L;
            }
        }

        public override string DefaultProfile
        {
            get
            {
                if (deviceType == LXDeviceType.LX9000Portrait) return Resources.deflx9000p;
                else return Resources.deflx9000l;
            }
        }

        #endregion

        public LX9000(bool landscape)
        {
            // true gives LX9000Landscape and false gives LX9000Portrait; there is no default
            // constructor here.
            if (landscape) deviceType = LXDeviceType.LX9000Landscape;
            else deviceType = LXDeviceType.LX9000Portrait;
        }

        #region Implementation of ILXDevice

        public override void TitleStyleDefaults(Style obj)
        {
            obj.FontSize = 13;
            obj.FontFlags = FontFlags.FF_NORMAL;
            obj.TextColor = Color.White;
            obj.BorderColor = Color.Black;
            obj.BackgroundColor = Color.Transparent;
            obj.TextAlignment = TextAlign.TA_CENTER;
        }

        public override void DataStyleDefaults(Style obj)
        {
            obj.FontSize = 26;
            obj.FontFlags = FontFlags.FF_SMOOTH;
            obj.TextColor = Color.White;
            obj.BorderColor = Color.FromArgb(176, Color.Black);
            obj.BackgroundColor = Color.FromArgb(176, Color.Black);
            obj.TextAlignment = TextAlign.TA_CENTER | TextAlign.TA_BOTTOM;
        }

        public override void SingleStyleDefaults(Style obj)
        {
            obj.FontSize = 20;
            obj.FontFlags = FontFlags.FF_NORMAL;
            obj.TextColor = Color.White;
            obj.BorderColor = Color.FromArgb(176, Color.Black);
            obj.BackgroundColor = Color.FromArgb(176, Color.Black);
            obj.TextAlignment = TextAlign.TA_CENTER | TextAlign.TA_BOTTOM;
        }

        public override void BatterySymDefaults(NavSym obj)
        {
            obj.SetBounds(0, 0, 48, 25);
        }

        public override void DataSymDefaults(NavSym obj)
        {
            // Portrait data symbols are 96x51 rather than 80x40; the zoom symbol below uses the
            // same widths, 96 and 80, so the two line up.
            if (deviceType == LXDeviceType.LX9000Portrait) obj.SetBounds(0, 0, 96, 51);
            else obj.SetBounds(0, 0, 80, 40);
        }

        public override void FinalGlideSymDefaults(NavSym obj)
        {
            obj.SetBounds(0, 0, 34, 34);
        }

        public override void GpsSymDefaults(NavSym obj)
        {
            obj.SetBounds(0, 0, 42, 25);
        }

        public override void MapSymDefaults(NavSym obj)
        {
        }

        public override void OrientationSymDefaults(NavSym obj)
        {
            obj.SetBounds(0, 0, 55, 55);
        }

        public override void PlaneSymDefaults(NavSym obj)
        {
        }

        public override void WindSymDefaults(NavSym obj)
        {
            obj.SetBounds(0, 0, 48, 48);
        }

        public override void ZoomSymDefaults(NavSym obj)
        {
            // Portrait width 96 matches the portrait data symbol; landscape width 80 matches the
            // landscape one.
            if (deviceType == LXDeviceType.LX9000Portrait) obj.SetBounds(0, 0, 96, 22);
            else obj.SetBounds(0, 0, 80, 20);
        }

        public override void RadarSymDefaults(NavSym obj)
        {
            obj.SetBounds(0, 0, 100, 100);
        }

        public override void TapeBaseSymDefaults(NavSym obj)
        {
            // The 40x170 minimum comes before the 100x200 bounds, and the bounds exceed it in both
            // dimensions.
            obj.MinimumSize = new Size(40,170);
            obj.SetBounds(0, 0, 100, 200);
        }

        public override void SideSymDefaults(Symbols.SideSym obj)
        {
            obj.MinimumSize = new Size(100,50);
            obj.FontSize = 12;
        }

        /// <summary>
        /// The five GUI text sizes rise in order: 18, 20, 26, 32, 38. This class, LX9070 and LX9080
        /// return the same values.
        /// </summary>
        public override int GUI_TEXT_MINSIZE
        {
            get { return 18; }
        }
        public override int GUI_TEXT_BTNSIZE
        {
            get { return 20; }
        }
        public override int GUI_TEXT_MIDSIZE
        {
            get { return 26; }
        }
        public override int GUI_TEXT_SIZE
        {
            get { return 32; }
        }
        public override int GUI_TEXT_MAXSIZE
        {
            get { return 38; }
        }

        #endregion
    }
}
