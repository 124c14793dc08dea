// Stand-in for the ribbon framework (AdWindows): the global services and the quick-access toolbar.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using Autodesk.Windows.ToolBars;

namespace Autodesk.Windows
{
    public interface IComponentHostService
    {
        void InvokeHelp(object sender);
    }

    public interface IPersistentObjectSource
    {
        object GetObjectFromCookie(string cookie);
        string GetCookieForObject(object obj);
    }

    public class ToolTipSettings
    {
        public Collection<Uri> ContentSources { get; } = new Collection<Uri>();
        public bool IsEnabled { get; set; } = true;
        public bool IsProgressiveDisplayEnabled { get; set; } = true;
        public bool ShowOnDisabled { get; set; }
        public bool ShowShortcut { get; set; } = true;
    }

    public static class ComponentManager
    {
        static readonly List<object> sPersistentObjectSources = new List<object>();
        static readonly HashSet<RibbonItem> sToolTipsShown = new HashSet<RibbonItem>();

        public const string RibbonItemDragFormat = "RibbonItemCollection";

        public static ICommand CommandHandler { get; set; }
        public static IComponentHostService HostService { get; set; }
        public static ToolTipSettings ToolTipSettings { get; } = new ToolTipSettings();
        public static RibbonControl Ribbon { get; set; }
        public static ApplicationMenu ApplicationMenu { get; } = new ApplicationMenu();
        public static IntPtr ApplicationWindow { get; set; }
        public static RibbonMenuButton HelpButton { get; } = new RibbonMenuButton { Id = "ID_Help" };
        public static QuickAccessToolBarSource QuickAccessToolBar { get; } = new QuickAccessToolBarSource();
        public static Autodesk.Internal.Windows.Theme CurrentTheme { get; set; } = Autodesk.Internal.Windows.Themes.Light;
        public static Autodesk.Internal.InfoCenter.PaletteMgr InfoCenterPaletteManager { get; } = new Autodesk.Internal.InfoCenter.PaletteMgr();
        /// <summary>The window that holds the info center's toolbar, once the host has created it.</summary>
        public static System.Windows.Interop.HwndSource InfoCenterToolBarHost { get; set; }
        /// <summary>Whether the customer involvement program collects usage.</summary>
        public static bool IsCIPEnabled { get; set; }
        /// <summary>True while the Alt key tips are shown on the ribbon.</summary>
        public static bool AreKeyTipsVisible { get; private set; }

        const uint WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105, VK_MENU = 0x12, VK_ESCAPE = 0x1B;

        /// <summary>
        /// Lets the ribbon see a key message before the host: Alt shows and hides the key tips, Escape
        /// hides them. True when the ribbon used the message.
        /// </summary>
        public static bool ProcessKey(uint msg, IntPtr wParam, IntPtr lParam, IntPtr hwnd)
        {
            uint key = (uint)wParam.ToInt64();
            if (msg == WM_SYSKEYUP && key == VK_MENU)
            {
                AreKeyTipsVisible = !AreKeyTipsVisible;
                return true;
            }
            if (AreKeyTipsVisible && (msg == WM_KEYDOWN || msg == WM_SYSKEYDOWN) && key == VK_ESCAPE)
            {
                AreKeyTipsVisible = false;
                return true;
            }
            return false;
        }

        public static event EventHandler ToolTipOpened;
        public static event EventHandler ToolTipClosed;

        /// <summary>Raised as an item's tooltip opens; IsFirstTime only on its first opening.</summary>
        public static void OpenToolTip(RibbonItem item)
        {
            var args = new RibbonItemToolTipEventArgs(item, sToolTipsShown.Add(item));
            if (ToolTipOpened != null)
                ToolTipOpened(null, args);
        }

        public static void CloseToolTip(RibbonItem item)
        {
            if (ToolTipClosed != null)
                ToolTipClosed(null, new RibbonItemToolTipEventArgs(item, false));
        }

        public static void AddPersistentObjectSource(object source)
        {
            sPersistentObjectSources.Add(source);
        }

        public static void RemovePersistentObjectSource(object source)
        {
            sPersistentObjectSources.Remove(source);
        }

        /// <summary>The item a saved cookie names, from the registered sources (a ribbon's tabs or an IPersistentObjectSource).</summary>
        public static RibbonItem FindObjectFromCookie(string cookie)
        {
            foreach (object source in sPersistentObjectSources)
            {
                var persistent = source as IPersistentObjectSource;
                var ribbon = source as RibbonControl;
                RibbonItem item = persistent != null ? persistent.GetObjectFromCookie(cookie) as RibbonItem
                    : ribbon != null ? ribbon.Tabs.SelectMany(t => t.Panels).Where(p => p.Source != null)
                        .SelectMany(p => WithSubItems(p.Source.Items)).FirstOrDefault(i => i.Cookie == cookie)
                    : null;
                if (item != null)
                    return item;
            }
            return null;
        }

