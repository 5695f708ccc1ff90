/*
 * Mode named Apt whose pages are NavPage instances, written under the aptmode element.
 */
using System;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Pages;

namespace GalveDex.XML.Structure.Modes
{
    [Serializable]
    public class AptMode : ChildModeBase<NavPage>
    {
        public AptMode(AppMain parent)
            : base(parent)
        {
            Name = "Apt";
            xmlTag = "aptmode";
        }
    }
}
