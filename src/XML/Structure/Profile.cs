namespace GalveDex.XML.Structure
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.XPath;
    using GalveDex.Core.Enums;
    using GalveDex.Devices;
    using GalveDex.Language;
    using GalveDex.Symbols;
    using GalveDex.XML.Structure.Base;
    using GalveDex.XML.Structure.Modes;
    using GalveDex.XML.Structure.Settings;

    /* Generates structure:
     *
     * <profile default="1" home="aptmode">
     *   <gui /> <display /> <double /> ... <windmethods />     (one element per settings page)
     *   <aptmode /> <tpmode /> ... <statmode />               (enabled modes, in their order)
     *   <msgsym />                                            (messages, when set)
     *   <aptfiles></aptfiles> ... <mapfiles></mapfiles>        (raw file data, when set)
     * </profile>
     */

    /// <summary>
    /// A profile of a device: its settings, its modes with their pages and the files it carries.
    /// </summary>
    public class Profile
    {
        #region Private fields
        private const string xmlTag = "profile";

        /// <summary>
        /// Element of each settings page, in the order of Settings.
        /// </summary>
        private static readonly string[] settingsTags = { "gui", "display", "double", "flarm", "glider", "map", "nmea", "optimization", "sound", "task", "units", "vario", "airspacewarnings", "altwarnings", "timewarnings", "distancewarnings", "gearwarnings", "windmethods" };

        /// <summary>
        /// Element of each mode.
        /// </summary>
        private static readonly Dictionary<string, Type> modeTags = new Dictionary<string, Type>
        {
            { "aptmode", typeof(AptMode) }, { "tpmode", typeof(TpMode) }, { "taskmode", typeof(TaskMode) },
            { "infomode", typeof(InfoMode) }, { "nearmode", typeof(NearMode) }, { "setupmode", typeof(SetupMode) }, { "statmode", typeof(StatMode) }
        };

        private LXDevice device;
        private AppMain appMain;
        private SettingsBase[] settings;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the device of this profile
        /// </summary>
        public LXDevice Device { get { return device; } set { device = value; } }
        /// <summary>
        /// Gets the modes of this profile
        /// </summary>
        public AppMain AppMain { get { return appMain; } }
        /// <summary>
        /// Gets the settings pages, in the order they are written
        /// </summary>
        public SettingsBase[] Settings { get { return settings; } }
        /// <summary>
        /// Gets or sets the messages layout, or null
        /// </summary>
        public MsgSym Message { get; set; }
        /// <summary>
        /// Gets or sets the XML text this profile was read from
        /// </summary>
        public string OriginalXML { get; set; }
        /// <summary>
        /// Gets or sets the raw airport files, or null
        /// </summary>
        public byte[] AptFiles { get; set; }
        /// <summary>
        /// Gets or sets the raw airspace files, or null
        /// </summary>
        public byte[] AsFiles { get; set; }
        /// <summary>
        /// Gets or sets the raw waypoint files, or null
        /// </summary>
        public byte[] WpFiles { get; set; }
        /// <summary>
        /// Gets or sets the raw map files, or null
        /// </summary>
        public byte[] MapFiles { get; set; }
        /// <summary>
        /// Gets the screen size of the device
        /// </summary>
        public Size ScreenSize { get { return device.ScreenSize; } }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes an empty profile with default settings and every mode
        /// </summary>
        public Profile()
        {
            settings = new SettingsBase[] { new GUISettings(), new DisplaySettings(), new DoubleSettings(), new FlarmSettings(), new GliderSettings(), new MapSettings(), new NmeaSettings(), new OptimizationSettings(), new SoundSettings(), new TaskSettings(), new UnitsSettings(), new VarioSettings(), new AirspaceWarningsSettings(), new AltWarningsSettings(), new TimeWarningsSettings(), new WaypointWarningSettings(), new GearWarningSettings(), new WindMethodsSettings() };
            appMain = new AppMain(this);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Reads the profile document. The device must be set first. Modes missing from the
        /// document are disabled, and the units become the default units.
        /// </summary>
        /// <param name="nav">The XPathNavigator of the document</param>
        public void ReadXml(XPathNavigator nav)
        {
            nav.MoveToRoot();
            nav.MoveToChild(XPathNodeType.Element);
            if (nav.LocalName != xmlTag)
                throw new XmlException(String.Format(Lang.GetString("Exception_ElementExpected"), nav.LocalName, xmlTag));

            OriginalXML = nav.OuterXml;
            AppMain.IsDefault = nav.GetAttribute("default", "") == "1";
            string home = nav.GetAttribute("home", "");

            foreach (IMode mode in AppMain.ModeList)
                mode.Enabled = false;
            List<IMode> order = new List<IMode>();

            if (nav.MoveToFirstChild())
            {
                do
                {
                    int index = Array.IndexOf(settingsTags, nav.LocalName);
                    if (index >= 0)
                    {
                        settings[index].Load(nav.Clone());
                    }
                    else if (modeTags.ContainsKey(nav.LocalName))
                    {
                        IMode mode = AppMain.GetMode(modeTags[nav.LocalName]);
                        mode.Enabled = true;
                        mode.ReadXml(nav.Clone());
                        order.Add(mode);
                    }
                    else
                    {
                        switch (nav.LocalName)
                        {
                            case "msgsym":
                                if (Message == null)
                                    Message = new MsgSym(null);
                                Message.ReadXml(nav.ReadSubtree());
                                break;
                            case "aptfiles": AptFiles = ReadFiles(nav, AptFiles); break;
                            case "asfiles": AsFiles = ReadFiles(nav, AsFiles); break;
                            case "wpfiles": WpFiles = ReadFiles(nav, WpFiles); break;
                            case "mapfiles": MapFiles = ReadFiles(nav, MapFiles); break;
                            default:
                                throw new XmlException(String.Format(Lang.GetString("Exception_UndefinedChildType"), xmlTag, nav.LocalName));
                        }
                    }
                } while (nav.MoveToNext());
            }

            // Modes read keep the order of the document; the others follow in their old order.
            foreach (IMode mode in AppMain.ModeList)
                if (!order.Contains(mode))
                    order.Add(mode);
            AppMain.ModeList.Clear();
            AppMain.ModeList.AddRange(order);

            AppMain.Home = modeTags.ContainsKey(home) ? AppMain.GetMode(modeTags[home]) : null;
            Units.DefaultUnits = (UnitsSettings)settings[Array.IndexOf(settingsTags, "units")];
        }

        /// <summary>
        /// Writes the whole profile document element
        /// </summary>
        /// <param name="writer">The XmlWriter to use</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(xmlTag);
            if (AppMain.IsDefault)
                writer.WriteAttributeString("default", "1");
            foreach (KeyValuePair<string, Type> tag in modeTags)
                if (AppMain.Home != null && AppMain.Home.GetType() == tag.Value)
                    writer.WriteAttributeString("home", tag.Key);

            foreach (SettingsBase s in settings)
                s.Save(writer);

            foreach (IMode mode in AppMain.ModeList)
                mode.WriteXml(writer);

            if (Message != null)
                Message.WriteXml(writer);

            // XmlTool fills these elements with the raw data, so each is written on one line.
            WriteFiles(writer, "aptfiles", AptFiles);
            WriteFiles(writer, "asfiles", AsFiles);
            WriteFiles(writer, "wpfiles", WpFiles);
            WriteFiles(writer, "mapfiles", MapFiles);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Copies every settings page of the given profile into this one
        /// </summary>
        /// <param name="source">The profile to copy from</param>
        public void CopySettingsFrom(Profile source)
        {
            for (int i = 0; i < settings.Length; i++)
            {
                StringBuilder text = new StringBuilder();
                using (XmlWriter writer = XmlWriter.Create(text))
                    source.settings[i].Save(writer);

                XPathNavigator nav = new XPathDocument(new StringReader(text.ToString())).CreateNavigator();
                nav.MoveToFirstChild();
                settings[i].Load(nav);
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The data is the text of the element; an empty element keeps the data already cut out
        /// of the file by XmlTool.
        /// </summary>
        private static byte[] ReadFiles(XPathNavigator nav, byte[] data)
        {
            return nav.Value.Length > 0 ? Encoding.UTF8.GetBytes(nav.Value) : data;
        }

        private static void WriteFiles(XmlWriter writer, string tag, byte[] data)
        {
            if (data == null) return;
            writer.WriteStartElement(tag);
            writer.WriteFullEndElement();
        }
        #endregion
    }
}
