/*
 * Describes a device model that can be portrait (480x788) or landscape (788x480), fixed at
 * construction and held in one field. Screen size, screen position, frame image, default profile
 * and the data and zoom symbol sizes branch on that field; everything else is constant. Every
 * getter checks only for the portrait value, so any other value behaves as landscape. Style and
 * symbol defaults and the five GUI text sizes are the same as in LX9000; only the screen geometry
 * and resources differ.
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
    public class LX9070 : LXDevice
    {
        #region Declarations

        /// <summary>
        /// Assigned once by the constructor and never changed; serialized with the object because
        /// the class is [Serializable].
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
                // The portrait value swaps width and height: 480x788 against 788x480.
                if (deviceType == LXDeviceType.LX9070Portrait) return new Size(480, 788);
                else return new Size(788, 480);
            }
        }

        public override Point ScreenPosition
        {
            get
            {
                // The offset also swaps axes between orientations: (60,81) in portrait against
                // (81,55) in landscape, not an exact mirror.
                if (deviceType == LXDeviceType.LX9070Portrait) return new Point(60, 81);
                else return new Point(81, 55);
            }
        }

        public override Image DeviceFrame
        {
            get
            {
                if (deviceType == LXDeviceType.LX9070Portrait) return Resources.LX9070P;
                else return Resources.LX9070L;
            }
        }

        public override string DefaultProfile
        {
            get
            {
                if (deviceType == LXDeviceType.LX9070Portrait) return Resources.deflx9070p;
                else return Resources.deflx9070l;
            }
        }

        #endregion

        public LX9070(bool landscape)
        {
            // A true argument selects landscape and false selects portrait.
            deviceType = (landscape) ? LXDeviceType.LX9070Landscape : LXDeviceType.LX9070Portrait;
        }

        #region Implementation of ILXDevice

        public override void TitleStyleDefaults(Style obj)
        {
            // Title style: size 13, white text, black border, transparent background, centered.
            obj.FontSize = 13;
            obj.FontFlags = FontFlags.FF_NORMAL;
            obj.TextColor = Color.White;
            obj.BorderColor = Color.Black;
            obj.BackgroundColor = Color.Transparent;
            obj.TextAlignment = TextAlign.TA_CENTER;
        }

        public override void DataStyleDefaults(Style obj)
        {
            // Data style: size 26 with smoothing, border and background black at alpha 176 of 255,
            // centered and bottom-aligned.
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
            // Portrait gets a larger 96x51 data symbol; landscape gets 80x40.
            if (deviceType == LXDeviceType.LX9070Portrait) obj.SetBounds(0, 0, 96, 51);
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

        /// <summary>
        /// Empty: map and plane symbols keep whatever bounds they had.
        /// </summary>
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
            // Widths 96 and 80 match the data symbol widths for the same orientation.
            if (deviceType == LXDeviceType.LX9070Portrait) obj.SetBounds(0, 0, 96, 22);
            else obj.SetBounds(0, 0, 80, 20);
        }

        public override void RadarSymDefaults(NavSym obj)
        {
            obj.SetBounds(0, 0, 100, 100);
        }

        public override void TapeBaseSymDefaults(NavSym obj)
        {
            // The bounds of 100x200 exceed the 40x170 minimum in both dimensions.
            obj.MinimumSize = new Size(40, 170);
            obj.SetBounds(0, 0, 100, 200);
        }

        public override void SideSymDefaults(Symbols.SideSym obj)
        {
            obj.MinimumSize = new Size(100, 50);
            obj.FontSize = 12;
        }

        /// <summary>
        /// Sizes 18, 20, 26, 32 and 38 rise in order and equal those in LX9000 and LX9080.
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
