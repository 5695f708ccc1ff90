/*
 * Describes one fixed-orientation device model: a 1024x600 screen, a screen position of (86,89), a
 * frame image and default profile text from the project resources, and the default look and size
 * of each kind of on-screen element. Every member either returns a constant or writes constants
 * into the object it is given, so an instance holds no state and calls can come in any order.
 * Style methods set font, colors and alignment; symbol methods set sizes, and two leave their
 * symbol untouched.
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
    class EC10 : LXDevice
    {
        #region Implementation of LXDevice

        /// <summary>
        /// There is no orientation field here, unlike the LX9000-family classes, so this model
        /// always reports the same type.
        /// </summary>
        public override LXDeviceType DeviceType
        {
            get { return LXDeviceType.eCopilot10; }
        }

        public override Size ScreenSize
        {
            get { return new Size(1024, 600); }
        }

        public override Point ScreenPosition
        {
            get { return new Point(86, 89); }
        }

        public override Image DeviceFrame
        {
            get { return Resources.LXEC10; }
        }

        public override string DefaultProfile
        {
            get { return Resources.deflxec10; }
        }

        #endregion

        #region Implementation of ILXDevice

        /// <summary>
        /// Title text is size 13, normal weight, white, with a black border over a fully
        /// transparent background, centered.
        /// </summary>
        public override void TitleStyleDefaults(Style obj)
        {
            obj.FontSize = 13;
            obj.FontFlags = FontFlags.FF_NORMAL;
            obj.TextColor = Color.White;
            obj.BorderColor = Color.Black;
            obj.BackgroundColor = Color.Transparent;
            obj.TextAlignment = TextAlign.TA_CENTER;
        }

        /// <summary>
        /// Data values get the largest font of the three styles (26) with smoothing. Border and
        /// background are black at alpha 176 of 255, about 69% opaque, so what lies behind partly
        /// shows through. The alignment ORs two flags: centered and anchored to the bottom.
        /// </summary>
        public override void DataStyleDefaults(Style obj)
        {
            obj.FontSize = 26;
            obj.FontFlags = FontFlags.FF_SMOOTH;
            obj.TextColor = Color.White;
            obj.BorderColor = Color.FromArgb(176, Color.Black);
            obj.BackgroundColor = Color.FromArgb(176, Color.Black);
            obj.TextAlignment = TextAlign.TA_CENTER | TextAlign.TA_BOTTOM;
        }

        /// <summary>
        /// Same colors and alignment as the data style, but size 20 with FF_NORMAL instead of
        /// FF_SMOOTH.
        /// </summary>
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
            // The first two SetBounds arguments are zero in every call in this class, so only the
            // last pair differs between symbol kinds.
            obj.SetBounds(0, 0, 48, 25);
        }

        public override void DataSymDefaults(NavSym obj)
        {
            obj.SetBounds(0, 0, 80, 40);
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
        /// Left empty: map symbols keep whatever bounds they already have.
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
            obj.SetBounds(0, 0, 80, 20);
        }

        public override void RadarSymDefaults(NavSym obj)
        {
            obj.SetBounds(0, 0, 100, 100);
        }

        public override void TapeBaseSymDefaults(NavSym obj)
        {
            // The 40x170 minimum is set before the 100x200 bounds, and those bounds exceed the
            // minimum in both dimensions.
            obj.MinimumSize = new Size(40,170);
            obj.SetBounds(0, 0, 100, 200);
        }

        public override void SideSymDefaults(Symbols.SideSym obj)
        {
            // Side symbols get only a minimum size and a font size; their bounds are not set here.
            obj.MinimumSize = new Size(100,50);
            obj.FontSize = 12;
        }

        #endregion
    }
}
