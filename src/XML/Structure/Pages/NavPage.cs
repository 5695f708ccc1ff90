/*
 * Page written under the navpage element, with all loading, saving and rendering taken from
 * PageBase.
 */
using System;
using GalveDex.XML.Structure.Base;

namespace GalveDex.XML.Structure.Pages
{
    [Serializable]
    public class NavPage : PageBase
    {
        public NavPage()
        {
            xmlTag = "navpage";
        }
    }
}
