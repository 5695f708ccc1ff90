/*
 * Describes a device model that can be portrait (768x1024) or landscape (1024x768), fixed at
 * construction in one field. Unlike the other device classes, it takes no frame image from
 * resources: it builds a blank bitmap sized from the screen, and the screen position is a constant
 * (5,5) in both orientations. The default profile and the data and zoom symbol sizes branch on
 * orientation; all other style and symbol defaults and the GUI text sizes equal those in LX9000
 * and LX9070.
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
    public class LX9080 : LXDevice
    {
        #region Declarations

        /// <summary>
        /// Written only by the constructor; every orientation check compares it with the portrait
        /// value, so anything else counts as landscape.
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
                // Portrait swaps the dimensions: 768x1024 against 1024x768.
                if (deviceType == LXDeviceType.LX9080Portrait) return new Size(768, 1024);
                else return new Size(1024, 768);
            }
        }

        public override Point ScreenPosition
        {
            get
            {
                // The same offset serves both orientations because the frame is built around the
                // screen with equal margins, not taken from a fixed picture.
                return new Point(5, 5);
            }
        }

        public override Image DeviceFrame
        {
           get
           {
              // The frame size comes from ScreenSize, so it follows the orientation automatically.
              Size frameSize = this.ScreenSize;
              // Adding 10 to each dimension with the screen at (5,5) leaves a 5-pixel margin on
              // every side. For landscape: 1024+10 by 768+10 gives a 1034x778 bitmap, and the
              // screen spans x 5 to 1029 and y 5 to 773. Each read creates a new Bitmap object.
              return new Bitmap(frameSize.Width + 10, frameSize.Height + 10);
           }
        }

        public override string DefaultProfile
        {
            get
            {
                // Orientation still selects between two default profiles even though the frame no
                // longer does.
                if (deviceType == LXDeviceType.LX9080Portrait) return Resources.deflx9080p;
                else return Resources.deflx9080l;
            }
        }

        #endregion

        public LX9080(bool landscape)
        {
            // A true argument selects landscape and false selects portrait.
            deviceType = (landscape) ? LXDeviceType.LX9080Landscape : LXDeviceType.LX9080Portrait;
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
            // Portrait data symbols are 96x51 rather than 80x40, as in LX9000 and LX9070.
            if (deviceType == LXDeviceType.LX9080Portrait) obj.SetBounds(0, 0, 96, 51);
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
            // Zoom widths 96 and 80 match the data symbol widths for the same orientation.
            if (deviceType == LXDeviceType.LX9080Portrait) obj.SetBounds(0, 0, 96, 22);
            else obj.SetBounds(0, 0, 80, 20);
        }

        public override void RadarSymDefaults(NavSym obj)
        {
            obj.SetBounds(0, 0, 100, 100);
        }

        public override void TapeBaseSymDefaults(NavSym obj)
        {
            // The 100x200 bounds exceed the 40x170 minimum in both dimensions.
            obj.MinimumSize = new Size(40, 170);
            obj.SetBounds(0, 0, 100, 200);
        }

        public override void SideSymDefaults(Symbols.SideSym obj)
        {
            obj.MinimumSize = new Size(100, 50);
            obj.FontSize = 12;
        }

        /// <summary>
        /// The five sizes 18, 20, 26, 32 and 38 rise in order and repeat the LX9000 and LX9070
        /// values.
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
