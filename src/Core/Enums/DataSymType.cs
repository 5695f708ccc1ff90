/*
 * Lists the data symbols a display item can show. Each member is pinned to an explicit uint value
 * and tagged through attributes with a display text and a category key. The type-level
 * TypeConverter and Editor attributes make TypeDescriptor hand conversion and property-grid
 * editing of DataSymType values to EnumDescConverter and DataSymEditor. Values fall into two
 * bands: 0x13 to 0x60, and 0x07D0 (2000) to 0x0832 (2098). No two members share a value, so a
 * defined number maps back to exactly one name.
 */
using GalveDex.Core.Converters;
using GalveDex.GUI.Editors.DataSymEditor;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace GalveDex.Core.Enums
{
    /// <summary>
    /// Enum that represents the data symbols that can be used in displays.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(EnumDescConverter))]
    [Editor(typeof(DataSymEditor),typeof(UITypeEditor))]
    public enum DataSymType : uint
    {
        #region Datasymbols

        #region Aircraft Parameters
        /// <summary>
        /// Each member carries exactly one of two text attributes, never both: SRDescription with a
        /// key-style string such as this one, or the standard Description with literal text.
        /// Declaration follows the regions, not the numbers: 0x14, 0x15 and 0x16 are followed by
        /// 0x39. Enum.GetValues returns members sorted by value, so a list built from it starts
        /// with SYM_NB_LABEL (0x13), not this member.
        /// </summary>
        [SRDescription("DataSymType_CurrentVerticalSpeed")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_VARIO = 0x14,

        [SRDescription("DataSymType_AveragedVericalSpeed")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_AVAR = 0x15,

        [SRDescription("DataSymType_LastThermalVerticalSpeed")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_TVAR = 0x16,

        [SRDescription("DataSymType_CurrentNettoVerticalSpeed")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_NETTO = 0x39,

        [SRDescription("DataSymType_AltitudeAboveMSL")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_ALT = 0x17,

        [SRDescription("DataSymType_AltitudeFromIGCPressureSensor")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_IGCALT = 0x42,

        /// <summary>
        /// This is the first upper-band member in declaration order: 0x080A is 2058, and the next
        /// member's 0x0804 is 2052. Both sit far from the other altitude values 0x17 and 0x42 even
        /// though they are declared beside them, so numeric closeness says nothing about grouping.
        /// </summary>
        [Description("Raw IGC altitude")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_RAWIGC = 0x080A,

        [Description("GPS altitude")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_GPSALT = 0x0804,

        [SRDescription("DataSymType_TerrainElevation")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_GND = 0x18,

        [SRDescription("DataSymType_HeightAboveGround")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_AGL = 0x19,

        [SRDescription("DataSymType_FlightLevel")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_LEVEL = 0x1A,

        [Description("Flight level (IGC)")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_FLIGC = 0x0809,

        [SRDescription("DataSymType_Groundspeed")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_GSP = 0x1B,

        [SRDescription("DataSymType_TrueAirspeed")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_TAS = 0x1C,

        [SRDescription("DataSymType_SpeedToFly")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_SPEEDTOFLY = 0x33,

        [SRDescription("DataSymType_SpeedToFlyMacCready")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_SPEEDTOFLYMCREQ = 0x4E,


        [SRDescription("DataSymType_Groundtrack")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_TRACK = 0x1D,


        [SRDescription("DataSymType_Heading")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_HDG = 0x3F,

        [SRDescription("DataSymType_CurrentGlideRatio")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_FLOWNLD = 0x1E,

        [Description("Thermal glide ratio")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_THERMALLD = 0x3C,

        [SRDescription("DataSymType_MacCreadyGliderRatio")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_MCLD = 0x51,

        [SRDescription("DataSymType_MacCreadyValue")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_MC = 0x52,


        [SRDescription("DataSymType_LocalTime")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_LOCALTIME = 0x1F,

        [Description("Local Date")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_LOCALDATE = 0x07EF,

        [Description("UTC Time")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_UTCTIME = 0x080E,

        [Description("Longitude and Latitude")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_LONLAT = 0x07F0,

        /// <summary>
        /// Hiding the member from listings does not remove it. 0x34 stays a defined value, so a
        /// stored 0x34 still converts to SYM_NB_GPSSTATUS by name.
        /// </summary>
        [SRDescription("DataSymType_GpsStatus")]
        [SRCategory("Category_AircraftParameters")]
        [Browsable(false)] // do not want to show in the list
        SYM_NB_GPSSTATUS = 0x34,

        [SRDescription("DataSymType_BatteryVoltage")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_BATTERY = 0x41,

        [Description("Indicated airspeed")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_IAS = 0x57,

        [Description("Theoretical glide ratio")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_THEORETICAL_GLIDE_RATIO = 0x58,

        [Description("Average vario for flight")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_AVAR_FOR_FLIGHT = 0x59,

        [Description("Gained alitude in thermal")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_GAINED_ALT_IN_THERMAL = 0x5A,

        /// <summary>
        /// Flaps use 0x07E0 and 0x07E2. The value between them, 0x07E1 (2017), belongs to
        /// SYM_NB_OPTHOMEDIST in the optimization block, so nearby free-looking numbers must be
        /// checked across the whole enum before reuse.
        /// </summary>
        [Description("Requested Flaps")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_RQFLAPS = 0x07E0,

        [Description("Current Flaps")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_CURFLAPS = 0x07E2,

        /// <summary>
        /// The g-load trio is split across bands by value: current at 0x07EE (2030), minimum and
        /// maximum at 0x080B and 0x080C (2059 and 2060).
        /// </summary>
        [Description("Current g-load")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_GLOAD = 0x07EE,

        [Description("Min. g-load")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_GLOADMIN = 0x080B,

        [Description("Max. g-load")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_GLOADMAX = 0x080C,
        #endregion
        #region Circling
        /// <summary>
        /// The region names here and under BugDirt are layout only and vanish at compile time.
        /// These members still carry the aircraft-parameters category key, the same as the block
        /// above.
        /// </summary>
        [Description("Flight Circling")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_CIRCLING_FLIGHT = 0x07F8,

        [Description("Task Circling")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_CIRCLING_TASK = 0x07F9,

        [Description("Circling in 60min")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_CIRCLING_60MIN = 0x07FA,
        #endregion
        #region BugDirt
        [SRDescription("DataSymType_Last60MinutesSpeed")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_STATSPEED = 0x0828,

        /// <summary>
        /// Attribute order on a member has no effect. Here SRCategory comes before Description, the
        /// reverse of most members above, with the same meaning.
        /// </summary>
        [SRCategory("Category_AircraftParameters")]
        [Description("Flight time")]
        SYM_NB_FLIGHTTIME = 0x0805,

        [SRCategory("Category_AircraftParameters")]
        [Description("Ballast")]
        SYM_NB_BALLAST = 0x0803,

        [Description("Circling Radius")]
        [SRCategory("Category_AircraftParameters")]
        SYM_NB_RADIUS = 0x0816,


        #endregion

        #region Fes-JDU
        /// <summary>
        /// Only these two members use the FesJdu category key. Both are in the upper band at 0x07F1
        /// and 0x07F2 (2033 and 2034).
        /// </summary>
        [SRCategory("Category_FesJdu")]
        [Description("Battery Left [min]")]
        SYM_NB_BATTLEFT_MINUTES = 0x07F1,

        [SRCategory("Category_FesJdu")]
        [Description("Battery Left [%]")]
        SYM_NB_BATTLEFT_PERCENT = 0x07F2,

        #endregion
        #region Engine Parameters
        /// <summary>
        /// Members here take upper-band values from 0x07E4 (2020) to 0x0832 (2098).
        /// SYM_NB_ENGINETOTTIME and SYM_NB_ENGINEFLTTIME carry the Misc category key instead, so a
        /// member's category comes from its attribute alone, not from its region or its number.
        /// </summary>
        [SRCategory("Category_EngineParameters")]
        [Description("Engine Hours A")]
        SYM_NB_ENGHOURSA = 0x07E4,

        [SRCategory("Category_EngineParameters")]
        [Description("Engine Hours B")]
        SYM_NB_ENGHOURSB = 0x07E5,

        [SRCategory("Category_EngineParameters")]
        [Description("ECU Hours A")]
        SYM_NB_ECUHOURSA = 0x07E6,

        [SRCategory("Category_EngineParameters")]
        [Description("ECU Hours B")]
        SYM_NB_ECUHOURSB = 0x07E7,

        [SRCategory("Category_EngineParameters")]
        [Description("Fuel Total (Calc.)")]
        SYM_NB_FUELTOTAL = 0x0811,

        [SRCategory("Category_EngineParameters")]
        [Description("Fuel Left (Calc.)")]
        SYM_NB_FUELLEFT = 0x0830,

        [SRCategory("Category_EngineParameters")]
        [Description("Fuel Right (Calc.)")]
        SYM_NB_FUELRIGHT = 0x0831,

        /// <summary>
        /// 0x0832 (2098) is the highest value in the enum. Upper-band numbers are scattered across
        /// regions (0x0830 to 0x0832 here, 0x082F under task parameters), so a new member needs a
        /// number checked against every region.
        /// </summary>
        [SRCategory("Category_EngineParameters")]
        [Description("Fuel Front (Calc.)")]
        SYM_NB_FUELFRONT = 0x0832,

        [SRCategory("Category_EngineParameters")]
        [Description("Fuel Range")]
        SYM_NB_FUELRANGE = 0x0812,

        [SRCategory("Category_EngineParameters")]
        [Description("Fuel Consumption")]
        SYM_NB_FUELCONSUMPTION = 0x0813,

        [SRCategory("Category_EngineParameters")]
        [Description("Time left")]
        SYM_NB_TIMELEFT = 0x0824,

        [SRCategory("Category_EngineParameters")]
        [Description("EGT Max.")]
        SYM_NB_EGT_MAX = 0x081F,

        [SRCategory("Category_EngineParameters")]
        [Description("EGT Difference")]
        SYM_NB_EGT_DIFF = 0x0820,

        [SRCategory("Category_EngineParameters")]
        [Description("CHT Max.")]
        SYM_NB_CHT_MAX = 0x0821,

        [SRCategory("Category_EngineParameters")]
        [Description("CHT Difference")]
        SYM_NB_CHT_DIFF = 0x0822,
        #endregion
        #region Label
        /// <summary>
        /// 0x13 is the lowest value in the enum. It is the first member Enum.GetValues yields and
        /// the smallest number that still converts to a defined member.
        /// </summary>
        [SRDescription("DataSymType_Label")]
        [SRCategory("Category_Misc")]
        SYM_NB_LABEL = 0x13,
        #endregion

        #region Miscellaneous
        [SRCategory("Category_Misc")]
        [Description("Distance to nearest airspace")]
        SYM_NB_AIRSPACE_DIST = 0x5B,

        [SRCategory("Category_Misc")]
        [Description("Team partner distance")]
        SYM_NB_TEAM_DIST = 0x5C,

        [SRCategory("Category_Misc")]
        [Description("Team partner bearing")]
        SYM_NB_TEAM_BRG = 0x5D,

        [SRCategory("Category_Misc")]
        [Description("Team partner vario")]
        SYM_NB_TEAM_VAR = 0x5E,

        [SRCategory("Category_Misc")]
        [Description("Team partner altitude")]
        SYM_NB_TEAM_ALT = 0x5F,

        [SRCategory("Category_Misc")]
        [Description("Team partner name")]
        SYM_NB_TEAM_NAME = 0x60,

        /// <summary>
        /// 0x07D0 is 2000, the start of the upper band. The next numbers, 0x7D1 to 0x7D3, belong to
        /// task-parameter members, so adjacent values can sit in different categories.
        /// </summary>
        [SRCategory("Category_Misc")]
        [Description("Where am I - nearest location")]
        SYM_NB_WHERE_AM_I = 0x07D0,

        [SRCategory("Category_Misc")]
        [Description("Nearest Airport")]
        SYM_NB_NEAREST_AIRPORT = 0x07FC,

        [SRCategory("Category_Misc")]
        [Description("Nearest Waypoint")]
        SYM_NB_NEAREST_WAYPOINT = 0x07FD,

        [SRCategory("Category_Misc")]
        [Description("Relative alitude of teammate")]
        SYM_NB_TEAM_RELALT = 0x07D6,

        [SRCategory("Category_Misc")]
        [Description("Relative bearing of teammate")]
        SYM_NB_TEAM_BRGDIFF = 0x07D7,

        [SRCategory("Category_Misc")]
        [Description("Teamcode for my position")]
        SYM_NB_TEAMCODE_MYPOS = 0x07D8,

        [SRCategory("Category_Misc")]
        [Description("Teamcode for waypoint")]
        SYM_NB_TEAMCODE_WPT = 0x07D9,

        [SRCategory("Category_Misc")]
        [Description("Engine total time")]
        SYM_NB_ENGINETOTTIME = 0x07DA,

        [SRCategory("Category_Misc")]
        [Description("Engine flight time")]
        SYM_NB_ENGINEFLTTIME = 0x07DB,

        [SRCategory("Category_Misc")]
        [Description("Flarm")]
        SYM_NB_RXTX = 0x07EA,

        [SRCategory("Category_Misc")]
        [Description("Active Frequency")]
        SYM_NB_COM = 0x07EB,

        [SRCategory("Category_Misc")]
        [Description("Standby Frequency")]
        SYM_NB_STBY = 0x07EC,

        [SRCategory("Category_Misc")]
        [Description("XPDR Transponder")]
        SYM_NB_XPDR = 0x07ED,

        [SRCategory("Category_Misc")]
        [Description("Rain Status")]
        SYM_NB_RAINSTATUS = 0x0825,

        [SRCategory("Category_Misc")]
        [Description("Rain Age")]
        SYM_NB_RAINAGE = 0x0826,

        [SRCategory("Category_Misc")]
        [Description("Takeoff time")]
        SYM_NB_NAVSTART = 0x082B,
        #endregion
        #region Optimization Data
        /// <summary>
        /// Optimization members mix both bands: 0x20 and 0x21 in the lower one, and 0x07E1, 0x0806,
        /// 0x082D and 0x082E in the upper one.
        /// </summary>
        [SRCategory("Category_OptimizationData")]
        [SRDescription("DataSymType_OptimizedDistance")]
        SYM_NB_OPTDIST = 0x20,

        [SRCategory("Category_OptimizationData")]
        [Description("Optimized Home Distance")]
        SYM_NB_OPTHOMEDIST = 0x07E1,

        [SRCategory("Category_OptimizationData")]
        [SRDescription("DataSymType_OptimizedFAITriangleDistance")]
        SYM_NB_FAIDIST = 0x21,

        [SRCategory("Category_OptimizationData")]
        [Description("OLC 60 minutes speed")]
        SYM_NB_OLC60MINSP = 0x0806,

        [SRCategory("Category_OptimizationData")]
        [Description("Last 150 minutes speed")]
        SYM_NB_STATSPEED150 = 0x082D,

        [SRCategory("Category_OptimizationData")]
        [Description("Altitude 150 minutes ago")]
        SYM_NB_STATALT150 = 0x082E,
        #endregion
        #region Outside parameters
        /// <summary>
        /// Wind and temperature members also straddle both bands. SYM_NB_WIND takes 0x29, which
        /// lies between the target block's 0x28 and the task block's 0x2A.
        /// </summary>
        [SRCategory("Category_OutsideParameters")]
        [SRDescription("DataSymType_CurrentWind")]
        SYM_NB_WIND = 0x29,

        [SRCategory("Category_OutsideParameters")]
        [SRDescription("DataSymType_HeadTailWindComponent")]
        SYM_NB_WINDCOMP = 0x3A,

        [SRCategory("Category_OutsideParameters")]
        [Description("Side Wind Component")]
        SYM_NB_WINDX = 0x0802,

        [SRCategory("Category_OutsideParameters")]
        [SRDescription("DataSymType_OutsideTemperature")]
        SYM_NB_OAT = 0x40,

        [SRCategory("Category_OutsideParameters")]
        [SRDescription("DataSymType_RelativeHumidity")]
        SYM_NB_HUMIDITY = 0x4B,

        [SRCategory("Category_OutsideParameters")]
        [SRDescription("DataSymType_DewpointTemperature")]
        SYM_NB_DEWPOINT = 0x4C,

        [SRCategory("Category_OutsideParameters")]
        [SRDescription("DataSymType_PotentialTemperature")]
        SYM_NB_POTENTIALTEMP = 0x4D,
        #endregion
        #region Target Parameters
        /// <summary>
        /// Target members take 0x22 to 0x28 in a run, but are declared with 0x3B and 0x3E mixed in.
        /// Declaration order here has no bearing on the numbers.
        /// </summary>
        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_DistanceToTarget")]
        SYM_NB_DIS = 0x22,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_ArrivalAltitudeOnTarget")]
        SYM_NB_ARRIVAL = 0x23,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_RequiredAltitudeToTarget")]
        SYM_NB_ALTREQ = 0x3B,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_BearingToTarget")]
        SYM_NB_BRG = 0x24,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_RadialFromTarget")]
        SYM_NB_RADIAL = 0x3E,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_SteeringCourseToTarget")]
        SYM_NB_BRGDIFF = 0x25,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_EstimatedTimeOfArrival")]
        SYM_NB_ETA = 0x26,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_EstimatedTimeEnrounte")]
        SYM_NB_ETE = 0x27,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_RequiredGlideRatioToTarget")]
        SYM_NB_TLD = 0x28,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_TargetName")]
        SYM_NB_TARGETNAME = 0x35,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_RequiredMacCreadyValueToTarget")]
        SYM_NB_MCREQ = 0x37,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_TargetElevation")]
        SYM_NB_ELEV = 0x43,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_TargetRunwayDirection")]
        SYM_NB_RWDIR = 0x44,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_TargetRunwayLength")]
        SYM_NB_RWLEN = 0x45,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_TargetFrequency")]
        SYM_NB_FREQ = 0x46,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_SunriseAndSunsetAtTarget")]
        SYM_NB_TSUNTIME = 0x47,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_TargetDescription")]
        SYM_NB_TDESC = 0x48,
        /// <summary>
        /// Parsed and raw report members are declared apart, at 0x0807/0x0808 here and
        /// 0x080F/0x0810 below, and each keeps its own value.
        /// </summary>
        [SRCategory("Category_TargetParameters")]
        [Description("Target parsed METAR")]
        SYM_NB_TMETAR = 0x0807,

        [SRCategory("Category_TargetParameters")]
        [Description("Target parsed TAF")]
        SYM_NB_TTAF = 0x0808,

        [SRCategory("Category_TargetParameters")]
        [Description("Target raw METAR")]
        SYM_NB_TMETAR_RAW = 0x080F,

        [SRCategory("Category_TargetParameters")]
        [Description("Target raw TAF")]
        SYM_NB_TTAF_RAW = 0x0810,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_ArrivalAltitudeForMc0")]
        SYM_NB_ARRIVAL0 = 0x53,

        [SRCategory("Category_TargetParameters")]
        [SRDescription("DataSymType_HeadTailWindToTarget")]
        SYM_NB_TARGETWINDCOMP = 0x55,

        [SRCategory("Category_TargetParameters")]
        [Description("Target code")]
        SYM_NB_TARGETCODE = 0x07DE,

        [SRCategory("Category_TargetParameters")]
        [Description("Velocity made good")]
        SYM_NB_VMG = 0x082A,
        #endregion
        #region Task Parameters
        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_RemainingTaskDistance")]
        SYM_NB_TASKDIS = 0x2A,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskFinishElevation")]
        SYM_NB_TASKELEV = 0x4A,

        /// <summary>
        /// Lowercase hex 0x2b is the same number as 0x2B (43). Case in a hex literal has no effect.
        /// </summary>
        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_ArrivalAltitudeForTask")]
        SYM_NB_TASKARRIVAL = 0x2b,

        /// <summary>
        /// ETA is declared with 0x2D before ETE at 0x2C, and REMAIN with 0x2F before DIFF at 0x2E.
        /// Moving a declaration changes nothing stored; editing a value changes which number stands
        /// for which member.
        /// </summary>
        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskEstimatedTimeOfArrival")]
        SYM_NB_TASKETA = 0x2D,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskEstimatedTime")]
        SYM_NB_TASKETE = 0x2C,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskRemainingTime")]
        SYM_NB_TASKREMAIN = 0x2F,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskDeltaTime")]
        SYM_NB_TASKDIFF = 0x2E,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskRequiredGlideRatio")]
        SYM_NB_TASKLD = 0x30,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskSpeed")]
        SYM_NB_TASKSPEED = 0x31,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskRequiredSpeed")]
        SYM_NB_TASKSPEREQ = 0x38,

        [SRCategory("Category_TaskParameters")]
        [Description("Last 60 minutes task speed")]
        SYM_NB_TASKSTATSPEED = 0x0829,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskRequiredMacCready")]
        SYM_NB_TASKMCREQ = 0x4F,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskSpeedToFlyMacCready")]
        SYM_NB_TASKSPEEDTOFLYMCREQ = 0x50,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskArrivalAltitudeForMc0")]
        SYM_NB_TASKARRIVAL0 = 0x54,

        [SRCategory("Category_TaskParameters")]
        [Description("Task Start Altitude")]
        SYM_NB_TASKSTARTALT = 0x07F4,

        [SRCategory("Category_TaskParameters")]
        [SRDescription("DataSymType_TaskCrossTrackDistance")]
        SYM_NB_TASKOFFTRACK = 0x56,

        /// <summary>
        /// 0x7D1 equals 0x07D1 (2001). The leading zero used on other members is only formatting.
        /// </summary>
        [SRCategory("Category_TaskParameters")]
        [Description("Average vario for task")]
        SYM_NB_AVAR_FOR_TASK = 0x7D1,

        [SRCategory("Category_TaskParameters")]
        [Description("Distance to zone center")]
        SYM_NB_ZONE_CENTER_DIST = 0x7D2,

        [SRCategory("Category_TaskParameters")]
        [Description("Bearing to zone center")]
        SYM_NB_ZONE_CENTER_BRG = 0x7D3,

        [SRCategory("Category_TaskParameters")]
        [Description("Cross distance to zone center")]
        SYM_NB_CROSSDIST = 0x082C,

        /// <summary>
        /// 0x82F is 0x082F (2095). It sits between 0x082E (SYM_NB_STATALT150) and 0x0830
        /// (SYM_NB_FUELLEFT), which are declared in other regions.
        /// </summary>
        [SRCategory("Category_TaskParameters")]
        [Description("Task uncompensated arrival altitude")]
        SYM_NB_UNCOMPARRALT = 0x82F,
        #endregion

        #endregion
    }
}
