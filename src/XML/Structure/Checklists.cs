namespace GalveDex.XML.Structure
{
    using GalveDex.Core.Enums;
    using GalveDex.Devices;
    using GalveDex.XML.Structure.Modes;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Holds one checklist mode for a single device type and maps it to a "checklists" document.
    /// </summary>
    public class Checklists
    {
        #region Private fields
        private LXDeviceType devType;
        #endregion

        #region Public fields
        public CheckListMode Mode;
        #endregion

        #region Public properties
        public LXDeviceType DeviceType { get { return devType; } }
        /// <summary>
        /// Depends on Mode and its Parent both being set, as the constructor does.
        /// </summary>
        public LXDevice Device { get { return Mode.Parent.Device; } }
        #endregion

        #region Constructors
        /// <summary>
        /// Given a DeviceType gives a 'virtual app' with CheckListMode
        /// with the same device configuration as the real app
        /// </summary>
        /// <param name="deviceType">DeviceType to set the device the Checklists belongs to</param>
        public Checklists(LXDeviceType deviceType)
        {
            devType = deviceType;
            Profile p = new Profile();

            // The device must be set on the profile before AppMain is built from it, so the mode
            // starts with that device's configuration.
            LXDevice.SetProfileDevice(p, devType);
            Mode = new CheckListMode(new AppMain(p));
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Reads the checklists from a given XPath navigator
        /// </summary>
        /// <param name="nav">The xpathnavigator to read from</param>
        /// <returns>A boolean indication if checklist/s were readed successfully</returns>
        public bool ReadXML(XPathNavigator nav)
        {
            // Reading always starts from the document element, wherever the caller left the
            // navigator, and moves the caller's navigator.
            nav.MoveToRoot();
            nav.MoveToFirstChild();

            if (nav.LocalName == "checklists")
            {
                // Only the first child of "checklists" is examined; if it is not "chkmode", the
                // method reports false and reads nothing.
                nav.MoveToFirstChild();

                if (nav.LocalName == "chkmode")
                    return Mode.ReadXml(nav);
            }
            return false;
        }

        /// <summary>
        /// Writes the checklists to the given xmlWriter
        /// </summary>
        /// <param name="writer">The XmlWriter to use</param>
        public void WriteXML(XmlWriter writer)
        {
            writer.WriteStartElement("checklists");            

            Mode.WriteXml(writer);

            writer.WriteEndElement();
        }
        #endregion
    }
}
