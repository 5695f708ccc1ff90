/*
 * Mode named Tp holding TpPage pages, written under the tpmode element.
 */
using System;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Pages;

namespace GalveDex.XML.Structure.Modes
{
    [Serializable]
    public class TpMode : ChildModeBase<TpPage>
    {
        public TpMode(AppMain parent) : base(parent)
        {
            Name = "Tp";
            xmlTag = "tpmode";
        }
    }
}
