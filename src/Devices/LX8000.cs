/*
 * Describes a 320x240 device model with screen position (62,66), a frame image and default profile
 * from resources, and its default text styles. All values are constants and an instance holds no
 * state. Of the symbol defaults only the tape and side methods change anything; every other one is
 * empty, so those symbols keep the bounds they already have. Fonts here (12, 21, 15) are smaller
 * than the 13, 26 and 20 used by the EC10 and LX90xx classes.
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
    public class LX8000 : LXDevice
    {
        #region Implementation of LXDevice

        public override LXDeviceType DeviceType
        {
        get { return LXDeviceType.LX8000; }
        }

        public override Size ScreenSize
        {
            get { return new Size(320, 240); }
        }

        public override Point ScreenPosition
        {
            get { return new Point(62,66); }
        }

        public override Image DeviceFrame
        {
            get { return Resources.lx8000; }
        }

        public override string DefaultProfile
        {
            get { return Resources.deflx8000; }
        }


        #endregion

        #region Implementation of ILXDevice

        public override void TitleStyleDefaults(Style obj)
        {
            obj.FontSize = 12;
            obj.FontFlags = FontFlags.FF_NORMAL;
            obj.TextColor = Color.White;
            // Both border and background are transparent, unlike EC10 and the LX90xx classes,
            // which give titles a black border.
            obj.BorderColor = Color.Transparent;
            obj.BackgroundColor = Color.Transparent;
            obj.TextAlignment = TextAlign.TA_CENTER;
        }

        public override void DataStyleDefaults(Style obj)
        {
            // Size 21 with smoothing; border and background are black at alpha 176 of 255, roughly
            // 69% opaque.
            obj.FontSize = 21;
            obj.FontFlags = FontFlags.FF_SMOOTH;
            obj.TextColor = Color.White;
            obj.BorderColor = Color.FromArgb(176, Color.Black);
            obj.BackgroundColor = Color.FromArgb(176, Color.Black);
            obj.TextAlignment = TextAlign.TA_CENTER | TextAlign.TA_BOTTOM;
        }

        public override void SingleStyleDefaults(Style obj)
        {
            // Same colors and bottom-center alignment as the data style, but size 15 and no
            // smoothing.
            obj.FontSize = 15;
            obj.FontFlags = FontFlags.FF_NORMAL;
            obj.TextColor = Color.White;
            obj.BorderColor = Color.FromArgb(176, Color.Black);
            obj.BackgroundColor = Color.FromArgb(176, Color.Black);
            obj.TextAlignment = TextAlign.TA_CENTER | TextAlign.TA_BOTTOM;
        }

        /// <summary>
        /// These empty overrides leave each symbol exactly as it was passed in; no bounds are
        /// assigned.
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
            // Only a 35x100 minimum is set; unlike the larger models, no 100x200 default bounds
            // follow.
            obj.MinimumSize = new Size(35, 100);
        }

        public override void SideSymDefaults(Symbols.SideSym obj)
        {
            // Side symbols get the same 100x50 minimum and font size 12 as every other device in
            // this document.
            obj.MinimumSize = new Size(100, 50);
            obj.FontSize = 12;
        }

        #endregion
    }
}
