/*
 * Supplies the fixed screen geometry, frame image, default profile, text styles and symbol sizes
 * for one device model. The caller passes in a Style, NavSym or SideSym, and the matching method
 * overwrites its fields with this model's defaults.
 */
using System.Drawing;
using GalveDex.Core.Enums;
using GalveDex.Symbols.Base;
using GalveDex.Symbols;
using GalveDex.Properties;

namespace GalveDex.Devices
{
	[System.Serializable]
	public class EC7 : LXDevice
	{
		#region Public Members

		#region Properties
		public override LXDeviceType DeviceType
		{
			get { return LXDeviceType.eCopilot7; }
		}

		public override Size ScreenSize
		{
			get { return new Size(800, 480); }
		}

		public override Point ScreenPosition
		{
			// With the 800 by 480 ScreenSize, a position of (90, 97) places the screen over x 90
			// to 889 and y 97 to 576.
			get { return new Point(90, 97); }
		}

		public override Image DeviceFrame
		{
			get { return Properties.Resources.LXEC7; }
		}

		public override string DefaultProfile
		{
			get { return Properties.Resources.deflxec7; }
		}
		#endregion

		#region Style Defaults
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
			// An alpha of 176 out of 255 makes the black border and background about 69% opaque
			// rather than solid.
			obj.BorderColor = Color.FromArgb(176, Color.Black);
			obj.BackgroundColor = Color.FromArgb(176, Color.Black);
			// The alignment flags are combined with OR, so text is centred horizontally and placed
			// at the bottom of its box.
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
		#endregion

		#region Symbol Defaults
		public override void BatterySymDefaults(NavSym obj)
		{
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
		/// The body is empty, so the map symbol keeps whatever bounds it already had.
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
			// The 100 by 200 default bounds are larger than the 40 by 170 minimum on both axes.
			obj.MinimumSize = new Size(40, 170);
			obj.SetBounds(0, 0, 100, 200);
		}
		public override void SideSymDefaults(SideSym obj)
		{
			// The side symbol gets only a minimum size and a font size here; its bounds are left
			// unchanged.
			obj.MinimumSize = new Size(100, 50);
			obj.FontSize = 12;
		}
		#endregion
		#endregion
	}
}
