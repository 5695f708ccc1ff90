/*
 * Lists the supported display models with no explicit values, so each member takes an int value by
 * position from zero: LX8000 is 0 and LX9080Landscape is 11. Inserting or reordering members
 * shifts every later number, changing what a stored number means. Each Description holds display
 * text that differs from the member name.
 */
using System;
using System.ComponentModel;

namespace GalveDex.Core.Enums
{
    /// <summary>
    /// Enum that represents the different display models that are supported
    /// </summary>
    public enum LXDeviceType
    {
        [Description("TORLERO 8000")]
        LX8000,

        [Description("TORLERO 8080")]
        LX8080,

        [Description("TORLERO 9000 Portrait")]
        LX9000Portrait,

        [Description("TORLERO 9000 Landscape")]
        LX9000Landscape,

        [Description("eCopilot 7")]
        eCopilot7,

        [Description("eCopilot 10")]
        eCopilot10, 

        [Description("TORLERO 9070 Portrait")]
        LX9070Portrait,

        [Description("TORLERO 9070 Landscape")]
        LX9070Landscape,

        [Description("TORLERO 9050 Portrait")]
        LX9050Portrait,

        [Description("TORLERO 9050 Landscape")]
        LX9050Landscape,

        [Description("TORLERO 9080 Portrait")]
        LX9080Portrait,

        [Description("TORLERO 9080 Landscape")]
        LX9080Landscape
    }
}
