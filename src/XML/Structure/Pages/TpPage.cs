using System;
using GalveDex.XML.Structure.Base;

namespace GalveDex.XML.Structure.Pages
{
    [Serializable]
    public class TpPage : PageBase
    {
        /// <summary>
        /// Pages of the turnpoint mode; they use the navpage tag like the other pages.
        /// </summary>
        public TpPage()
        {
            xmlTag = "navpage";
        }
    }
}
