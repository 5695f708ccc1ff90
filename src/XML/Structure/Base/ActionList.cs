namespace GalveDex.XML.Structure.Base
{
    using System;
    using GalveDex.Language;
    using System.Collections;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Defines a list of actions
    /// </summary>
    [Serializable]
    public class ActionList : ArrayList
    {
        #region Private fields
        private String xmlTag;
        #endregion

        #region Constructors
        /// <summary>
        /// Defines a list of actions
        /// </summary>
        /// <param name="xmlTag">The xml tag to use in xml code</param>
        public ActionList(String xmlTag)
        {
            this.xmlTag = xmlTag;

        }
        #endregion

        #region Public methods
        /// <summary>
        /// Read the actions from a given XPathNavigator
        /// </summary>
        /// <param name="nav">The XPathNavigator to read from</param>
        /// <returns>True if there are contained actions</returns>
        public virtual bool ReadXml(XPathNavigator nav)
        {
            // Prefix match, not equality: a list tagged "actionsv2" also accepts an "actions"
            // element, because "actions" sits at index 0 of "actionsv2".
            if (xmlTag.IndexOf(nav.LocalName) != 0) 
                throw new XmlException(String.Format(Lang.GetString("Exception_ElementExpected"), nav.LocalName, xmlTag));

            // An empty element adds nothing, leaves the navigator where it is and reports false.
            if (!nav.HasChildren) return false;
            nav.MoveToFirstChild();

            do
            {
                if (nav.LocalName != "action")
                    throw new XmlException(String.Format(Lang.GetString("Exception_ElementExpected"), nav.LocalName, "action"));

                // Entries are appended, so reading twice into the same list duplicates them.
                Add(nav.Value);
            } while (nav.MoveToNext());

            return true;
        }

        /// <summary>
        /// Writes the actions to the give xml writer
        /// </summary>
        /// <param name="writer">The XmlWriter to use</param>
        public virtual void WriteXml(XmlWriter writer)
        {
            // An empty list writes no element at all, not an empty one.
            if (Count <= 0) return;
            writer.WriteStartElement(xmlTag);

            foreach (String action in this)
                writer.WriteElementString("action", action);

            writer.WriteEndElement();
        }
        #endregion
    }
}