        /// <summary>The items and, depth first, those inside their split, list and menu buttons and menu items.</summary>
        static IEnumerable<RibbonItem> WithSubItems(IEnumerable<RibbonItem> items)
        {
            foreach (RibbonItem item in items)
            {
                yield return item;
                var list = item as RibbonListButton;
                var menu = item as RibbonMenuItem;
                RibbonItemCollection subItems = list != null ? list.Items : menu != null ? menu.Items : null;
                if (subItems != null)
                    foreach (RibbonItem subItem in WithSubItems(subItems))
                        yield return subItem;
            }
        }

        /// <summary>The application frame's state: the quick-access toolbar's, as XML text.</summary>
        public static string SaveState()
        {
            return new XElement("ApplicationFrame", XElement.Parse(QuickAccessToolBar.SaveState()))
                .ToString(SaveOptions.DisableFormatting);
        }

        public static void LoadState(string state)
        {
            if (string.IsNullOrEmpty(state))
                return;
            XElement qat = XElement.Parse(state).Element("QuickAccessToolBar");
            if (qat != null)
                QuickAccessToolBar.LoadState(qat.ToString(SaveOptions.DisableFormatting));
        }
    }
}

namespace Autodesk.Windows.ToolBars
{
    /// <summary>The standard commands; as flags they say which the toolbar shows by default.</summary>
    [Flags]
    public enum QuickAccessStandardCommands
    {
        None = 0, NewDrawing = 1, OpenDrawing = 2, Save = 4, Print = 8, SaveAs = 16, Undo = 32, Redo = 64,
        New = NewDrawing, Open = OpenDrawing
    }

    /// <summary>A button with a drop-down of its history (the undo and redo stacks).</summary>
    public class ToolBarHistoryButton : RibbonButton
    {
        bool mbAsking;

        /// <summary>While set, IsEnabled is what the command handler's CanExecute says of the button.</summary>
        public bool EnableUsingCommandHandler { get; set; }

        public override bool IsEnabled
        {
            get
            {
                if (!EnableUsingCommandHandler || CommandHandler == null || mbAsking)
                    return base.IsEnabled;
                mbAsking = true;
                try { return CommandHandler.CanExecute(this); }
                finally { mbAsking = false; }
            }
            set { base.IsEnabled = value; }
        }
        public IEnumerable ItemsSource { get; set; }
        /// <summary>How many history entries, from the top, are selected in the drop-down.</summary>
        public int SelectionCount { get; set; }

        public event EventHandler DropDownOpening;
        public event EventHandler DropDownClosed;

        public void OpenDropDown()
        {
            if (DropDownOpening != null)
                DropDownOpening(this, EventArgs.Empty);
        }

        public void CloseDropDown()
        {
            if (DropDownClosed != null)
                DropDownClosed(this, EventArgs.Empty);
            SelectionCount = 0;
        }

        public IEnumerable<object> GetSelectedItems(RibbonItem item)
        {
            return (ItemsSource ?? new object[0]).Cast<object>().Take(SelectionCount).ToList();
        }
    }

    public class QuickAccessUndoButton : ToolBarHistoryButton { }
    public class QuickAccessRedoButton : ToolBarHistoryButton { }

    public class QuickAccessToolBarSource : System.ComponentModel.INotifyPropertyChanged
    {
        bool mbMultipleUndo = true, mbMultipleRedo = true;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        readonly Dictionary<QuickAccessStandardCommands, RibbonItem> mStandard = new Dictionary<QuickAccessStandardCommands, RibbonItem>();

