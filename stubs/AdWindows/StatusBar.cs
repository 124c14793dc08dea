// Stand-in for the ribbon framework (AdWindows): the toolbar trays and sources that make up the
// status bars, the progress bar, and the info center's palette manager and event arguments.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Internal.Windows.ToolBars;

namespace Autodesk.Internal.Windows.ToolBars
{
    public enum ToolBarThemes { PrimaryStatusBar, SecondaryStatusBar }
}

namespace Autodesk.Windows.ToolBars
{
    /// <summary>How a tray shares its width: equally, or by its sources' priorities.</summary>
    public enum ResizeStyle { ResizeEqually, ResizeByPriority }

    /// <summary>One section of a tray: its items, alignment and the priority it keeps its width with.</summary>
    public class ToolBarSource
    {
        public string Id { get; set; }
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public int ResizePriority { get; set; }
        public ToolBarThemes Theme { get; set; }
    }

    public class StatusBarSource : ToolBarSource
    {
        public bool CanUserControlContent { get; set; } = true;
    }

    public class ToolBarTraySource
    {
        public ObservableCollection<ToolBarSource> Items { get; } = new ObservableCollection<ToolBarSource>();
        public ToolBarThemes Theme { get; set; }
        public ResizeStyle ResizeStyle { get; set; }
    }

    /// <summary>A status bar's tray; the host window shows one tray at a time.</summary>
    public class StatusBarTraySource : ToolBarTraySource
    {

        /// <summary>Makes target show tray in place of what it showed.</summary>
        public static void ApplySource(object target, StatusBarTraySource tray)
        {
            var control = target as System.Windows.Controls.ContentControl;
            if (control != null)
                control.Content = tray;
        }

        /// <summary>Puts target at the root of the host window, so the window shows the status bar.</summary>
        public static void ApplyRootVisual(HwndSource source, object target)
        {
            source.RootVisual = target as System.Windows.Media.Visual;
        }
    }

    /// <summary>A progress bar item: its value runs from MinimumValue to MaximumValue.</summary>
    public class ProgressBarSource : RibbonItem
    {
        public string CurrentOperation { get; set; }
        public double MinimumValue { get; set; }
        public double MaximumValue { get; set; } = 100;
        public double CurrentValue { get; set; }
        public bool HasCancelButton { get; set; }

        public event EventHandler<EventArgs> CancelButtonPressed;

        /// <summary>What the cancel button's click does.</summary>
        public void PressCancelButton()
        {
            if (HasCancelButton && CancelButtonPressed != null)
                CancelButtonPressed(this, EventArgs.Empty);
        }
    }
}

namespace Autodesk.Internal.InfoCenter
{
    /// <summary>The info center's toolbar: its search box, its buttons and its settings.</summary>
    public class InfoToolbar : System.Windows.Controls.Control
    {
        /// <summary>What the toolbar asks of the host product: profile, culture, services.</summary>
        public ICommunicationCenterConnector Connector { get; set; }

        public event EventHandler<InfoToolbarItemClickedEventArgs> ItemClicked;
        public event EventHandler SettingsDialogLaunched;
        public event EventHandler<SearchLocationClickedEventArgs> SearchLocationClicked;

        public void ClickItem(int paletteIndex, string queryText)
        {
            if (ItemClicked != null)
                ItemClicked(this, new InfoToolbarItemClickedEventArgs { PaletteIndex = paletteIndex, QueryText = queryText });
        }

        public void LaunchSettingsDialog()
        {
            if (SettingsDialogLaunched != null)
                SettingsDialogLaunched(this, EventArgs.Empty);
        }

        public void ClickSearchLocation(SearchLocationClickedEventArgs args)
        {
            if (SearchLocationClicked != null)
                SearchLocationClicked(this, args);
        }
    }

    public class PaletteMgrConfiguration : System.ComponentModel.INotifyPropertyChanged
    {
        bool mbIsEnabledDidYouKnowBalloons = true;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public bool IsEnabledDidYouKnowBalloons
        {
            get { return mbIsEnabledDidYouKnowBalloons; }
            set
            {
                mbIsEnabledDidYouKnowBalloons = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsEnabledDidYouKnowBalloons"));
            }
        }
    }

    /// <summary>Shows the info center's balloons and palettes; a balloon's content is XAML text.</summary>
    public class PaletteMgr
    {
        public PaletteMgrConfiguration Configuration { get; } = new PaletteMgrConfiguration();
        public ObservableCollection<object> RssItems { get; } = new ObservableCollection<object>();
        public ObservableCollection<object> SearchItems { get; } = new ObservableCollection<object>();

        public event EventHandler<IcLaunchEventArgs> ItemLaunched;
        public event EventHandler ActivePaletteClosed;
        public event EventHandler ActivePalettePinToggled;

        /// <summary>What a click on a palette's item does.</summary>
        public void LaunchItem(IcLaunchEventArgs args)
        {
            if (ItemLaunched != null)
                ItemLaunched(this, args);
        }

        public void CloseActivePalette()
        {
            if (ActivePaletteClosed != null)
                ActivePaletteClosed(this, EventArgs.Empty);
        }

        public void ToggleActivePalettePin()
        {
            if (ActivePalettePinToggled != null)
                ActivePalettePinToggled(this, EventArgs.Empty);
        }

        /// <summary>The last balloon shown: its id, category, title and parsed content.</summary>
        public Tuple<string, string, string, object> LastBalloon { get; private set; }

        public void ShowBalloon(string id, string category, string title, string content)
        {
            if (!Configuration.IsEnabledDidYouKnowBalloons)
                return;
            LastBalloon = Tuple.Create(id, category, title, System.Windows.Markup.XamlReader.Parse(content));
        }
    }

    public class InfoToolbarItemClickedEventArgs : EventArgs
    {
        public int PaletteIndex { get; set; }
        public string QueryText { get; set; }
    }

    public class IcLaunchEventArgs : EventArgs
    {
        public string mIcType, mCategory, mGroup, mTitle, mUrl;
    }

    public class SearchLocationClickedEventArgs : EventArgs
    {
        public string QueryText { get; set; }
        public bool SearchAll { get; set; }
        public string SearchGroup { get; set; }
        public string SearchCategory { get; set; }
    }
}
