using System;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Reflection;
using System.Windows;
using Autodesk.Windows;
using Autodesk.Internal.Windows;
using System.Collections.ObjectModel;
using System.Globalization;

namespace CyroVia
{
    /// <summary>
    /// Static entry point for the add-in's global services, language selection, tooltip handling
    /// and XML UI state.
    /// </summary>
    public static class CyroViaManager
    {
        #region Members

        private static bool mbTestMode = false;

        #endregion

        #region Members of CyroViaManager

        // State used for SaveState() and LoadState().
        private static JanusState mUIState = new JanusState();

        #endregion

        #region Public Properties

        /// <summary>
        /// Test Commands in CyroVia only run in test mode.
        /// </summary>
        public static bool TestMode { get { return mbTestMode; } set { mbTestMode = value; } }

        #endregion

        /// <summary>
        /// Test Language Support
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentLanguage()
        {
            // Returns the culture name, such as "fr-FR"; the invariant culture gives an empty
            // string.
            if (Thread.CurrentThread.CurrentCulture != null)
                return Thread.CurrentThread.CurrentCulture.Name;
            else
                return null;
        }

        public static void SetCurrentLanguage(string languageName)
        {
            // GetCultureInfo throws on an unknown name, so callers should pass a name from
            // GetInstalledLanguages.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(languageName);
            // Both cultures are set so that formatting and resource lookup follow the same
            // language.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>
        /// Each subdirectory next to the assembly whose name is a culture name, such as "de-DE",
        /// counts as an installed language. Returns null when there are no subdirectories at all,
        /// but an empty collection when none of them are culture names.
        /// </summary>
        public static Collection<CultureInfo> GetInstalledLanguages()
        {
            string path = Assembly.GetExecutingAssembly().Location;
            path = System.IO.Path.GetDirectoryName(path);

            if (System.IO.Directory.Exists(path) == false)
                return null;

            string[] dirs = System.IO.Directory.GetDirectories(path);
            if ((dirs == null) || (dirs.Length < 1))
                return null;

            Collection<CultureInfo> installedCultures = new Collection<CultureInfo>();

            foreach (string lang in dirs)
            {
                try
                {
                    // Only the last path segment is tested, so "...\bin\ja-JP" yields "ja-JP".
                    CultureInfo ci = CultureInfo.GetCultureInfo(System.IO.Path.GetFileName(lang));
                    installedCultures.Add(ci);
                }
                catch (Exception)
                {
                    // Ignore the exception which indicates that the directory is not culture 
                    continue;
                }
            }

            return installedCultures;
        }

        /// <summary>
        /// Initialize CyroVia and set up some global services and objects.
        /// </summary>
        internal static void Initialize()
        {
            // These services must be provided before any ribbon is created.
            ComponentManager.CommandHandler = new GlobalCommandHandler();
            // Both must be set before MenuServices.Initialize and before any ribbon is created.
            ComponentManager.HostService = new ComponentHostService();

            #region Additional Tooltips

            // To specify additional tooltips, add them to ToolTipSettings.ContentSources collection.
            // Specifying tooltip sources from a separate Xaml file is the simplest option.
            if (!String.IsNullOrEmpty(JanusUtil.SupportDirectory))
            {
                // The path is only added when SupportDirectory is set, because an absolute Uri
                // cannot be built from a relative path.
                string path = System.IO.Path.Combine(JanusUtil.SupportDirectory, @"ToolTip\AdditionalToolTips.xaml");
                // tooltip content definition.  The content is the source of the loaded Uri.
                ComponentManager.ToolTipSettings.ContentSources.Add(new Uri(path, UriKind.Absolute));
            }
            #endregion

            MenuServices.Initialize();

            ComponentManager.ToolTipOpened += new EventHandler(ComponentManager_ToolTipOpened);
            ComponentManager.ToolTipClosed += new EventHandler(ComponentManager_ToolTipClosed);
        }

        #region LoadState and SaveState


        /// <summary>
        /// Loads the state of the environment from the given file.
        /// </summary>
        /// <param name="file">The file containing the state environment</param>
        /// <remarks>The file will only contain information for this application process</remarks>
        public static void LoadState(string file)
        {
            // Load the state from the file
            mUIState.Load(file);

            //Load the application frame state (includes the quick access toolbar's state)
            LoadApplicationFrameState();

            // Passing false avoids adding an empty HideableDialogs node when the state file has
            // none.
            XmlNode dialogNode = mUIState.GetHideableDialogState(false);
            if (dialogNode != null)
                TaskDialog.HideableDialogSettingsDictionary.Load(dialogNode.InnerXml);

            // This runs last, after the application frame state is restored.
            QuickAccessToolBarCommands.QATPersistentObjectSource.Instance.LoadState();
        }

        /// <summary>
        /// Saves the state of the environment to the given file.
        /// </summary>
        /// <param name="file">The file to save the environment to</param>
        /// <remarks>The file will only contain information for this application process</remarks>
        public static void SaveState(string file)
        {
            //Save the ribbon state
            if (ComponentManager.Ribbon != null)
            {
                // Only a CyroViaControl ribbon saves its own state; any other ribbon type is
                // skipped.
                CyroViaControl cyroViaCtrl = ComponentManager.Ribbon as CyroViaControl;
                if (cyroViaCtrl != null)
                    cyroViaCtrl.SaveCurrentState();
            }

            //Save the application frame state (includes the quick access toolbar's state)
            SaveApplicationFrameState();


            //Save the QuickAccessToolbarItems items
            QuickAccessToolBarCommands.QATPersistentObjectSource.Instance.SaveState();

            //Save the menu state
            MenuServices.SaveState();

            // Passing true creates the node if it is missing, so the hideable dialog choices are
            // always written into the XML.
            XmlNode dialogNode = mUIState.GetHideableDialogState(true);
            if (dialogNode != null)
                dialogNode.InnerXml = TaskDialog.HideableDialogSettingsDictionary.Save();

            //Save the state to the file
            mUIState.Save(file);
        }

        private static void SaveApplicationFrameState()
        {
            //Save the ApplicationFrame state
            string state = Autodesk.Windows.ComponentManager.SaveState();
            // An empty frame state is not written, so a node saved earlier keeps its content.
            if (String.IsNullOrEmpty(state))
                return;

            // Get the application frame node from the Ribbon node.
            XmlNode node = UIState.GetApplicationFrameState(true);
            if (node != null)
                node.InnerXml = state;
        }

        private static void LoadApplicationFrameState()
        {
            XmlNode node = UIState.GetApplicationFrameState(false);
            if (node != null)
            {
                // The stored XML is passed back exactly as SaveApplicationFrameState wrote it.
                ComponentManager.LoadState(node.InnerXml);
            }
        }

        #endregion

        #region JanusState and Resources

        internal static JanusState UIState { get { return mUIState; } set { mUIState = value; } }

        // Members of Janus.
        static ResourceDictionary mResourceDictionary;
        public static ResourceDictionary Resources
        {
            get
            {
                // The dictionary is loaded once on first access and cached for the life of the
                // process.
                if (mResourceDictionary == null)
                {
                    Uri resourceLocater = new Uri("/Janusribbon;component/Resources/Resource.xaml", System.UriKind.Relative);
                    mResourceDictionary = (ResourceDictionary)Application.LoadComponent(resourceLocater);
                }
                return mResourceDictionary;
            }
        }
        #endregion


        #region ComponentManager events

        private static void ComponentManager_ToolTipOpened(object sender, EventArgs e)
        {
            RibbonItemToolTipEventArgs args = e as RibbonItemToolTipEventArgs;
            if (args != null && args.Item != null)
            {
                #region single level tooltip
                // The title is rewritten every time the tooltip opens, so it always shows the
                // current time.
                if (args.Item.ToolTip != null && args.Item.Id == "Id_SingleLevelToolTip")
                {
                    RibbonToolTip toolTip = args.Item.ToolTip as RibbonToolTip;
                    if (toolTip != null)
                        toolTip.Title = "ToolTip At " + DateTime.Now;
                    return;
                }
                #endregion

                #region Dynamic text tooltip
                // IsFirstTime limits this to the first opening; later openings reuse the string
                // set here.
                if (args.Item.Id == "Id_DynamicTextToolTip" && args.IsFirstTime)
                {
                    args.Item.ToolTip = "This tooltip is a plain string set dynamically in code in ComponentManager.ToolTipOpened event handler.";
                    return;
                }
                #endregion

                #region Dynamic RibbonToolTip
                if (args.Item.Id == "Id_DynamicRibbonToolTip" && args.IsFirstTime)
                {
                    // Dynamically create RibbonToolTip with the values that could only be known at runtime.
                    RibbonToolTip toolTip = new RibbonToolTip();
                    toolTip.Title = "Dynamic ToolTip";
                    toolTip.Content = "This tooltip is a sample of RibbonToolTip dynamically created in code in ComponentManager.ToolTipOpened event handler.";

                    // The image is optional; the tooltip is still shown when SupportDirectory is
                    // not set or the file does not exist.
                    string imagePath = String.IsNullOrEmpty(JanusUtil.SupportDirectory) ? null : System.IO.Path.Combine(JanusUtil.SupportDirectory, @"ToolTip\Images\tooltips-rectangle_01.gif");
                    if (System.IO.File.Exists(imagePath))
                        toolTip.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri(imagePath));
                    args.Item.ToolTip = toolTip;
                    return;
                }
                #endregion

                #region Dynamic Uri with Key tooltip
                // As in Initialize, an absolute Uri is only built when SupportDirectory is set.
                if (args.Item.Id == "Id_DynamicUriToolTip" && args.IsFirstTime && !String.IsNullOrEmpty(JanusUtil.SupportDirectory))
                {
                    // Point the tooltip at a keyed entry in the additional tooltips xaml file.
                    string tooltip = System.IO.Path.Combine(JanusUtil.SupportDirectory, @"ToolTip\AdditionalToolTips.xaml");
                    // The key selects one entry inside the xaml file.
                    args.Item.ToolTip = new UriKey(new Uri(tooltip, UriKind.Absolute), "DynamicToolTipUsingUriKey");
                    //Tell Ribbon that the tooltip content has changed.
                    args.Item.ResolveToolTip();

                    // The cast only works if ResolveToolTip has already turned the UriKey into a
                    // RibbonToolTip; otherwise it gives null and no shortcut is set.
                    RibbonToolTip toolTip = args.Item.ToolTip as RibbonToolTip;
                    if (toolTip != null)
                        toolTip.Shortcut = "Ctrl+D";
                    return;
                }


                #endregion

            }
        }

        private static void ComponentManager_ToolTipClosed(object sender, EventArgs e)
        {
        }
        #endregion

    }

}