        public QuickAccessToolBarSource()
        {
            foreach (QuickAccessStandardCommands cmd in new[] { QuickAccessStandardCommands.NewDrawing,
                QuickAccessStandardCommands.OpenDrawing, QuickAccessStandardCommands.Save,
                QuickAccessStandardCommands.Print, QuickAccessStandardCommands.SaveAs })
            {
                mStandard[cmd] = new RibbonButton { Id = StandardCommandId(cmd), Text = cmd.ToString() };
                if ((DefaultCommands & cmd) != 0)
                    Items.Add(mStandard[cmd]);
            }
            AddStandardItem(new QuickAccessUndoButton { Id = StandardCommandId(QuickAccessStandardCommands.Undo), Text = "Undo" });
            AddStandardItem(new QuickAccessRedoButton { Id = StandardCommandId(QuickAccessStandardCommands.Redo), Text = "Redo" });
        }

        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
        public QuickAccessStandardCommands DefaultCommands { get; set; } =
            QuickAccessStandardCommands.NewDrawing | QuickAccessStandardCommands.OpenDrawing | QuickAccessStandardCommands.Save;
        public bool MultipleUndo
        {
            get { return mbMultipleUndo; }
            set { if (mbMultipleUndo != value) { mbMultipleUndo = value; Changed("MultipleUndo"); } }
        }

        public bool MultipleRedo
        {
            get { return mbMultipleRedo; }
            set { if (mbMultipleRedo != value) { mbMultipleRedo = value; Changed("MultipleRedo"); } }
        }

        /// <summary>Where the toolbar stands: above the ribbon, or below it.</summary>
        public bool IsAboveRibbon { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public Autodesk.Internal.Windows.Theme Theme { get; set; }

        void Changed(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        public bool AreCustomizeVisibilityItemPositionsFixed { get; set; }
        /// <summary>The command the toolbar's customize menu offers, shown when HasCustomizeCommand.</summary>
        public RibbonCommandItem CustomizeCommand { get; set; }
        public bool HasCustomizeCommand { get; set; }

        /// <summary>Gives a standard command its handler, making the command when it is not there yet.</summary>
        public void SetStandardCommand(QuickAccessStandardCommands cmd, ICommand handler)
        {
            var item = FindStandardCommand(cmd) as RibbonCommandItem;
            if (item == null)
                InsertStandardItem(cmd, item = new RibbonButton { Id = StandardCommandId(cmd), Text = cmd.ToString() });
            item.CommandHandler = handler;
        }

        public static string StandardCommandId(QuickAccessStandardCommands cmd)
        {
            return "ID_QAT_" + cmd;
        }

        public RibbonItem FindStandardCommand(QuickAccessStandardCommands cmd)
        {
            RibbonItem item;
            return mStandard.TryGetValue(cmd, out item) ? item : null;
        }

        static QuickAccessStandardCommands StandardCommandOf(RibbonItem item)
        {
            foreach (QuickAccessStandardCommands cmd in Enum.GetValues(typeof(QuickAccessStandardCommands)))
                if (item.Id == StandardCommandId(cmd))
                    return cmd;
            return QuickAccessStandardCommands.None;
        }

        /// <summary>Adds a standard command, known by its Id, at the end of the toolbar.</summary>
        public void AddStandardItem(RibbonItem item)
        {
            InsertStandardItem(StandardCommandOf(item), item);
        }

        public void InsertStandardItem(QuickAccessStandardCommands cmd, RibbonItem item)
        {
            if (cmd == QuickAccessStandardCommands.None)
                throw new ArgumentException("Not a standard command: " + item.Id);
            mStandard[cmd] = item;
            if (!Items.Contains(item))
                Items.Add(item);
        }

        /// <summary>Takes the item off the toolbar and forgets whichever standard command it stands for.</summary>
        public void RemoveStandardItem(RibbonItem item)
        {
            foreach (QuickAccessStandardCommands cmd in mStandard.Where(p => p.Value == item).Select(p => p.Key).ToList())
                mStandard.Remove(cmd);
            Items.Remove(item);
        }

        /// <summary>The toolbar's items by cookie, with their visibility, as XML text.</summary>
        public string SaveState()
        {
            return new XElement("QuickAccessToolBar", Items.Select(i => new XElement("Item",
                new XAttribute("Cookie", i.Cookie ?? ""), new XAttribute("IsVisible", i.IsVisible))))
                .ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Lays the toolbar out as saved; items not on it are found through ComponentManager's sources.</summary>
        public void LoadState(string state)
        {
            if (string.IsNullOrEmpty(state))
                return;
            var items = new List<RibbonItem>();
            foreach (XElement saved in XElement.Parse(state).Elements("Item"))
            {
                string cookie = (string)saved.Attribute("Cookie");
                RibbonItem item = Items.FirstOrDefault(i => i.Cookie == cookie) ?? ComponentManager.FindObjectFromCookie(cookie);
                if (item == null)
                    continue;
                item.IsVisible = (bool)saved.Attribute("IsVisible");
                items.Add(item);
            }
            Items.Clear();
            foreach (RibbonItem item in items)
                Items.Add(item);
        }
    }
}
