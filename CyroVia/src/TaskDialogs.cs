/*
 * Shows TaskDialogs built in two ways: set property by property in code, or loaded by key from a
 * TaskDialogs.xaml resource with optional text replacements. It also opens a settings dialog for
 * hideable dialogs. Each Show call takes the native owner handle and blocks until the dialog
 * closes, and the returned button id is then reported through JanusUtil.ShowMessage. One dialog
 * gets a callback that reacts to hyperlink clicks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Interop;
using Autodesk.Windows;

namespace CyroVia
{
    public static class TaskDialogs
    {
        #region TaskDialog code sample

        public static void ShowUsingCode(IntPtr owner)
        {
            //Just another code sample.
            TaskDialog td = new TaskDialog();
            td.AllowDialogCancellation = true;
            td.MainIcon = TaskDialogIcon.Warning;
            td.FooterIcon = TaskDialogIcon.Error;
            // Refers to the custom button id 1001 added below, so the Replace all sheets link is
            // preselected.
            td.DefaultButton = 1001;
            td.WindowTitle = "Publish - Load Sheet List";
            td.WidthInXP = 500;
            td.EnableHyperlinks = true;
            td.ExpandedControlText = "Hide details";
            // With command links on, each custom button's text before the newline becomes the
            // link's main line and the rest its supplementary note.
            td.UseCommandLinks = true;
            td.CollapsedControlText = "Show details";
            td.MainInstruction = "One or more sheets are currently in the sheet list. What do you want to do? ";
            // Cancel is the only common button; together with AllowDialogCancellation, Escape or
            // the close box also dismiss the dialog.
            td.CommonButtons = TaskDialogCommonButtons.Cancel;

            TaskDialogButton tdOpen = new TaskDialogButton();
            // Custom ids start at 1001, apart from the small ids used by common buttons; Show
            // returns this id when the link is chosen.
            tdOpen.ButtonId = 1001;
            tdOpen.ButtonText =
            "Replace all sheets in the list\nThe sheets in the selected file will replace the sheets in the list.";
            td.Buttons.Add(tdOpen);

            TaskDialogButton tdNew = new TaskDialogButton();
            tdNew.ButtonId = 1002;
            tdNew.ButtonText =
            "Append sheets\nThe sheets in the selected file will be added to the sheets in the list.";
            td.Buttons.Add(tdNew);
            // Blocks until the dialog closes and returns the id of the button that closed it.
            int nResult = td.Show(owner);
            ShowResult(nResult);
        }

        #endregion

        #region Hideable dialog sample

        /// <summary>
        /// TaskDialog can be loaded from a xaml file.
        /// </summary>
        /// <param name="owner"></param>
        public static void ShowUsingResources(IntPtr owner)
        {
            // Each key names a placeholder in the xaml definition that is filled with the paired
            // value.
            Dictionary<string, string> replacements = new Dictionary<string, string>();
            replacements.Add("ItemType1", "fractions");
            replacements.Add("ItemType2", "tolerances");

            // AutoStackProperties is the key of the dialog entry inside the resource file.
            TaskDialog dialog = TaskDialog.CreateFromFile(new Uri("/CyroVia;component/Resources/TaskDialogs.xaml", UriKind.RelativeOrAbsolute), "AutoStackProperties", replacements);
            // Only this dialog gets the callback, so hyperlink clicks are reported only here.
            dialog.Callback = new TaskDialogCallback(TaskDialogCallback);
            int nResult = dialog.Show(owner);
            ShowResult(nResult);

        }

        // Dialog resources come from xaml.
        public static void ShowHideableDialog1(IntPtr owner)
        {
            TaskDialog td = TaskDialog.CreateFromFile(new Uri("/CyroVia;component/Resources/TaskDialogs.xaml", UriKind.RelativeOrAbsolute), "OpenHatchBoundary");
            int nResult = td.Show(owner);
            ShowResult(nResult);

        }

        // Dialog resources come from xaml.
        public static void ShowHideableDialog2(IntPtr owner)
        {
            TaskDialog td = TaskDialog.CreateFromFile(new Uri("/CyroVia;component/Resources/TaskDialogs.xaml", UriKind.RelativeOrAbsolute), "UnsavedChanges");
            int nResult = td.Show(owner);
            ShowResult(nResult);

        }

        // Dialog resources come from xaml, except a few replacements that come from code.
        public static void ShowHideableDialog3(IntPtr owner)
        {
            Dictionary<string, string> replacements = new Dictionary<string, string>();
            replacements.Add("ColorBookName", "PANTONE");

            TaskDialog td = TaskDialog.CreateFromFile(new Uri("/CyroVia;component/Resources/TaskDialogs.xaml", UriKind.RelativeOrAbsolute), "MissingColorBook", replacements);
            int nResult = td.Show(owner);
            ShowResult(nResult);
        }

        public static void ShowHideableDialogSettingsDialog(IntPtr owner)
        {
            // The owner is set through the interop helper because it is a native handle rather
            // than a WPF Window, which keeps the modal dialog tied to the host window.
            HideableSettingsDialog settingsDialog = new HideableSettingsDialog();
            WindowInteropHelper windowHelper = new WindowInteropHelper(settingsDialog);
            windowHelper.Owner = owner;
            settingsDialog.ShowDialog();
        }
        #endregion
        private static void ShowResult(int nId)
        {
            JanusUtil.ShowMessage(string.Format("Task dialog result: Button Id: {0}", nId));
        }

        /// <summary>
        /// Called when TaskDialog notifies something.
        /// </summary>
        /// <param name="dlg"></param>
        /// <param name="args"></param>
        /// <param name="userData"></param>
        /// <returns></returns>
        private static bool TaskDialogCallback(ActiveTaskDialog dlg, TaskDialogCallbackArgs args, object userData)
        {
            // Only hyperlink clicks are reported; every notification returns false.
            if (args.Notification == TaskDialogNotification.HyperlinkClicked)
                JanusUtil.ShowMessage("Hyperlink clicked");
            return false;
        }
    }

}
