using System;
using System.Drawing;
using GalveDex.XML.Conversion;
using GalveDex.XML.Structure;
using GalveDex.Symbols;
using GalveDex.Symbols.Base;
using GalveDex.Core.Enums;
using GalveDex.Resources.Modes;
using GalveDex.Properties;


namespace GalveDex.Devices
{
	/// <summary>Klasa rodzica urządzenia TORLERO</summary>
	[Serializable()]
	public abstract class LXDevice
	{
		/// <summary>Typ urządzenia TORLERO</summary>
		public abstract LXDeviceType DeviceType { get; }
		
		/// <summary>Rozmiar ekranu</summary>
		public abstract Size ScreenSize { get; }
		
		/// <summary>Pozycja ekranu wewnątrz ramki</summary>
		public abstract Point ScreenPosition { get; }
		
		/// <summary>Grafika ramki urządzenia</summary>
		public abstract Image DeviceFrame { get; }

		/// <summary>Domyślny profil dla tego urządzenia</summary>
		public abstract string DefaultProfile { get; }
		
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public abstract void TitleStyleDefaults(Style obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public abstract void DataStyleDefaults(Style obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public abstract void SingleStyleDefaults(Style obj);
		
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void BatterySymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void DataSymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void FinalGlideSymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void GpsSymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void MapSymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void OrientationSymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void PlaneSymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void WindSymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void ZoomSymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void RadarSymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void TapeBaseSymDefaults(NavSym obj);
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
        public abstract void SideSymDefaults(SideSym obj);

		/// <summary>Proporcja szerokości do wysokości ekranu</summary>
		public double ScreenRatio { get { Size size = this.ScreenSize; return (double)size.Width / (double)size.Height; } }

		/// <summary>Zwraca grafikę odpowiednią dla urządzenia</summary>
		/// <param name="name">Nazwa grafiki (zasobu)</param>
		public Bitmap GetImageRes(string name)
		{
			object bitmap = null;
			// The resource set is chosen from DeviceType, not from the concrete class, so what a
			// device reports as its type decides which images it gets.
			switch (this.DeviceType) {
				case LXDeviceType.LX9000Landscape: bitmap = LX9000LRes.ResourceManager.GetObject(name, LX9000LRes.Culture);	break;
				case LXDeviceType.LX9000Portrait: bitmap = LX9000PRes.ResourceManager.GetObject(name, LX9000PRes.Culture);	break;
				case LXDeviceType.LX8000: bitmap = LX8000Res.ResourceManager.GetObject(name, LX8000Res.Culture);	break;
				case LXDeviceType.LX8080: bitmap = LX8080Res.ResourceManager.GetObject(name, LX8080Res.Culture);	break;
				// eCopilot7 and eCopilot10 have no resource set of their own. They take their
				// images from the LX9000 landscape resources.
				case LXDeviceType.eCopilot7: bitmap = LX9000LRes.ResourceManager.GetObject(name, LX9000LRes.Culture);	break;
				case LXDeviceType.eCopilot10: bitmap = LX9000LRes.ResourceManager.GetObject(name, LX9000LRes.Culture); break;
				case LXDeviceType.LX9070Landscape: bitmap = LX9070LRes.ResourceManager.GetObject(name, LX9070LRes.Culture);	break;
				case LXDeviceType.LX9070Portrait: bitmap = LX9070PRes.ResourceManager.GetObject(name, LX9070PRes.Culture); break;
				// LX9050 and LX9080 reuse the LX9070 resources, picked by matching orientation.
				// Their landscape variants read LX9070LRes and their portrait variants read
				// LX9070PRes.
				case LXDeviceType.LX9050Landscape: bitmap = LX9070LRes.ResourceManager.GetObject(name, LX9070LRes.Culture); break;
				case LXDeviceType.LX9050Portrait: bitmap = LX9070PRes.ResourceManager.GetObject(name, LX9070PRes.Culture); break;
				case LXDeviceType.LX9080Landscape: bitmap = LX9070LRes.ResourceManager.GetObject(name, LX9070LRes.Culture); break;
				case LXDeviceType.LX9080Portrait: bitmap = LX9070PRes.ResourceManager.GetObject(name, LX9070PRes.Culture); break;
				// Any device type without a case here silently falls back to the LX8000 images.
				// SetProfileDevice throws for an unknown type instead.
				default: bitmap = LX8000Res.ResourceManager.GetObject(name, LX8000Res.Culture); break;
			}
			// Yields null when the resource name is absent and also when the stored object is not
			// a Bitmap, so callers must be ready for null.
			return bitmap as Bitmap;
		}

		/// <summary>Dopasowuje porfil do danego urządzenia</summary>
		public static void SetProfileDevice(Profile profile, LXDeviceType deviceType)
		{
			// Each call replaces profile.Device with a newly built instance, and the orientation
			// is passed to the constructor as a bool.
			switch (deviceType) {
				case LXDeviceType.LX8000: profile.Device = new LX8000(); break;
				case LXDeviceType.LX8080: profile.Device = new LX8080(); break;
				case LXDeviceType.LX9000Portrait: profile.Device = new LX9000(false); break;
				case LXDeviceType.LX9000Landscape: profile.Device = new LX9000(true); break;
				case LXDeviceType.eCopilot7: profile.Device = new EC7(); break;
				case LXDeviceType.eCopilot10: profile.Device = new EC10(); break;
				case LXDeviceType.LX9070Portrait: profile.Device = new LX9070(false); break;
				case LXDeviceType.LX9070Landscape: profile.Device = new LX9070(true); break;
				case LXDeviceType.LX9050Portrait: profile.Device = new LX9050(false); break;
				case LXDeviceType.LX9050Landscape: profile.Device = new LX9050(true); break;
				case LXDeviceType.LX9080Portrait: profile.Device = new LX9080(false); break;
				case LXDeviceType.LX9080Landscape: profile.Device = new LX9080(true); break;
				// A new LXDeviceType needs a case here. Without one, switching a profile to that
				// type throws and the profile keeps its previous device.
				default: throw new ArgumentOutOfRangeException("deviceType");
			}
		}

		/// <summary>Domyślne rozmiary czcionek GUI</summary>
		public virtual int GUI_TEXT_MINSIZE { get { return 12; } }
		/// <summary>Domyślne rozmiary czcionek GUI</summary>
		public virtual int GUI_TEXT_BTNSIZE { get { return 15; } }
		/// <summary>Domyślne rozmiary czcionek GUI</summary>
		public virtual int GUI_TEXT_MIDSIZE { get { return 18; } }
		/// <summary>Domyślne rozmiary czcionek GUI</summary>
		public virtual int GUI_TEXT_SIZE { get { return 21; } }
		/// <summary>Domyślne rozmiary czcionek GUI</summary>
		public virtual int GUI_TEXT_MAXSIZE { get { return 26; } }
	}

	/// <summary>Lektorek LX9050 w wersji portretowej lub krajobrazowej</summary>
	[Serializable()]
	public class LX9050 : LXDevice
	{
		/// <summary>
		/// Only the constructor sets this, to LX9050Portrait or LX9050Landscape. Every orientation
		/// check below tests for Portrait, so any other value would be treated as landscape.
		/// </summary>
		private LXDeviceType deviceType;
		/// <summary>Typ urządzenia TORLERO</summary>
		public override LXDeviceType DeviceType { get { return this.deviceType; } }

		/// <summary>Rozmiar ekranu</summary>
		public override Size ScreenSize
		{
			// The frame offset in ScreenPosition is swapped the same way, (75, 122) against (122,
			// 75), so screen and frame stay aligned in both orientations.
			get {
				// Portrait swaps width and height. ScreenRatio is then 480 / 800 = 0.6 in portrait
				// and 800 / 480 ≈ 1.67 in landscape.
				return this.deviceType == LXDeviceType.LX9050Portrait ? new Size(480, 800) : new Size(800, 480);
			}
		}

		/// <summary>Pozycja ekranu wewnątrz ramki</summary>
		public override Point ScreenPosition { get { return this.deviceType == LXDeviceType.LX9050Portrait ? new Point(75, 122) : new Point(122, 75); } }

		/// <summary>Grafika ramki urządzenia</summary>
		public override Image DeviceFrame { get { return this.deviceType == LXDeviceType.LX9050Portrait ? Properties.Resources.LX9050P : Properties.Resources.LX9050L; } }

		/// <summary>Domyślny profil</summary>
		public override string DefaultProfile { get { return this.deviceType == LXDeviceType.LX9050Portrait ? Properties.Resources.deflx9050p : Properties.Resources.deflx9050l; } }

		/// <summary>Domyślne rozmiary czcionek GUI</summary>
		public override int GUI_TEXT_MINSIZE { get { return 18; } }
		/// <summary>Domyślne rozmiary czcionek GUI</summary>
		public override int GUI_TEXT_BTNSIZE { get { return 20; } }
		/// <summary>Domyślne rozmiary czcionek GUI</summary>
		public override int GUI_TEXT_MIDSIZE { get { return 26; } }
		/// <summary>Domyślne rozmiary czcionek GUI</summary>
		public override int GUI_TEXT_SIZE { get { return 32; } }
		/// <summary>Domyślne rozmiary czcionek GUI</summary>
		public override int GUI_TEXT_MAXSIZE { get { return 38; } }
		
		/// <summary>Inicjalizuje urządzenie podając orientację</summary>
		/// <param name="landscape">Wartość true zwraca urządzenie w orientacji poziomej</param>
		public LX9050(bool landscape) { this.deviceType = landscape ? LXDeviceType.LX9050Landscape : LXDeviceType.LX9050Portrait; }

		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void TitleStyleDefaults(Style obj)
		{
			// This title size of 13 is smaller than this model's GUI_TEXT_MINSIZE of 18. Symbol
			// styles and interface font sizes are set independently of each other.
			obj.FontSize = 13;
			obj.FontFlags = FontFlags.FF_NORMAL;
			obj.TextColor = Color.White;
			obj.BorderColor = Color.Black;
			// Title text gets a fully transparent background, unlike the data and single styles,
			// which sit on semi-transparent black.
			obj.BackgroundColor = Color.Transparent;
			// Titles are only centred. The data and single styles also add TA_BOTTOM.
			obj.TextAlignment = TextAlign.TA_CENTER;
		}

		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void DataStyleDefaults(Style obj)
		{
			// The data font of 26 equals this model's GUI_TEXT_MIDSIZE. Changing one does not
			// change the other.
			obj.FontSize = 26;
			obj.FontFlags = FontFlags.FF_SMOOTH;
			obj.TextColor = Color.White;
			// An alpha of 176 out of 255 makes this black about 69% opaque, so whatever is drawn
			// beneath the field still shows through.
			obj.BorderColor = Color.FromArgb(176, Color.Black);
			// The background uses the same semi-transparent black as the border, so the border
			// does not stand out from the fill.
			obj.BackgroundColor = Color.FromArgb(176, Color.Black);
			// The two alignment flags are combined with a bitwise OR, so both apply to the same
			// field at once.
			obj.TextAlignment = TextAlign.TA_CENTER | TextAlign.TA_BOTTOM;
		}

		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void SingleStyleDefaults(Style obj)
		{
			obj.FontSize = 20;
			obj.FontFlags = FontFlags.FF_NORMAL;
			obj.TextColor = Color.White;
			// This uses the same colours and alignment as the data style. Single fields differ
			// only in their smaller font size of 20 and a font without smoothing.
			obj.BorderColor = Color.FromArgb(176, Color.Black);
			obj.BackgroundColor = Color.FromArgb(176, Color.Black);
			obj.TextAlignment = TextAlign.TA_CENTER | TextAlign.TA_BOTTOM;
		}

		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void BatterySymDefaults(NavSym obj) { obj.SetBounds(0, 0, 48, 25); }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void DataSymDefaults(NavSym obj) { obj.SetBounds(0, 0, this.deviceType == LXDeviceType.LX9050Portrait ? 96 : 80, this.deviceType == LXDeviceType.LX9050Portrait ? 51 : 40); }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void FinalGlideSymDefaults(NavSym obj) { obj.SetBounds(0, 0, 34, 34); }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void GpsSymDefaults(NavSym obj) { obj.SetBounds(0, 0, 42, 25); }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void MapSymDefaults(NavSym obj) { }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void OrientationSymDefaults(NavSym obj) { obj.SetBounds(0, 0, 55, 55); }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void PlaneSymDefaults(NavSym obj) { }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void WindSymDefaults(NavSym obj) { obj.SetBounds(0, 0, 48, 48); }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void ZoomSymDefaults(NavSym obj) { obj.SetBounds(0, 0, this.deviceType == LXDeviceType.LX9050Portrait ? 96 : 80, this.deviceType == LXDeviceType.LX9050Portrait ? 22 : 20); }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void RadarSymDefaults(NavSym obj) { obj.SetBounds(0, 0, 100, 100); }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void TapeBaseSymDefaults(NavSym obj) { obj.MinimumSize = new Size(40, 170); obj.SetBounds(0, 0, 100, 200); }
		/// <summary>Przywraca ustawienie symbolu do wartości domyślnych</summary>
		/// <param name="obj">Symbol, który ma zostać ustawiony</param>
		public override void SideSymDefaults(SideSym obj) { obj.MinimumSize = new Size(100, 50); obj.FontSize = 12; }
	}
}
