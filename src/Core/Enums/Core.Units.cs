/*
 * Formats numeric values held in base units (meters, meters per second, kilograms per square
 * meter, kilograms, liters, pascals, degrees Celsius) as display strings in a chosen unit, with a
 * symbol or name appended. Each quantity has a table of SUnitParams indexed by its unit enum. A
 * formatter picks the entry, or the matching unit in DefaultUnits when the enum value is past the
 * table's end, multiplies by the entry's factor and picks decimals by magnitude. Values equal to
 * Globals.NODATA print as Globals.csNA instead. Conversion factors, temperature helpers, time and
 * date padding and a scale-step search sit alongside.
 */
namespace GalveDex.Core.Enums
{
	using System;
	using System.Resources;

	using GalveDex.Core;
	using GalveDex.XML.LX20;
	using GalveDex.XML.Structure.Settings;

	public static class Units
	{
		#region Units symbols ---------------------------------------------

		// distance units
		public const string UNIT_KM     = "☎";
		public const string UNIT_NM     = "☏";
		public const string UNIT_MI     = "☐";
		public const string UNIT_M      = "☓";
		public const string UNIT_FT     = "☔";
		public const string UNIT_IN		= "\uE01E";
		/// <summary>
		/// Built by joining a prefix glyph to UNIT_M, so changing UNIT_M also changes this symbol
		/// and UNIT_MM.
		/// </summary>
		public const string UNIT_CM		= "\uE001" + UNIT_M;
		public const string UNIT_MM		= "\uE002" + UNIT_M;

		// area units
		public const string UNIT_M2     = "☝";
		public const string UNIT_FT2    = "☞";

		// speed units
		public const string UNIT_MS     = "☒";
		public const string UNIT_KMH    = "☍";
		public const string UNIT_KTS    = "☑";
		public const string UNIT_FPM    = "☕";
		public const string UNIT_MPH    = "☜";

		// weight units
		public const string UNIT_KG     = "☖";
		public const string UNIT_LBS    = "☗";
		public const string UNIT_KGM2   = "☘";
		public const string UNIT_LBFT2  = "☙";

		// temperature units
		public const string UNIT_CEL    = "☚";
		public const string UNIT_FAR    = "☛";
		public const string UNIT_KEL    = "K";

		// pressure units
		public const string UNIT_MBAR   = "☟";
		public const string UNIT_MMHG   = "☠";
		public const string UNIT_INHG   = "☡";
		public const string UNIT_HPA    = "☢";
		public const string UNIT_PA   	= "\uE014";
		public const string UNIT_BAR   	= "\uE013";

		// angle
		public const string UNIT_DEG    = "°";
		public const string UNIT_DEGT   = "☣";
		public const string UNIT_DEGM   = "☤";

		// volume
		public const string UNIT_LIT    = "\uE00E";
		public const string UNIT_GAL    = "\uE00F";

		// conversion constants
		public const double MM2M        = 0.001;
		public const double CM2M        = 0.01;
		public const double KM2M        = 1000;
		public const double INCH2M      = 0.0254;
		public const double FT2M        = 0.3048;
		public const double MI2M        = 1609.343;
		public const double NM2M        = 1853.181;

		public const double M2MM        = 1000;
		public const double M2CM        = 100;
		public const double M2KM        = 0.001;
		public const double M2INCH      = 39.37007874;
		public const double M2FT        = 3.2808399;
		public const double M2NM        = 0.0005396127;
		public const double M2MI        = 0.0006213712;

		public const double CMS2MS      = 0.01;

		public const double KPH2MS      = 0.2777777777;
		public const double KTS2MS      = 0.5147724242;
		public const double KTS2KMH     = 1.853181;
		public const double KMH2KTS     = 0.5396127;
		public const double KMH2MPH     = 0.6213712;
		public const double MPH2MS      = 0.4470397222;
		public const double FPM2MS      = 0.0050799999;

		public const double MS2CMS      = 100;
		public const double MS2KPH      = 3.6;
		public const double MS2KTS      = 1.942606;
		public const double MS2MPH      = 2.236937682;
		public const double MS2FPM      = 196.85039757579523;		          
		public const double MS2PLR      = 0.036;
		public const double PLR2MS      = 27.77777777;

