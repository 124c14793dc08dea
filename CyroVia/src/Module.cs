/*
 * Keeps process-wide settings for the add-in: the host application's name and services, the host
 * main window handle and a lazily loaded theme resource dictionary. The window handle is stored on
 * ComponentManager rather than in a field here. Because initialization sits in the static
 * constructor, the first access to any member, even setting HostApplicationName, runs
 * CyroViaManager.Initialize first. InitializeHelp must be called separately to add the About entry
 * to the help button.
 */
using System;
using System.Windows;
using Autodesk.Windows;

namespace CyroVia
{
    public static class Module
    {
        /// <summary>
        /// Runs once, on first use of any Module member, so CyroViaManager is initialized before
        /// anything else touches the module.
        /// </summary>
        static Module()
        {
            if (mbModuleInitialized == false)
                InitializeModule();
        }

        public static string HostApplicationName
        {
            get { return msHostApplicationName; }
            set { msHostApplicationName = value; }
        }

        public static IntPtr HostApplicationMainWindow
        {
            get
            {
                // Reads and writes pass straight through to ComponentManager.ApplicationWindow.
                // The handle is therefore the same one JanusUtil.ShowMessage and Win32Window use.
                return ComponentManager.ApplicationWindow;
            }
            set
            {
                ComponentManager.ApplicationWindow = value;
            }
        }

        public static void InitializeHelp()
        {
            //Initialize the help pane button
            RibbonItemCollection helpItems = ComponentManager.HelpButton.Items;

            // Nothing checks whether an item with this Id is already present, so each call appends
            // one more About entry.
            RibbonMenuItem aboutButton = new RibbonMenuItem();
            aboutButton.Id = mAboutButtonId;
            aboutButton.Text = mAboutButtonDefaultText;
            
            helpItems.Add(aboutButton);
        }

        internal static ResourceDictionary Resources
        {
            get
            {
                if (mResourceDictionary == null)
                {
                    // A pack URI relative to the CyroVia assembly. The dictionary is loaded once
                    // and cached. If LoadComponent throws, the field stays null and the next read
                    // tries again.
                    Uri resourceDictionaryUri = new Uri("/CyroVia;component/Themes/generic.xaml", UriKind.Relative);
                    mResourceDictionary = (ResourceDictionary)Application.LoadComponent(resourceDictionaryUri);
                }

                return mResourceDictionary;
            }
        }


        public static IHostApplicationServices HostApplicationServices
        {
            get { return mHostApplicationServices; }
            set { mHostApplicationServices = value; }
        }

        private static void InitializeModule()
        {
            if (mbModuleInitialized)
                return;

            // The flag is set only after Initialize returns. An exception thrown here escapes the
            // static constructor, and from then on every access to Module raises
            // TypeInitializationException.
            CyroViaManager.Initialize();
   
            mbModuleInitialized = true;
        }

        private const string mAboutButtonId = "ID_About";
        private const string mAboutButtonDefaultText = "About...";
        private static bool mbModuleInitialized = false;
        private static ResourceDictionary mResourceDictionary;
        private static string msHostApplicationName;
        private static IHostApplicationServices mHostApplicationServices;
    }
}
