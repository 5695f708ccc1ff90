namespace GalveDex.GUI
{
    using System;
    using System.Windows.Forms;
    using Core.Enums;

    /// <summary>
    /// Base of the document editors hosted in the main window (profiles, checklists). The main
    /// window activates the shown editor, watches FileChanged to update its title and asks to save
    /// while Changed is set.
    /// </summary>
    public class EditorControl : UserControl
    {
        public event EventHandler FileChanged;

        public virtual void Activate() { }

        public virtual void Deactivate() { }

        public virtual bool Changed { get; set; }

        public virtual string CurrentFile { get; set; }

        public virtual LXDeviceType Device
        {
            get { return default(LXDeviceType); }
        }

        protected void OnFileChanged(EditorControl editor)
        {
            if (FileChanged != null) FileChanged(editor, EventArgs.Empty);
        }
    }
}
