/*
 * Mode named Tsk whose pages are TaskPage instances, written under the taskmode element.
 */
using System;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Pages;

namespace GalveDex.XML.Structure.Modes
{
    [Serializable]
    public class TaskMode : ChildModeBase<TaskPage>
    {
        public TaskMode(AppMain parent) : base(parent)
        {
            Name = "Tsk";
            xmlTag = "taskmode";
        }
    }
}
