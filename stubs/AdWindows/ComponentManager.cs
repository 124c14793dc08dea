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
                        .SelectMany(p => p.Source.Items).FirstOrDefault(i => i.Cookie == cookie)
                    : null;
                if (item != null)
                    return item;
            }
            return null;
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
    public enum QuickAccessStandardCommands { None, New, Open, Save, Undo, Redo, Print }

    /// <summary>A button with a drop-down of its history (the undo and redo stacks).</summary>
    public class ToolBarHistoryButton : RibbonButton
    {
        public bool EnableUsingCommandHandler { get; set; }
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

    public class QuickAccessToolBarSource
    {
        readonly Dictionary<QuickAccessStandardCommands, RibbonItem> mStandard = new Dictionary<QuickAccessStandardCommands, RibbonItem>();

        public QuickAccessToolBarSource()
        {
            foreach (QuickAccessStandardCommands cmd in new[] { QuickAccessStandardCommands.New,
                QuickAccessStandardCommands.Open, QuickAccessStandardCommands.Save })
                AddStandardItem(new RibbonButton { Id = StandardCommandId(cmd), Text = cmd.ToString() });
            AddStandardItem(new QuickAccessUndoButton { Id = StandardCommandId(QuickAccessStandardCommands.Undo), Text = "Undo" });
            AddStandardItem(new QuickAccessRedoButton { Id = StandardCommandId(QuickAccessStandardCommands.Redo), Text = "Redo" });
        }

        public RibbonItemCollection Items { get; } = new RibbonItemCollection();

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

        public void RemoveStandardItem(RibbonItem item)
        {
            mStandard.Remove(StandardCommandOf(item));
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