		public const double M2PA        = 11.76470588;
		public const double MBAR2PA     = 100;
		public const double HPA2PA      = 100;
		public const double MMHG2PA     = 133.32239;
		public const double INHG2PA    	= 3386.38866666;
		public const double MMH2O2PA    = 9.80665;
		public const double PSI2PA      = 6894.757;

		public const double PA2M        = 0.085;
		public const double PA2MBAR     = 0.01;
		public const double PA2HPA      = 0.01;
		public const double PA2MMHG     = 0.007500615613026438;
		public const double PA2INHG     = 0.0002952998307150317;
		public const double PA2MMH2O    = 0.10197162129779283;
		public const double PA2PSI      = 0.00014503774389728312;

		public const double LBPFT22KGPM2  = 4.8824276;
		public const double KGPM22LBPFT2  = 0.20481614514;

		public const double KG2LBS      = 2.20462262;
		public const double LBS2KG      = 0.45359237;
		public const double GAL2L  		= 3.785411784;
		public const double L2GAL       = 0.2641720523;
		#endregion ---------------------------------------------------------

		/// <summary>
		/// Fahrenheit from Celsius: 100 gives 1.8*100+32 = 212.
		/// </summary>
		public static double CEL2FAR(double a) { return 1.8*a + 32.0; }
		/// <summary>
		/// Inverse of CEL2FAR using 5/9, so 212 gives 100.
		/// </summary>
		public static double FAR2CEL(double a) { return 0.5555555555555556*(a-32.0); }
		/// <summary>
		/// TempToStr adds the same 273.15 back when showing Kelvin.
		/// </summary>
		public static double KEL2CEL(double a) { return a - 273.15; }

		/// <summary>
		/// One display unit: a short symbol and a long name appended after the number, and dUnit,
		/// the factor a base-unit value is multiplied by to express it in this unit.
		/// </summary>
		public struct SUnitParams
		{
			public string   csShort;
			public string   csLong;
			public double   dUnit;

			public SUnitParams(string s, string l, double k) { csShort=s; csLong=l; dUnit=k; }
			public SUnitParams(SUnitParams src) { csShort=src.csShort; csLong=src.csLong; dUnit=src.dUnit; }
		}

		/// <summary>
		/// Fallback units for the value formatters when a requested enum value lies past its
		/// table's end; the setter swaps null for a fresh UnitsSettings, so readers never get null.
		/// </summary>
		private static UnitsSettings defaultUnits = new UnitsSettings();
		public static UnitsSettings DefaultUnits
		{
			get { return defaultUnits; }
			set { defaultUnits = (value == null) ? new UnitsSettings() : value; }
		}
		/// <summary>
		/// Tables are indexed by casting the unit enum to int, so entry order must follow the
		/// enum's numeric values; factors convert from meters, e.g. 1500 m times 0.001 gives 1.50
		/// in km.
		/// </summary>
		public static SUnitParams[] unitsDistance = new SUnitParams[]
		{
			new SUnitParams(UNIT_KM, "km", 0.001),
			new SUnitParams(UNIT_NM, "nm", M2NM),
			new SUnitParams(UNIT_MI, "mi", M2MI),
			new SUnitParams(UNIT_M,  "m",  1),
			new SUnitParams(UNIT_FT, "ft", M2FT),
			new SUnitParams(UNIT_IN, "in", M2INCH),
			new SUnitParams(UNIT_CM, "cm", M2CM),
			new SUnitParams(UNIT_MM, "mm", M2MM)
		};

		/// <summary>
		/// Factors convert from m/s: 10 m/s becomes 36 with the kmh entry.
		/// </summary>
		public static SUnitParams[] unitsSpeed = new SUnitParams[]
		{
			new SUnitParams(UNIT_KMH, "kmh", MS2KPH),
			new SUnitParams(UNIT_KTS, "kts", MS2KTS),
			new SUnitParams(UNIT_MPH, "mph", MS2MPH),
			new SUnitParams(UNIT_MS, "m/s", 1),
			new SUnitParams(UNIT_FPM, "fpm", MS2FPM)
		};

		public static SUnitParams[] unitsLoad = new SUnitParams[]
		{
			new SUnitParams(UNIT_KGM2, "kg/m2", 1),
			new SUnitParams(UNIT_LBFT2, "LB/FT2", KGPM22LBPFT2)
		};

		public static SUnitParams[] unitsWeight = new SUnitParams[]
		{
			new SUnitParams(UNIT_KG, "kg", 1),
			new SUnitParams(UNIT_LBS, "lbs", KG2LBS)
		};
		
