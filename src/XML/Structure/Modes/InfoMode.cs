/*
 * Static mode titled Info, named modeinfo and written under the infomode element.
 */
using System;
using GalveDex.XML.Structure.Base;

namespace GalveDex.XML.Structure.Modes
{
    [Serializable]
    public class InfoMode : StaticModeBase
    {
        public InfoMode(AppMain parent) : base(parent)
        {
            Name = "modeinfo";
            Title = "Info";
            xmlTag = "infomode";
        }
    }
}
