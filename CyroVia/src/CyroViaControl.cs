/*
 * A ribbon control that acts as its own host window, loads its tabs from XAML files, and keeps
 * per-file ribbon and quick access toolbar state in CyroViaManager.UIState. Load reads a file
 * through LoadTabs, saves the state of the file that was current, swaps the tabs, then restores
 * the state stored for the new file. The toolbar part of that state is applied at once if the
 * control is loaded, and otherwise waits as a pending string for the Loaded handler. Contextual
 * tabs come from a second file, read on first demand, and are added hidden and then shown by id.
 * While loaded, the control registers a searcher over its tabs with the application menu and adds
 * its own items to the ribbon's context menu, some only in test mode.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Interop;
using System.IO;
using System.Xml;
using System.Reflection;

using Autodesk.Windows;
using Autodesk.Internal.Windows;

namespace CyroVia
{
    #region CyroViaControl class
    public class CyroViaControl : Autodesk.Windows.RibbonControl, IRibbonControlHostWindow
    {
        #region Ctor
        public CyroViaControl()
        {
            // The control serves as its own host window. The Moved, HostSizeChanged and Destroy
            // events at the end of the class are raised only when something calls the matching
            // HostWindow methods.
            base.HostWindow = this;
            // The context-menu hook and the searcher are attached on each Loaded and detached on
            // each Unloaded.
            this.Loaded += new RoutedEventHandler(JanusRibbonControl_Loaded);
            this.Unloaded += new RoutedEventHandler(JanusRibbonControl_Unloaded);
        }
        #endregion
 
        #region Loaded/Unloaded handler
        /// <summary>
        /// The searcher wraps this.Tabs, the live collection. Load clears and refills that same
        /// collection, so tabs swapped in later are searched without a new searcher.
        /// </summary>
        private void JanusRibbonControl_Loaded(object sender, RoutedEventArgs e)
        {
            base.ContextMenuOpened += new EventHandler<RibbonContextMenuEventArgs>(JanusRibbonControl_ContextMenuOpened);
            if (mRibbonSearcher == null) mRibbonSearcher = new RibbonSearcher(this.Tabs);
            Autodesk.Windows.ComponentManager.ApplicationMenu.SearchableContents.Add(mRibbonSearcher);

            // Applies any toolbar state that LoadState stored while the control was not yet
            // loaded.
            LoadQuickAccessToolbarState();
        }

        private void JanusRibbonControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing with a new delegate works because delegates to the same method on the same
            // instance compare equal.
            base.ContextMenuOpened -= new EventHandler<RibbonContextMenuEventArgs>(JanusRibbonControl_ContextMenuOpened);
            if (mRibbonSearcher != null)
            {
                Autodesk.Windows.ComponentManager.ApplicationMenu.SearchableContents.Remove(mRibbonSearcher);
                // Nulling the field makes the next Loaded create a fresh searcher.
                mRibbonSearcher = null;
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Path of the XAML file read for contextual tabs. It is read on the first
        /// ShowContextualTab call that cannot find its id. After the tabs are cached, changing the
        /// path has no effect.
        /// </summary>
        public string ContextualTabFile
        {
            get { return msContextualTabFile; }
            set { msContextualTabFile = value; }
        }
        #endregion

        #region Public functions

        public void Snoop()
        {
            JanusUtil.Snoop(this);
        }

        /// <summary>
        /// Shows and activates, or hides, the tab with the given id, whether or not it is
        /// contextual. Showing an id that is not on the ribbon loads the contextual file if needed,
        /// adds every missing contextual tab hidden and flagged, then looks the id up again. An id
        /// that is still not found is ignored.
        /// </summary>
        public void ShowContextualTab(string id, bool bShow)
        {
            if (bShow)
            {
                RibbonTab tab = base.FindTab(id);
                if (tab == null)
                {
                    // If the contextual file path is empty, mContextualTabs stays null and nothing
                    // is added.
                    if (mContextualTabs == null) LoadContextualTabs();
                    if (mContextualTabs != null)
                    {
                        foreach (RibbonTab tmpTab in mContextualTabs)
                        {
                            // Tabs added by an earlier call are still on the ribbon unless a Load
                            // cleared them; only those missing are added again.
                            if (this.Tabs.Contains(tmpTab)) continue;
                            tmpTab.IsContextualTab = true;
                            // Tabs are added hidden so that only the requested tab becomes visible
                            // below. The other contextual tabs stay on the ribbon but out of
                            // sight.
                            tmpTab.IsVisible = false;
                            this.Tabs.Add(tmpTab);
                        }
                    }
                    tab = base.FindTab(id);
                }
                if (tab != null)
                {
                    tab.IsVisible = true;
                    tab.IsActive = true;
                }
            }
            else
            {
                // Hiding keeps the tab in Tabs, so a later show finds it directly without touching
                // the contextual list.
                RibbonTab tab = base.FindTab(id);
                if (tab != null)
                {
                    tab.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Returns false both for a hidden tab and for an id not on the ribbon, so callers cannot
        /// tell the two apart.
        /// </summary>
        public bool IsContextualTabVisible(string id)
        {
            RibbonTab tab = base.FindTab(id);
            if (tab != null) return tab.IsVisible;
            return false;
        }
        #endregion

        #region Load/Save

        /// <summary>
        /// Replaces the ribbon's tabs with those in the file. The state of the previous file is
        /// saved first, and only when a previous file exists. The new name must be stored before
        /// LoadState, because LoadState looks state up by msRibbonFile. If LoadTabs throws, the
        /// current tabs and file stay as they were.
        /// </summary>
        public void Load(string file)
        {
            RibbonTabCollection tabs = LoadTabs(file);
            if (tabs != null)
            {
                if (!string.IsNullOrEmpty(msRibbonFile))
                    SaveCurrentState();

                base.Tabs.Clear();
                foreach (RibbonTab tab in tabs)
                {
                    base.Tabs.Add(tab);
                }
                msRibbonFile = file;
                LoadState();
            }
        }

        /// <summary>
        /// Parses a XAML file and accepts three root shapes: a RibbonControl, whose Tabs are taken;
        /// a RibbonTabCollection, used as is; or a single RibbonTab wrapped in a new collection.
        /// For example, a root that is one RibbonTab yields a collection with one entry. Any other
        /// root raises InvalidOperationException, and parse or file errors reach the caller.
        /// </summary>
        public RibbonTabCollection LoadTabs(string sFile)
        {
            object root = null;
            try
            {
                // The reader is closed also when the file fails to parse.
                using (XmlTextReader stream = new XmlTextReader(sFile))
                {
                    // With DTD processing prohibited, a file containing a DOCTYPE fails to parse
                    // with an XmlException.
                    stream.DtdProcessing = DtdProcessing.Prohibit;
                    root = System.Windows.Markup.XamlReader.Load(stream);
                    stream.Close();
                }
            }
            catch (Exception )
            {
                throw;
            }
            RibbonTabCollection tabs = null;
            if (root is Autodesk.Windows.RibbonControl)
                tabs = ((Autodesk.Windows.RibbonControl)root).Tabs;
            else if (root is Autodesk.Windows.RibbonTabCollection)
                tabs = (Autodesk.Windows.RibbonTabCollection)root;
            else if (root is Autodesk.Windows.RibbonTab)
            {
                tabs = new RibbonTabCollection();
                tabs.Add((Autodesk.Windows.RibbonTab)root);
            }
            else
            {
                throw new InvalidOperationException("Unknown object at root node. The root object must be RibbonControl, RibbonTabCollection, or RibbonTab.");
            }

            return tabs;
        }

        /// <summary>
        /// Does nothing when tabs are already cached or no contextual file is set. A parse failure
        /// propagates out of ShowContextualTab and leaves the cache null, so the next call tries
        /// again.
        /// </summary>
        private void LoadContextualTabs()
        {
            if (mContextualTabs != null || string.IsNullOrEmpty(msContextualTabFile)) return;

            mContextualTabs = LoadTabs(msContextualTabFile);
        }

        private void LoadState()
        {
            // The second argument is false here and true in SaveCurrentState. A null node becomes
            // an empty string before reaching the base LoadState.
            XmlNode node = CyroViaManager.UIState.GetRibbonState(msRibbonFile, false);
            base.LoadState(node != null ? node.InnerXml : string.Empty);

            XmlNode node2 = CyroViaManager.UIState.GetQuickAccessToolbarState(msRibbonFile, false);
            msQuickAccessToolbarStateXml = node2 != null ? node2.InnerXml : string.Empty;
            // Toolbar state is applied now only if the control is already loaded. Otherwise it
            // waits in msQuickAccessToolbarStateXml for the Loaded handler.
            if (this.IsLoaded)
            {
                LoadQuickAccessToolbarState();
            }
        }

        private void LoadQuickAccessToolbarState()
        {
            // An empty string means nothing is pending. Clearing the string after applying keeps a
            // later Loaded from applying the same state again.
            if (!string.IsNullOrEmpty(msQuickAccessToolbarStateXml))
            {
                // The control is registered as a persistent object source only for the duration of
                // the toolbar LoadState call.
                ComponentManager.AddPersistentObjectSource(this);
                ComponentManager.QuickAccessToolBar.LoadState(msQuickAccessToolbarStateXml);
                ComponentManager.RemovePersistentObjectSource(this);

                msQuickAccessToolbarStateXml = string.Empty;
            }
        }

        /// <summary>
        /// Writes the ribbon and toolbar state into the UIState nodes for msRibbonFile. When both
        /// strings are empty nothing is written, so the stored state for that file survives. When
        /// only one is empty, its node is still overwritten with an empty string.
        /// </summary>
        internal void SaveCurrentState()
        {
            string ribbonState = base.SaveState();
            string qatState = ComponentManager.QuickAccessToolBar.SaveState();
            if (string.IsNullOrEmpty(ribbonState) && string.IsNullOrEmpty(qatState)) return;

            XmlNode ribbonNode = CyroViaManager.UIState.GetRibbonState(msRibbonFile, true);
            if (ribbonNode != null) ribbonNode.InnerXml = ribbonState;

            XmlNode qatNode = CyroViaManager.UIState.GetQuickAccessToolbarState(msRibbonFile, true);
            if (qatNode != null) qatNode.InnerXml = qatState;
        }

        /// <summary>
        /// Writes the current tabs as XAML indented with four spaces, including any contextual tabs
        /// that have been added to the ribbon.
        /// </summary>
        public void Save(string sFile)
        {
            try
            {
                XmlWriterSettings xwSettings = new XmlWriterSettings();
                xwSettings.Indent = true;
                xwSettings.IndentChars = new string(' ', 4);
                // FileMode.Create truncates an existing file. Errors from creating the file or
                // writing the tabs are shown in a message box instead of being thrown.
                // The stream is closed also when writing the tabs fails.
                using (var stream = new FileStream(sFile, System.IO.FileMode.Create))
                {
                    XmlWriter xw = XmlWriter.Create(stream, xwSettings);
                    System.Windows.Markup.XamlWriter.Save(this.Tabs, xw);
                    stream.Close();
                }
            }
            catch (ArgumentNullException exception)
            {
                // Each caught type produces the same message box. Exception types not listed here
                // still propagate to the caller.
                System.Windows.MessageBox.Show(string.Format("Unable to save Ribbon.\n{0}", exception.Message), "Unable to save Ribbon");
            }
            catch (ArgumentException exception)
            {
                System.Windows.MessageBox.Show(string.Format("Unable to save Ribbon.\n{0}", exception.Message), "Unable to save Ribbon");
            }
            catch (System.Security.SecurityException exception)
            {
                System.Windows.MessageBox.Show(string.Format("Unable to save Ribbon.\n{0}", exception.Message), "Unable to save Ribbon");
            }
            catch (IOException exception)
            {
                System.Windows.MessageBox.Show(string.Format("Unable to save Ribbon.\n{0}", exception.Message), "Unable to save Ribbon");
            }
            catch (UnauthorizedAccessException exception)
            {
                System.Windows.MessageBox.Show(string.Format("Unable to save Ribbon.\n{0}", exception.Message), "Unable to save Ribbon");
            }
        }

        #endregion

        #region Private functions
        /// <summary>
        /// Adds this control's items to the ribbon context menu each time it opens. The menu items
        /// come from Module.Resources and are reused across openings, so each is moved from the
        /// menu that last held it rather than recreated. On a tab header the ribbon location item
        /// always appears. In test mode the floating-frame and garbage-collector items are added
        /// there too, and the panel preview item appears for collapsed or extension panels.
        /// </summary>
        private void JanusRibbonControl_ContextMenuOpened(object sender, Autodesk.Internal.Windows.RibbonContextMenuEventArgs e)
        {
            // Ribbon location sub-menu
            if (e.Target == RibbonContextMenuTarget.RibbonTabHeader)
            {
                System.Windows.Controls.MenuItem ribbonLocationMenuItem = (System.Windows.Controls.MenuItem)Module.Resources["RibbonLocationMenuItem"];
                if (ribbonLocationMenuItem != null)
                {
                    // The menu item needs to be added only once
                    int menuIndex = -1;
                    if ((menuIndex = e.ContextMenu.Items.IndexOf(ribbonLocationMenuItem)) < 0)
                    {
                        System.Windows.Controls.ContextMenu oldContextMenu =
                            ribbonLocationMenuItem.Parent as System.Windows.Controls.ContextMenu;
                        // A WPF element can have only one logical parent, so the item is detached
                        // from its previous menu before being added. An item without a parent is
                        // being used for the first time and gets its Click handler then, so the
                        // handler is attached once.
                        if (oldContextMenu != null)
                            oldContextMenu.Items.Remove(ribbonLocationMenuItem);
                        else
                            ribbonLocationMenuItem.Click +=
                                new RoutedEventHandler(this.RibbonLocationMenuItem_Click);
                        menuIndex = e.ContextMenu.Items.Add(ribbonLocationMenuItem);
                    }
                    // Check marks are recomputed on every opening, so they follow the host's
                    // current ribbon location. A tag not found under the item is skipped.
                    RibbonDock ribbonDock = Module.HostApplicationServices.RibbonLocation;
                    System.Windows.Controls.MenuItem menu = JanusUtil.FindMenuItemByTag(ribbonLocationMenuItem, "DockTop");
                    if (menu != null)
                        menu.IsChecked = (ribbonDock == RibbonDock.Top);
                    menu = JanusUtil.FindMenuItemByTag(ribbonLocationMenuItem, "DockLeft");
                    if (menu != null)
                        menu.IsChecked = (ribbonDock == RibbonDock.Left);
                    menu = JanusUtil.FindMenuItemByTag(ribbonLocationMenuItem, "DockRight");
                    if (menu != null)
                        menu.IsChecked = (ribbonDock == RibbonDock.Right);
                    menu = JanusUtil.FindMenuItemByTag(ribbonLocationMenuItem, "Floating");
                    if (menu != null)
                        menu.IsChecked = (ribbonDock == RibbonDock.Floating);
                }
            }

            if (CyroViaManager.TestMode)
            {
                if (e.Target == RibbonContextMenuTarget.RibbonTabHeader)
                {
                    System.Windows.Controls.MenuItem frameMenuItem = (System.Windows.Controls.MenuItem)Module.Resources["CustomFloatingFrameMenuItem"];
                    if (frameMenuItem != null)
                    {
                        // The menu item needs to be added only once
                        int menuIndex = -1;
                        if ((menuIndex = e.ContextMenu.Items.IndexOf(frameMenuItem)) < 0)
                        {
                            System.Windows.Controls.ContextMenu oldContextMenu =
                                frameMenuItem.Parent as System.Windows.Controls.ContextMenu;
                            if (oldContextMenu != null)
                            {
                                // The separator placed before this item in the old menu is removed
                                // with it, so separators do not pile up. Example: item at index 5
                                // with a Separator at 4; after the item is removed, index 4 is
                                // checked and removed.
                                int index = oldContextMenu.Items.IndexOf(frameMenuItem) - 1;
                                oldContextMenu.Items.Remove(frameMenuItem);
                                if (index >= 0 && index < oldContextMenu.Items.Count &&
                                    oldContextMenu.Items[index] is Separator)
                                    oldContextMenu.Items.RemoveAt(index);
                            }
                            else
                                frameMenuItem.Click +=
                                    new RoutedEventHandler(this.CustomFloatingFrameMenuItem_Click);
                            // A fresh separator precedes the item in the new menu, matching the
                            // removal above.
                            e.ContextMenu.Items.Add(new Separator());
                            menuIndex = e.ContextMenu.Items.Add(frameMenuItem);
                        }
                        // The check mark shows whether the floating frame window is currently
                        // visible.
                        frameMenuItem.IsChecked = mCustomFloatingFrame != null && mCustomFloatingFrame.IsVisible;
                        frameMenuItem.Tag = e.Panel;
                    }
                    System.Windows.Controls.MenuItem gcMenuItem = (System.Windows.Controls.MenuItem)Module.Resources["RunGarbageCollector"];
                    if (gcMenuItem != null)
                    {
                        // The menu item needs to be added only once
                        int menuIndex = -1;
                        if ((menuIndex = e.ContextMenu.Items.IndexOf(gcMenuItem)) < 0)
                        {
                            System.Windows.Controls.ContextMenu oldContextMenu =
                                gcMenuItem.Parent as System.Windows.Controls.ContextMenu;
                            if (oldContextMenu != null)
                                oldContextMenu.Items.Remove(gcMenuItem);
                            else
                                gcMenuItem.Click +=
                                    new RoutedEventHandler(this.RunGarbageCollectorMenuItem_Click);
                            menuIndex = e.ContextMenu.Items.Add(gcMenuItem);
                        }
                    }
                }
                else if (e.Target == RibbonContextMenuTarget.PanelCollapsed ||
                        e.Target == RibbonContextMenuTarget.PanelExtension)
                {
                    // Ribbon Panel Preview menu
                    System.Windows.Controls.MenuItem panelPreviewMenuItem = (System.Windows.Controls.MenuItem)Module.Resources["PanelPreviewMenuItem"];
                    if (panelPreviewMenuItem != null)
                    {
                        // The "Ribbon Panel" menu item needs to be added only once
                        int menuIndex = -1;
                        if ((menuIndex = e.ContextMenu.Items.IndexOf(panelPreviewMenuItem)) < 0)
                        {
                            System.Windows.Controls.ContextMenu oldContextMenu =
                                panelPreviewMenuItem.Parent as System.Windows.Controls.ContextMenu;
                            if (oldContextMenu != null)
                            {
                                int index = oldContextMenu.Items.IndexOf(panelPreviewMenuItem) - 1;
                                oldContextMenu.Items.Remove(panelPreviewMenuItem);
                                if (index >= 0 && index < oldContextMenu.Items.Count &&
                                    oldContextMenu.Items[index] is Separator)
                                    oldContextMenu.Items.RemoveAt(index);
                            }
                            else
                                panelPreviewMenuItem.Click +=
                                    new RoutedEventHandler(this.PanelPreviewMenuItem_Click);
                            e.ContextMenu.Items.Add(new Separator());
                            menuIndex = e.ContextMenu.Items.Add(panelPreviewMenuItem);
                        }
                        // The panel the menu opened on travels in Tag to
                        // PanelPreviewMenuItem_Click, which previews its Source.
                        panelPreviewMenuItem.Tag = e.Panel;
                    }
                }
            }
        }

        /// <summary>
        /// Click bubbles from the sub-items to the parent item that holds this handler, so e.Source
        /// is the sub-item actually clicked. Its Tag, one of DockTop, DockLeft, DockRight or
        /// Floating, sets the host's ribbon location. Any other string tag is ignored.
        /// </summary>
        private void RibbonLocationMenuItem_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem menuItem = e.Source as System.Windows.Controls.MenuItem;
            string tag = (string)menuItem.Tag;
            if (tag != null)
            {
                switch (tag)
                {
                    case "DockTop":
                        Module.HostApplicationServices.RibbonLocation = RibbonDock.Top;
                        break;

                    case "DockLeft":
                        Module.HostApplicationServices.RibbonLocation = RibbonDock.Left;
                        break;

                    case "DockRight":
                        Module.HostApplicationServices.RibbonLocation = RibbonDock.Right;
                        break;

                    case "Floating":
                        Module.HostApplicationServices.RibbonLocation = RibbonDock.Floating;
                        break;
                }
            }
        }

        /// <summary>
        /// One preview window is reused while it is visible, with only the panel source swapped.
        /// Once it has been closed, or before it was ever opened, a new window 500 wide is built,
        /// sized to its content's height. The owner is set to the application window only when that
        /// handle is non-zero.
        /// </summary>
        private void PanelPreviewMenuItem_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem menuItem = e.Source as System.Windows.Controls.MenuItem;
            if (menuItem == null) return;

            RibbonPanel panel = menuItem.Tag as RibbonPanel;
            if (panel == null) return;

            if (mPanelPreviewWindow == null || !mPanelPreviewWindow.IsVisible)
            {
                PanelPreview panelPreview = new PanelPreview();
                panelPreview.Source = panel.Source;
                panelPreview.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                panelPreview.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                mPanelPreviewWindow = new Window();
                mPanelPreviewWindow.Title = "Panel Preview";
                mPanelPreviewWindow.Width = 500;
                mPanelPreviewWindow.ResizeMode = ResizeMode.NoResize;
                mPanelPreviewWindow.SizeToContent = SizeToContent.Height;
                mPanelPreviewWindow.ShowInTaskbar = false;
                mPanelPreviewWindow.Content = panelPreview;
                mPanelPreviewWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                if (Autodesk.Windows.ComponentManager.ApplicationWindow != IntPtr.Zero)
                {
                    WindowInteropHelper windowInterop = new WindowInteropHelper(mPanelPreviewWindow);
                    windowInterop.Owner = Autodesk.Windows.ComponentManager.ApplicationWindow;
                }
            }
            else
            {
                PanelPreview panelPreview = mPanelPreviewWindow.Content as PanelPreview;
                if (panelPreview != null)
                    panelPreview.Source = panel.Source;
            }
            mPanelPreviewWindow.Show();
        }

        /// <summary>
        /// Toggles the custom floating frame: a visible frame is closed, and otherwise a new frame
        /// is created and shown, replacing whatever the field held.
        /// </summary>
        private void CustomFloatingFrameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (mCustomFloatingFrame != null && mCustomFloatingFrame.IsVisible)
            {
                mCustomFloatingFrame.Close();
            }
            else if (mCustomFloatingFrame == null || !mCustomFloatingFrame.IsVisible)
            {
                mCustomFloatingFrame = new CustomFloatingFrame();
                mCustomFloatingFrame.Title = "Custom Frame";
                mCustomFloatingFrame.ShowWindow();
            }
        }

        /// <summary>
        /// Collects, waits for finalizers, then collects again so that objects released by
        /// finalizers are reclaimed in the second pass.
        /// </summary>
        private void RunGarbageCollectorMenuItem_Click(object sender, RoutedEventArgs e)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            JanusUtil.ShowMessage(string.Format("Garbage collection is completed successfully."), "Garbage Collector");
        }
        #endregion

        #region Private member variables
        /// <summary>
        /// Name of the file whose state Load saves and restores. It is null until the first
        /// successful Load, so SaveCurrentState is skipped then.
        /// </summary>
        private string msRibbonFile;
        private string msContextualTabFile;
        /// <summary>
        /// Contextual tabs read once from msContextualTabFile. They are kept even after Load clears
        /// the ribbon.
        /// </summary>
        private RibbonTabCollection mContextualTabs;
        private System.Windows.Window mPanelPreviewWindow;
        private CustomFloatingFrame mCustomFloatingFrame;
        private RibbonSearcher mRibbonSearcher;
        /// <summary>
        /// Toolbar state waiting to be applied by LoadQuickAccessToolbarState. It is emptied once
        /// applied.
        /// </summary>
        private string msQuickAccessToolbarStateXml;
        #endregion
   
        #region IRibbonControlHostWindow Members
        public event EventHandler Destroy;
        public event EventHandler<RibbonHostWindowSizeEventArgs> HostSizeChanged;
        public event EventHandler Moved;

        /// <summary>
        /// Each of these three methods raises its event only when a handler is attached.
        /// </summary>
        public void HostWindowMoved()
        {
            if (Moved != null) Moved(this, new EventArgs());
        }

        public void HostWindowResized(Size size)
        {
            if (HostSizeChanged != null)
                HostSizeChanged(this, new RibbonHostWindowSizeEventArgs(size));
        }

        public void HostWindowDestroyed()
        {
            if (Destroy != null) Destroy(this, new EventArgs());
        }
        #endregion
    }
    #endregion
}
