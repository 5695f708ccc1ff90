using GalveDex.Core.Converters;
using GalveDex.GUI.Editors.FontFlagsEditor;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace GalveDex.Core.Enums
{
    /// <summary>
    /// Enum that represents the flags that can be used for a font
    /// </summary>
    [Serializable]
    [Flags]
    [TypeConverter(typeof(EnumDescConverter))]
    [Editor(typeof(FontFlagsEditor),typeof(UITypeEditor))]
    public enum FontFlags : uint
    {
        /// <summary>
        /// Zero means no style bits, so x.HasFlag(FF_NORMAL) is always true; compare x == FF_NORMAL
        /// instead. The other members are single bits, e.g. FF_ITALIC | FF_BOLD = 3.
        /// </summary>
        [SRDescription("FontFlags_Normal")]
        FF_NORMAL = 0,

        /// <summary>
        /// Same as FF_NORMAL.
        /// </summary>
        [Browsable(false)]
        [SRDescription("FontFlags_Normal")]
        FF_NONE = 0,

        /// <summary>
        /// Same as FF_NORMAL: no outline.
        /// </summary>
        [Browsable(false)]
        [SRDescription("FontFlags_Normal")]
        FF_NOOUTLINE = 0,

        [SRDescription("FontFlags_Italic")]
        FF_ITALIC = 1,

        [SRDescription("FontFlags_Bold")]
        FF_BOLD = 2,

        [SRDescription("FontFlags_Underlined")]
        FF_UNDERLINE = 4,

        [SRDescription("FontFlags_Outlined1")]
        FF_OUTLINE = 8,

        [SRDescription("FontFlags_Smooth")]
        FF_SMOOTH = 16,

        /// <summary>
        /// Same bit as FF_SMOOTH. Smoothed text is drawn without outline, so this bit is cleared
        /// where an outline must show.
        /// </summary>
        [Browsable(false)]
        [SRDescription("FontFlags_Smooth")]
        FF_SHADOW = 16,

        [SRDescription("FontFlags_Outlined2")]
        FF_OUTLINE2 = 32
    }
}
