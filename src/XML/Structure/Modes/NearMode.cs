/*
 * Declares three static modes, Near, Setup and Stat. They differ only in internal name, display
 * title and the element tag they write under; all their behaviour comes from StaticModeBase.
 */
using System;
using GalveDex.XML.Structure.Base;

namespace GalveDex.XML.Structure.Modes
{
    [Serializable]
    public class NearMode : StaticModeBase
    {
        public NearMode(AppMain parent) : base(parent)
        {
            Name = "modenear";
            Title = "Near";
            xmlTag = "nearmode";
        }
    }
    /// <summary>
    /// Same pattern as NearMode, with the setup name, title and tag.
    /// </summary>
    [Serializable]
    public class SetupMode : StaticModeBase
    {
        public SetupMode(AppMain parent) : base(parent)
        {
            Name = "modesetup";
            Title = "Setup";
            xmlTag = "setupmode";
        }
    }
    [Serializable]
    public class StatMode : StaticModeBase
    {
        public StatMode(AppMain parent) : base(parent)
        {
            Name = "modestat";
            Title = "Stat";
            xmlTag = "statmode";
        }
    }
}
