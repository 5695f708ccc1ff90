/*
 * Lists gauge symbols as uint members with plain decimal values from 3000 to 3054, each carrying
 * only a standard Description text. Unlike DataSymType, it has no category, type converter or
 * editor attributes. Its range lies above DataSymType's highest value of 0x0832 (2098), so the two
 * sets of numbers do not overlap.
 */
using System;
using System.ComponentModel;

namespace GalveDex.Core.Enums
{
    /// <summary>
    /// Enum that represents the symbols that can be used in gauge displays
    /// </summary>
    public enum GaugeSymType : uint
    {
        /// <summary>
        /// SYM_GAUGE at 3000 is the base, and the measurement members count up from 3001. The
        /// numbers 3008, 3027, 3028 and 3039 belong to no member, so casting one of them gives a
        /// value that Enum.IsDefined rejects and ToString prints as digits.
        /// </summary>
        [Description("Gauge")]
        SYM_GAUGE = 3000,

        [Description("Voltage")]
        SYM_GM_VOLTAGE = 3001,
        [Description("Voltage Minimum")]
        SYM_GM_VOLTAGEMIN = 3002,
        [Description("Voltage Maximum")]
        SYM_GM_VOLTAGEMAX= 3003,

        [Description("Current")]
        SYM_GM_CURRENT = 3004,
        [Description("Power")]
        SYM_GM_POWER = 3005,
        [Description("Engine Temperature")]
        SYM_GM_TEMPENGINE = 3006,
        [Description("Controller Temperature")]
        SYM_GM_TEMPCONTROLLER = 3007,

        /// <summary>
        /// The values jump from 3007 to 3009 here; 3008 is not assigned.
        /// </summary>
        [Description("EGT")]
        SYM_GM_EGT = 3009,
        [Description("CHT")]
        SYM_GM_CHT = 3010,
        [Description("GP1")]
        SYM_GM_GP1 = 3011,
        [Description("GP2")]
        SYM_GM_GP2 = 3012,
        [Description("GP3")]
        SYM_GM_GP3 = 3013,
        [Description("GP4")]
        SYM_GM_GP4 = 3014,

        [Description("Manifold Pressure")]
        SYM_GM_MANIFOLDPRESSURE = 3015,
        [Description("Oil Pressure")]
        SYM_GM_OILPRESSURE = 3016,
        [Description("Fuel Pressure")]
        SYM_GM_FUELPRESSURE = 3017,
        [Description("Fuel Level Total (Sensor)")]
        SYM_GM_FUELTOTALSENSOR = 3018,
        [Description("Oil Temperature")]
        SYM_GM_OILTEMP = 3019,

        [Description("GP Thermo")]
        SYM_GM_GPTHERMO = 3020,
        [Description("Shunt")]
        SYM_GM_SHUNT = 3021,
        [Description("Fuel Flow RPM")]
        SYM_GM_FUELFLOWRPM = 3022,
        [Description("RPM")]
        SYM_GM_RPM = 3023,
        [Description("Voltage 2")]
        SYM_GM_VOLTAGE2 = 3024,
        [Description("T. Cool Temp")]
        SYM_GM_TCOOLTEMP = 3025,
        [Description("Digital Input GPIO")]
        SYM_GM_DIGITALINPUTGPIO = 3026,

        /// <summary>
        /// 3027 and 3028 are skipped before this member.
        /// </summary>
        [Description("Flaps")]
        SYM_GM_FLAPS = 3029,
        [Description("Package Temp")]
        SYM_GM_PACKAGE_TEMP = 3030,
        [Description("BMS Temp")]
        SYM_GM_BMS_TEMP = 3031,
        [Description("Outside Air Temperature")]
        SYM_GM_OUTAIRTEMP = 3032,
        [Description("ECU Bus Voltage")]
        SYM_GM_ECUBUSVOLT = 3033,
        [Description("Engine Hours")]
        SYM_GM_ENGHOURS = 3034,
        [Description("ECU Hours")]
        SYM_GM_ECUHOURS = 3035,
        [Description("Throttle")]
        SYM_GM_THROTTLE = 3036,
        [Description("Battery Temperature")]
        SYM_GM_BATTERYTEMP = 3037,
        [Description("Battery Level")]
        SYM_GM_BATTERYLEVEL = 3038,

        /// <summary>
        /// 3039 is skipped. The trimmers then take seven consecutive values, 3040 to 3046, so
        /// SYM_GM_TRIMMER0 plus n gives trimmer n for n from 0 to 6, for example 3040 + 4 = 3044
        /// for SYM_GM_TRIMMER4.
        /// </summary>
        [Description("Trimmer 0")]
        SYM_GM_TRIMMER0 = 3040,
        [Description("Trimmer 1")]
        SYM_GM_TRIMMER1 = 3041,
        [Description("Trimmer 2")]
        SYM_GM_TRIMMER2 = 3042,
        [Description("Trimmer 3")]
        SYM_GM_TRIMMER3 = 3043,
        [Description("Trimmer 4")]
        SYM_GM_TRIMMER4 = 3044,
        [Description("Trimmer 5")]
        SYM_GM_TRIMMER5 = 3045,
        [Description("Trimmer 6")]
        SYM_GM_TRIMMER6 = 3046,
        [Description("Lambda")]
        SYM_GM_LAMBDA = 3047,
        [Description("Fuel Front Wing Level (Calc.)")]
        SYM_GM_FUELFRONTCALC = 3048,
        [Description("Fuel Left Wing Level (Calc.)")]
        SYM_GM_FUELLEFTCALC = 3049,
        [Description("Fuel Right Wing Level (Calc.)")]
        SYM_GM_FUELRIGHTCALC = 3050,
        [Description("Fuel Level Total (Calc.)")]
        SYM_GM_FUELTOTALCALC = 3051,
        [Description("Fuel Left Wing Level (Sensor)")]
        SYM_GM_FUELLEFTSENSOR = 3052,
        [Description("Fuel Right Wing Level (Sensor)")]
        SYM_GM_FUELRIGHTSENSOR = 3053,
        /// <summary>
        /// 3054 is the highest gauge value and the last member.
        /// </summary>
        [Description("Carburetor Temperature")]
        SYM_GM_CARBTEMP = 3054
    }
}
