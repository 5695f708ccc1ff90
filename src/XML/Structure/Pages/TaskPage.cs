/*
 * Page type used by TaskMode; it writes under the same navpage element as NavPage.
 */
using System;
using GalveDex.XML.Structure.Base;

namespace GalveDex.XML.Structure.Pages
{
    [Serializable]
    public class TaskPage : PageBase
    {
        public TaskPage()
        {
            xmlTag = "navpage";
        }
    }
}
