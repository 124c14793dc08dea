// Stand-in for the ribbon framework (AdWindows): task dialogs. A dialog is shown in a plain WPF window
// with its buttons; a hideable dialog that the user chose to hide answers its remembered result.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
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

        static readonly KeyValuePair<TaskDialogCommonButtons, int>[] sCommonButtonIds = {
            new KeyValuePair<TaskDialogCommonButtons, int>(TaskDialogCommonButtons.Ok, 1),
            new KeyValuePair<TaskDialogCommonButtons, int>(TaskDialogCommonButtons.Yes, 6),
            new KeyValuePair<TaskDialogCommonButtons, int>(TaskDialogCommonButtons.No, 7),
            new KeyValuePair<TaskDialogCommonButtons, int>(TaskDialogCommonButtons.Retry, 4),
            new KeyValuePair<TaskDialogCommonButtons, int>(TaskDialogCommonButtons.Cancel, 2),
            new KeyValuePair<TaskDialogCommonButtons, int>(TaskDialogCommonButtons.Close, 8) };

        /// <summary>
        /// Shows the dialog in a plain window and returns the id of the button clicked (2 when it is
        /// closed without one). A checked verification box hides a dialog with an Id from then on.
        /// </summary>
        public int Show(IntPtr owner)
        {
            int result;
            if (!string.IsNullOrEmpty(Id) && HideableDialogSettingsDictionary.TryGetValue(Id, out result))
                return result;
            result = 2;
            // The dialog is drawn here as a plain WPF window. MainIcon, FooterIcon, FooterText,
            // the expanded and collapsed control texts, UseCommandLinks and
            // AllowDialogCancellation are never used, and the close box always works and answers
            // 2. The real class shows the Win32 task dialog instead, which draws the icons,
            // footer, expander and command links, and lets the dialog be cancelled only when
            // cancellation is allowed or a Cancel button is present.
            var window = new Window { Title = WindowTitle, SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            new WindowInteropHelper(window).Owner = owner;
            var panel = new StackPanel { Margin = new Thickness(12), MaxWidth = WidthInXP > 0 ? WidthInXP : 500 };
            window.Content = panel;
            if (!string.IsNullOrEmpty(MainInstruction))
                panel.Children.Add(new TextBlock { Text = MainInstruction, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap });
            if (!string.IsNullOrEmpty(ContentText))
                panel.Children.Add(ContentBlock());
            var verification = new CheckBox { Content = VerificationText, Margin = new Thickness(0, 8, 0, 0) };
            if (!string.IsNullOrEmpty(VerificationText))
                panel.Children.Add(verification);
            var buttons = new WrapPanel { HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            panel.Children.Add(buttons);
            var choices = Buttons.Select(b => new KeyValuePair<int, string>(b.ButtonId, b.ButtonText)).Concat(sCommonButtonIds
                .Where(c => (CommonButtons & c.Key) != 0).Select(c => new KeyValuePair<int, string>(c.Value, c.Key.ToString())));
            foreach (KeyValuePair<int, string> choice in choices)
            {
                int id = choice.Key;
                var button = new Button { Content = choice.Value, MinWidth = 75, Margin = new Thickness(4, 0, 0, 0),
                    IsDefault = id == DefaultButton, IsCancel = id == 2 };
                button.Click += (sender, e) =>
                {
                    result = id;
                    if (verification.IsChecked == true && !string.IsNullOrEmpty(Id))
                        HideableDialogSettingsDictionary[Id] = id;
                    window.Close();
                };
                if (id == DefaultButton)
                    window.Loaded += (sender, e) => button.Focus();
                buttons.Children.Add(button);
            }
            window.ShowDialog();
            return result;
        }

        /// <summary>The content text; with EnableHyperlinks each &lt;A HREF="x"&gt;text&lt;/A&gt; is a link that the callback hears of.</summary>
        TextBlock ContentBlock()
        {
            var block = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 8, 0, 0) };
            string[] parts = EnableHyperlinks ? Regex.Split(ContentText, "<A\\s+HREF=\"([^\"]*)\">(.*?)</A>", RegexOptions.IgnoreCase)
                : new[] { ContentText };
            for (int i = 0; i < parts.Length; i += 3)
            {
                block.Inlines.Add(new Run(parts[i]));
                if (i + 2 >= parts.Length)
                    break;
                string target = parts[i + 1];
                var link = new Hyperlink(new Run(parts[i + 2]));
                link.Click += (sender, e) =>
                {
                    // In this stub, HyperlinkClicked is the only notification the callback ever
                    // gets, and its return value is ignored. The Win32 task dialog behind the real
                    // class also reports Created, ButtonClicked and Destroyed to the callback as
                    // the dialog is shown, clicked and closed.
                    if (Callback != null)
                        Callback(new ActiveTaskDialog(), new TaskDialogCallbackArgs { Notification = TaskDialogNotification.HyperlinkClicked, Hyperlink = target }, CallbackData);
                };
                block.Inlines.Add(link);
            }
            return block;
        }
    }
}
