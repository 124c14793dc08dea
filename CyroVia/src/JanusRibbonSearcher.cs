/*
 * Searches ribbon content for the application menu. RibbonSearcher walks tabs, then panels that
 * have a source, then panel items, building paths such as Tab > Panel > Item. The shared static
 * Search matches each item with a culture-aware, case-insensitive substring test on its text,
 * name, description, and any string tag, tooltip or command parameter. A match becomes a result
 * copied from the item; a non-matching menu item or list button has its sub-items searched in
 * turn. MenuSearcher feeds a menu content's items through the same static method, and every loop
 * stops once the feedback reports the search canceled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.IO;

using Autodesk.Windows;
using Autodesk.Internal.Windows;

namespace CyroVia
{
    class RibbonSearcher : ISearchable
    {
        internal RibbonSearcher(RibbonTabCollection tabs)
        {
            mTabs = tabs;
        }

        public void Search(string searchText, ISearchResults feedback)
        {
            if (mTabs == null) return;

            foreach (RibbonTab tab in mTabs)
            {
                if (feedback.IsSearchCanceled) break;
                // The tab title is the group name for every result under the tab. It is also the
                // first path segment, because the starting path is empty.
                Search(tab, searchText, feedback, "", tab.Title);
            }
        }

        private void Search(RibbonTab tab, string searchText, ISearchResults feedback, string itemPath, string groupName)
        {
            string path = FormatSearchResultPath(itemPath, tab.Title);
            foreach (RibbonPanel panel in tab.Panels)
            {
                if (feedback.IsSearchCanceled) break;
                this.Search(panel, searchText, feedback, path, groupName);
            }
        }

        private void Search(RibbonPanel panel, string searchText, ISearchResults feedback, string itemPath, string groupName)
        {
            // Panels without a source have no items to search and are skipped.
            if (panel.Source != null)
                this.Search(panel.Source, searchText, feedback, itemPath, groupName);
        }

        private void Search(RibbonPanelSource panelSource, string searchText, ISearchResults feedback, string itemPath, string groupName)
        {
            string path = FormatSearchResultPath(itemPath, panelSource.Title);
            foreach (RibbonItem item in panelSource.GetItemEnumerator())
            {
                if (feedback.IsSearchCanceled) break;
                RibbonSearcher.Search(item, searchText, feedback, path, groupName, SearchResultSource.Ribbon);
            }
        }

        #region Static methods
        internal static void Search(RibbonItem item, string searchText, ISearchResults feedback, string itemPath, string groupName, SearchResultSource container)
        {
            // Separators are never results. A matching item is added once, and its sub-items are
            // not examined because SearchItem returns before reaching them.
            if ((item is RibbonSeparator) || !SearchItem(item, searchText, feedback, itemPath, groupName)) return;
            JanusSearchResult result = new JanusSearchResult();
            result.CopyFrom(item);
            result.GroupName = groupName;
            // Example: Name empty, Text Open and itemPath Home > File give the path Home > File >
            // Open.
            result.Path = FormatSearchResultPath(itemPath, !string.IsNullOrEmpty(item.Name) ? item.Name : item.Text);
            result.SearchResultSource = container;
            feedback.Add(result);
        }

        /// <summary>
        /// Returns true only for a direct match. Sub-item matches are added to feedback as they are
        /// found while this still returns false, so the parent itself is not added.
        /// </summary>
        private static bool SearchItem(RibbonItem item, string searchText, ISearchResults feedback, string itemPath, string groupName)
        {
            if (SearchTextExists(item.Text, searchText) ||
                        SearchTextExists(item.Name, searchText) ||
                        SearchTextExists(item.Description, searchText) ||
                        (item.Tag != null && item.Tag is string && SearchTextExists((string)item.Tag, searchText)) ||
                        (item.ToolTip != null && item.ToolTip is string && SearchTextExists((string)item.ToolTip, searchText))) return true;
            RibbonCommandItem commandItem = item as RibbonCommandItem;
            if (commandItem != null)
            {
                if (commandItem.CommandParameter != null && commandItem.CommandParameter is string && SearchTextExists((string)commandItem.CommandParameter, searchText)) return true;
            }
            RibbonMenuItem menuItem = item as RibbonMenuItem;
            if (menuItem != null)
            {
                string path = FormatSearchResultPath(itemPath, !string.IsNullOrEmpty(menuItem.Name) ? menuItem.Name : menuItem.Text);
                foreach (RibbonItem subItem in menuItem.Items)
                {
                    if (feedback.IsSearchCanceled) break;
                    Search(subItem, searchText, feedback, path, groupName, SearchResultSource.Ribbon);
                }
            }
            RibbonListButton listButton = item as RibbonListButton;
            if (listButton != null)
            {
                string path = FormatSearchResultPath(itemPath, !string.IsNullOrEmpty(listButton.Name) ? listButton.Name : listButton.Text);
                foreach (RibbonItem subItem in listButton.Items)
                {
                    if (feedback.IsSearchCanceled) break;
                    Search(subItem, searchText, feedback, path, groupName, SearchResultSource.Ribbon);
                }
            }
            return false;
        }

        private static bool SearchTextExists(string text, string searchText)
        {
            // A null or empty field never matches. An empty searchText matches any non-empty
            // field, since IndexOf of an empty string returns 0.
            return !string.IsNullOrEmpty(text) && text.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private static string FormatSearchResultPath(string basePath, string text)
        {
            // Example: an empty base with text Home gives Home, while base Home with empty text
            // gives "Home > " followed by an empty label.
            string label = !string.IsNullOrEmpty(text) ? text : "";
            return !string.IsNullOrEmpty(basePath) ? basePath + " > " + label : label;
        }

        #endregion

        #region member variables
        private RibbonTabCollection mTabs;
        #endregion
    }

    class MenuSearcher : ISearchable
    {
        internal MenuSearcher(MenuContent menu)
        {
            mMenuContent = menu;
        }

        public void Search(string searchText, ISearchResults feedback)
        {
            if (mMenuContent == null) return;
            this.Search(searchText, feedback, mMenuContent.Items);
        }

        private void Search(string searchText, ISearchResults feedback, RibbonItemCollection items)
        {
            if (mMenuContent == null) return;
            foreach (RibbonItem item in items)
            {
                if (feedback.IsSearchCanceled) break;
                string groupName = !string.IsNullOrEmpty(item.Name) ? item.Name : item.Text;
                // Menu results start with a null path, so each path is just the item's name or
                // text.
                RibbonSearcher.Search(item, searchText, feedback, null, groupName, SearchResultSource.Menu);
            }
        }

        #region member variables
        private MenuContent mMenuContent;
        #endregion
    }
}