		public static SUnitParams[] unitsVolume = new SUnitParams[]
		{
			new SUnitParams(UNIT_LIT, "l", 1),
			new SUnitParams(UNIT_GAL, "gal", L2GAL)
		};

		/// <summary>
		/// Factors convert from pascals: 101325 Pa times PA2MBAR gives 1013.25 mbar.
		/// </summary>
		public static SUnitParams[] unitsPressure = new SUnitParams[]
		{
			new SUnitParams(UNIT_MBAR, "mbar", PA2MBAR),
			new SUnitParams(UNIT_MMHG, "mmHg", PA2MMHG),
			new SUnitParams(UNIT_INHG, "inHg", PA2INHG),
			new SUnitParams(UNIT_HPA, "HPa",   PA2HPA),
			new SUnitParams(UNIT_PA, "Pa", 1)
		};

		/// <summary>
		/// TempToStr chooses its conversion by comparing csShort and never reads dUnit from this
		/// table.
		/// </summary>
		public static SUnitParams[] unitsTemp = new SUnitParams[]
		{
			new SUnitParams(UNIT_CEL, "°C", 1),
			new SUnitParams(UNIT_FAR, "°F", MS2FPM),
			new SUnitParams(UNIT_KEL, "K", MS2FPM)
		};

		#region Convert to string

