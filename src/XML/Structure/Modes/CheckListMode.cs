namespace GalveDex.XML.Structure.Modes
{
    using System;
    using GalveDex.Core.Structures;
    using GalveDex.XML.Structure.Base;
    using GalveDex.XML.Structure.Pages;

    /// <summary>
    /// Describes how the checkmode XML is written
    /// </summary>
    [Serializable]
    public class CheckListMode : ChildModeBase<NavPage>
    {
        /// <summary>
        /// Initializes a new instance of CheckListMode with the given app
        /// </summary>
        /// <param name="parent">The parent app</param>
        public CheckListMode(AppMain parent) : base(parent)
        {
            Name = "Chk";
            // Must match the "chkmode" element that Checklists.ReadXML looks for; Name is written
            // as its name attribute.
            xmlTag = "chkmode";
        }
    }
}
