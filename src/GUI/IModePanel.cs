namespace GalveDex.GUI
{
    using System;
    using XML.Structure.Base;

    /// <summary>
    /// How a mode column may be used. The flags are tested with &amp;, so Editable (0) is the
    /// absence of the others.
    /// </summary>
    [Flags]
    public enum ModeType
    {
        Editable = 0,
        NonEditable = 1,
        AlwaysEnabled = 2
    }

    /// <summary>
    /// What ModePanel and SelectionModePanel have in common: one column showing the pages of a
    /// mode.
    /// </summary>
    public interface IModePanel
    {
        string Title { get; set; }
        IMode Mode { get; set; }
        ModeType ModeType { get; set; }
        bool IsEnabled { get; set; }
        int ScrollOffset { set; }
        int MaxHeight { get; }
        int PanelHeight { get; }
    }
}
