/*
 * Holds the map display settings: zoom thresholds and fills for terrain elements and airspace
 * classes, waypoint label rules, glider path and track drawing, task, thermal, Flarm and
 * rain-radar options. The constructor first allocates the per-element objects and then calls Init,
 * which writes the default for every option. Load walks the children of a settings XML node,
 * overwrites each option whose element name it knows, and keeps unknown children in OtherChilds.
 * Save writes all options back under a "map" element, followed by those kept children. The public
 * properties are grouped for a property grid by Category and DisplayName; many of them clamp
 * values or convert units on the way in and out. Sideview airspace fills either mirror the map
 * airspace fills or are kept separately, depending on CopySideview.
 */
#region Using Directives

using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;

using GalveDex.Core;
using GalveDex.Config;
using GalveDex.Core.Converters;
using GalveDex.Core.Editors;

using GalveDex.GUI.Drawing;
using GalveDex.GUI.Editors.ColorEditor;

using GalveDex.Resources;

using System.ComponentModel;

#endregion

namespace GalveDex.XML.Structure.Settings
{
	using GalveDex.Core.Enums;

	/// <summary>
	/// Options live in private fields. A few of them (screenDist, the auto-zoom limits, zoomStyle,
	/// showTask and several fills) have no property and are reached only through Init, Load and
	/// Save.
	/// </summary>
	[Serializable]
	public class MapSettings :
		SettingsBase
	{
		#region Fields
		/// <summary>
		/// Equals MapElement._Count (18 members, Water through MinorGrass). The zc array is sized
		/// from _Count, not from this constant.
		/// </summary>
		private const int N_MAPELEMENTS = 18;
		/// <summary>
		/// Zoom thresholds at the two extremes. Forest's default zoom of 0 equals ZOOM_NEVER.
		/// InitAirspaceSettings gives ControlZone ZOOM_ALWAYS, where every other class gets 500000.
		/// </summary>
		public const int ZOOM_NEVER = 0;
		public const int ZOOM_ALWAYS = 100000000;
		/// <summary>
		/// Sizes ws. InitWaypointSettings sets slots 0 to 19, and the properties NotProg through
		/// ControlPoint read those same fixed indices.
		/// </summary>
		private const int N_WAYPOINTTYPES = 20;
		private const int MS_MAXMEM = 2;
		private const int MS_MAXMEMITEM = 16;
		/// <summary>
		/// Default font size for the map label font and the waypoint font. The symbol and radar
		/// fonts use a literal 12 instead.
		/// </summary>
		private const int MAP_FONT_DEFSIZE = 12;
		/// <summary>
		/// The border constants number the choices 0 through 11. AS_BORDERS_MAX is one past the
		/// last, so it works as a count.
		/// </summary>
		public const int AS_BORDER_NONE = 0;
		public const int AS_BORDER_1 = 1;
		public const int AS_BORDER_2 = 2;
		public const int AS_BORDER_3 = 3;
		public const int AS_BORDER_4 = 4;
		public const int AS_BORDER_5 = 5;
		public const int AS_BORDER_1_5 = 6;
		public const int AS_BORDER_1_7 = 7;
		public const int AS_BORDER_1_10 = 8;
		public const int AS_BORDER_2_7 = 9;
		public const int AS_BORDER_2_10 = 10;
		public const int AS_BORDER_3_10 = 11;
		public const int AS_BORDERS_MAX = 12;
		// options
		private int screenDist;
		/// <summary>
		/// The auto-zoom limits default to 1000 and 200000. Only Init, Load
		/// ("autozoommin"/"autozoommax") and Save touch them.
		/// </summary>
		private int autoZoomMax;
		private int autoZoomMin;
		/// <summary>
		/// Has no property. It defaults to true and is stored as "showtask".
		/// </summary>
		private bool showTask;
		/// <summary>
		/// There are two independent orientations: one for flight (MapFltDir, "flightorient") and
		/// one used under the "Orientation" label (MapCrcDir, "circlingorient"). Both are stored as
		/// ints.
		/// </summary>
		private MapOrientation mapFltDir;
		private MapOrientation mapCrcDir;
		private bool useZoomToTarget;
		/// <summary>
		/// Load never restores eZoomStyle.Pan. A saved Pan comes back as Normal.
		/// </summary>
		private eZoomStyle zoomStyle;
		private bool showMap;
		/// <summary>
		/// The Shadows property treats any value &gt;= 0 as on and writes only 0 or -1. Any other
		/// non-negative number can only come from the "shadowdirecton" element in Load.
		/// </summary>
		private int shadowDir;
		private bool showRaster;
		private int mapLabelZoom;
		private TerrainResolution terrainResolution;
		private AltColors altitudeColors;
		private Color clrBackground;
		private bool showWind;
		private int windSpacing;
		private Color clrWind;
		private bool showAirspace;
		private bool showOffAirspace;
		/// <summary>
		/// Altitude in metres. The property setter enforces a 600 m floor, but Load writes this
		/// field directly.
		/// </summary>
		private double airspaceMaxAlt;
		private bool showWp;
		private bool showDbAptOnly;
		/// <summary>
		/// The WpMaxVisible setter keeps this within 50..5000. Load's "maxviswp" writes the field
		/// without that clamp.
		/// </summary>
		private int wpMaxVisible;
		private bool fltPath;
		/// <summary>
		/// Held in seconds, while the FltLen property shows minutes. The default of 7200 s reads as
		/// 120 min.
		/// </summary>
		private int fltLen;
		private FltColor flightColor;
		private bool showCurTrk;
		private bool showTarget;
		private bool showTargetTerrain;
		private bool showRanges;
		/// <summary>
		/// The glider range area options. The border is kept within 1..10 by AreaBorder. The
		/// outside flag is shown as AreaFillLocation through GliderRangeFillArea.
		/// </summary>
		private bool m_bShowGliderRange;
		private Color m_clrGliderRange;
		private int m_iGliderRangeBorder;
		private bool m_bGliderRangeOutside;
		private bool switchToThermalPg;
		/// <summary>
		/// Held in seconds, shown as minutes by ThermalFltLen. The default of 300 s reads as 5 min.
		/// </summary>
		private int thermalFltLen;
		private ThermalFltColor thermalColor;
		/// <summary>
		/// Page zoom in metres. The ThermalZoom setter clamps it to 500..10000; Load's
		/// "circlingzoom" does not.
		/// </summary>
		private int thermalZoom;
		/// <summary>
		/// Held in radians. The default 3.4906585 rad is 200 degrees, which is what ThermalAngle
		/// shows.
		/// </summary>
		private float thermalAngle;
		private eThermalMode thermalMode;
		private FltCircleColor thermalCircleColorMode;
		private bool showOpt;
		private bool showOptTri;
		private bool showFaiKm;
		private bool showFai;
		private bool showSelOz;
		private bool showFlownTask;
		private bool showOptmTrk;
		private AatStyle aatLines;
		private AatStyle aatColors;
		private bool showRadar;
		/// <summary>
		/// Both radar times are in seconds. Their setters clamp them to 1..200 and 0..200; Load
		/// writes them raw.
		/// </summary>
		private int radarTargetLostSecs;
		private int radarTrackSecs;
		private FlarmGUI showRadarTrack;
		private FlarmGUI showRadarLabels;
		/// <summary>
		/// RadarSymSize clamps this to 10..75. The default is 25.
		/// </summary>
		private int radarSymSize;
		private bool showPCAS;
		/// <summary>
		/// PCAS time in seconds. PCASSecs clamps it to 1..10.
		/// </summary>
		private int pcasSecs;
		private bool m_bShowRainRadar;
		/// <summary>
		/// Stored as a 0..255 value where larger means less opaque percent. RainOpacity converts:
		/// the default 100 shows as 100 - 100*100/255 = 100 - 39 = 61%. Setting 61% stores 255 -
		/// 61*255/100 = 255 - 155 = 100 again.
		/// </summary>
		private int m_iRainOpacity;
		/// <summary>
		/// Metres. The default is 20000, and RainMinDist clamps to 0..200000.
		/// </summary>
		private int m_iRainMinDist;
		/// <summary>
		/// Seconds. The default of 3600 shows as 60 minutes through RainMaxAge.
		/// </summary>
		private int m_iRainMaxAge;
		private bool m_bAnimateRainRadar;
		/// <summary>
		/// Seconds, kept within 0..10 by RainLastFreeze.
		/// </summary>
		private int m_iRainLastFreeze;
		// MAP
		private SeeFill asWarnFill = new SeeFill();
		/// <summary>
		/// The green and yellow waypoint fills have no property either. Init gives both an alpha of
		/// 112.
		/// </summary>
		private SeeFill wpGreenFill = new SeeFill();
		private SeeFill wpYellowFill = new SeeFill();
		private SeeFill optFaiFill = new SeeFill();
		private SeeFont fntLabels = new SeeFont();
		/// <summary>
		/// One ZoomColor per MapElement, indexed by casting the enum. The constructor fills every
		/// slot before Init, because Init writes straight into each slot's zoom and fill.
		/// </summary>
		private ZoomColor[] zc = new ZoomColor[(int)MapElement._Count];
		/// <summary>
		/// One slot per airspace class, indexed by AsElement. Seventeen properties, ClassA through
		/// Other, read and replace these slots. InitAirspaceSettings replaces every slot with a
		/// fresh object.
		/// </summary>
		private ZoomColor[] _as = new ZoomColor[17];
		/// <summary>
		/// When true, sideview fills are taken from the map airspace fills (_as) and _asSdv edits
		/// are ignored. When false, _asSdv holds its own fills and Save writes them as
		/// "assideview".
		/// </summary>
		private bool m_bCopySideview = true;
		/// <summary>
		/// Same length as _as. The constructor leaves it empty; InitAirspaceSettings fills it with
		/// deep clones of the map fills.
		/// </summary>
		private SeeFill[] _asSdv = new SeeFill[17];
		private SeeFont fntWp = new SeeFont();
		/// <summary>
		/// Label settings per waypoint type. Each index matches one of the properties in the
		/// "Waypoints Labels" group.
		/// </summary>
		private WaypointSettings[] ws = new WaypointSettings[N_WAYPOINTTYPES];
		// GLIDER
		private SeeFill fltFill = new SeeFill();
		private SeeFill curTrkFill = new SeeFill();
		private SeeFill targetFill = new SeeFill();
		private SeeFont fntSymbols = new SeeFont();
		private SeeFill rngFill = new SeeFill();
		// enl as range circle
		private SeeFill m_EnlFill = new SeeFill();
		// thermal
		private SeeFill thermalFill = new SeeFill();
		// optimization
		private SeeFill optFill = new SeeFill();
		private SeeFill faiFill = new SeeFill();
		// task
		private SeeFill taskFill = new SeeFill();
		private SeeFill ozFill = new SeeFill();
		private SeeFill flownTaskFill = new SeeFill();
		// RADAR
		private SeeFill radarAboveFill = new SeeFill();
		private SeeFill radarInsideFill = new SeeFill();
		private SeeFill radarBelowFill = new SeeFill();
		private SeeFont fntRadar = new SeeFont();
		private SeeFill radarFill = new SeeFill();
		#endregion
		///////////////////
		public MapSettings()
		{
			// The arrays must be populated before Init, because Init dereferences zc and ws slots.
			// The _as slots made here are replaced again inside InitAirspaceSettings.
			for (int i = 0; i < _as.Length; i++) _as[i] = new ZoomColor();
			for (int i = 0; i < zc.Length; i++) zc[i] = new ZoomColor();
			for (int i = 0; i < ws.Length; i++) ws[i] = new WaypointSettings();
			Init();
			Text = "Map Graphics";
		}
		/// <summary>
		/// Resets every option to its default. Some lines go through properties, so their clamps
		/// apply (WpMaxVisible 120, AirspaceMaxAlt 5000, RadarTargetLostSecs 120, RadarSymSize 25,
		/// PCASSecs 10). The rest assign fields directly.
		/// </summary>
		public override void Init()
		{
			// MAP
			shadowDir = 0;// no shadows
			terrainResolution = TerrainResolution.High;
			ClrBackground = Globals.COLOR_BLUE;
			// Label zoom in metres, per the MapLabelZoom display name.
			MapLabelZoom = 100000;
			ShowMap = true;
			ShowRaster = true;
			fntLabels.align = TextAlign.TA_LEFT;
			fntLabels.fflags = FontFlags.FF_NORMAL;
			fntLabels.fontSize = MAP_FONT_DEFSIZE;
			fntLabels.SetColor(Globals.COLOR_BLACK);
			// elements
			zc[(int)MapElement.Water].zoom = 85000;
			zc[(int)MapElement.Water].fill.Init(Globals.COLOR_BLUE, 2, ePenStyle.Solid);
			zc[(int)MapElement.Road].zoom = 90000;
			zc[(int)MapElement.Road].fill.Init(Color.FromArgb(255, 112, 0), Color.FromArgb(255, 160, 16), 2, ePenStyle.Solid);
			zc[(int)MapElement.Rail].zoom = 50000;
			zc[(int)MapElement.Rail].fill.Init(Color.FromArgb(128, 128, 128), Globals.COLOR_WHITE, 2, ePenStyle.BlackDashed);
			zc[(int)MapElement.Highway].zoom = 150000;
			zc[(int)MapElement.Highway].fill.Init(Color.FromArgb(192, 48, 0), Color.FromArgb(240, 80, 32), 3, ePenStyle.Solid);
			zc[(int)MapElement.Town].zoom = 50000;
			zc[(int)MapElement.Town].fill.Init(Globals.COLOR_YELLOW, Globals.COLOR_LIGHTBLACK, 1, ePenStyle.Solid);
			zc[(int)MapElement.Glacier].zoom = 100000;
			zc[(int)MapElement.Glacier].fill.Init(Globals.COLOR_WHITE, 1, ePenStyle.Solid);
			// A zoom of 0 equals ZOOM_NEVER.
			zc[(int)MapElement.Forest].zoom = 0;
			// Color.FromArgb with four arguments takes alpha first, so forest is drawn with alpha
			// 64 of 255. MinorForest below uses 76.
			zc[(int)MapElement.Forest].fill.Init(Color.FromArgb(64, 107, 140, 85), 1, ePenStyle.Solid);
			zc[(int)MapElement.Field].zoom = 100000;
			zc[(int)MapElement.Field].fill.Init(Color.FromArgb(112, 90, 56), 1, ePenStyle.Solid);
			zc[(int)MapElement.Grass].zoom = 20000;
			zc[(int)MapElement.Grass].fill.Init(Color.FromArgb(100, 136, 56), 1, ePenStyle.Solid);
			zc[(int)MapElement.MinorWater].zoom = 30000;
			zc[(int)MapElement.MinorWater].fill.Init(Globals.COLOR_BLUE, 1, ePenStyle.Solid);
			zc[(int)MapElement.Street].zoom = 20000;
			// Street and Track give COLOR_TRANSPARENT as their first colour and only a second
			// colour.
			zc[(int)MapElement.Street].fill.Init(Globals.COLOR_TRANSPARENT, Color.FromArgb(255, 128, 128), 1, ePenStyle.Solid);
			zc[(int)MapElement.MinorRoad].zoom = 20000;
			zc[(int)MapElement.MinorRoad].fill.Init(Color.FromArgb(255, 192, 0), Color.FromArgb(255, 240, 64), 1, ePenStyle.Solid);
			zc[(int)MapElement.Track].zoom = 10000;
			zc[(int)MapElement.Track].fill.Init(Globals.COLOR_TRANSPARENT, Color.FromArgb(93, 93, 93), 1, ePenStyle.Solid);
			zc[(int)MapElement.Airport].zoom = 100000;
			zc[(int)MapElement.Airport].fill.Init(Color.FromArgb(93, 93, 93), 2, ePenStyle.Solid);
			zc[(int)MapElement.Power].zoom = 100000;
			zc[(int)MapElement.Power].fill.Init(Globals.COLOR_LIGHTGRAY, 1, ePenStyle.Solid);
			zc[(int)MapElement.MinorForest].zoom = 100000;
			zc[(int)MapElement.MinorForest].fill.Init(Color.FromArgb(76, 107, 140, 85), 1, ePenStyle.Solid);
			zc[(int)MapElement.MinorField].zoom = 100000;
			zc[(int)MapElement.MinorField].fill.Init(Color.FromArgb(112, 90, 56), 1, ePenStyle.Solid);
			zc[(int)MapElement.MinorGrass].zoom = 100000;
			zc[(int)MapElement.MinorGrass].fill.Init(Color.FromArgb(100, 136, 56), 1, ePenStyle.Solid);

			// colors
			InitAltColors();
			ShowWind = false;
			WindSpacing = 40;
			// FromArgb(alpha, Color) keeps white but sets alpha to 17, so the wind overlay is
			// nearly transparent.
			ClrWind = Color.FromArgb(17, Globals.COLOR_WHITE);
			// airspaces
			ShowOffAirspace = true;
			CopySideview = true;
			ShowAirspace = true;
			// Passes the AirspaceMaxAlt setter unchanged, because 5000 is above the 600 m floor.
			AirspaceMaxAlt = 5000;
			InitAirspaceSettings();
			// waypoints
			asWarnFill.m_pen = Globals.COLOR_ORANGERED;
			asWarnFill.m_brush = Color.FromArgb(64, Globals.COLOR_ORANGERED);
			asWarnFill.m_penWidth = 4;

			fntWp.align = TextAlign.TA_LEFT;
			fntWp.fflags = FontFlags.FF_BOLD;
			fntWp.fontSize = MAP_FONT_DEFSIZE;
			fntWp.SetColor(Globals.COLOR_BLACK);
			// Fills all 20 waypoint slots through SETWS.
			InitWaypointSettings(ref ws, 0);
			// The setter clamps to 50..5000, so 120 is kept. A value of 20 would become 50, and
			// 9000 would become 5000.
			WpMaxVisible = 120;
			ShowWp = true;
			ShowDbAptOnly = false;
			wpGreenFill.SetColor(Color.FromArgb(112, Globals.COLOR_GREEN));
			wpYellowFill.SetColor(Color.FromArgb(112, Globals.COLOR_ORANGE));
			// THERMAL
			switchToThermalPg = false;
			thermalMode = eThermalMode.Circling;
			// 200 degrees expressed in radians: 3.4906585 × 180 / π ≈ 200.
			thermalAngle = 3.4906585F;
			thermalColor = ThermalFltColor.Vario;
			thermalCircleColorMode = FltCircleColor.Mc;
			thermalFill.SetColor(Globals.COLOR_LIGHTBLUE);
			thermalFill.m_penWidth = 3;
			// 300 seconds, which ThermalFltLen shows as 5 minutes.
			thermalFltLen = 300;
			thermalZoom = 1000;
			// FLIGHT
			fltLen = 7200;
			FltPath = true;
			FlightColor = FltColor.Vario;
			fltFill.SetColor(Globals.COLOR_LIGHTBLUE);
			fltFill.m_penWidth = 2;
			m_EnlFill.SetColor(Globals.COLOR_VIOLET);
			m_EnlFill.PenWidth = 3;
			targetFill.SetColor(Globals.COLOR_MAGENTA);
			targetFill.m_penWidth = 2;
			curTrkFill.SetColor(Globals.COLOR_DARKGRAY);
			curTrkFill.m_penWidth = 2;
			rngFill.SetColor(Globals.COLOR_BLACK);
			// Assigned after SetColor, so the transparent brush is the value that remains.
			rngFill.m_brush = Globals.COLOR_TRANSPARENT;
			rngFill.m_penWidth = 1;
			ShowTarget = true;
			ShowTargetTerrain = true;
			ShowCurTrk = true;
			ShowRanges = false;
			fntSymbols.align = TextAlign.TA_LEFT;
			fntSymbols.fflags = FontFlags.FF_NORMAL;
			fntSymbols.fontSize = 12;
			fntSymbols.SetColor(Globals.COLOR_BLACK);
			m_bShowGliderRange = false;
			m_bGliderRangeOutside = true;
			// The glider range area colour has alpha 93 on a green RGB.
			m_clrGliderRange = Color.FromArgb(93, 3, 208, 125);
			m_iGliderRangeBorder = 1;			
			// OPTIMIZATION
			ShowOpt = false;
			ShowOptTri = false;
			optFill.SetColor(Globals.COLOR_ORANGE);
			optFill.m_penWidth = 2;
			optFaiFill.SetColor(Globals.COLOR_YELLOW);
			optFaiFill.m_penWidth = 2;
			ShowFai = false;
			ShowFaiKm = true;
			// The FAI area uses a light-blue pen and the same colour at alpha 128 as brush.
			faiFill.m_pen = Globals.COLOR_LIGHTBLUE;
			faiFill.m_brush = Color.FromArgb(128, Globals.COLOR_LIGHTBLUE);
			faiFill.m_penWidth = 1;
			// TASK
			ShowFlownTask = true;
			ShowSelOz = false;
			ShowOptmTrk = false;
			AatLines = AatStyle.None;
			AatColors = AatStyle.None;
			taskFill.SetColor(Globals.COLOR_BLUE);
			taskFill.m_penWidth = 2;
			flownTaskFill.SetColor(Globals.COLOR_LIGHTBLUE);
			flownTaskFill.m_penWidth = 2;
			// The observation zone uses a light-red pen and a light-red brush at alpha 64.
			ozFill.m_pen = Globals.COLOR_LIGHTRED;
			ozFill.m_brush = Color.FromArgb(64, Globals.COLOR_LIGHTRED);
			ozFill.m_penWidth = 2;
			showTask = true;
			// RADAR
			fntRadar.align = TextAlign.TA_LEFT;
			fntRadar.fflags = FontFlags.FF_NORMAL;
			fntRadar.fontSize = 12;
			fntRadar.SetColor(Globals.COLOR_BLUE);
			ShowRadar = true;
			ShowRadarTrack = FlarmGUI.All;
			ShowRadarLabels = FlarmGUI.All;
			RadarTargetLostSecs = 120;
			// A value of 0 is allowed here, because the RadarTrackSecs lower bound is 0.
			RadarTrackSecs = 0;
			RadarSymSize = 25;
			radarFill.SetColor(Globals.COLOR_DARKGRAY);
			radarFill.m_penWidth = 1;
			radarAboveFill.SetColor(Globals.COLOR_BLACK);
			radarBelowFill.SetColor(Globals.COLOR_BLACK);
			radarInsideFill.SetColor(Globals.COLOR_RED);
			ShowPCAS = false;
			PCASSecs = 10;

			// RainRadar
			m_bShowRainRadar = true;
			m_bAnimateRainRadar = false;
			m_iRainLastFreeze = 3;
			m_iRainOpacity = 100;
			m_iRainMinDist = 20 * 1000;
			m_iRainMaxAge = 60 * 60;

			// RainRadar
			m_bShowRainRadar = true;
			m_bAnimateRainRadar = false;
			m_iRainLastFreeze = 3;
			m_iRainOpacity = 100;
			m_iRainMinDist = 20 * 1000;
			m_iRainMaxAge = 60 * 60;
			//
			screenDist = (int)(35000 * 1.0f);
			autoZoomMax = 200000;
			autoZoomMin = 1000;
			zoomStyle = eZoomStyle.Normal;
			useZoomToTarget = true;
			// Both flight and circling orientation start as North.
			mapFltDir = MapOrientation.North;
			mapCrcDir = MapOrientation.North;
		}
		/// <summary>
		/// Configures one ws slot: zoom threshold d, complete label length, first and second label
		/// kind, whether the label is coloured, and whether it fits on one line.
		/// </summary>
		private void SETWS(int i, int d, WpLabel e1, WpLabel e2, bool b1, bool sl)
		{
			ws[i].Zoom = (int)d;
			ws[i].Len = WpLenOptions.Complete;
			ws[i].LabelOne = e1;
			ws[i].LabelTwo = e2;
			ws[i].ColorizeLabel = b1;
			ws[i].SingleLineLabel = sl;
		}
		/// <summary>
		/// Waypoint label defaults. Slot 0 (NotProg) shows no label. Slots 1 and 2 appear from
		/// 50000. Slots 3 to 6 (airfields, outlanding, glider site) appear from 200000. Slots 2 to
		/// 7 get coloured labels. Every other slot uses 20000 with an uncoloured name label.
		/// </summary>
		private void InitWaypointSettings(ref WaypointSettings[] ws, int p)
		{
			SETWS(0, 20000, WpLabel.None, WpLabel.None, false, false);
			SETWS(1, 50000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(2, 50000, WpLabel.Name, WpLabel.None, true, false);
			SETWS(3, 200000, WpLabel.Name, WpLabel.None, true, false);
			SETWS(4, 200000, WpLabel.Name, WpLabel.None, true, false);
			SETWS(5, 200000, WpLabel.Name, WpLabel.None, true, false);
			SETWS(6, 200000, WpLabel.Name, WpLabel.None, true, false);
			SETWS(7, 20000, WpLabel.Name, WpLabel.None, true, false);
			SETWS(8, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(9, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(10, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(11, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(12, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(13, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(14, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(15, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(16, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(17, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(18, 20000, WpLabel.Name, WpLabel.None, false, false);
			SETWS(19, 20000, WpLabel.Name, WpLabel.None, false, false);
		}
		/// <summary>
		/// Sets one map airspace slot's zoom threshold and its fill. The first colour and the
		/// second colour follow the bb/bp order, and the width is cast to uint for fill.Init.
		/// </summary>
		private void SETMAPAS(int i, int d, Color bb, Color bp, int wp, ePenStyle sp)
		{
			_as[i].zoom = d;
			_as[i].fill.Init(bb, bp, (uint)wp, sp);
		}
		/// <summary>
		/// Sets one sideview fill. There is no zoom here, because _asSdv holds plain SeeFill
		/// objects rather than ZoomColor.
		/// </summary>
		private void SETSDVAS(int i, Color bb, Color bp, int wp, ePenStyle sp)
		{
			_asSdv[i].Init(bb, bp, (uint)wp, sp);
		}
		/// <summary>
		/// Airspace defaults are set in three passes. First, every slot gets a light-grey pen, a
		/// fully transparent brush (alpha 0), width 2 and zoom 500000. Next, the listed classes are
		/// overridden; GliderSector, Airway, MilitaryZone and Other keep the grey default. Finally,
		/// sideview fills are deep-cloned from the map fills, and several classes get opaque
		/// sideview colours in place of the alpha-80 or alpha-32 map brushes.
		/// </summary>
		private void InitAirspaceSettings()
		{
			int i;
			int zoom = 500000;
			for (i = 0; i < _as.Length; i++)
			{
				// Fresh objects replace the old slots. Any ZoomColor handed out earlier by a
				// property therefore stops being the live setting after a reset.
				_as[i] = new ZoomColor();
				_as[i].fill = new SeeFill();
				SETMAPAS(i, zoom, Color.FromArgb(0, Globals.COLOR_LIGHTGRAY), Globals.COLOR_LIGHTGRAY, 2, ePenStyle.Solid);
			}
			SETMAPAS((int)AsElement.ClassA, zoom, Color.FromArgb(0, Globals.COLOR_RED), Globals.COLOR_RED, 2, ePenStyle.Solid);
			SETMAPAS((int)AsElement.ClassB, zoom, Color.FromArgb(0, Globals.COLOR_RED), Globals.COLOR_RED, 2, ePenStyle.Solid);
			SETMAPAS((int)AsElement.ClassC, zoom, Color.FromArgb(80, 152, 41, 41), Color.FromArgb(152, 41, 41), 10, ePenStyle.Solid);
			SETMAPAS((int)AsElement.ClassD, zoom, Color.FromArgb(80, Globals.COLOR_BLUE), Globals.COLOR_BLUE, 10, ePenStyle.Solid);
			SETMAPAS((int)AsElement.ClassE, zoom, Color.FromArgb(80, Globals.COLOR_GREEN), Globals.COLOR_GREEN, 9, ePenStyle.Solid);
			SETMAPAS((int)AsElement.ClassF, zoom, Color.FromArgb(80, Globals.COLOR_LIGHTGREEN), Globals.COLOR_LIGHTGREEN, 9, ePenStyle.Solid);
			// ControlZone is the only class with ZOOM_ALWAYS, and it pairs a red alpha-80 brush
			// with a blue dashed pen.
			SETMAPAS((int)AsElement.ControlZone, ZOOM_ALWAYS, Color.FromArgb(80, Globals.COLOR_RED), Globals.COLOR_BLUE, 2, ePenStyle.Dashed);
			SETMAPAS((int)AsElement.RestrictedZone, zoom, Color.FromArgb(32, Globals.COLOR_RED), Globals.COLOR_RED, 9, ePenStyle.Solid);
			SETMAPAS((int)AsElement.ProhibitedZone, zoom, Color.FromArgb(32, Globals.COLOR_RED), Globals.COLOR_RED, 9, ePenStyle.Dashed);
			SETMAPAS((int)AsElement.DangerousZone, zoom, Color.FromArgb(0, Globals.COLOR_RED), Globals.COLOR_RED, 2, ePenStyle.Dashed);
			SETMAPAS((int)AsElement.TransponderMandatoryZone, zoom, Color.FromArgb(80, Globals.COLOR_ORANGE), Globals.COLOR_RED, 9, ePenStyle.Solid);
			SETMAPAS((int)AsElement.RadioMandatoryZone, zoom, Color.FromArgb(80, Globals.COLOR_ORANGE), Globals.COLOR_RED, 9, ePenStyle.Solid);
			SETMAPAS((int)AsElement.Notam, zoom, Color.FromArgb(0, Globals.COLOR_LIGHTBLUE), Globals.COLOR_LIGHTBLUE, 2, ePenStyle.Solid);

			for (i = 0; i < _as.Length; i++)
			{
				// The fills are deep-cloned so that editing a sideview fill cannot change the map
				// fill it was copied from.
				_asSdv[i] = Core.Tools.DeepClone<SeeFill>(_as[i].fill);
			}
			// The ClassC sideview colour is (41,41,152), while its map colour is (152,41,41).
			SETSDVAS((int)AsElement.ClassC, Color.FromArgb(41, 41, 152), Color.FromArgb(41, 41, 152), 10, ePenStyle.Solid);
			SETSDVAS((int)AsElement.ClassD, Globals.COLOR_BLUE, Globals.COLOR_BLUE, 10, ePenStyle.Solid);
			SETSDVAS((int)AsElement.ClassE, Globals.COLOR_GREEN, Globals.COLOR_GREEN, 9, ePenStyle.Solid);
			SETSDVAS((int)AsElement.ClassF, Globals.COLOR_LIGHTGREEN, Globals.COLOR_LIGHTGREEN, 9, ePenStyle.Solid);
			SETSDVAS((int)AsElement.RestrictedZone, Globals.COLOR_RED, Globals.COLOR_RED, 9, ePenStyle.Solid);
			SETSDVAS((int)AsElement.ProhibitedZone, Globals.COLOR_RED, Globals.COLOR_RED, 9, ePenStyle.Dashed);
			SETSDVAS((int)AsElement.TransponderMandatoryZone, Globals.COLOR_ORANGE, Globals.COLOR_RED, 9, ePenStyle.Solid);
			SETSDVAS((int)AsElement.RadioMandatoryZone, Globals.COLOR_ORANGE, Globals.COLOR_RED, 9, ePenStyle.Solid);
		}
		private void InitAltColors()
		{
		}

		/// <summary>
		/// Returns false, with fields untouched, when the node has no children. Otherwise it
		/// overwrites only the options whose element names appear and returns true. Options missing
		/// from the XML keep their current values; nothing here resets them first. On return the
		/// navigator is left on the last child, not on the node it was given.
		/// </summary>
		public override bool Load(XPathNavigator e)
		{
			#region Load values
			// OtherChilds is cleared first so that repeated loads do not pile up unknown elements.
			OtherChilds.Clear();
			if (!e.HasChildren) return false;
			// A shared scratch variable for int values that are cast to enums. Each cast runs only
			// when ReadInt reports success, so a value left over from an earlier case is never
			// applied.
			int i = 0;
			e.MoveToFirstChild();
			do
			{
				switch (e.LocalName)
				{
					case "terrainresolution":
						if (SettingsBase.ReadInt(e.Value, ref i)) TerrainResolution = (TerrainResolution)i;
						break;
					case "shadowdirecton":
						SettingsBase.ReadInt(e.Value, ref shadowDir);
						break;
					case "mapbgcolor":
						// The text is parsed by ConvertToColor, the counterpart of the
						// ConvertToHex used in Save.
						clrBackground = Core.Tools.ConvertToColor(e.Value);
						break;
					case "altcolors":
						if (SettingsBase.ReadInt(e.Value, ref i)) AltitudeColors = (AltColors)i;
						break;
					case "elements":
						// The whole "elements" node is handed to ReadZoomColor together with the
						// array.
						SettingsBase.ReadZoomColor(e, ref zc);
						break;
					case "airspaces":
						SettingsBase.ReadZoomColor(e, ref _as);
						break;
					// Finding this element at all turns copy mode off, so Save writes the sideview
					// fills back and the copy step after the loop is skipped.
					case "assideview":
						CopySideview = false;
						// sideview use its own colettion of fills
						for (int ih = 0; ih < this._asSdv.Length; ih++)
						{
							SettingsBase.ReadFills(e, ref _asSdv);
						}
						break;
					case "aswarnfil":
						SettingsBase.ReadFill(e, ref asWarnFill);
						break;
					case "points":
						SettingsBase.ReadWp(e, ref ws);
						break;
					case "maxviswp":
						SettingsBase.ReadInt(e.Value, ref wpMaxVisible);
						break;
					case "greenfill":
						SettingsBase.ReadFill(e, ref wpGreenFill);
						break;
					case "yellowfill":
						SettingsBase.ReadFill(e, ref wpYellowFill);
						break;
					case "flightorient":
						if (SettingsBase.ReadInt(e.Value, ref i)) mapFltDir = (MapOrientation)i;
						break;
					case "circlingorient":
						if (SettingsBase.ReadInt(e.Value, ref i)) mapCrcDir = (MapOrientation)i;
						break;
					case "screendist":
						SettingsBase.ReadInt(e.Value, ref screenDist);
						break;
					case "autozoommax":
						SettingsBase.ReadInt(e.Value, ref autoZoomMax);
						break;
					case "autozoommin":
						SettingsBase.ReadInt(e.Value, ref autoZoomMin);
						break;
					case "zoomstyle":
						// A stored Pan style is replaced by Normal, as the inline note explains.
						if (SettingsBase.ReadInt(e.Value, ref i)) zoomStyle = (eZoomStyle)i;
						if (zoomStyle == eZoomStyle.Pan) zoomStyle = eZoomStyle.Normal;// cannot load settings in motion
						break;
					case "labelzoom":
						SettingsBase.ReadInt(e.Value, ref mapLabelZoom);
						break;
					case "fltlen":
						SettingsBase.ReadInt(e.Value, ref fltLen);
						break;
					// show options
					case "zoomtarget":
						SettingsBase.ReadBool(e.Value, ref useZoomToTarget);
						break;
					case "showmap":
						SettingsBase.ReadBool(e.Value, ref showMap);
						break;
					case "showraster":
						SettingsBase.ReadBool(e.Value, ref showRaster);
						break;
					case "showas":
						SettingsBase.ReadBool(e.Value, ref showAirspace);
						break;
					case "showoffas":
						SettingsBase.ReadBool(e.Value, ref showOffAirspace);
						break;
					case "maxasalt":
						// Written to the field, so the 600 m floor of AirspaceMaxAlt does not
						// apply to loaded values.
						SettingsBase.ReadDouble(e.Value, ref airspaceMaxAlt);
						break;
					case "showtask":
						SettingsBase.ReadBool(e.Value, ref showTask);
						break;
					case "showflowntask":
						SettingsBase.ReadBool(e.Value, ref showFlownTask);
						break;
					case "showseloz":
						SettingsBase.ReadBool(e.Value, ref showSelOz);
						break;
					case "showwp":
						SettingsBase.ReadBool(e.Value, ref showWp);
						break;
					case "showdbaptonly":
						SettingsBase.ReadBool(e.Value, ref showDbAptOnly);
						break;
					case "showradar":
						SettingsBase.ReadBool(e.Value, ref showRadar);
						break;
					case "showradartrack":
						// This line writes the field, while "showradarlabels" goes through its
						// property. Both setters store the value unchanged.
						if (SettingsBase.ReadInt(e.Value, ref i)) showRadarTrack = (FlarmGUI)i;
						break;
					case "showradarlabels":
						if (SettingsBase.ReadInt(e.Value, ref i)) ShowRadarLabels = (FlarmGUI)i;
						break;
					case "showpath":
						SettingsBase.ReadBool(e.Value, ref fltPath);
						break;
					case "fltcolor":
						if (SettingsBase.ReadInt(e.Value, ref i)) FlightColor = (FltColor)i;
						break;
					case "showopt":
						SettingsBase.ReadBool(e.Value, ref showOpt);
						break;
					case "showopttr":
						SettingsBase.ReadBool(e.Value, ref showOptTri);
						break;
					case "showctrk":
						SettingsBase.ReadBool(e.Value, ref showCurTrk);
						break;
					case "showtgt":
						SettingsBase.ReadBool(e.Value, ref showTarget);
						break;
					case "showtgtterrain":
						SettingsBase.ReadBool(e.Value, ref showTargetTerrain);
						break;
					case "showranges":
						SettingsBase.ReadBool(e.Value, ref showRanges);
						break;
					case "showoptmtrk":
						SettingsBase.ReadBool(e.Value, ref showOptmTrk);
						break;
					case "aatlines":
						// The AAT styles are read through ReadEnum, whereas Save writes them as
						// ints.
						SettingsBase.ReadEnum<AatStyle>(e.Value, ref aatLines);
						break;
					case "aatcolors":
						SettingsBase.ReadEnum<AatStyle>(e.Value, ref aatColors);
						break;
					case "gldrngshow":
						SettingsBase.ReadBool(e.Value, ref m_bShowGliderRange);
						break;
					case "gldrngout":
						SettingsBase.ReadBool(e.Value, ref m_bGliderRangeOutside);
						break;
					case "gldrngcolor":
						m_clrGliderRange = Core.Tools.ConvertToColor(e.Value);
						break;
					case "gldrngborder":
						SettingsBase.ReadInt(e.Value, ref m_iGliderRangeBorder);
						break;
#region Graphics
					case "ozfill":
						SettingsBase.ReadFill(e, ref ozFill);
						break;
					case "taskfill":
						SettingsBase.ReadFill(e, ref taskFill);
						break;
					case "flowntaskfill":
						SettingsBase.ReadFill(e, ref flownTaskFill);
						break;
					case "fltfill":
						SettingsBase.ReadFill(e, ref fltFill);
						break;
					case "enlfill":
						SettingsBase.ReadFill(e, ref m_EnlFill);
						break;
					case "rngfill":
						SettingsBase.ReadFill(e, ref rngFill);
						break;
					case "optfill":
						SettingsBase.ReadFill(e, ref optFill);
						break;
					case "optfaifill":
						SettingsBase.ReadFill(e, ref optFaiFill);
						break;
					case "ctrkfill":
						SettingsBase.ReadFill(e, ref curTrkFill);
						break;
					case "tgtfill":
						SettingsBase.ReadFill(e, ref targetFill);
						break;
					case "fntmap":
						SettingsBase.ReadFont(e, ref fntLabels);
						break;
					case "fntwp":
						SettingsBase.ReadFont(e, ref fntWp);
						break;
					case "fntsym":
						SettingsBase.ReadFont(e, ref fntSymbols);
						break;
					case "fntradar":
						SettingsBase.ReadFont(e, ref fntRadar);
						break;
					case "showfai":
						SettingsBase.ReadBool(e.Value, ref showFai);
						break;
					case "showfaikm":
						SettingsBase.ReadBool(e.Value, ref showFaiKm);
						break;
					case "faifill":
						SettingsBase.ReadFill(e, ref faiFill);
						break;
					case "rdrlost":
						SettingsBase.ReadInt(e.Value, ref radarTargetLostSecs);
						break;
					case "rdttrksec":
						SettingsBase.ReadInt(e.Value, ref radarTrackSecs);
						break;
					case "rdrsize":
						SettingsBase.ReadInt(e.Value, ref radarSymSize);
						break;
					case "rdrfill":
						SettingsBase.ReadFill(e, ref radarFill);
						break;
					case "rdrafill":
						SettingsBase.ReadFill(e, ref radarAboveFill);
						break;
					case "rdrbfill":
						SettingsBase.ReadFill(e, ref radarBelowFill);
						break;
					case "rdrifill":
						SettingsBase.ReadFill(e, ref radarInsideFill);
						break;
					case "showpcas":
						SettingsBase.ReadBool(e.Value, ref showPCAS);
						break;
					case "pcass":
						SettingsBase.ReadInt(e.Value, ref pcasSecs);
						break;
					// Rain radar options are nested one level deeper. The HasChildren guard keeps
					// the inner switch from running on the "rainradar" element itself.
					case "rainradar":
						if (e.HasChildren)
						{
							e.MoveToFirstChild();
							do
							{
								switch (e.LocalName)
								{
									case "show":
										SettingsBase.ReadBool(e.Value, ref m_bShowRainRadar);
										break;
									case "anim":
										SettingsBase.ReadBool(e.Value, ref m_bAnimateRainRadar);
										break;
									case "freeze":
										SettingsBase.ReadInt(e.Value, ref m_iRainLastFreeze);
										break;
									case "alpha":
										// The raw 0..255 value is read into the field, bypassing
										// the percent conversion of RainOpacity. Save also writes
										// the raw value, so a load-save round trip keeps it
										// unchanged.
										SettingsBase.ReadInt(e.Value, ref m_iRainOpacity);
										break;
									case "mindist":
										SettingsBase.ReadInt(e.Value, ref m_iRainMinDist);
										break;
									case "maxage":
										// Seconds, read raw. RainMaxAge's clamp to 10..720 minutes
										// does not apply here.
										SettingsBase.ReadInt(e.Value, ref m_iRainMaxAge);
										break;
								}
							}
							while (e.MoveToNext());
							// Returning to the "rainradar" element lets the outer MoveToNext
							// continue with that element's next sibling. Without it, the outer
							// loop would walk the inner children instead.
							e.MoveToParent();
						}
						break;
					// Thermal options use the same nested pattern, with MoveToParent after the
					// inner loop for the same reason.
					case "thermal":
						if (e.HasChildren)
						{
							e.MoveToFirstChild();
							do
							{
								switch (e.LocalName)
								{
									case "switchthermal":
										SettingsBase.ReadBool(e.Value, ref switchToThermalPg);
										break;

									case "thermalmode":
										SettingsBase.ReadEnum<eThermalMode>(e.Value, ref thermalMode);
										break;
									case "thermalangle":
										// Radians, read as float. Save writes this value with
										// WriteDouble.
										SettingsBase.ReadFloat(e.Value, ref thermalAngle);
										break;
									case "circlingzoom":
										SettingsBase.ReadInt(e.Value, ref thermalZoom);
										break;
									case "thfltlen":
										SettingsBase.ReadInt(e.Value, ref thermalFltLen);
										break;
									case "thermalcolor":
										SettingsBase.ReadEnum<ThermalFltColor>(e.Value, ref thermalColor);
										break;
									case "thermalfill":
										SettingsBase.ReadFill(e, ref thermalFill);
										break;
									case "thermalccmode":
										SettingsBase.ReadEnum<FltCircleColor>(e.Value, ref thermalCircleColorMode);
										break;
								}
							}
							while (e.MoveToNext());
							e.MoveToParent();
						}
						break;
#endregion
					// Unknown children are cloned because e keeps moving. SaveOthers writes these
					// clones back, which lets unrecognised settings survive a load-save cycle. A
					// C# switch matches by label, not by position, so the cases placed after
					// default still work.
					default:
						OtherChilds.Add(e.Clone());
						break;
					case "windshow":
						SettingsBase.ReadBool(e.Value, ref showWind);
						break;
					case "windspc":
						SettingsBase.ReadInt(e.Value, ref windSpacing);
						break;
					case "windcol":
						// Unlike the other colour elements, wind colour is parsed with ReadColor.
						SettingsBase.ReadColor(e.Value, ref clrWind);
						break;
				}
			}
			while (e.MoveToNext());
			// CopySideview is not set back to true at the start of Load. When the XML has no
			// "assideview" element, the flag's value before the call decides whether this copy
			// runs.
			if (CopySideview)
			{
				// sideview use map colettion
				for (int ih = 0; ih < this._asSdv.Length; ih++)
				{
					// Each sideview fill is re-derived from the map airspace fill that was just
					// loaded, as a deep clone so the two stay independent.
					_asSdv[ih] = Core.Tools.DeepClone<SeeFill>(_as[ih].fill);
				}
			}
			return true;
			#endregion
		}
		/// <summary>
		/// Writes a single "map" element whose child names match the cases in Load. Load matches
		/// children by name, so the write order does not matter to it. Rain radar and thermal
		/// settings are nested groups, and the sideview group is written only outside copy mode.
		/// </summary>
		public override void Save(XmlWriter e)
		{
			#region Save values
			e.WriteStartElement("map");
			// Enum-valued options are written as their int values.
			SettingsBase.WriteInt(e, "terrainresolution", (int)TerrainResolution);
			SettingsBase.WriteInt(e, "shadowdirecton", shadowDir);
			SettingsBase.WriteInt(e, "altcolors", (int)AltitudeColors);
			// Colours are written as hex text, which Load turns back with ConvertToColor.
			SettingsBase.WriteString(e, "mapbgcolor", Core.Tools.ConvertToHex(clrBackground));
			e.WriteStartElement("elements");
			// One "elem" is written per slot, in array order.
			foreach (ZoomColor item in zc)
			{
				SettingsBase.WriteZoomColor(e, "elem", item);
			}
			e.WriteEndElement();
			e.WriteStartElement("airspaces");
			foreach (ZoomColor item in _as)
			{
				SettingsBase.WriteZoomColor(e, "elem", item);
			}
			e.WriteEndElement();
			// Writing "assideview" only when the flag is false is what makes Load turn the flag
			// off again on reading.
			if (!CopySideview)
			{
				e.WriteStartElement("assideview");
				foreach (SeeFill item in _asSdv)
				{
					SettingsBase.WriteFill(e, "elem", item);
				}
				e.WriteEndElement();
			}
			SettingsBase.WriteFill(e, "aswarnfil", asWarnFill);
			e.WriteStartElement("points");
			foreach (WaypointSettings item in ws)
			{
				SettingsBase.WriteWp(e, "elem", item);
			}
			e.WriteEndElement();
			SettingsBase.WriteInt(e, "maxviswp", WpMaxVisible);
			SettingsBase.WriteFill(e, "greenfill", wpGreenFill);
			SettingsBase.WriteFill(e, "yellowfill", wpYellowFill);
			SettingsBase.WriteInt(e, "flightorient", (int)MapFltDir);
			SettingsBase.WriteInt(e, "circlingorient", (int)MapCrcDir);
			SettingsBase.WriteInt(e, "screendist", screenDist);
			SettingsBase.WriteInt(e, "autozoommax", autoZoomMax);
			SettingsBase.WriteInt(e, "autozoommin", autoZoomMin);
			SettingsBase.WriteInt(e, "zoomstyle", (int)zoomStyle);
			SettingsBase.WriteInt(e, "labelzoom", MapLabelZoom);
			SettingsBase.WriteInt(e, "fltlen", fltLen);
			SettingsBase.WriteBool(e, "zoomtarget", UseZoomToTarget);
			//
			SettingsBase.WriteBool(e, "showmap", ShowMap);
			SettingsBase.WriteBool(e, "showraster", ShowRaster);
			SettingsBase.WriteBool(e, "showas", ShowAirspace);
			SettingsBase.WriteBool(e, "showoffas", ShowOffAirspace);
			SettingsBase.WriteDouble(e, "maxasalt", AirspaceMaxAlt);
			SettingsBase.WriteBool(e, "showtask", showTask);
			SettingsBase.WriteBool(e, "showflowntask", ShowFlownTask);
			SettingsBase.WriteBool(e, "showseloz", ShowSelOz);
			SettingsBase.WriteBool(e, "showwp", ShowWp);
			SettingsBase.WriteBool(e, "showdbaptonly", showDbAptOnly);
			SettingsBase.WriteBool(e, "showradar", ShowRadar);
			SettingsBase.WriteInt(e, "showradartrack", (int)ShowRadarTrack);
			SettingsBase.WriteInt(e, "showradarlabels", (int)ShowRadarLabels);
			SettingsBase.WriteBool(e, "showpath", FltPath);
			SettingsBase.WriteInt(e, "fltcolor", (int)FlightColor);
			SettingsBase.WriteBool(e, "showopt", ShowOpt);
			SettingsBase.WriteBool(e, "showopttr", ShowOptTri);
			SettingsBase.WriteBool(e, "showctrk", ShowCurTrk);
			SettingsBase.WriteBool(e, "showtgt", ShowTarget);
			SettingsBase.WriteBool(e, "showtgtterrain", ShowTargetTerrain);
			SettingsBase.WriteBool(e, "showranges", ShowRanges);
			SettingsBase.WriteBool(e, "showoptmtrk", showOptmTrk);
			SettingsBase.WriteInt(e, "aatlines", (int)AatLines);
			SettingsBase.WriteInt(e, "aatcolors", (int)AatColors);
			SettingsBase.WriteBool(e, "gldrngshow", m_bShowGliderRange);
			SettingsBase.WriteBool(e, "gldrngout", m_bGliderRangeOutside);
			SettingsBase.WriteString(e, "gldrngcolor", Core.Tools.ConvertToHex(m_clrGliderRange));
			SettingsBase.WriteInt(e, "gldrngborder", m_iGliderRangeBorder);
			// graphics
			SettingsBase.WriteFill(e, "ozfill", ozFill);
			SettingsBase.WriteFill(e, "taskfill", taskFill);
			SettingsBase.WriteFill(e, "flowntaskfill", flownTaskFill);
			SettingsBase.WriteFill(e, "fltfill", fltFill);
			SettingsBase.WriteFill(e, "enlfill", m_EnlFill);
			SettingsBase.WriteFill(e, "rngfill", rngFill);
			SettingsBase.WriteFill(e, "optfill", optFill);
			SettingsBase.WriteFill(e, "optfaifill", optFaiFill);
			SettingsBase.WriteFill(e, "ctrkfill", curTrkFill);
			SettingsBase.WriteFill(e, "tgtfill", targetFill);
			SettingsBase.WriteFont(e, "fntmap", fntLabels);
			SettingsBase.WriteFont(e, "fntwp", fntWp);
			SettingsBase.WriteFont(e, "fntsym", fntSymbols);
			SettingsBase.WriteFont(e, "fntradar", fntRadar);
			//
			SettingsBase.WriteBool(e, "showfai", ShowFai);
			SettingsBase.WriteBool(e, "showfaikm", ShowFaiKm);
			SettingsBase.WriteFill(e, "faifill", faiFill);
			//
			SettingsBase.WriteInt(e, "rdrlost", RadarTargetLostSecs);
			SettingsBase.WriteInt(e, "rdttrksec", RadarTrackSecs);
			SettingsBase.WriteInt(e, "rdrsize", RadarSymSize);
			SettingsBase.WriteFill(e, "rdrfill", radarFill);
			SettingsBase.WriteFill(e, "rdrafill", radarAboveFill);
			SettingsBase.WriteFill(e, "rdrbfill", radarBelowFill);
			SettingsBase.WriteFill(e, "rdrifill", radarInsideFill);
			//
			SettingsBase.WriteBool(e, "showpcas", ShowPCAS);
			SettingsBase.WriteInt(e, "pcass", PCASSecs);
			//
			e.WriteStartElement("rainradar");
			SettingsBase.WriteBool(e, "show", m_bShowRainRadar);
			SettingsBase.WriteBool(e, "anim", m_bAnimateRainRadar);
			SettingsBase.WriteInt(e, "freeze", m_iRainLastFreeze);
			SettingsBase.WriteInt(e, "alpha", m_iRainOpacity);
			SettingsBase.WriteInt(e, "mindist", m_iRainMinDist);
			SettingsBase.WriteInt(e, "maxage", m_iRainMaxAge);
			e.WriteEndElement();
			//
			e.WriteStartElement("thermal");
			SettingsBase.WriteInt(e, "thermalmode", (int)ThermalMode);
			// The float angle in radians is written as a double and read back with ReadFloat.
			SettingsBase.WriteDouble(e, "thermalangle", thermalAngle);
			SettingsBase.WriteInt(e, "circlingzoom", ThermalZoom);
			SettingsBase.WriteInt(e, "thfltlen", thermalFltLen);
			SettingsBase.WriteBool(e, "switchthermal", switchToThermalPg);
			SettingsBase.WriteInt(e, "thermalcolor", (int)ThermalColor);
			SettingsBase.WriteFill(e, "thermalfill", thermalFill);
			SettingsBase.WriteInt(e, "thermalccmode", (int)ThermalCircleColorMode);
			e.WriteEndElement();
			//
			SettingsBase.WriteBool(e, "windshow", ShowWind);
			SettingsBase.WriteInt(e, "windspc", WindSpacing);
			SettingsBase.WriteString(e, "windcol", Core.Tools.ConvertToHex(ClrWind));
			// Kept unknown children are written before the closing tag, so they remain children of
			// "map".
			SaveOthers(e);
			e.WriteEndElement();
			#endregion
		}

		#region Map Options
		/// <summary>
		/// The orientation used for flight; the next property holds the one labelled "Orientation".
		/// </summary>
		[DisplayName("Flight orientation")]
		[Category("Map Options")]
		public MapOrientation MapFltDir { get { return mapFltDir; } set { mapFltDir = value; } }
		
		[DisplayName("Orientation")]
		[Category("Map Options")]
		public MapOrientation MapCrcDir { get { return mapCrcDir; } set { mapCrcDir = value; } }
		[TypeConverter(typeof(YesNoConverter))]
		[DisplayName("Zoom to target")]
		[Category("Map Options")]
		public bool UseZoomToTarget { get { return useZoomToTarget; } set { useZoomToTarget = value; } }
		#endregion
		#region Map and terrain
		[DisplayName("Show map"), Category("Map and Terrain")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool ShowMap { get { return showMap; } set { showMap = value; } }
		/// <summary>
		/// Maps the integer shadowDir to yes/no. Setting false stores -1 and setting true stores 0.
		/// A loaded 90 reads as true, and toggling it off and on then stores 0.
		/// </summary>
		[DisplayName("Shadows"), TypeConverter(typeof(YesNoConverter))]
		[Category("Map and Terrain")]
		public bool Shadows { get { return shadowDir >= 0 ; } set { shadowDir = value ? 0 : -1 ; } }
		[DisplayName("Show raster maps"), TypeConverter(typeof(YesNoConverter))]
		[Category("Map and Terrain")]
		public bool ShowRaster { get { return showRaster; } set { showRaster = value; } }
		/// <summary>
		/// A spin editor via SpinZoomConverter. The value is stored without a clamp.
		/// </summary>
		[DisplayName("Label zoom [m]")]
		[TypeConverter(typeof(SpinZoomConverter))]
		[Category("Map and Terrain")]
		public int MapLabelZoom { get { return mapLabelZoom; } set { mapLabelZoom = value; } }
		/// <summary>
		/// Returns the live SeeFont, so grid edits change the settings directly.
		/// </summary>
		[DisplayName("Font")]
		[Category("Map and Terrain")]
		public SeeFont FntLabels {
			get {
				return fntLabels;
			}
			set {
				fntLabels = value;
			}
		}
		[Category("Map and Terrain")]
		[DisplayName("Terrain quality")]
		public TerrainResolution TerrainResolution
		{
			get { return terrainResolution; }
			set { terrainResolution = value; }
		}
		[Category("Map and Terrain")]
		[DisplayName("Terrain colour scheme")]
		public AltColors AltitudeColors
		{
			get { return altitudeColors; }
			set { altitudeColors = value; }
		}
		[Category("Map and Terrain")]
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Background")]
		public Color ClrBackground
		{
			get { return clrBackground; }
			set { clrBackground = value; }
		}

		#region elements
		/// <summary>
		/// Each element property returns the live ZoomColor in zc, so editing its members changes
		/// the settings in place. Setting the property replaces the slot.
		/// </summary>
		[Category("Map and Terrain Elements")]
		public ZoomColor Water
		{
			get { return zc[(int)MapElement.Water]; }
			set { zc[(int)MapElement.Water] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Road
		{
			get { return zc[(int)MapElement.Road]; }
			set { zc[(int)MapElement.Road] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Rail
		{
			get { return zc[(int)MapElement.Rail]; }
			set { zc[(int)MapElement.Rail] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Highway
		{
			get { return zc[(int)MapElement.Highway]; }
			set { zc[(int)MapElement.Highway] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Town
		{
			get { return zc[(int)MapElement.Town]; }
			set { zc[(int)MapElement.Town] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Glacier
		{
			get { return zc[(int)MapElement.Glacier]; }
			set { zc[(int)MapElement.Glacier] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Forest
		{
			get { return zc[(int)MapElement.Forest]; }
			set { zc[(int)MapElement.Forest] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Field
		{
			get { return zc[(int)MapElement.Field]; }
			set { zc[(int)MapElement.Field] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Grass
		{
			get { return zc[(int)MapElement.Grass]; }
			set { zc[(int)MapElement.Grass] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor MinorWater
		{
			get { return zc[(int)MapElement.MinorWater]; }
			set { zc[(int)MapElement.MinorWater] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Street
		{
			get { return zc[(int)MapElement.Street]; }
			set { zc[(int)MapElement.Street] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor MinorRoad
		{
			get { return zc[(int)MapElement.MinorRoad]; }
			set { zc[(int)MapElement.MinorRoad] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Track
		{
			get { return zc[(int)MapElement.Track]; }
			set { zc[(int)MapElement.Track] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Airport
		{
			get { return zc[(int)MapElement.Airport]; }
			set { zc[(int)MapElement.Airport] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor Power
		{
			get { return zc[(int)MapElement.Power]; }
			set { zc[(int)MapElement.Power] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor MinorForest
		{
			get { return zc[(int)MapElement.MinorForest]; }
			set { zc[(int)MapElement.MinorForest] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor MinorField
		{
			get { return zc[(int)MapElement.MinorField]; }
			set { zc[(int)MapElement.MinorField] = value; }
		}
		[Category("Map and Terrain Elements")]
		public ZoomColor MinorGrass
		{
			get { return zc[(int)MapElement.MinorGrass]; }
			set { zc[(int)MapElement.MinorGrass] = value; }
		}
		#endregion
		/// <summary>
		/// Wind overlay options. These three are stored as "windshow", "windspc" and "windcol".
		/// </summary>
		[DisplayName("Show wind"), TypeConverter(typeof(YesNoConverter)), Category("Map and Terrain")]
		public bool ShowWind { get { return showWind; } set { showWind = value; } }

		[DisplayName("Wind spacing"), Category("Map and Terrain")]
		public int WindSpacing { get { return windSpacing; } set { windSpacing = value; } }

		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), DisplayName("Wind color"), Category("Map and Terrain")]
		public Color ClrWind { get { return clrWind; } set { clrWind = value; } }
		#endregion

		#region Airspace
		[DisplayName("Show airspace"), TypeConverter(typeof(YesNoConverter)), Category("Airspace")]
		public bool ShowAirspace {
			get { return showAirspace; }
			set { showAirspace = value; }
		}
		[DisplayName("Show inactive zones"), Category("Airspace"), TypeConverter(typeof(YesNoConverter))]
		public bool ShowOffAirspace {
			get { return showOffAirspace; }
			set { showOffAirspace = value; }
		}
		#region types
		/// <summary>
		/// These return the live _as slots. In copy mode the sideview properties derive from them,
		/// so edits here also change what the sideview shows.
		/// </summary>
		[Category("Airspace Types"), DisplayName("Class A")]
		public ZoomColor ClassA { get { return _as[(int)AsElement.ClassA]; } set { _as[(int)AsElement.ClassA] = value; } }
		[DisplayName("Class B")]
		[Category("Airspace Types")]
		public ZoomColor ClassB { get { return _as[(int)AsElement.ClassB]; } set { _as[(int)AsElement.ClassB] = value; } }
		[Category("Airspace Types"), DisplayName("Class C")]
		public ZoomColor ClassC { get { return _as[(int)AsElement.ClassC]; } set { _as[(int)AsElement.ClassC] = value; } }
		[DisplayName("Class D")]
		[Category("Airspace Types")]
		public ZoomColor ClassD { get { return _as[(int)AsElement.ClassD]; } set { _as[(int)AsElement.ClassD] = value; } }
		[DisplayName("Class E")]
		[Category("Airspace Types")]
		public ZoomColor ClassE { get { return _as[(int)AsElement.ClassE]; } set { _as[(int)AsElement.ClassE] = value; } }
		[Category("Airspace Types"), DisplayName("Class F")]
		public ZoomColor ClassF { get { return _as[(int)AsElement.ClassF]; } set { _as[(int)AsElement.ClassF] = value; } }
		[Category("Airspace Types"), DisplayName("Control Zone")]
		public ZoomColor ControlZone { get { return _as[(int)AsElement.ControlZone]; } set { _as[(int)AsElement.ControlZone] = value; } }
		[DisplayName("Restricted Zone")]
		[Category("Airspace Types")]
		public ZoomColor RestrictedZone { get { return _as[(int)AsElement.RestrictedZone]; } set { _as[(int)AsElement.RestrictedZone] = value; } }
		[Category("Airspace Types"), DisplayName("Prohibited Zone")]
		public ZoomColor ProhibitedZone { get { return _as[(int)AsElement.ProhibitedZone]; } set { _as[(int)AsElement.ProhibitedZone] = value; } }
		[Category("Airspace Types"), DisplayName("Dangerous Zone")]
		public ZoomColor DangerousZone { get { return _as[(int)AsElement.DangerousZone]; } set { _as[(int)AsElement.DangerousZone] = value; } }
		[DisplayName("Glider Sector")]
		[Category("Airspace Types")]
		public ZoomColor GliderSector { get { return _as[(int)AsElement.GliderSector]; } set { _as[(int)AsElement.GliderSector] = value; } }
		[DisplayName("Airway")]
		[Category("Airspace Types")]
		public ZoomColor Airway { get { return _as[(int)AsElement.Airway]; } set { _as[(int)AsElement.Airway] = value; } }
		[Category("Airspace Types"), DisplayName("Transponder Mandatory Zone")]
		public ZoomColor TransponderMandatoryZone { get { return _as[(int)AsElement.TransponderMandatoryZone]; } set { _as[(int)AsElement.TransponderMandatoryZone] = value; } }
		[Category("Airspace Types"), DisplayName("Military Zone")]
		public ZoomColor MilitaryZone { get { return _as[(int)AsElement.MilitaryZone]; } set { _as[(int)AsElement.MilitaryZone] = value; } }
		[Category("Airspace Types"), DisplayName("Radio Mandatory Zone")]
		public ZoomColor RadioMandatoryZone { get { return _as[(int)AsElement.RadioMandatoryZone]; } set { _as[(int)AsElement.RadioMandatoryZone] = value; } }
		[Category("Airspace Types"), DisplayName("NOTAM")]
		public ZoomColor Notam { get { return _as[(int)AsElement.Notam]; } set { _as[(int)AsElement.Notam] = value; } }
		[Category("Airspace Types"), DisplayName("Other")]
		public ZoomColor Other { get { return _as[(int)AsElement.Other]; } set { _as[(int)AsElement.Other] = value; } }
		#endregion
		#region sideview
		[DisplayName("Copy from airspace colors"), TypeConverter(typeof(YesNoConverter)), Category("Airspace Sideview Types")]
		public bool CopySideview
		{
			get { return m_bCopySideview; }
			set { m_bCopySideview = value; }
		}
		/// <summary>
		/// While copy mode is on, the value is dropped, because GetAsSdv ignores _asSdv in that
		/// mode.
		/// </summary>
		private void SetAsSdv(AsElement i, SeeFill v)
		{
			if (!m_bCopySideview)
				_asSdv[(int)i] = v;
		}
		/// <summary>
		/// In copy mode this wraps a deep clone of the map fill, so grid edits never reach the map
		/// fill and SetAsSdv discards them. Otherwise it wraps the live _asSdv entry.
		/// </summary>
		private AsSdvCustomFill GetAsSdv(AsElement i)
		{
			return new AsSdvCustomFill(m_bCopySideview ? Core.Tools.DeepClone<SeeFill>(_as[(int)i].fill) : _asSdv[(int)i]);
		}
		/// <summary>
		/// The setters read value.fill, so the value passed in must not be null.
		/// </summary>
		[DisplayName("Class A"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvClassA { get { return GetAsSdv(AsElement.ClassA); } set { SetAsSdv(AsElement.ClassA, value.fill); } }
		[DisplayName("Class B"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvClassB { get { return GetAsSdv(AsElement.ClassB); } set { SetAsSdv(AsElement.ClassB, value.fill); } }
		[DisplayName("Class C"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvClassC { get { return GetAsSdv(AsElement.ClassC); } set { SetAsSdv(AsElement.ClassC, value.fill); } }
		[DisplayName("Class D"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvClassD { get { return GetAsSdv(AsElement.ClassD); } set { SetAsSdv(AsElement.ClassD, value.fill); } }
		[DisplayName("Class E"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvClassE { get { return GetAsSdv(AsElement.ClassE); } set { SetAsSdv(AsElement.ClassE, value.fill); } }
		[DisplayName("Class F"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvClassF { get { return GetAsSdv(AsElement.ClassF); } set { SetAsSdv(AsElement.ClassF, value.fill); } }
		[DisplayName("Control Zone"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvControlZone { get { return GetAsSdv(AsElement.ControlZone); } set { SetAsSdv(AsElement.ControlZone, value.fill); } }
		[DisplayName("Restricted Zone"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvRestrictedZone { get { return GetAsSdv(AsElement.RestrictedZone); } set { SetAsSdv(AsElement.RestrictedZone, value.fill); } }
		[DisplayName("Prohibited Zone"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvProhibitedZone { get { return GetAsSdv(AsElement.ProhibitedZone); } set { SetAsSdv(AsElement.ProhibitedZone, value.fill); } }
		[DisplayName("Dangerous Zone"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvDangerousZone { get { return GetAsSdv(AsElement.DangerousZone); } set { SetAsSdv(AsElement.DangerousZone, value.fill); } }
		[DisplayName("Glider Sector"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvGliderSector { get { return GetAsSdv(AsElement.GliderSector); } set { SetAsSdv(AsElement.GliderSector, value.fill); } }
		[DisplayName("Airway"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvAirway { get { return GetAsSdv(AsElement.Airway); } set { SetAsSdv(AsElement.Airway, value.fill); } }
		[DisplayName("Transponder Mandatory Zone"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvTransponderMandatoryZone { get { return GetAsSdv(AsElement.TransponderMandatoryZone); } set { SetAsSdv(AsElement.TransponderMandatoryZone, value.fill); } }
		[DisplayName("Military Zone"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvMilitaryZone { get { return GetAsSdv(AsElement.MilitaryZone); } set { SetAsSdv(AsElement.MilitaryZone, value.fill); } }
		[DisplayName("Radio Mandatory Zone"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvRadioMandatoryZone { get { return GetAsSdv(AsElement.RadioMandatoryZone); } set { SetAsSdv(AsElement.RadioMandatoryZone, value.fill); } }
		[DisplayName("NOTAM"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvNotam { get { return GetAsSdv(AsElement.Notam); } set { SetAsSdv(AsElement.Notam, value.fill); } }
		[DisplayName("Other"), Category("Airspace Sideview Types")]
		public AsSdvCustomFill SdvOther { get { return GetAsSdv(AsElement.Other); } set { SetAsSdv(AsElement.Other, value.fill); } }

		#endregion end of sideview
		/// <summary>
		/// Globals.NODATA passes through unchanged. Any other value is raised to at least 600: 300
		/// becomes 600, while 5000 stays 5000.
		/// </summary>
		[TypeConverter(typeof(DoubleNodataConverter))]
		[DisplayName("Show only airspace below [m]"), Category("Airspace")]
		public double AirspaceMaxAlt
		{
			get { return airspaceMaxAlt; }
			set { airspaceMaxAlt = value == Globals.NODATA ? value: Math.Max(value, 600); }
		}
		#endregion

		#region Waypoints and Airports
		/// <summary>
		/// The waypoint display group. Max. Visible below clamps to 50..5000.
		/// </summary>
		[DisplayName("Show"), TypeConverter(typeof(YesNoConverter))]
		[Category("Waypoints and Airports")]
		public bool ShowWp { get { return showWp; } set { showWp = value; } }

		[DisplayName("Show only airports from database"), TypeConverter(typeof(YesNoConverter)), Category("Waypoints and Airports")]
		public bool ShowDbAptOnly { get { return showDbAptOnly; } set { showDbAptOnly = value; } }

		// max.visible wp on the map
		[DisplayName("Max. Visible"),Category("Waypoints and Airports")]
		public int WpMaxVisible { get { return wpMaxVisible; } set { wpMaxVisible = Math.Min(Math.Max(value, 50), 5000); } }

		[Category("Waypoints and Airports")]
		[DisplayName("Waypoints")]
		public SeeFont FntWp
		{
			get { return fntWp; }
			set { fntWp = value; }
		}

		#region wp
		/// <summary>
		/// These map the fixed ws indices 0..19 to named waypoint types. Each returns the live
		/// WaypointSettings, and setting one replaces its slot.
		/// </summary>
		[Category("Waypoints Labels"), DisplayName("Unknown")]
		public WaypointSettings NotProg { get { return ws[0]; } set { ws[0] = value; } }
		[DisplayName("Waypoint"), Category("Waypoints Labels")]
		public WaypointSettings Normal { get { return ws[1]; } set { ws[1] = value; } }
		[Category("Waypoints Labels"), DisplayName("Moutain Top")]
		public WaypointSettings MtTop { get { return ws[2]; } set { ws[2] = value; } }
		[Category("Waypoints Labels"), DisplayName("Grass Airfield")]
		public WaypointSettings AirfieldGrass { get { return ws[3]; } set { ws[3] = value; } }
		[DisplayName("Outlanding"), Category("Waypoints Labels")]
		public WaypointSettings Outlanding { get { return ws[4]; } set { ws[4] = value; } }
		[Category("Waypoints Labels"), DisplayName("Glider Site")]
		public WaypointSettings GliderSite { get { return ws[5]; } set { ws[5] = value; } }
		[Category("Waypoints Labels"), DisplayName("Solid Airfield")]
		public WaypointSettings AirfieldSolid { get { return ws[6]; } set { ws[6] = value; } }
		[DisplayName("Mountain Pass"), Category("Waypoints Labels")]
		public WaypointSettings MtPass { get { return ws[7]; } set { ws[7] = value; } }
		[Category("Waypoints Labels"), DisplayName("Sender")]
		public WaypointSettings Sender { get { return ws[8]; } set { ws[8] = value; } }
		[Category("Waypoints Labels"), DisplayName("VOR")]
		public WaypointSettings Vor { get { return ws[9]; } set { ws[9] = value; } }
		[DisplayName("NDB"), Category("Waypoints Labels")]
		public WaypointSettings Ndb { get { return ws[10]; } set { ws[10] = value; } }
		[DisplayName("Cooling Tower"), Category("Waypoints Labels")]
		public WaypointSettings CoolTower { get { return ws[11]; } set { ws[11] = value; } }
		[Category("Waypoints Labels"), DisplayName("Dam")]
		public WaypointSettings Dam { get { return ws[12]; } set { ws[12] = value; } }
		[DisplayName("Tunnel"), Category("Waypoints Labels")]
		public WaypointSettings Tunnel { get { return ws[13]; } set { ws[13] = value; } }
		[Category("Waypoints Labels"), DisplayName("Bridge")]
		public WaypointSettings Bridge { get { return ws[14]; } set { ws[14] = value; } }
		[DisplayName("Power Plant"), Category("Waypoints Labels")]
		public WaypointSettings PowerPlant { get { return ws[15]; } set { ws[15] = value; } }
		[Category("Waypoints Labels"), DisplayName("Castle")]
		public WaypointSettings Castle { get { return ws[16]; } set { ws[16] = value; } }
		[Category("Waypoints Labels"), DisplayName("Intersection")]
		public WaypointSettings Intersection { get { return ws[17]; } set { ws[17] = value; } }
		[Category("Waypoints Labels"), DisplayName("Marker")]
		public WaypointSettings Marker { get { return ws[18]; } set { ws[18] = value; } }
		[DisplayName("Control Point"), Category("Waypoints Labels")]
		public WaypointSettings ControlPoint { get { return ws[19]; } set { ws[19] = value; } }
		#endregion
		#endregion

		#region Glider
		#region Glider and Track
		[Category("Glider and Track"), TypeConverter(typeof(YesNoConverter)), DisplayName("Show Path")]
		public bool FltPath
		{
			get { return fltPath; }
			set { fltPath = value; }
		}
		/// <summary>
		/// Path colour is the brush of fltFill.
		/// </summary>
		[Category("Glider and Track"), DisplayName(" - Path colour"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color PathColor
		{
			get { return fltFill.m_brush; }
			set { fltFill.m_brush = value; }
		}
		/// <summary>
		/// Clamped to 1..10: 0 becomes 1, and 15 becomes 10.
		/// </summary>
		[DisplayName(" - Path width"), Category("Glider and Track")]
		public uint PathWidth
		{
			get { return fltFill.PenWidth; }
			set { fltFill.PenWidth = Math.Min(Math.Max(value, 1u), 10u); }
		}
		[Category("Glider and Track"), DisplayName(" - Path style")]
		public ePenStyle PathStyle
		{
			get { return fltFill.PenStyle; }
			set { fltFill.PenStyle = value; }
		}
		/// <summary>
		/// Shows minutes over a field kept in seconds. The getter truncates, so 7230 s shows 120.
		/// The setter clamps the seconds to 1..72000: 0 min stores 1 s, which reads back as 0, and
		/// 2000 min stores 72000 s, or 1200 min.
		/// </summary>
		[DisplayName(" - Path length [min]"), Category("Glider and Track")]
		public int FltLen
		{
			get { return fltLen / 60; }
			set { fltLen = Math.Min(Math.Max(value * 60, 1), 72000); }
		}
		[Category("Glider and Track"), DisplayName(" - Path style")]
		public FltColor FlightColor
		{
			get { return this.flightColor; }
			set { flightColor = value; }
		}
		[TypeConverter(typeof(YesNoConverter)), DisplayName("Show current track"), Category("Glider and Track")]
		public bool ShowCurTrk
		{
			get { return showCurTrk; }
			set { showCurTrk = value; }
		}
		/// <summary>
		/// The current track colour is curTrkFill's brush. Its width setter below passes the value
		/// through with no clamp.
		/// </summary>
		[DisplayName(" - Track colour"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Glider and Track")]
		public Color CurTrkColor
		{
			get { return curTrkFill.Brush; }
			set { curTrkFill.Brush = value; }
		}
		[DisplayName(" - Track width")]
		[Category("Glider and Track")]
		public uint CurTrkWidth
		{
			get { return curTrkFill.PenWidth; }
			set { curTrkFill.PenWidth = value; }
		}
		[DisplayName(" - Track style")]
		[Category("Glider and Track")]
		public ePenStyle CurTrkStyle
		{
			get { return curTrkFill.PenStyle; }
			set { curTrkFill.PenStyle = value; }
		}
		[TypeConverter(typeof(YesNoConverter)), DisplayName("Show target"), Category("Glider and Track")]
		public bool ShowTarget
		{
			get { return showTarget; }
			set { showTarget = value; }
		}
		[DisplayName(" - Target colour"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Glider and Track")]
		public Color TargetColor
		{
			get { return targetFill.Brush; }
			set { targetFill.Brush = value; }
		}
		[DisplayName(" - Target width"), Category("Glider and Track")]
		public uint TargetWidth
		{
			get { return targetFill.PenWidth; }
			set { targetFill.PenWidth = value; }
		}
		[DisplayName(" - Target style"), Category("Glider and Track")]
		public ePenStyle TargetStyle
		{
			get { return targetFill.PenStyle; }
			set { targetFill.PenStyle = value; }
		}
		[TypeConverter(typeof(YesNoConverter)), DisplayName("Show collison"), Category("Glider and Track")]
		public bool ShowTargetTerrain
		{
			get { return showTargetTerrain; }
			set { showTargetTerrain = value; }
		}
		[DisplayName("Font style"), Category("Glider and Track")]
		public SeeFont FntSymbols
		{
			get { return fntSymbols; }
			set { fntSymbols = value; }
		}
		[DisplayName("Show range circles"), TypeConverter(typeof(YesNoConverter)), Category("Glider and Track")]
		public bool ShowRanges
		{
			get { return showRanges; }
			set { showRanges = value; }
		}
		[DisplayName(" - Range colour"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Glider and Track")]
		public Color RngColor
		{
			get { return rngFill.Brush; }
			set { rngFill.Brush = value; }
		}
		[DisplayName(" - Range width"), Category("Glider and Track")]
		public uint RngWidth
		{
			get { return rngFill.PenWidth; }
			set { rngFill.PenWidth = Math.Min(Math.Max(value, 1u), 10u); }
		}
		[DisplayName(" - Range style"), Category("Glider and Track")]
		public ePenStyle RngStyle
		{
			get { return rngFill.PenStyle; }
			set { rngFill.PenStyle = value; }
		}

		/// <summary>
		/// The engine colour maps to the pen of m_EnlFill, not its brush, unlike the other colour
		/// properties here.
		/// </summary>
		[DisplayName("Engine colour"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Glider and Track")]
		public Color EnlColor
		{
			get { return m_EnlFill.Pen; }
			set { m_EnlFill.Pen = value; }
		}
		[DisplayName("Engine width"), Category("Glider and Track")]
		public uint EnlWidth
		{
			get { return m_EnlFill.PenWidth; }
			set { m_EnlFill.PenWidth = Math.Min(Math.Max(value, 1u), 10u); }
		}
		[DisplayName("Engine style"), Category("Glider and Track")]
		public ePenStyle EnlStyle
		{
			get { return m_EnlFill.PenStyle; }
			set { m_EnlFill.PenStyle = value; }
		}
		[DisplayName("Glider range area"), Category("Glider and Track"), TypeConverter(typeof(ShowHideConverter))]
		public bool ShowGliderRange
		{
			get { return m_bShowGliderRange; }
			set { m_bShowGliderRange = value; }
		}
		[DisplayName(" - Area color"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Glider and Track")]
		public Color AreaColor
		{
			get { return m_clrGliderRange; }
			set { m_clrGliderRange = value; }
		}
		/// <summary>
		/// Clamped to 1..10.
		/// </summary>
		[DisplayName(" - Area Border"), Category("Glider and Track")]
		public int AreaBorder
		{
			get { return m_iGliderRangeBorder; }
			set { m_iGliderRangeBorder = Math.Min(Math.Max(value, 1), 10); }
		}
		/// <summary>
		/// Shows the boolean as an enum: true is Outside and false is Inside.
		/// </summary>
		[DisplayName(" - Fill Area"), Category("Glider and Track")]
		public AreaFillLocation GliderRangeFillArea
		{
			get { return m_bGliderRangeOutside ? AreaFillLocation.Outside : AreaFillLocation.Inside; }
			set { m_bGliderRangeOutside = value == AreaFillLocation.Outside; }
		}

		#endregion
		#region FLIGHT
		#region Thermal mode
		[TypeConverter(typeof(YesNoConverter))]
		[Category("Thermal mode"), DisplayName("Enabled")]
		public bool SwitchToThermalPg
		{
			get { return switchToThermalPg; }
			set { switchToThermalPg = value; }
		}
		/// <summary>
		/// The clamp is applied to minutes before converting to seconds. 0 becomes 1 min, stored as
		/// 60 s, and 1500 becomes 1200 min, stored as 72000 s.
		/// </summary>
		[DisplayName("Path length [min]"), Category("Thermal mode")]
		public int ThermalFltLen
		{
			get { return thermalFltLen / 60; }
			set { thermalFltLen = Math.Min(Math.Max(1, value), 1200) * 60; }
		}
		/// <summary>
		/// The value is clamped to 1..10 and stored as the fill's pen width.
		/// </summary>
		[DisplayName("Path width [min]"), Category("Thermal mode")]
		public int ThermalPathWidth
		{
			get { return (int)thermalFill.m_penWidth; }
			set { thermalFill.m_penWidth = (uint)Math.Min(Math.Max(1, value), 10); }
		}
		[Category("Thermal mode"), DisplayName("Path style")]
		public ThermalFltColor ThermalColor
		{
			get { return thermalColor; }
			set { thermalColor = value; }
		}
		/// <summary>
		/// Clamped to 500..10000: 200 becomes 500, and 20000 becomes 10000.
		/// </summary>
		[DisplayName("Page zoom [m]"), Category("Thermal mode")]
		public int ThermalZoom
		{
			get { return thermalZoom; }
			set { thermalZoom = Math.Min(Math.Max(500, value), 10000); }
		}
		/// <summary>
		/// Stored in radians, shown in whole degrees, rounded. Input is clamped to 10..270 degrees
		/// first, so 300 stores about 4.712 rad, which is 270 degrees.
		/// </summary>
		[Category("Thermal mode"), DisplayName("Switch angle")]
		public int ThermalAngle
		{
			get { return (int)Math.Round(CCanvas.RAD2DEG * thermalAngle); }
			set { thermalAngle = (float)(CCanvas.DEG2RAD * Math.Min(Math.Max(10, value), 270)); }
		}
		[DisplayName("Method"), Category("Thermal mode")]
		public eThermalMode ThermalMode
		{
			get { return thermalMode; }
			set { thermalMode = value; }
		}
		[DisplayName("Color circles by"), Category("Thermal mode")]
		public FltCircleColor ThermalCircleColorMode
		{
			get { return thermalCircleColorMode; }
			set { thermalCircleColorMode = value; }
		}
		#endregion
		#endregion
		#region Optimization
		[TypeConverter(typeof(YesNoConverter)), Category("Optimization"), DisplayName("Show optimization")]
		public bool ShowOpt
		{
			get { return showOpt; }
			set { showOpt = value; }
		}
		/// <summary>
		/// The optimization line colour and width map to optFill. The width is stored unclamped.
		/// </summary>
		[DisplayName("Optimization color"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Optimization")]
		public Color OptFillColor
		{
			get { return optFill.Brush; }
			set { optFill.Brush = value; }
		}
		[DisplayName("Optimization width"), Category("Optimization")]
		public uint OptFillWidth
		{
			get { return optFill.PenWidth; }
			set { optFill.PenWidth = value; }
		}
		[Category("Optimization"), DisplayName("Optimization style")]
		public ePenStyle OptFillStyle
		{
			get { return optFill.PenStyle; }
			set { optFill.PenStyle = value; }
		}
		[TypeConverter(typeof(YesNoConverter)), DisplayName("Show optimized triangle"), Category("Optimization")]
		public bool ShowOptTri
		{
			get { return showOptTri; }
			set { showOptTri = value; }
		}
		#endregion

		#region Optimization - FAI Area
		/// <summary>
		/// The FAI area colour is faiFill's brush.
		/// </summary>
		[DisplayName("Color"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Optimization - FAI Area")]
		public Color FaiFillC
		{
			get { return faiFill.Brush; }
			set { faiFill.Brush = value; }
		}
		[DisplayName("Show km lines"), TypeConverter(typeof(YesNoConverter)), Category("Optimization - FAI Area")]
		public bool ShowFaiKm
		{
			get { return showFaiKm; }
			set { showFaiKm = value; }
		}
		[DisplayName("Show FAI area"), TypeConverter(typeof(YesNoConverter)), Category("Optimization - FAI Area")]
		public bool ShowFai
		{
			get { return showFai; }
			set { showFai = value; }
		}

		#endregion
		#endregion
		#region TASK

		[DisplayName("Show selected zone only"), TypeConverter(typeof(YesNoConverter)), Category("Task")]
		public bool ShowSelOz
		{
			get { return showSelOz; }
			set { showSelOz = value; }
		}
		[DisplayName("Show flown task"), Category("Task"), TypeConverter(typeof(YesNoConverter))]
		public bool ShowFlownTask
		{
			get { return showFlownTask; }
			set { showFlownTask = value; }
		}
		
		[Category("Task"), DisplayName("Task colour"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color TaskColor
		{
			get { return taskFill.Brush; }
			set { taskFill.Brush = value; }
		}
		
		/// <summary>
		/// Clamped to 1..10. The observation zone and flown task widths below use the same range.
		/// </summary>
		[DisplayName("Task width"), Category("Task")]
		public uint TaskWidth
		{
			get { return taskFill.PenWidth; }
			set { taskFill.PenWidth = Math.Min(Math.Max(1u, value), 10u); }
		}
		[Category("Task"), DisplayName("Task border style")]
		public ePenStyle TaskStyle
		{
			get { return taskFill.PenStyle; }
			set { taskFill.PenStyle = value; }
		}
		
		[DisplayName("Obs. zone colour"), Category("Task"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color OzColor
		{
			get { return ozFill.Brush; }
			set { ozFill.Brush = value; }
		}
		
		[Category("Task"), DisplayName("Obs. zone width")]
		public uint OzWidth
		{
			get { return ozFill.PenWidth; }
			set { ozFill.PenWidth = Math.Min(Math.Max(1u, value), 10u); }
		}
		[DisplayName("Obs. zone border style"), Category("Task")]
		public ePenStyle OzStyle
		{
			get { return ozFill.PenStyle; }
			set { ozFill.PenStyle = value; }
		}
		
		[Category("Task"), DisplayName("Flown task colour"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color FlownTaskColor
		{
			get { return flownTaskFill.Brush; }
			set { flownTaskFill.Brush = value; }
		}
		
		[Category("Task"), DisplayName("Flown task width")]
		public uint FlownTaskWidth
		{
			get { return flownTaskFill.PenWidth; }
			set { flownTaskFill.PenWidth = Math.Min(Math.Max(1u, value), 10u); }
		}
		[DisplayName("Flown task border style"), Category("Task")]
		public ePenStyle FlownTaskStyle
		{
			get { return flownTaskFill.PenStyle; }
			set { flownTaskFill.PenStyle = value; }
		}
		/// <summary>
		/// Shown as show/hide through ShowHideConverter, stored as "showoptmtrk".
		/// </summary>
		[Category("Task"), DisplayName("Optimal Track"), TypeConverter(typeof(ShowHideConverter))]
		public bool ShowOptmTrk
		{
			get { return showOptmTrk; }
			set { showOptmTrk = value; }
		}
		[DisplayName("AAT isolines"), Category("Task")]
		public AatStyle AatLines
		{
			get { return aatLines; }
			set { aatLines = value; }
		}
		[Category("Task"), DisplayName("AAT fill")]
		public AatStyle AatColors
		{
			get { return aatColors; }
			set { aatColors = value; }
		}

		#endregion
		#region RADAR
		[TypeConverter(typeof(YesNoConverter))]
		[Category("Flarm"), DisplayName("Show flarm objects")]
		public bool ShowRadar
		{
			get { return showRadar; }
			set { showRadar = value; }
		}
		/// <summary>
		/// Above, near and below colours map to the brushes of three separate radar fills.
		/// </summary>
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), DisplayName("Above color"), Category("Flarm")]
		public Color RadarAboveColor
		{
			get { return radarAboveFill.Brush; }
			set { radarAboveFill.Brush = value; }
		}
		[DisplayName("Near color"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Flarm")]
		public Color RadarInsideColor
		{
			get { return radarInsideFill.Brush; }
			set { radarInsideFill.Brush = value; }
		}
		[DisplayName("Below color"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Flarm")]
		public Color RadarBelowColor
		{
			get { return radarBelowFill.Brush; }
			set { radarBelowFill.Brush = value; }
		}
		/// <summary>
		/// Clamped to 1..200 seconds.
		/// </summary>
		[DisplayName("Lost device after [s]"), Category("Flarm")]
		public int RadarTargetLostSecs
		{
			get { return radarTargetLostSecs; }
			set { radarTargetLostSecs = Math.Min(Math.Max(1, value), 200); }
		}
		[DisplayName("Font"), Category("Flarm")]
		public SeeFont FntRadar
		{
			get { return fntRadar; }
			set { fntRadar = value; }
		}
		[DisplayName("Path color"), Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Flarm")]
		public Color RadarColor
		{
			get { return radarFill.Brush; }
			set { radarFill.Brush = value; }
		}
		[DisplayName("Path width"), Category("Flarm")]
		public uint RadarWidth
		{
			get { return radarFill.PenWidth; }
			set { radarFill.PenWidth = Math.Min(Math.Max(1u, value), 10u); }
		}
		[DisplayName("Path style"), Category("Flarm")]
		public ePenStyle RadarStyle
		{
			get { return radarFill.PenStyle; }
			set { radarFill.PenStyle = value; }
		}
		/// <summary>
		/// Clamped to 0..200 seconds; 0 is allowed and is the default.
		/// </summary>
		[DisplayName("Path length [s]"), Category("Flarm")]
		public int RadarTrackSecs
		{
			get { return radarTrackSecs; }
			set { radarTrackSecs = Math.Min(Math.Max(0, value), 200); }
		}
		[Category("Flarm"), DisplayName("Show paths")]
		public FlarmGUI ShowRadarTrack
		{
			get { return showRadarTrack; }
			set { showRadarTrack = value; }
		}
		[Category("Flarm"), DisplayName("Show labels")]
		public FlarmGUI ShowRadarLabels
		{
			get { return showRadarLabels; }
			set { showRadarLabels = value; }
		}
		/// <summary>
		/// Clamped to 10..75.
		/// </summary>
		[DisplayName("Symbol size"), Category("Flarm")]
		public int RadarSymSize
		{
			get { return radarSymSize; }
			set { radarSymSize = Math.Min(Math.Max(10, value), 75); }
		}
		[TypeConverter(typeof(YesNoConverter)),DisplayName("Show PCAS"), Category("Flarm")]
		public bool ShowPCAS
		{
			get { return showPCAS; }
			set { showPCAS = value; }
		}
		/// <summary>
		/// Clamped to 1..10 seconds.
		/// </summary>
		[DisplayName("PCAS time [s]"), Category("Flarm")]
		public int PCASSecs { get { return pcasSecs; } set { pcasSecs = Math.Min(Math.Max(1, value), 10); } }

		#endregion
		#region RainRadar
		/// <summary>
		/// The rain radar properties convert units. RainOpacity is a percent over a 0..255 field,
		/// RainMinDist is in metres, and RainMaxAge is in minutes over seconds (clamped to 10..720
		/// min before the ×60).
		/// </summary>
		[TypeConverter(typeof(YesNoConverter)), DisplayName("Show rain radar"), Category("Rain Radar")]
		public bool ShowRainRadar { get => m_bShowRainRadar; set => m_bShowRainRadar = value; }
		// [0%, 100%]
		[DisplayName("Opacity [%]"), Category("Rain Radar")]
		public int RainOpacity { get => 100 - (m_iRainOpacity * 100 / 255); set => m_iRainOpacity = 255 - (Math.Min(Math.Max(0, value), 100) * 255 / 100); }
		// [0m, 200000m]
		[DisplayName("Min. zoom [m]"), Category("Rain Radar")]
		public int RainMinDist { get => m_iRainMinDist; set => m_iRainMinDist = Math.Min(Math.Max(0, value), 200 * 1000); }
		// [10, 720]
		[DisplayName("Max. age [min]"), Category("Rain Radar")]
		public int RainMaxAge { get => m_iRainMaxAge / 60; set => m_iRainMaxAge = Math.Min(Math.Max(10, value), 60 * 12)*60; }
		/// <summary>
		/// Shows yes/no for the animation flag stored as "anim".
		/// </summary>
		[DisplayName("Show animation"), Category("Rain Radar"), TypeConverter(typeof(YesNoConverter))]
		public bool AnimateRainRadar { get => m_bAnimateRainRadar; set => m_bAnimateRainRadar = value; }
		// [0, 10]
		[DisplayName("Freeze last frame [s]"), Category("Rain Radar")]
		public int RainLastFreeze { get => m_iRainLastFreeze; set => m_iRainLastFreeze = Math.Min(Math.Max(0, value), 10); }
		#endregion

		#region Internal type definitions
		/// <summary>
		/// EnumDescConverter shows the Description texts in place of the member names.
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(GalveDex.Core.Converters.EnumDescConverter))]
		public enum FltCircleColor
		{
			[Description("Auto span")]
			AutoSpan,
			[Description("MC")]
			Mc,
			[Description("Average vario")]
			VarioAvg,
		}
		/// <summary>
		/// Save stores this as an int: None 0, Sc 1, Circling 2, Manual 3. Init picks Circling.
		/// </summary>
		public enum eThermalMode
		{
			None,
			Sc,
			Circling,
			Manual
		}
		/// <summary>
		/// Numbering starts at 1, so 0 is not a named member. Init sets Vario, which is 2.
		/// </summary>
		public enum ThermalFltColor
		{
			MC = 1,
			Vario,
			Altitude,
			GS
		}
		/// <summary>
		/// Backed by m_bGliderRangeOutside rather than stored as an enum.
		/// </summary>
		public enum AreaFillLocation
		{
			Inside,
			Outside,
		}
		/// <summary>
		/// The values are indices into zc, and _Count (18) sizes that array. A member added before
		/// _Count grows zc, and Save then writes one more "elem".
		/// </summary>
		private enum MapElement
		{
			Water = 0,
			Road = 1,
			Rail = 2,
			Highway = 3,
			Town = 4,
			Glacier = 5,
			Forest = 6,
			Field = 7,
			Grass = 8,
			MinorWater = 9,
			Street = 10,
			MinorRoad = 11,
			Track = 12,
			Airport = 13,
			Power = 14,
			MinorForest = 15,
			MinorField = 16,
			MinorGrass = 17,
			_Count
		}
		#endregion
	}
}
