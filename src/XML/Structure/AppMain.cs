namespace GalveDex.XML.Structure
{
    using System;
    using System.Collections.Generic;
    using GalveDex.Devices;
    using GalveDex.XML.Structure.Base;
    using GalveDex.XML.Structure.Modes;

    /// <summary>
    /// The application of a profile: every mode of the device, in the order they are shown and
    /// written, and the home mode.
    /// </summary>
    public class AppMain
    {
        #region Private fields
        private Profile parent;
        private List<IMode> modeList;
        private Boolean isDefault;
        private IMode home;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the profile this app belongs to
        /// </summary>
        public Profile Parent { get { return parent; } }
        /// <summary>
        /// Gets the device of the profile
        /// </summary>
        public LXDevice Device { get { return parent.Device; } }
        /// <summary>
        /// Gets the modes in their order; the order may be changed
        /// </summary>
        public List<IMode> ModeList { get { return modeList; } }
        /// <summary>
        /// Gets or sets if this is the device's default layout
        /// </summary>
        public Boolean IsDefault { get { return isDefault; } set { isDefault = value; } }
        /// <summary>
        /// Gets or sets the home mode, or null
        /// </summary>
        public IMode Home { get { return home; } set { home = value; } }

        /// <summary>
        /// Gets the airport mode
        /// </summary>
        public AptMode Aptmode { get { return (AptMode)GetMode(typeof(AptMode)); } }
        /// <summary>
        /// Gets the turnpoint mode
        /// </summary>
        public TpMode Tpmode { get { return (TpMode)GetMode(typeof(TpMode)); } }
        /// <summary>
        /// Gets the task mode
        /// </summary>
        public TaskMode Taskmode { get { return (TaskMode)GetMode(typeof(TaskMode)); } }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes the app of the given profile with every mode, all enabled
        /// </summary>
        /// <param name="parent">The profile</param>
        public AppMain(Profile parent)
        {
            this.parent = parent;
            modeList = new List<IMode>();
            modeList.Add(new AptMode(this));
            modeList.Add(new TpMode(this));
            modeList.Add(new TaskMode(this));
            modeList.Add(new InfoMode(this));
            modeList.Add(new NearMode(this));
            modeList.Add(new SetupMode(this));
            modeList.Add(new StatMode(this));
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns the mode of the given type, or null
        /// </summary>
        /// <param name="type">The type of the mode</param>
        public IMode GetMode(Type type)
        {
            return modeList.Find(m => m.GetType() == type);
        }

        /// <summary>
        /// Replaces the mode of the given type, keeping its place
        /// </summary>
        /// <param name="type">The type of the mode</param>
        /// <param name="mode">The new mode</param>
        public void SetMode(Type type, IMode mode)
        {
            int index = modeList.FindIndex(m => m.GetType() == type);
            modeList[index] = mode;
        }
        #endregion
    }
}
