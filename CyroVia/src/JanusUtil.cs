/*
 * Gathers static helpers for the add-in. They show a task dialog owned by the host window and give
 * the folder of the running assembly. They test a file name against a short list of image
 * extensions and fetch shell icons cached by extension and size. They search a menu tree by tag
 * and optionally load a Snoop.dll found beside the assembly to inspect a WPF element. The Snoop
 * assembly, its availability flag, the support folder and the icon cache are static fields filled
 * on first use and kept for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Globalization;

namespace CyroVia
{
    public static class JanusUtil
    {
        /// <summary>
        /// Convenience method that displays a message
        /// </summary>
        public static void ShowMessage(string message)
        {
            // Passes null as the heading, so only the content text is filled in.
            ShowMessage(message, null);
        }

        public static void ShowMessage(string message, string mainInstruction)
        {
            TaskDialog td = new TaskDialog();
            td.MainIcon = TaskDialogIcon.TaskDialogIconInformation;
            td.WindowTitle = Module.HostApplicationName;
            td.MainInstruction = mainInstruction;
            td.ContentText = message;
            td.DefaultButton = 1;
            // Lets the user dismiss the dialog with Escape or the close button.
            td.AllowDialogCancellation = true;

            // Passing the host's main window handle makes that window the dialog's owner.
            td.Show(ComponentManager.ApplicationWindow);
        }

        public static string SupportDirectory
        {
            get
            {
                // The folder is worked out once and cached. Any later read returns the stored
                // value.
                if (string.IsNullOrEmpty(msSupportDir))
                {
                    string strFile = Assembly.GetExecutingAssembly().Location;
                    strFile = Path.GetDirectoryName(strFile);

                    msSupportDir = strFile;
                }

                return msSupportDir;
            }
        }

        public static bool IsImageFile(string file)
        {
            string extension = Path.GetExtension(file);

            // The comparison ignores case: "photo.PNG" gives ".PNG", which matches ".png". A name
            // with no extension gives an empty string and matches nothing.
            foreach (string imageExtension in mImageFileExtensions)
            {
                if (String.Compare(extension, imageExtension, true) == 0)
                    return true;
            }

            return false;
        }

        public static bool HasSnoop
        {
            get
            {
                // The first read triggers the one-time attempt to load Snoop.
                if (!mbHasSnoop.HasValue)
                    InitSnoop();

                return mbHasSnoop.Value;
            }

        }

        public static void Snoop(FrameworkElement elem)
        {
            try
            {
                // After the first attempt, InitSnoop returns at once, so repeated calls never load
                // the assembly twice.
                InitSnoop();

                if (!HasSnoop)
                    return;

                // Snoop.SnoopUI is created by reflection, so the project needs no compile-time
                // reference to Snoop. A null result, meaning the type was not found, skips the
                // inspect call.
                object snoopInstance = mSnoopAssembly.CreateInstance("Snoop.SnoopUI");
                if (snoopInstance != null)
                {
                    object[] invokeParams = new object[1];
                    invokeParams[0] = elem;

                    Type snoopType = snoopInstance.GetType();
                    // Calls Inspect(elem) late-bound. Any exception here, including one thrown
                    // inside Snoop, is caught below and shown as a message.
                    snoopType.InvokeMember("Inspect", BindingFlags.InvokeMethod, null, snoopInstance, invokeParams);
                }

            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }


        public static ImageSource GetFileImage(string file, bool bLarge)
        {
            ImageSource imgSource = null;

            // The key joins the extension and the size flag, so "c:\a\report.txt" with bLarge true
            // gives ".txt_True". Files sharing an extension share one cached icon. The key keeps
            // case, so ".TXT" and ".txt" are cached separately.
            string key = Path.GetExtension(file) + "_" + bLarge.ToString();
            if (!mFileImages.TryGetValue(key, out imgSource))
            {

                SHFILEINFO info = new SHFILEINFO();
                // Asks the shell for an icon handle at the requested size. The structure's size is
                // passed so the call knows how much it may fill.
                NativeMethods.SHGetFileInfo(file, 0, ref info, (uint)Marshal.SizeOf(info), (uint)(NativeMethods.SHGFI_ICON | (bLarge ? NativeMethods.SHGFI_LARGEICON : NativeMethods.SHGFI_SMALLICON)));
                if (info.hIcon != IntPtr.Zero)
                {
                    imgSource = Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    // SHGetFileInfo hands ownership of the icon handle to the caller. It is
                    // destroyed once the bitmap source has been built from it.
                    NativeMethods.DestroyIcon(info.hIcon);

                    // Only successful results are cached. When no icon comes back, the method
                    // returns null and tries the shell again on the next call.
                    if (imgSource != null)
                        mFileImages[key] = imgSource;
                }
            }

            return imgSource;
        }

        private static void InitSnoop()
        {
            if (!mbHasSnoop.HasValue)
            {
                Assembly assmMine = Assembly.GetExecutingAssembly();
                if (assmMine == null)
                    return;

                try
                {
                    string dir = Path.GetDirectoryName(assmMine.Location);
                    string snoopName = Path.Combine(dir, SnoopAssemblyName);
                    // Loads from the explicit path beside this assembly. Only
                    // FileNotFoundException is turned into "no Snoop". Other load errors pass up
                    // to the caller, and Snoop catches them.
                    mSnoopAssembly = Assembly.LoadFrom(snoopName);

                    mbHasSnoop = (mSnoopAssembly != null);

                }
                catch (FileNotFoundException)
                {
                    mbHasSnoop = false;
                }
            }
        }

        /// <summary>
        /// Depth-first search: the given item is tested first, then each MenuItem child in order,
        /// and the first match found is returned. Tags are compared ignoring case in the current
        /// culture. Items without a string tag, and children that are not MenuItems, are skipped.
        /// Returns null when nothing matches.
        /// </summary>
        public static MenuItem FindMenuItemByTag(MenuItem menuItem, string sTag)
        {
            string itemTag = menuItem.Tag as string;
            if (itemTag != null && String.Compare(itemTag, sTag, true, CultureInfo.CurrentCulture) == 0)
                return menuItem;

            foreach (Object o in menuItem.Items)
            {
                MenuItem subItem = o as MenuItem;
                if (subItem == null)
                    continue;

                MenuItem item = FindMenuItemByTag(subItem, sTag);
                if (item != null)
                    return item;
            }

            return null;
        }

        private const string SnoopAssemblyName = "Snoop.dll";
        private static bool? mbHasSnoop;
        private static Assembly mSnoopAssembly;
        private static string msSupportDir;
        private static readonly string[] mImageFileExtensions = { ".jpg", ".bmp", ".ico", ".png", ".gif" };
        /// <summary>
        /// Keyed as "&lt;extension&gt;_&lt;True|False&gt;". It gains one entry for each new key
        /// that produced an icon, and nothing here removes entries.
        /// </summary>
        private static Dictionary<string, ImageSource> mFileImages = new Dictionary<string, ImageSource>();
    }
}
