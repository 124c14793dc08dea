// Stand-in for the ribbon framework (AdWindows): task dialogs. A dialog is shown with the plainest
// WPF call, a message box; a hideable dialog that the user chose to hide answers its remembered result.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace Autodesk.Windows
{
    public enum TaskDialogIcon { None, Warning, Error, Information, Shield, TaskDialogIconInformation = Information }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    public enum TaskDialogNotification { Created, ButtonClicked, HyperlinkClicked, Timer, Destroyed }

    public class TaskDialogButton
    {
        public int ButtonId { get; set; }
        public string ButtonText { get; set; }
    }

    public class ActiveTaskDialog { }

    public class TaskDialogCallbackArgs : EventArgs
    {
        public TaskDialogNotification Notification { get; set; }
        public int ButtonId { get; set; }
        public string Hyperlink { get; set; }
    }

    public delegate bool TaskDialogCallback(ActiveTaskDialog dialog, TaskDialogCallbackArgs args, object callbackData);

    /// <summary>Remembers, per hideable dialog, the result it answers while hidden.</summary>
    public class HideableDialogSettingsDictionary : Dictionary<string, int>
    {
        public string Save()
        {
            return string.Concat(this.Select(p => new XElement("Dialog", new XAttribute("Id", p.Key),
                new XAttribute("Result", p.Value)).ToString(SaveOptions.DisableFormatting)));
        }

        public void Load(string xml)
        {
            Clear();
            foreach (XElement e in XElement.Parse("<Dialogs>" + xml + "</Dialogs>").Elements("Dialog"))
                this[(string)e.Attribute("Id")] = (int)e.Attribute("Result");
        }
    }

    public class TaskDialog
    {
        public static HideableDialogSettingsDictionary HideableDialogSettingsDictionary { get; } = new HideableDialogSettingsDictionary();

        /// <summary>Names a hideable dialog; empty for one that always shows.</summary>
        public string Id { get; set; }
        public bool AllowDialogCancellation { get; set; }
        public TaskDialogIcon MainIcon { get; set; }
        public TaskDialogIcon FooterIcon { get; set; }
        public int DefaultButton { get; set; }
        public string WindowTitle { get; set; }
        public int WidthInXP { get; set; }
        public bool EnableHyperlinks { get; set; }
        public string ExpandedControlText { get; set; }
        public string CollapsedControlText { get; set; }
        public bool UseCommandLinks { get; set; }
        public string MainInstruction { get; set; }
        public string ContentText { get; set; }
        public string FooterText { get; set; }
        public string VerificationText { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }
        public List<TaskDialogButton> Buttons { get; } = new List<TaskDialogButton>();
        public TaskDialogCallback Callback { get; set; }
        public object CallbackData { get; set; }

        public static TaskDialog CreateFromFile(Uri resource, string key)
        {
            return CreateFromFile(resource, key, null);
        }

        /// <summary>The dialog kept under key in the XAML resource, each %Name% in its texts replaced.</summary>
        public static TaskDialog CreateFromFile(Uri resource, string key, Dictionary<string, string> replacements)
        {
            var dictionary = (ResourceDictionary)Application.LoadComponent(resource);
            var dialog = (TaskDialog)dictionary[key];
            if (dialog == null)
                throw new ArgumentException("No task dialog under " + key);
            if (replacements != null)
                dialog.Replace(replacements);
            return dialog;
        }

        public void Replace(Dictionary<string, string> replacements)
        {
            Func<string, string> fill = s =>
            {
                if (s != null)
                    foreach (KeyValuePair<string, string> r in replacements)
                        s = s.Replace("%" + r.Key + "%", r.Value);
                return s;
            };
            WindowTitle = fill(WindowTitle);
            MainInstruction = fill(MainInstruction);
            ContentText = fill(ContentText);
            FooterText = fill(FooterText);
            foreach (TaskDialogButton button in Buttons)
                button.ButtonText = fill(button.ButtonText);
        }

        /// <summary>The id of the button chosen: 1 for OK, 2 for Cancel, or the default button.</summary>
        public int Show(IntPtr owner)
        {
            int result;
            if (!string.IsNullOrEmpty(Id) && HideableDialogSettingsDictionary.TryGetValue(Id, out result))
                return result;
            string text = string.Join("\n\n", new[] { MainInstruction, ContentText }
                .Concat(Buttons.Select(b => b.ButtonId + ": " + b.ButtonText)).Where(s => !string.IsNullOrEmpty(s)));
            bool bCancel = AllowDialogCancellation || (CommonButtons & TaskDialogCommonButtons.Cancel) != 0;
            MessageBoxResult answer = MessageBox.Show(text, WindowTitle, bCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK);
            return answer == MessageBoxResult.Cancel ? 2 : DefaultButton != 0 ? DefaultButton : 1;
        }
    }
}
