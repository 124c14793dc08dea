/*
 * Manages the host's application menu. On every opening it picks either the menu's original
 * content or a custom MenuContent loaded once from a XAML file in the support directory, keeps one
 * matching searcher registered, and applies the search settings. The static fields persist across
 * openings, so the load and fallback decisions are made once. Menu state is read from and written
 * to a shared UI state XML node, and saving is refused until a load has happened. Initialize hooks
 * the opening event that drives all of this.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Threading;

using System.IO;
using System.Xml;

using Autodesk.Windows;
using Autodesk.Internal.Windows;

namespace CyroVia
{
    public static class MenuServices
    {
        /// <summary>
        /// Set by the first LoadState call and never cleared, so stored state is read at most once.
        /// </summary>
        private static bool mbMenuStateLoaded;

        /// <summary>
        /// Custom content, loaded on first need; it stays null when the file is absent or fails to
        /// load.
        /// </summary>
        private static MenuContent mMenuContent;
        /// <summary>
        /// The content the menu had before it was first replaced, captured on the first opening.
        /// </summary>
        private static MenuContent mDefaultMenuContent;

        private static MenuSearcher mDefaultMenuSearcher;
        private static MenuSearcher mMenuSearcher;

        private static bool mbIsSearchEnabled = false;
        public static bool IsSearchEnabled
        {
            get { return mbIsSearchEnabled; }
            set { mbIsSearchEnabled = value; }
        }

        /// <summary>
        /// This also becomes true when the custom menu cannot be loaded, which makes the fallback
        /// permanent.
        /// </summary>
        private static bool mbShowDefaultMenuContent = false;
        public static bool ShowDefaultMenuContent
        {
            get { return mbShowDefaultMenuContent; }
            set { mbShowDefaultMenuContent = value; }
        }

        private static bool mbUseCustomSearchTemplate = false;
        public static bool UseCustomSearchTemplate
        {
            get { return mbUseCustomSearchTemplate; }
            set { mbUseCustomSearchTemplate = value; }
        }

        internal static void Initialize()
        {
            ComponentManager.ApplicationMenu.Opening += new EventHandler<EventArgs>(ApplicationMenu_Opening);
            ComponentManager.ApplicationMenu.Closing += new EventHandler<EventArgs>(ApplicationMenu_Closing);
        }

        // get application menu state out of the UI state
        internal static void LoadState()
        {
            if (mbMenuStateLoaded)
                return;

            XmlNode node = CyroViaManager.UIState.GetMenuState(false);
            if (node != null)
                ComponentManager.ApplicationMenu.LoadState(node.InnerXml);

            // Marked as loaded even when no node existed, so SaveState is then allowed to write.
            mbMenuStateLoaded = true;
        }

        // save application menu state into the UI state
        internal static void SaveState()
        {
            // Saving before a load could replace the stored node with state from a menu that never
            // read it, so nothing is saved until LoadState has run.
            if (!mbMenuStateLoaded)
                return;

            string state = ComponentManager.ApplicationMenu.SaveState();
            if (string.IsNullOrEmpty(state))
                return;                             // do not save it

            XmlNode node = CyroViaManager.UIState.GetMenuState(true);
            if (node != null)
                node.InnerXml = state;
        }

        // event handler for application menu closing
        private static void ApplicationMenu_Closing(object sender, System.EventArgs e)
        {
        }

        // event handler for application menu opening
        private static void ApplicationMenu_Opening(object sender, System.EventArgs e)
        {
            InitializeMenu();
        }

        private static void InitializeMenu()
        {
            ApplicationMenu mainMenu = ComponentManager.ApplicationMenu;

            if (mDefaultMenuContent == null)
                mDefaultMenuContent = mainMenu.MenuContent;

            // A load is tried only while nothing is cached and the default has not been chosen; a
            // failure sets the default flag, so the file is not read again.
            if (mMenuContent == null && !mbShowDefaultMenuContent)
            {
                if (!string.IsNullOrEmpty(JanusUtil.SupportDirectory))
                {
                    string sFile = Path.Combine(JanusUtil.SupportDirectory, "Menu\\Menu.xaml");
                    mMenuContent = LoadMenuContent(sFile);
                }
                if (mMenuContent == null)
                    mbShowDefaultMenuContent = true;
            }

            mainMenu.MenuContent = mbShowDefaultMenuContent ? mDefaultMenuContent : mMenuContent;

            mainMenu.ExitButton.Text = "Exit Janus";
            mainMenu.IsSearchEnabled = mbIsSearchEnabled;

            //
            // The default menu content uses the default JanusMenuSearcher that expects a specific data template for the search results.
            // If mbUseCustomSearchTemplate is set, then turn on a custom search template for use with a custom menu searcher.
            //
            if (mbShowDefaultMenuContent)
            {
                // The searcher is added only when it is missing from SearchableContents, so
                // repeated openings do not register it twice; the other searcher is then removed,
                // leaving one active.
                if (mDefaultMenuSearcher == null || mainMenu.SearchableContents.IndexOf(mDefaultMenuSearcher) < 0)
                {
                    if (mDefaultMenuSearcher == null)
                        mDefaultMenuSearcher = new MenuSearcher(mDefaultMenuContent);
                    mainMenu.SearchableContents.Add(mDefaultMenuSearcher);
                }

                if (mMenuSearcher != null)
                    mainMenu.SearchableContents.Remove(mMenuSearcher);
            }
            else
            {
                if (mMenuSearcher == null || mainMenu.SearchableContents.IndexOf(mMenuSearcher) < 0)
                {
                    if (mMenuSearcher == null)
                        mMenuSearcher = new MenuSearcher(mMenuContent);
                    mainMenu.SearchableContents.Add(mMenuSearcher);
                }

                if (mDefaultMenuSearcher != null)
                    mainMenu.SearchableContents.Remove(mDefaultMenuSearcher);
            }

            // Null removes a custom template set on an earlier opening.
            if (UseCustomSearchTemplate)
                mainMenu.SearchResultItemTemplate = Module.Resources["JanusSearchResultItemTemplate"] as DataTemplate;
            else
                mainMenu.SearchResultItemTemplate = null;

            // Load state if we have not already.
            if (!mbMenuStateLoaded)
                LoadState();
        }

        private static MenuContent LoadMenuContent(string sFile)
        {
            object objectContent = null;
            try
            {
                // The reader is closed also when loading throws.
                using (XmlTextReader xmlReader = new XmlTextReader(sFile))
                {
                    // With no resolver, the reader does not fetch external resources, such as a
                    // DTD the file refers to.
                    xmlReader.XmlResolver = null;
                    objectContent = System.Windows.Markup.XamlReader.Load(xmlReader);
                    xmlReader.Close();
                }
            }
            catch (Exception ex)
            {
                // Any read or parse failure is reported and yields null, which InitializeMenu
                // turns into the default-content fallback.
                MessageBox.Show(string.Format("Unable to load menu from file {0}\n{1}", sFile, ex.Message));
                return null;
            }

            MenuContent menuContent = objectContent as MenuContent;
            // A file that parses to some other root type is rejected in the same way.
            if (menuContent == null)
            {
                MessageBox.Show("Unknown object at root node. The root object must be MenuContent.");
                return null;
            }

            // Both lists are filled from the same RecentDocuments folder; only their caps differ.
            FillDocuments(menuContent.RecentDocuments, 12);
            FillDocuments(menuContent.OpenDocuments, 4);
            return menuContent;
        }

        private static void FillDocuments(RibbonItemCollection recentDocs, int maxCount)
        {
            // A missing folder leaves the list unchanged rather than failing.
            string recentDocsPath = Path.Combine(JanusUtil.SupportDirectory, "Menu\\RecentDocuments");
            if (!Directory.Exists(recentDocsPath) )
                return;

            int count = 0;
            string[] files = Directory.GetFiles(recentDocsPath);
            foreach (string fullName in files)
            {
                // Thumbs.db is compared without regard to case and skipped before counting, so it
                // never uses up a slot.
                if (string.Compare(Path.GetFileName(fullName), "Thumbs.db", true) == 0)
                    continue;

                // Incrementing before the test stops at maxCount items: with six files and a cap
                // of 4, the fifth file makes 5 > 4 and the loop ends.
                if (++count > maxCount)
                    break;

                JanusDocumentItem item = new JanusDocumentItem();
                item.FullName = fullName;
                item.Text = Path.GetFileName(fullName);
                item.LastWriteTime = File.GetLastWriteTime(fullName);
                item.LastAccessTime = File.GetLastAccessTime(fullName);
                FileInfo fileInfo = new FileInfo(fullName);
                item.FileSize = (ulong)fileInfo.Length;
                // The version, saved-by and open-by fields are fixed text, not read from the file.
                item.Version = "Janus 2.0";
                item.LastSavedBy = "Claude Monet";
                item.CurrentlyOpenBy = "Nobody";
                item.Image = JanusUtil.GetFileImage(fullName, false);
                item.LargeImage = JanusUtil.GetFileImage(fullName, true);
                recentDocs.Add(item);
            }
        }
    }

    //  This class inherits from DocumentItem so we can perform some customizations.
    //
    class JanusDocumentItem : DocumentItem
    {
        /// <summary>
        /// Builds the preview lazily from the file itself when the file is an image, storing it in
        /// PreviewImage so later reads reuse it. For other files this returns whatever preview was
        /// already set, possibly null.
        /// </summary>
        public override System.Windows.Media.ImageSource PreviewImageOverride
        {
            get
            {
                if (this.PreviewImage == null && JanusUtil.IsImageFile(this.FullName))
                    this.PreviewImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(FullName));
                return this.PreviewImage;
            }
        }
    }

    /// <summary>
    /// A search result carrying an extra SearchResultSource value as a plain stored property.
    /// </summary>
    class JanusSearchResult : SearchResult
    {
        SearchResultSource mnSearchResultSource;
        public SearchResultSource SearchResultSource
        {
            get { return mnSearchResultSource; }
            set { mnSearchResultSource = value; }
        }
    }
}
