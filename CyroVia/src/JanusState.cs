/*
 * Keeps UI state in one XmlDocument whose root element's direct children are named sections such
 * as Ribbons, QuickAccessToolBars, Menu, HideableDialogs and the application frame section. Load
 * reads a file or, given a null or empty path, starts an empty JanusState root; Save writes the
 * document back. Every accessor goes through GetNode: with create false it only finds a section,
 * returning null when it is absent or nothing is loaded, and with create true it adds the section,
 * building the document first if needed. Ribbon and toolbar lookups then find or add a child keyed
 * by its ContentFile attribute.
 */
using System;
using System.Linq;
using System.Xml;

namespace CyroVia
{
    /// <summary>
    /// This class handles the state of Janus Ribbon
    /// </summary>
    internal class JanusState
    {
        /// <summary>
        /// Stores the path last passed to Load; Save takes its own path argument.
        /// </summary>
        string msFile;
        /// <summary>
        /// Null until Load or a create-enabled lookup builds it; read lookups treat null as no
        /// state.
        /// </summary>
        XmlDocument mXmlDocument = null;

        #region State nodes

        /// <summary>
        /// Returns the Ribbon element under Ribbons whose ContentFile matches ribbonFile ignoring
        /// case, for example "Main.xml" matches ContentFile="main.XML"; returns null when nothing
        /// matches and create is false.
        /// </summary>
        internal XmlNode GetRibbonState(string ribbonFile, bool create)
        {
            XmlNode ribbonsNode = GetNode("Ribbons", create);
            if (ribbonsNode == null)
                return null;

            XmlNode ribbonNode = null;
            foreach (XmlNode node in ribbonsNode.ChildNodes)
            {
                string fileName = null;
                if (node.Attributes != null)
                {
                    XmlAttribute attribute = node.Attributes["ContentFile"];
                    if (attribute != null)
                        fileName = attribute.Value;
                }

                // A null ribbonFile matches the first child without a ContentFile attribute, since
                // Compare treats two nulls as equal.
                if (string.Compare(ribbonFile, fileName, true) == 0)
                {
                    ribbonNode = node;
                    break;
                }
            }

            //add a new one if required
            if (ribbonNode == null && create == true)
            {
                // With create true and no match, a new Ribbon element carrying ribbonFile as
                // ContentFile is appended, so later calls with the same name find it.
                ribbonNode = mXmlDocument.CreateNode(XmlNodeType.Element, "Ribbon", null);

                //Add the ContentFile Attribute
                XmlAttribute xmlAttribute = mXmlDocument.CreateAttribute("ContentFile");
                xmlAttribute.Value = ribbonFile;
                ribbonNode.Attributes.Append(xmlAttribute);

                ribbonsNode.AppendChild(ribbonNode);
            }

            return ribbonNode;
        }

        /// <summary>
        /// Same lookup and create scheme as GetRibbonState, applied to the QuickAccessToolBars
        /// section and its QuickAccessToolBar children.
        /// </summary>
        internal XmlNode GetQuickAccessToolbarState(string ribbonFile, bool create)
        {
            XmlNode quickAccessToolBarNode = GetNode("QuickAccessToolBars", create);
            if (quickAccessToolBarNode == null)
                return null;

            XmlNode toolbarNode = null;
            foreach (XmlNode node in quickAccessToolBarNode.ChildNodes)
            {
                string fileName = null;
                if (node.Attributes != null)
                {
                    XmlAttribute attribute = node.Attributes["ContentFile"];
                    if (attribute != null)
                        fileName = attribute.Value;
                }

                if (string.Compare(ribbonFile, fileName, true) == 0)
                {
                    toolbarNode = node;
                    break;
                }
            }

            //add a new one if required
            if (toolbarNode == null && create == true)
            {
                toolbarNode = mXmlDocument.CreateNode(XmlNodeType.Element, "QuickAccessToolBar", null);

                //Add the ContentFile Attribute
                XmlAttribute xmlAttribute = mXmlDocument.CreateAttribute("ContentFile");
                xmlAttribute.Value = ribbonFile;
                toolbarNode.Attributes.Append(xmlAttribute);

                quickAccessToolBarNode.AppendChild(toolbarNode);
            }

            return toolbarNode;
        }

