/*
 * Describes a 320x240 device model whose settings match LX8000 except for its device type, its
 * screen position of (65,106) and the frame image and default profile it reads from resources.
 * Every member returns a constant or writes constants into the passed object, so an instance holds
 * no state. Title, data and single-value styles use sizes 12, 21 and 15. Only the tape and side
 * symbol defaults do anything; the other symbol methods are empty and leave their symbols
 * unchanged.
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
    public class LX8080 : LXDevice
    {
        #region Implementation of LXDevice

        public override LXDeviceType DeviceType
        {
            get { return LXDeviceType.LX8080; }
        }

        public override Size ScreenSize
        {
            get { return new Size(320, 240); }
        }

        public override Point ScreenPosition
        {
           // Differs from LX8000's (62,66) although the 320x240 screen size is the same.
           get { return new Point(65, 106); }
        }

        public override Image DeviceFrame
        {
            get { return Resources.lx8080; }
        }

        public override string DefaultProfile
        {
            get { return Resources.deflx8080; }
        }

        #endregion

        #region Implementation of ILXDevice

        public override void TitleStyleDefaults(Style obj)
        {
            obj.FontSize = 12;
            obj.FontFlags = FontFlags.FF_NORMAL;
            obj.TextColor = Color.White;
            // Title border and background are both transparent, as on LX8000.
            obj.BorderColor = Color.Transparent;
            obj.BackgroundColor = Color.Transparent;
            obj.TextAlignment = TextAlign.TA_CENTER;
        }

        public override void DataStyleDefaults(Style obj)
        {
            // Data style: size 21, smoothed, black border and background at alpha 176 of 255,
            // centered and bottom-aligned.
            obj.FontSize = 21;
            obj.FontFlags = FontFlags.FF_SMOOTH;
            obj.TextColor = Color.White;
            obj.BorderColor = Color.FromArgb(176, Color.Black);
            obj.BackgroundColor = Color.FromArgb(176, Color.Black);
            obj.TextAlignment = TextAlign.TA_CENTER | TextAlign.TA_BOTTOM;
        }

        public override void SingleStyleDefaults(Style obj)
        {
            // Matches the data style except size 15 and FF_NORMAL.
            obj.FontSize = 15;
            obj.FontFlags = FontFlags.FF_NORMAL;
            obj.TextColor = Color.White;
            obj.BorderColor = Color.FromArgb(176, Color.Black);
            obj.BackgroundColor = Color.FromArgb(176, Color.Black);
            obj.TextAlignment = TextAlign.TA_CENTER | TextAlign.TA_BOTTOM;
        }

        /// <summary>
        /// Empty: battery and the following symbol kinds keep whatever bounds they already have.
        /// </summary>
        public override void BatterySymDefaults(NavSym obj) { }

        public override void DataSymDefaults(NavSym obj) { }

        public override void FinalGlideSymDefaults(NavSym obj) { }

        public override void GpsSymDefaults(NavSym obj) { }

        public override void MapSymDefaults(NavSym obj) { }

        public override void OrientationSymDefaults(NavSym obj) { }

        public override void PlaneSymDefaults(NavSym obj) { }

        public override void WindSymDefaults(NavSym obj) { }

        public override void ZoomSymDefaults(NavSym obj) { }

        public override void RadarSymDefaults(NavSym obj) { }

        public override void TapeBaseSymDefaults(NavSym obj)
        {
            // Sets only a 35x100 minimum and no bounds, as LX8000 does.
            obj.MinimumSize = new Size(35, 100);
        }

        public override void SideSymDefaults(Symbols.SideSym obj)
        {
            // Side symbol minimum 100x50 and font size 12, shared with every device class here.
            obj.MinimumSize = new Size(100, 50);
            obj.FontSize = 12;
        }

        #endregion
   }
}
