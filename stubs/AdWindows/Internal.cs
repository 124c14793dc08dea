// Stand-in for the ribbon framework (AdWindows): its internal window types and the info center's
// connector interface.
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Windows;

namespace Autodesk.Internal.Windows
{
    public enum RibbonDock { Top, Left, Right, Bottom, Floating }

    [Flags]
    public enum RibbonLockModes { None = 0, DockedPanels = 1, FloatingPanels = 2, Tabs = 4 }

    public class Theme
    {
        public Theme(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public static class Themes
    {
        public static Theme Dark { get; } = new Theme("Dark");
        public static Theme Light { get; } = new Theme("Light");
    }

    public enum RibbonContextMenuTarget { RibbonTabHeader, Panel, PanelCollapsed, PanelExtension, Item }

    public class RibbonContextMenuEventArgs : EventArgs
    {
        public RibbonContextMenuEventArgs(RibbonContextMenuTarget target, ContextMenu menu, RibbonPanel panel)
        {
            Target = target;
            ContextMenu = menu;
            Panel = panel;
        }

        public RibbonContextMenuTarget Target { get; private set; }
        public ContextMenu ContextMenu { get; private set; }
        public RibbonPanel Panel { get; private set; }
    }

    public class RibbonHostWindowSizeEventArgs : EventArgs
    {
        public RibbonHostWindowSizeEventArgs(Size size)
        {
            Size = size;
        }

        public Size Size { get; private set; }
    }

    public interface IRibbonControlHostWindow
    {
        event EventHandler Destroy;
        event EventHandler<RibbonHostWindowSizeEventArgs> HostSizeChanged;
        event EventHandler Moved;
    }

    /// <summary>A tooltip whose content may be a UriKey into a XAML file of tooltips.</summary>
    public class ToolTip : System.Windows.Controls.ToolTip
    {
        public Uri HelpSource { get; set; }
        public string HelpTopic { get; set; }
        public bool IsHelpEnabled { get; set; }

        public object ContentSource
        {
            get { return Content; }
            set
            {
                var key = value as UriKey;
                Content = key == null ? value : ((ResourceDictionary)System.Windows.Markup.XamlReader.Load(
                    System.Xml.XmlReader.Create(key.Uri.LocalPath)))[key.Key];
            }
        }

        public void Show()
        {
            IsOpen = true;
        }

        /// <summary>Closes the tooltip; at once, or when its close delay has passed.</summary>
        public void Close(bool bImmediately)
        {
            if (bImmediately)
                IsOpen = false;
            else
                Dispatcher.BeginInvoke(new Action(() => IsOpen = false), System.Windows.Threading.DispatcherPriority.Background);
        }
    }

    public class RibbonItemSelectionChangedEventArgs : EventArgs
    {
        public RibbonItemSelectionChangedEventArgs(RibbonItem oldItem, RibbonItem newItem)
        {
            OldSelectedItem = oldItem;
            NewSelectedItem = newItem;
        }

        public RibbonItem OldSelectedItem { get; private set; }
        public RibbonItem NewSelectedItem { get; private set; }
    }

    public class RibbonPanelPreviewControl : Control
    {
        RibbonItem mSelectedItem;

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source",
            typeof(RibbonPanelSource), typeof(RibbonPanelPreviewControl));

        public RibbonPanelSource Source
        {
            get { return (RibbonPanelSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public event EventHandler<RibbonItemSelectionChangedEventArgs> SelectedItemChanged;

        public RibbonItem SelectedItem
        {
            get { return mSelectedItem; }
            set
            {
                RibbonItem old = mSelectedItem;
                mSelectedItem = value;
                if (SelectedItemChanged != null && !ReferenceEquals(old, value))
                    SelectedItemChanged(this, new RibbonItemSelectionChangedEventArgs(old, value));
            }
        }
    }

    /// <summary>A window that floats ribbon content, with its own frame buttons.</summary>
    public class FloatingFrame : Window
    {
        public RibbonCommandItemCollection FrameButtons { get; } = new RibbonCommandItemCollection();
        public bool ExpandOnMouseOver { get; set; }

        public void ShowWindow()
        {
            Show();
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (ExpandOnMouseOver)
                Expand();
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (ExpandOnMouseOver)
                Contract();
        }

        /// <summary>What a frame button's click does.</summary>
        public void ExecuteFrameButton(RibbonCommandItem button)
        {
            OnFrameButtonCommand(button);
        }

        protected virtual void OnFrameButtonCommand(object parameter) { }
        protected virtual void Expand() { }
        protected virtual void Contract() { }
    }

    /// <summary>Shows the list of the hidden dialogs of an application; Save forgets those unchecked.</summary>
    public class HideableDialogSettingsControl : ContentControl
    {
        public string DefaultApplication { get; set; }
        public ListBox List { get; } = new ListBox { SelectionMode = SelectionMode.Multiple };

        public HideableDialogSettingsControl()
        {
            Content = List;
            foreach (string id in TaskDialog.HideableDialogSettingsDictionary.Keys)
                List.SelectedItems.Add(List.Items[List.Items.Add(id)]);
        }

        public void Save()
        {
            foreach (string id in List.Items.Cast<string>().Where(i => !List.SelectedItems.Contains(i)))
                TaskDialog.HideableDialogSettingsDictionary.Remove(id);
        }
    }
}

namespace Autodesk.Internal.InfoCenter
{
    public class ProductProfile
    {
        public string ProductHKCUPath { get; set; }
        public string ProductHKLMPath { get; set; }
        public string Locale { get; set; }
        public string SerialNumber { get; set; }
        public string ProductPath { get; set; }
        public string ProductNameVersion { get; set; }
        public string ProductName { get; set; }
        public string UserDataFilePath { get; set; }
        public string ProductMsiGuid { get; set; }
    }

    public interface ICommunicationCenterConnector
    {
        ProductProfile GetProductProfile();
        string ProductRootKey { get; }
        string SubAwareClientInfo { get; }
        void LaunchSubAwareModule(short resReqId, string CourseId, string ModuleId);
        CultureInfo CurrentUICulture();
        string CurrentProfileKey { get; }
        string SubAwareServiceUrl { get; }
        string SearchServiceUrl { get; }
        event EventHandler<EventArgs> CurrentProfileChanged;
    }
}