        /// <summary>
        /// The section name comes from ApplicationFrameNodeName, so this method and the
        /// ApplicationFrameState property address the same element.
        /// </summary>
        internal XmlNode GetApplicationFrameState(bool create)
        {
            return GetNode(ApplicationFrameNodeName, create);
        }

        internal XmlNode GetMenuState(bool create)
        {
            return GetNode("Menu", create);
        }

        internal XmlNode GetHideableDialogState(bool create)
        {
            return GetNode("HideableDialogs", create);
        }

        internal XmlNode GetQuickAccessToolBarItemsState(bool create)
        {
            return GetNode("QuickAccessToolBarItems", create);
        }


        /// <summary>
        /// Read-only lookup that never creates the section, unlike GetMenuState(true).
        /// </summary>
        internal XmlNode MenuState
        {
            get
            {
                return GetNode("Menu");
            }
        }

        internal XmlNode ApplicationFrameState
        {
            get
            {
                return GetNode(ApplicationFrameNodeName);
            }
        }

        internal string ApplicationFrameNodeName
        {
            get
            {
                return "ApplicationFrame";
            }
        }

        internal XmlNode GetQuickAccessToolBarItemsState()
        {
            return GetNode("QuickAccessToolBarItems");
        }

        #endregion

        /// <summary>
        /// Load the state from the given file
        /// </summary>
        /// <param name="file">The file containing the state</param>
        internal void Load(string file)
        {
            // Load replaces any previous document; a null or empty path starts a fresh root
            // instead of reading a file, and XmlDocument.Load throws if the file is missing or
            // malformed.
            msFile = file;
            if (!string.IsNullOrEmpty(msFile))
            {
                mXmlDocument = new XmlDocument();
                mXmlDocument.Load(msFile);
            }
            else
                CreateXmlDocument();
        }

        /// <summary>
        /// Save the state to the given file
        /// </summary>
        /// <param name="file">The file to save the state to</param>
        internal void Save(string file)
        {
            // Nothing is written for an empty path or when no document exists yet.
            if (string.IsNullOrEmpty(file))
                return;

            if (mXmlDocument == null)
                return;

            mXmlDocument.Save(file);
        }

        private void CreateXmlDocument()
        {
            mXmlDocument = new XmlDocument();
            // Sections are added as direct children of this root.
            XmlNode root = mXmlDocument.CreateElement("JanusState");
            mXmlDocument.AppendChild(root);
        }

        /// <summary>
        /// Searches only the root's direct children by exact, case-sensitive name and returns the
        /// first match, so any later section with the same name is ignored.
        /// </summary>
        private XmlNode GetNode(string nodeName)
        {
            //no document loaded yet
            if (mXmlDocument == null)
                return null;

            XmlNode root = mXmlDocument.DocumentElement;
            if (root == null)
                return null;

            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == nodeName)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Find-or-create: with create false this is a plain lookup; otherwise a missing section is
        /// appended to the root.
        /// </summary>
        private XmlNode GetNode(string nodeName, bool create)
        {
            XmlNode node = GetNode(nodeName);
            if (node == null)
            {
                //if create is disabled
                if (create == false)
                    return null;

                //create a new one
                if (mXmlDocument == null)
                {
                    // Builds the JanusState root so that state can be recorded and saved without a
                    // prior Load.
                    CreateXmlDocument();
                    //Still null
                    if (mXmlDocument == null)
                    {
                        return null;
                    }
                }

                node = mXmlDocument.CreateNode(XmlNodeType.Element, nodeName, null);
                mXmlDocument.DocumentElement.AppendChild(node);
            }
            return node;
        }
    }
}
