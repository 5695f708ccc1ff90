/*
 * Holds shared static members: the NODATA sentinel and csNA placeholder that the unit formatters
 * test and print, a few conversion factors and a color palette. It also maps unit enums to and
 * from the text names that the Units tables use as long names, and builds pixel-sized fonts from a
 * loaded font collection. Every member is static or constant, so no instance is needed.
 */
namespace GalveDex.Core
{
	using System;
	using System.Drawing;
	using System.Drawing.Text;

	using GalveDex.Core.Enums;

	public class Globals
	{
		/// <summary>
		/// Missing-value sentinel; formatters compare with exact equality and print csNA, so a real
		/// value of exactly -16384 also shows as missing.
		/// </summary>
		public const int NODATA           = -16384;

		public const double FT2M			= 0.3048;

		/// <summary>
		/// Same values as Units.MS2PLR and Units.PLR2MS; the pair multiply to 1 within rounding.
		/// </summary>
		public const double MS2PLR      = 0.036;
		public const double PLR2MS      = 27.77777777;

		/// <summary>
		/// Alpha 0 makes this fully transparent; the three-argument colors below are fully opaque.
		/// </summary>
		public static readonly Color COLOR_TRANSPARENT	= Color.FromArgb(0, 0, 0, 0);
		public static readonly Color COLOR_WHITE				= Color.FromArgb(255, 255, 255);
		public static readonly Color COLOR_BLACK				= Color.FromArgb(0, 0, 0);
		public static readonly Color COLOR_LIGHTBLACK			= Color.FromArgb(20, 20, 20);
		public static readonly Color COLOR_LIGHTGRAY			= Color.FromArgb(192, 192, 192);
		public static readonly Color COLOR_DARKGRAY			= Color.FromArgb(128, 128, 128);
		public static readonly Color COLOR_RED					= Color.FromArgb(255, 0, 0);
		public static readonly Color COLOR_LIGHTRED			= Color.FromArgb(255, 128, 128);
		public static readonly Color COLOR_DARKRED			= Color.FromArgb(128, 0, 0);
		public static readonly Color COLOR_ORANGERED			= Color.FromArgb(255, 72, 0);
		public static readonly Color COLOR_LIGHTORANGE		= Color.FromArgb(255, 192, 127);
		public static readonly Color COLOR_LIGHTGREEN		= Color.FromArgb(128, 255, 128);
		public static readonly Color COLOR_GREEN				= Color.FromArgb(0, 255, 0);
		public static readonly Color COLOR_DARKGREEN			= Color.FromArgb(0, 128, 0);
		public static readonly Color COLOR_BLUE				= Color.FromArgb(0, 0, 255);
		public static readonly Color COLOR_LIGHTBLUE			= Color.FromArgb(128, 128, 255);
		public static readonly Color COLOR_ORANGE				= Color.FromArgb(255, 169, 0);
		public static readonly Color COLOR_BROWN				= Color.FromArgb(128, 64, 0);
		public static readonly Color COLOR_YELLOW				= Color.FromArgb(255, 255, 0);
		public static readonly Color COLOR_MAGENTA			= Color.FromArgb(255, 0, 255);
		public static readonly Color COLOR_VIOLET				= Color.FromArgb(97, 55, 94);
		public static readonly Color COLOR_PINK				= Color.FromArgb(254, 0, 191);
		public static readonly Color COLOR_BUG					= Color.FromArgb(92, 204, 204);

		public const double DAY2SEC     = 86400;
		/// <summary>
		/// One second is about 1.157e-5 of a day.
		/// </summary>
		public const double SEC2DAY     = 1/DAY2SEC;

		public const int N_AIRSPACETYPES = 17;

		#region Convert string to enum

		/// <summary>
		/// Exact, case-sensitive match. On success eVal is set and true returned; any other string,
		/// null included, leaves eVal unchanged and returns false, so callers can preset a default.
		/// </summary>
		public static bool ParseDistanceUnit(string sVal, ref UnitsDistance eVal)
		{
			switch (sVal)
			{
				case "km": eVal = UnitsDistance.Km; break; 
				case "nm": eVal = UnitsDistance.Nm; break; 
				case "mi": eVal = UnitsDistance.Mi; break; 
				case "m": eVal = UnitsDistance.M; break; 
				case "ft": eVal = UnitsDistance.Ft; break; 
				default: return false;
			}
			return true;
		}

		/// <summary>
		/// Values without a case map to km.
		/// </summary>
		public static string DistanceUnitToString(UnitsDistance val)
		{
			switch (val)
			{
				case UnitsDistance.Nm: return "nm";
				case UnitsDistance.Mi: return "mi";
				case UnitsDistance.Km: return "km";
				case UnitsDistance.M: return "m";
				case UnitsDistance.Ft: return "ft";
				default: return "km";
			}
		}

