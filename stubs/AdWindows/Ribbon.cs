// Stand-in for the ribbon framework (AdWindows): the ribbon control, its tabs and panels, the
// application menu and its search. The control is a plain WPF Control; its state is XML text.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;
using Autodesk.Internal.Windows;

namespace Autodesk.Windows
{
    public class RibbonTabCollection : ObservableCollection<RibbonTab>
    {
        protected override void InsertItem(int index, RibbonTab item)
        {
            item.Owner = this;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, RibbonTab item)
        {
            item.Owner = this;
            base.SetItem(index, item);
        }
    }

    public class RibbonPanelCollection : ObservableCollection<RibbonPanel> { }

    [ContentProperty("Panels")]
    public class RibbonTab
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public bool IsContextualTab { get; set; }
        public bool IsVisible { get; set; } = true;
        bool mbIsActive;
        internal RibbonTabCollection Owner { get; set; }

        /// <summary>One tab of a ribbon is active: making this one active clears the others.</summary>
        public bool IsActive
        {
            get { return mbIsActive; }
            set
            {
                if (value && Owner != null)
                    foreach (RibbonTab tab in Owner)
                        tab.mbIsActive = false;
                mbIsActive = value;
            }
        }

        public bool IsPanelEnabled { get; set; } = true;
        public RibbonPanelCollection Panels { get; } = new RibbonPanelCollection();
    }

    [ContentProperty("Source")]
    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    [ContentProperty("Items")]
    public class RibbonPanelSource
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();

        public IEnumerable<RibbonItem> GetItemEnumerator()
        {
            return Items;
        }
    }

    [ContentProperty("Tabs")]
    public class RibbonControl : Control
    {
        public IRibbonControlHostWindow HostWindow { get; set; }
        public RibbonTabCollection Tabs { get; } = new RibbonTabCollection();
        public RibbonDock Dock { get; set; }
        public RibbonLockModes LockMode { get; set; }
        public bool IsPanelEnabled { get; set; } = true;
        public bool IsTabSwitchingEnabled { get; set; } = true;
        /// <summary>True while the ribbon is too narrow to show its panels whole.</summary>
        public bool IsTruncated { get; set; }

        /// <summary>The active tab: the one marked active among the visible tabs.</summary>
        public RibbonTab ActiveTab
        {
            get { return Tabs.FirstOrDefault(t => t.IsActive && t.IsVisible); }
        }

        public event EventHandler<RibbonContextMenuEventArgs> ContextMenuOpened;

        /// <summary>The first ribbon made is the application's ribbon.</summary>
        public RibbonControl()
        {
            if (ComponentManager.Ribbon == null)
                ComponentManager.Ribbon = this;
        }

        public RibbonTab FindTab(string id)
        {
            return Tabs.FirstOrDefault(t => t.Id == id);
        }

        /// <summary>Raised by the ribbon when it opens a context menu on one of its parts.</summary>
        public void RaiseContextMenuOpened(RibbonContextMenuEventArgs e)
        {
            if (ContextMenuOpened != null)
                ContextMenuOpened(this, e);
        }

        /// <summary>Each tab's visibility and the active tab, as XML text.</summary>
        public string SaveState()
        {
            return new XElement("Tabs", Tabs.Where(t => t.Id != null).Select(t => new XElement("Tab",
                new XAttribute("Id", t.Id), new XAttribute("IsVisible", t.IsVisible),
                new XAttribute("IsActive", t.IsActive)))).ToString(SaveOptions.DisableFormatting);
        }

        public void LoadState(string state)
        {
            if (string.IsNullOrEmpty(state))
                return;
            foreach (XElement saved in XElement.Parse(state).Elements("Tab"))
            {
                RibbonTab tab = FindTab((string)saved.Attribute("Id"));
                if (tab == null)
                    continue;
                tab.IsVisible = (bool)saved.Attribute("IsVisible");
                tab.IsActive = (bool)saved.Attribute("IsActive");
            }
        }
    }

    public class DocumentItem : RibbonItem
    {
        public string FullName { get; set; }
        public DateTime LastWriteTime { get; set; }
        public DateTime LastAccessTime { get; set; }
        public ulong FileSize { get; set; }
        public string Version { get; set; }
        public string LastSavedBy { get; set; }
        public string CurrentlyOpenBy { get; set; }
        public bool IsPinned { get; set; }
        public System.Windows.Media.ImageSource PreviewImage { get; set; }
        public virtual System.Windows.Media.ImageSource PreviewImageOverride { get { return PreviewImage; } }
    }

    [ContentProperty("Items")]
    public class MenuContent
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
        public RibbonItemCollection RecentDocuments { get; } = new RibbonItemCollection();
        public RibbonItemCollection OpenDocuments { get; } = new RibbonItemCollection();
    }

    public enum SearchResultSource { Ribbon, Menu }

    public class SearchResult
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string GroupName { get; set; }
        public string Path { get; set; }

        public void CopyFrom(RibbonItem item)
        {
            Id = item.Id;
            Text = item.Text;
            Name = item.Name;
            Tag = item.Tag;
        }
    }

    public interface ISearchResults
    {
        bool IsSearchCanceled { get; }
        void Add(SearchResult result);
    }

    public interface ISearchable
    {
        void Search(string searchText, ISearchResults feedback);
    }

    /// <summary>Collects what the searchables find, up to a limit.</summary>
    public class SearchResults : Collection<SearchResult>, ISearchResults
    {
        public int Limit { get; set; } = int.MaxValue;
        public bool IsSearchCanceled { get { return Count >= Limit; } }
    }

    public class ApplicationMenu
    {
        public event EventHandler<EventArgs> Opening;
        public event EventHandler<EventArgs> Closing;

        public MenuContent MenuContent { get; set; } = new MenuContent();
        public RibbonButton ExitButton { get; } = new RibbonButton { Id = "ID_Exit", Text = "Exit" };
        public bool IsSearchEnabled { get; set; }
        public Collection<ISearchable> SearchableContents { get; } = new Collection<ISearchable>();
        public DataTemplate SearchResultItemTemplate { get; set; }

        public void Open()
        {
            if (Opening != null)
                Opening(this, EventArgs.Empty);
        }

        public void Close()
        {
            if (Closing != null)
                Closing(this, EventArgs.Empty);
        }

        /// <summary>What the menu's search box finds: every searchable asked in turn.</summary>
        public SearchResults Search(string searchText)
        {
            var results = new SearchResults();
            if (IsSearchEnabled)
                foreach (ISearchable searchable in SearchableContents)
                    searchable.Search(searchText, results);
            return results;
        }

        /// <summary>The pinned recent documents, as XML text.</summary>
        public string SaveState()
        {
            return new XElement("Pinned", MenuContent.RecentDocuments.OfType<DocumentItem>().Where(d => d.IsPinned)
                .Select(d => new XElement("Document", d.FullName))).ToString(SaveOptions.DisableFormatting);
        }

        public void LoadState(string state)
        {
            if (string.IsNullOrEmpty(state))
                return;
            var pinned = new HashSet<string>(XElement.Parse(state).Elements("Document").Select(e => e.Value));
            foreach (DocumentItem document in MenuContent.RecentDocuments.OfType<DocumentItem>())
                document.IsPinned = pinned.Contains(document.FullName);
        }
    }
}
