namespace GalveDex.XML.Structure.Base
{
    using System;
    using System.Collections;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// A mode of the device: a list of pages, shown in the editor as one column
    /// </summary>
    public interface IMode
    {
        #region Properties
        /// <summary>
        /// Gets the app that contains this mode
        /// </summary>
        AppMain Parent { get; }
        /// <summary>
        /// Gets or sets if the mode is enabled; a disabled mode is not written
        /// </summary>
        Boolean Enabled { get; set; }
        /// <summary>
        /// Gets the list of pages (PageBase) of this mode
        /// </summary>
        ArrayList Pages { get; }
        /// <summary>
        /// Gets or sets the index of the thermal page; -1 means none
        /// </summary>
        Int32 Thermal { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new page at the end
        /// </summary>
        PageBase AddNewPage();
        /// <summary>
        /// Adds a copy of the given page at the end
        /// </summary>
        PageBase AddNewPage(PageBase page);
        /// <summary>
        /// Inserts a new page at the given index
        /// </summary>
        PageBase InsertNewPage(int index);
        /// <summary>
        /// Inserts a copy of the given page at the given index
        /// </summary>
        PageBase InsertNewPage(int index, PageBase page);
        /// <summary>
        /// Reads the mode from its element
        /// </summary>
        bool ReadXml(XPathNavigator nav);
        /// <summary>
        /// Writes the mode as one element
        /// </summary>
        void WriteXml(XmlWriter writer);
        #endregion
    }
}