		/// <summary>
		/// Input is meters; out-of-range eDist falls back to DefaultUnits.Distance. Below 10 the
		/// value gets two decimals, below 100 one, otherwise it is rounded to whole, so 12345 m in
		/// km is 12.345 and prints 12.3. eUnit selects the symbol, the long name, or for any other
		/// style no suffix; the suffix is appended even after csNA.
		/// </summary>
		public static string DistToStr(double val, eUnitStyle eUnit, UnitsDistance eDist)
		{
			SUnitParams p = (eDist < (UnitsDistance)unitsDistance.Length) ? unitsDistance[(int)eDist] : unitsDistance[(int)defaultUnits.Distance];
			string s;
			if (val == Globals.NODATA) s = Globals.csNA;
			else
			{
				val *= p.dUnit;
				if (Math.Abs(val) < 10) s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", val);
				else if (Math.Abs(val) < 100) s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}", val);
				else s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.}", val);
			}
			switch (eUnit)
			{
				case eUnitStyle.eusShort:
					s+= p.csShort; break;
				case eUnitStyle.eusLong:
					s += p.csLong; break;
			}
			return s;
		}

		/// <summary>
		/// Ladder used by DistToNiceStr. Smaller: Nm to Mi, Mi to Ft, Km and any other unit to M,
		/// while Ft and M map to themselves, which is the caller's stop signal. Larger: Ft to Mi,
		/// Mi and Nm to Nm, every other unit to Km, which then maps to itself.
		/// </summary>
		private static UnitsDistance NextDistUnit(UnitsDistance unit, bool smaller)
		{
			if (smaller)
				switch (unit)
				{
					case UnitsDistance.Ft: return UnitsDistance.Ft;
					case UnitsDistance.Mi: return UnitsDistance.Ft;
					case UnitsDistance.Nm: return UnitsDistance.Mi;
					case UnitsDistance.M: return UnitsDistance.M;
					default: return UnitsDistance.M;
				}
			else switch (unit)
				{
					case UnitsDistance.Ft: return UnitsDistance.Mi;
					case UnitsDistance.Nm: case UnitsDistance.Mi: return UnitsDistance.Nm;
				}
			return UnitsDistance.Km;
		}

		/// <summary>
		/// Rescales to keep the number readable: while the converted value is under dLimit/10 it
		/// steps to smaller units, then while over dLimit to larger ones, stopping when
		/// NextDistUnit returns the same unit. E.g. 50000 m starting in m with dLimit 1000 moves to
		/// km as 50 and prints 50.0. Fallback is DefaultUnits.Altitude, and only the short symbol
		/// is appended, whatever eUnit says.
		/// </summary>
		public static string DistToNiceStr(double val, eUnitStyle eUnit, double dLimit, UnitsDistance eDist)
		{
			UnitsDistance dst = (eDist < (UnitsDistance)unitsDistance.Length) ? eDist : (UnitsDistance)defaultUnits.Altitude;
			SUnitParams p = unitsDistance[(int)dst];

			string sRet;
			if (val == Globals.NODATA) sRet = Globals.csNA;
			else
			{
				double conv = val * p.dUnit;
				// With a positive dLimit, zero or negative values walk down until the ladder stops
				// at Ft or M.
				while (conv < dLimit / 10)
				{
					UnitsDistance newd = NextDistUnit(dst, true);
					if (dst == newd) break;
					conv = val * unitsDistance[(int)newd].dUnit;
					dst = newd;
				}
				while (conv > dLimit)
				{
					UnitsDistance newd = NextDistUnit(dst, false);
					if (dst == newd) break;
					conv = val * unitsDistance[(int)newd].dUnit;
					dst = newd;
				}
				if (Math.Abs(conv) < 10) sRet = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", conv);
				else if (Math.Abs(conv) < 100) sRet = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}", conv);
				else sRet = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.}", conv);
			}
			sRet += unitsDistance[(int)dst].csShort;
			return sRet;
		}

		/// <summary>
		/// Altitude in meters, always rounded to whole units with DefaultUnits.Altitude as
		/// fallback; 1000 m in ft is 3280.8399 and prints 3281.
		/// </summary>
		public static string AltToStr(double val, eUnitStyle eUnit, UnitsDistance eDist)
		{
			SUnitParams p = (eDist < (UnitsDistance)unitsDistance.Length) ? unitsDistance[(int)eDist] : unitsDistance[(int)defaultUnits.Altitude];
			string s;
			if (val == Globals.NODATA) s = Globals.csNA;
			else s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.}", val*p.dUnit);
			switch (eUnit)
			{
				case eUnitStyle.eusShort: s += p.csShort; break;
				case eUnitStyle.eusLong: s += p.csLong; break;
			}
			return s;
		}

		/// <summary>
		/// Input is m/s. With smallDecimal true, the default, output is whole and incPrec has no
		/// effect. Otherwise values under 10 get one decimal plus incPrec more, and larger ones get
		/// incPrec decimals: with incPrec 1, 3.456 uses format 0.00 and prints 3.46; with incPrec
		/// 0, 12.34 prints 12.
		/// </summary>
		public static string SpeedToStr(double val, eUnitStyle eUnit, UnitsSpeed eSpd, byte incPrec = 0, bool smallDecimal = true)
		{
			string s = "";
			SUnitParams p = (eSpd < (UnitsSpeed)unitsSpeed.Length) ? unitsSpeed[(int)eSpd] : unitsSpeed[(int)defaultUnits.Speed];
			if (val == Globals.NODATA) s = Globals.csNA;
			else
			{
				double dConv = val * p.dUnit;
				string sPrec = "";
				while (incPrec-- > 0) sPrec += '0';
				if (smallDecimal) s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.}", dConv);
				else if (Math.Abs(dConv) < 10) s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0" + sPrec + "}", dConv);
				else s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0." + sPrec + "}", dConv);
			}
			switch (eUnit)
			{
				case eUnitStyle.eusShort: s += p.csShort; break;
				case eUnitStyle.eusLong: s += p.csLong; break;
			}
			return s;
		}

		/// <summary>
		/// Substitutes DefaultUnits.XCSpeed, not DefaultUnits.Speed, before delegating, and gets
		/// SpeedToStr's whole-number output.
		/// </summary>
		public static string XCSpeedToStr(double val, eUnitStyle eUnit, UnitsSpeed eSpd)
		{
			if (eSpd >= (UnitsSpeed)unitsSpeed.Length) eSpd = defaultUnits.XCSpeed;
			return SpeedToStr(val, eUnit, eSpd);
		}

		/// <summary>
		/// Passes straight through, so the fallback is DefaultUnits.Speed and output is whole.
		/// </summary>
		public static string WindSpeedToStr(double val, eUnitStyle eUnit, UnitsSpeed eSpd)
		{
			return SpeedToStr(val, eUnit, eSpd);
		}

		/// <summary>
		/// Input is m/s; the two-section format forces a sign and zero uses the first section,
		/// printing +0.0. Under 10 in magnitude one decimal is kept, otherwise whole: 2.54 m/s in
		/// fpm is about 500.0 and prints +500.
		/// </summary>
		public static string VertSpeedToStr(double val, eUnitStyle eUnit, UnitsSpeed eSpd)
		{
			string s = "";
			SUnitParams p = (eSpd < (UnitsSpeed)unitsSpeed.Length) ? unitsSpeed[(int)eSpd] : unitsSpeed[(int)defaultUnits.VertSpeed];
			if (val == Globals.NODATA) s = Globals.csNA;
			else
			{
				double conv = val * p.dUnit;
				if (Math.Abs(conv) < 10) s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:+0.0;-0.0}", conv);
				else s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:+0.;-0.}", conv);
			}
			switch (eUnit)
			{
				case eUnitStyle.eusShort: s += p.csShort; break;
				case eUnitStyle.eusLong: s += p.csLong; break;
			}
			return s;
		}

		/// <summary>
		/// Input is Celsius; UNIT_FAR and UNIT_KEL symbols select a conversion, any other entry
		/// shows the value unchanged. The N format uses the current culture, so separators follow
		/// machine settings, unlike the invariant formatters above; 20 in Fahrenheit with decPlaces
		/// 1 gives 68.0.
		/// </summary>
		public static string TempToStr(double val, eUnitStyle eUnit, UnitsTemp eTemp, byte decPlaces=0)
		{
			string s="";
			SUnitParams p = (eTemp < (UnitsTemp)unitsTemp.Length) ? unitsTemp[(int)eTemp] : unitsTemp[(int)defaultUnits.Temperature];
			if (val == Globals.NODATA) s = Globals.csNA;
			else
				if (p.csShort == UNIT_FAR) s = CEL2FAR(val).ToString("N" + decPlaces.ToString());
			else if (p.csShort == UNIT_KEL) s = (val + 273.15).ToString("N" + decPlaces.ToString());
			else s=(val).ToString("N" + decPlaces.ToString());
			switch (eUnit)
			{
				case eUnitStyle.eusShort: s += p.csShort; break;
				case eUnitStyle.eusLong: s += p.csLong; break;
			}
			return s;
		}

		/// <summary>
		/// Input is liters, formatted with invariant N1, which also adds thousands separators; 10 l
		/// in gal is 2.64172 and prints 2.6.
		/// </summary>
		public static string VolumeToStr(double val, eUnitStyle eUnit, UnitsVolume eVol)
		{
			string s = "";
			SUnitParams p = (eVol < (UnitsVolume)unitsVolume.Length) ? unitsVolume[(int)eVol] : unitsVolume[(int)defaultUnits.Volume];
			if (val == Globals.NODATA) s = Globals.csNA;
			else s = (val * p.dUnit).ToString("N1",System.Globalization.CultureInfo.InvariantCulture);
			switch (eUnit)
			{
				case eUnitStyle.eusShort: s += p.csShort; break;
				case eUnitStyle.eusLong: s += p.csLong; break;
			}
			return s;
		}

		/// <summary>
		/// Adds one leading zero below 10, so 7 becomes 07.
		/// </summary>
		private static string FmtIntDT(int dt) { return (dt < 10 ? "0" : "") + dt; }
		/// <summary>
		/// Hours and minutes as HH:MM: 9 and 5 give 09:05.
		/// </summary>
		public static string TimeToStr(int h, int m) { return FmtIntDT(h) + ":" + FmtIntDT(m); }
		public static string TimeToStr(int h, int m, int s, bool showSeconds)
		{
			string sRet = TimeToStr(h,m);
			if (showSeconds) sRet += ":" + FmtIntDT(s);
			return sRet;
		}
		/// <summary>
		/// DD.MM.YY, with the year reduced modulo 100, so 2005 gives 05.
		/// </summary>
		public static string DateToStr(int d, int m, int y) { return FmtIntDT(d) + "." + FmtIntDT(m) + "." + FmtIntDT(y%100); }

		#endregion

/// <summary>
/// Starts at 1/dUnit and multiplies by 2, 2.5, 2, 2, 2.5, 2 and so on, giving 1, 2, 5, 10, 20, 50
/// steps, until reaching dMinPixDist times dmpp. E.g. dUnit 0.001 starts at 1000; dMinPixDist 50
/// and dmpp 30 make 1500, and one doubling returns 2000. dUnit must be positive for the loop to
/// end.
/// </summary>
static public double AutoFitUnits(double dMinPixDist, double dmpp, double dUnit)
		{
			double nRet = 1 / dUnit;
			int nFactor = 2;
			dMinPixDist *= dmpp;
			while (nRet < dMinPixDist)
			{
				if (nFactor % 3 != 0) nRet *= 2;
				else nRet *= 2.5;
				nFactor++;
			}
			return nRet;
		}


	}
}
