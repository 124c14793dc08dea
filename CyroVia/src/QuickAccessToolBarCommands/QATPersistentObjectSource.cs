using System;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using System.Xml;
using System.ComponentModel;
using CyroVia;

namespace QuickAccessToolBarCommands 
{
    /// <summary>
    /// Single shared source that maps toolbar items to and from the string cookies used to persist
    /// them.
    /// </summary>
    public class QATPersistentObjectSource : IPersistentObjectSource
    {
        private static QATPersistentObjectSource mPersistentObjectSource = new QATPersistentObjectSource();

        private RibbonItemCollection mItems = new RibbonItemCollection();


        #region IPersistentObjectSource Members

        public static QATPersistentObjectSource Instance
        {
            get { return mPersistentObjectSource; }
        }

        public RibbonItemCollection Items
        {
            get
            {
                return mItems;
            }
        }

        /// <summary>
        /// Uses a linear ordinal comparison, so with duplicate cookies the first matching item
        /// wins, and an unknown cookie gives null.
        /// </summary>
        public object GetObjectFromCookie(string cookie)
        {
            foreach (RibbonItem item in mItems)
            {
                if (item.Cookie == cookie)
                {
                    return item;
                }

            }

            return null;
        }

        public string GetCookieForObject(object obj)
        {
            // Matches by reference only, so an equal but separate item object yields null.
            if (obj is RibbonItem)
            {
                foreach (RibbonItem item in Items)
                {
                    if (Object.ReferenceEquals(item, obj))
                    {
                        return item.Cookie;
                    }
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Writes one Item element per source item, followed by the New, Open and Save standard
        /// commands marked by their enum names.
        /// </summary>
        internal void SaveState()
        {
            // Create the root node.
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.CreateElement("UIState");
            doc.AppendChild(rootNode);

            // Create the node for the QAT items.
            XmlNode qatItemsNode = doc.CreateElement("Items");
            rootNode.AppendChild(qatItemsNode);

            // Iterate through the QAT items held by this source and save their state.
            foreach (RibbonItem item in mItems)
                qatItemsNode.AppendChild(SaveState(item, QuickAccessStandardCommands.None, doc));

            // Save the state of the standard QAT items.
            QuickAccessToolBarSource qat = ComponentManager.QuickAccessToolBar;
            // If a standard command is not found, SaveState dereferences null and throws.
            qatItemsNode.AppendChild(SaveState(qat.FindStandardCommand(QuickAccessStandardCommands.New), QuickAccessStandardCommands.New, doc));
            qatItemsNode.AppendChild(SaveState(qat.FindStandardCommand(QuickAccessStandardCommands.Open), QuickAccessStandardCommands.Open, doc));
            qatItemsNode.AppendChild(SaveState(qat.FindStandardCommand(QuickAccessStandardCommands.Save), QuickAccessStandardCommands.Save, doc));

            // Save the XML.
            XmlNode xmlState = CyroViaManager.UIState.GetQuickAccessToolBarItemsState(true);
            // Only the children are copied, so the stored node keeps its own name and gains an
            // Items child that LoadState reads back as FirstChild.
            xmlState.InnerXml = rootNode.InnerXml;
        }

        internal void LoadState()
        {
            XmlNode rootNode = CyroViaManager.UIState.GetQuickAccessToolBarItemsState();
            if (rootNode == null)
                return;

            // Get the child node of the root node.
            XmlNode qatItemsNode = rootNode.FirstChild;

            // Iterate through the child nodes.
            foreach (XmlNode itemState in qatItemsNode.ChildNodes)
            {
                LoadState(itemState);
            }
        }

        /// <summary>
        /// Restores only the enabled flag; the order and membership of items are not changed by
        /// loading.
        /// </summary>
        private void LoadState(XmlNode itemState)
        {
            if (!itemState.Name.Equals("Item"))
                return;

            // Read the cookie for the QAT item.
            string cookie = ExtractStringValue(itemState.Attributes["Cookie"]);
            if (String.IsNullOrEmpty(cookie))
            {
                // The cookie is not valid, so skip this item.
                return;
            }

            // Read the default command id of the QAT item.
            QuickAccessStandardCommands quickAccessStandardCommandId = ExtractValue(itemState.Attributes["DefaultItem"]);

            RibbonItem qatItem;

            // Standard items are located by command id, and the cookie only has to be non-empty
            // for them.
            if (quickAccessStandardCommandId != QuickAccessStandardCommands.None)
            {
                qatItem = ComponentManager.QuickAccessToolBar.FindStandardCommand(quickAccessStandardCommandId);
            }
            else
            {
                // Find the QAT item that matched the cookie.
                qatItem = GetObjectFromCookie(cookie) as RibbonItem;
            }

            if (qatItem != null)
            {
                // A missing IsEnabled attribute restores the item as enabled.
                qatItem.IsEnabled = ExtractBooleanValue(itemState.Attributes["IsEnabled"]);
            }
        }


        //------------------------- XML Persistence Support Methods---------------------//

        // In the sample we saved data for RibbonItems, the following methods get called
        // to save the data that we are interested in saving.

        private XmlNode SaveState(RibbonItem item, QuickAccessStandardCommands commandId, XmlDocument xmlDoc)
        {
            XmlNode ribbonItemState = xmlDoc.CreateElement("Item");
            // A null cookie leaves the attribute empty, and LoadState then skips the item on
            // reload.
            ribbonItemState.Attributes.Append(CreateStringAttribute("Cookie", item.Cookie, xmlDoc));
            ribbonItemState.Attributes.Append(CreateBooleanAttribute("IsEnabled", item.IsEnabled, xmlDoc));
            ribbonItemState.Attributes.Append(CreateDefaultItemAttribute(commandId, xmlDoc));

            return ribbonItemState;
        }

        private XmlAttribute CreateStringAttribute(string name, string value, XmlDocument xmlDoc)
        {
            XmlAttribute attr = xmlDoc.CreateAttribute(name);
            attr.Value = value;
            return attr;
        }

        private XmlAttribute CreateBooleanAttribute(string name, bool bValue, XmlDocument xmlDoc)
        {
            BooleanConverter converter = new BooleanConverter();
            XmlAttribute attr = xmlDoc.CreateAttribute(name);
            attr.Value = converter.ConvertToString(bValue);
            return attr;
        }

        private XmlAttribute CreateDefaultItemAttribute(QuickAccessStandardCommands commandId, XmlDocument xmlDoc)
        {
            XmlAttribute attr = xmlDoc.CreateAttribute("DefaultItem");
            // Stored by name, for example "Open", rather than by number, so ExtractValue parses it
            // back by name.
            attr.Value = Enum.GetName(typeof(QuickAccessStandardCommands), commandId);
            return attr;
        }


        //---------- Methods for extracting XML persisted data ---------------

        // In the sample we saved data for RibbonItems, the following methods get called
        // to extract the data we are interested in.

        private QuickAccessStandardCommands ExtractValue(XmlAttribute attr)
        {
            QuickAccessStandardCommands value = QuickAccessStandardCommands.None;

            if (attr != null)
            {
                value = (QuickAccessStandardCommands)Enum.Parse(typeof(QuickAccessStandardCommands), attr.Value);
            }

            return value;
        }

        private bool ExtractBooleanValue(XmlAttribute attr)
        {
            bool bValue = true;
            if (attr != null)
            {
                BooleanConverter converter = new BooleanConverter();
                // BooleanConverter accepts "True" or "False" in any case; other text throws and
                // aborts the load.
                bValue = (bool)converter.ConvertFrom(attr.Value);
            }
            return bValue;
        }

        private string ExtractStringValue(XmlAttribute attr)
        {
            string sValue = string.Empty;
            if (attr != null && attr.Value != null)
            {
                sValue = attr.Value;
            }
            return sValue;
        }
    }
}