		/// <summary>
		/// Same contract as ParseDistanceUnit; names equal the long names in Units.unitsSpeed, so
		/// text from that table parses back.
		/// </summary>
		public static bool ParseSpeedUnit(string sval, ref UnitsSpeed eval)
		{
			switch (sval)
			{
				case "kmh": eval = UnitsSpeed.Kph; break;
				case "kts": eval = UnitsSpeed.Kts; break;
				case "mph": eval = UnitsSpeed.Mph; break;
				case "m/s": eval = UnitsSpeed.Ms; break;
				case "fpm": eval = UnitsSpeed.Fpm; break;
				default: return false;
			}
			return true;
		}

		public static string SpeedUnitToString(UnitsSpeed val)
		{
			switch (val)
			{
				case UnitsSpeed.Kph: return "kmh";
				case UnitsSpeed.Kts: return "kts";
				case UnitsSpeed.Mph: return "mph";
				case UnitsSpeed.Ms: return "m/s";
				case UnitsSpeed.Fpm: return "fpm";
				default: return "m/s";
			}
		}

		/// <summary>
		/// Case matters: only upper-case LB/FT2 is accepted.
		/// </summary>
		public static bool ParseLoadUnit(string sVal, ref UnitsLoad eVal)
		{
			switch (sVal)
			{
				case "kg/m2": eVal = UnitsLoad.KgM2; break; 
				case "LB/FT2": eVal = UnitsLoad.LbFt2; break; 
				default: return false;
			}
			return true;
		}

		/// <summary>
		/// Every value other than LbFt2 maps to kg/m2.
		/// </summary>
		public static string LoadUnitToString(UnitsLoad val)
		{
			switch (val)
			{
				case UnitsLoad.LbFt2: return "LB/FT2";
				default: return "kg/m2";
			}
		}

		public static bool ParseWeightUnit(string sVal, ref UnitsWeight eVal)
		{
			switch (sVal)
			{
				case "kg": eVal = UnitsWeight.Kg; break; 
				case "lbs": eVal = UnitsWeight.Lbs; break; 
				default: return false;
			}
			return true;
		}

		public static string WeightUnitToString(UnitsWeight val)
		{
			switch (val)
			{
				case UnitsWeight.Kg: return "kg";
				case UnitsWeight.Lbs: return "lbs";
				default: return "kg";
			}
		}

		public static bool ParseTemperatureUnit(string sVal, ref UnitsTemp eVal)
		{
			switch (sVal)
			{
				case "°C": eVal = UnitsTemp.Celsius; break; 
				case "°F": eVal = UnitsTemp.Farnheit; break; 
				default: return false;
			}
			return true;
		}

		/// <summary>
		/// Values other than Celsius and Farnheit map to °F.
		/// </summary>
		public static string TemperatureUnitToString(UnitsTemp val)
		{
			switch (val)
			{
				case UnitsTemp.Celsius: return "°C";
				case UnitsTemp.Farnheit: return "°F";
				default: return "°F";
			}
		}

		public static bool ParsePressureUnit(string sVal, ref UnitsPressure eVal)
		{
			switch (sVal)
			{
				case "mbar": eVal = UnitsPressure.Mbar; break; 
				case "mmHg": eVal = UnitsPressure.MmHg; break; 
				case "inHg": eVal = UnitsPressure.InHg; break; 
				default: return false;
			}
			return true;
		}

		public static string PressureUnitToString(UnitsPressure val)
		{
			switch (val)
			{
				case UnitsPressure.Mbar: return "mbar";
				case UnitsPressure.MmHg: return "mmHg";
				case UnitsPressure.InHg: return "inHg";
				default: return "mbar";
			}
		}

		public static bool ParseVolumeUnit(string sVal, ref UnitsVolume eVal)
		{
			switch (sVal)
			{
				case "l": eVal = UnitsVolume.Liter; break;
				case "gal": eVal = UnitsVolume.Gallon; break;
				default: return false;
			}
			return true;
		}

		public static string VolumeUnitToString(UnitsVolume val)
		{
			switch (val)
			{
				case UnitsVolume.Liter: return "l";
				case UnitsVolume.Gallon: return "gal";
				default: return "l";
			}
		}
		#endregion

		/// <summary>
		/// Placeholder printed for NODATA; formatters still append the unit suffix after it.
		/// </summary>
		public const string csNA					= "---";

		#region Font util

		/// <summary>
		/// Creates a new pixel-sized Font on each call from the first family in LXFontLoader.pfc,
		/// so that collection must already hold a family and the caller owns the Font's disposal.
		/// </summary>
		public static Font GetFont(int size)
		{
			return new Font(LXFontLoader.pfc.Families[0], size, GraphicsUnit.Pixel);
		}
		#endregion
	}
}
