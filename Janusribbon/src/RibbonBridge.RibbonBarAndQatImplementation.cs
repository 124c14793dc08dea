using System;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using CyroVia;

/// <summary>
/// The ribbon bar's creation, layout and state, and the quick-access toolbar's operations. The
/// ribbon bar's implementation holds its CRibbonControlBar at 0, the RibbonHwndSource slot at 4,
/// the CyroViaControl slot at 8, the dock state at 12, the docked thickness at 16 (0 while hidden),
/// the host services at 20 and their managed wrapper's slot at 24, the floating size at 44 and 48
/// and the screen DPI at 60 and 64.
/// </summary>
internal unsafe partial class RibbonBridge
{
    private const uint SWP_NOZORDER_NOACTIVATE = 0x14;

    // MFC's dock bar ids: the ribbon docked at the top, left, right or bottom of the frame.
    private const uint DockBarTop = 59419, DockBarLeft = 59420, DockBarRight = 59421, DockBarBottom = 59422;

    /// <summary>
    /// What the bar's constructor sets up before the window exists: its owner, the host services
    /// and the empty slots that CreateRibbonHost fills.
    /// </summary>
    internal static unsafe void InitializeRibbonControlBarImp(CRibbonControlBarImp* b, CRibbonControlBar* bar, CHostApplicationServices* services)
    {
        *(CRibbonControlBar**)b = bar;
        AllocHwndSourceHandle((HwndSourceHandle*)((byte*)b + 4));
        AllocRibbonControlHandle((RibbonControlHandle*)((byte*)b + 8));
        *(uint*)((byte*)b + 12) = DockBarTop;
        *(int*)((byte*)b + 16) = 0;
        *(CHostApplicationServices**)((byte*)b + 20) = SelectHostServices(services, *(CHostApplicationServices**)((byte*)b + 20));
        AllocInteropHandle((InteropHandle*)((byte*)b + 24));
        ResetLayout(b);
        ReadScreenDpi(b);
    }

    /// <summary>
    /// Creates the ribbon in a child window of the bar: the RibbonHwndSource, the CyroViaControl
    /// at its root, the handler that relays out on height changes, and the host's services for
    /// the ribbon's commands.
    /// </summary>
    internal static unsafe void CreateRibbonHost(CRibbonControlBarImp* b)
    {
        RaldeDexApplicationServices services = new RaldeDexApplicationServices();
        services.SetHostApplicationServices(*(CHostApplicationServices**)((byte*)b + 20));
        SetApplicationServices((InteropHandle*)((byte*)b + 24), services);
        CyroVia.Module.HostApplicationServices = GetApplicationServices((InteropHandle*)((byte*)b + 24));

        HwndSourceParameters parameters = new HwndSourceParameters("Ribbon");
        parameters.ParentWindow = (IntPtr)GetWindowHandle((CWnd*)*(CRibbonControlBar**)b);
        parameters.WindowStyle = WS_CHILD_VISIBLE;
        SetHwndSource((HwndSourceHandle*)((byte*)b + 4), new RibbonHwndSource(parameters));

        CyroViaControl ribbon = new CyroViaControl();
        SetRibbonControl((RibbonControlHandle*)((byte*)b + 8), ribbon);
        new RibbonEventHandler(b).Attach(ribbon);
        GetHostHwndSource((HwndSourceHandle*)((byte*)b + 4)).RootVisual = ribbon;
        SetDockState(b, *(uint*)((byte*)b + 12));
    }

    /// <summary>
    /// The bar's destructor: the ribbon's window goes and every slot is freed.
    /// </summary>
    internal static unsafe void DestructRibbonControlBarImp(CRibbonControlBarImp* b)
    {
        RibbonHwndSource source = GetHwndSource((HwndSourceHandle*)((byte*)b + 4));
        if (source != null)
            source.Dispose();
        FreeHwndSourceHandle((HwndSourceHandle*)((byte*)b + 4));
        FreeRibbonControlHandle((RibbonControlHandle*)((byte*)b + 8));
        FreeInteropHandle((InteropHandle*)((byte*)b + 24));
    }

    internal static Autodesk.Internal.Windows.RibbonDock ConvertDockState(uint nDockState)
    {
        switch (nDockState)
        {
            case DockBarTop:
                return Autodesk.Internal.Windows.RibbonDock.Top;
            case DockBarLeft:
                return Autodesk.Internal.Windows.RibbonDock.Left;
            case DockBarRight:
                return Autodesk.Internal.Windows.RibbonDock.Right;
            case DockBarBottom:
                return Autodesk.Internal.Windows.RibbonDock.Bottom;
            default:
                return Autodesk.Internal.Windows.RibbonDock.Floating;
        }
    }

    /// <summary>
    /// The ribbon's window fills the bar, and the ribbon is told the host window's new size.
    /// </summary>
    internal static unsafe void HandleRibbonSize(CRibbonControlBarImp* b, uint nType, int cx, int cy)
    {
        RibbonHwndSource source = GetHwndSource((HwndSourceHandle*)((byte*)b + 4));
        if (source != null)
            SetWindowPos((WindowHandle*)source.Handle.ToPointer(), null, 0, 0, cx, cy, SWP_NOZORDER_NOACTIVATE);
        if (GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) != null)
            GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).HostWindowResized(
                new Size(cx * 96.0 / *(int*)((byte*)b + 60), cy * 96.0 / *(int*)((byte*)b + 64)));
    }

    /// <summary>
    /// Called when the ribbon's size changes: its thickness across the dock in pixels (its width
    /// when docked left or right, else its height) becomes the docked size and the frame lays its
    /// bars out again.
    /// </summary>
    internal static unsafe void RelayoutRibbonControlBar(CRibbonControlBarImp* b)
    {
        if (GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
            return;
        CyroViaControl ribbon = GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8));
        double thickness = ribbon.ActualHeight;
        int dpiOffset = 64;
        if (*(uint*)((byte*)b + 12) == DockBarLeft || *(uint*)((byte*)b + 12) == DockBarRight)
        {
            thickness = ribbon.ActualWidth;
            dpiOffset = 60;
        }
        *(int*)((byte*)b + 16) = (int)Math.Ceiling(thickness * *(int*)((byte*)b + dpiOffset) / 96.0);
        UpdateControlBar((CControlBar*)*(CRibbonControlBar**)b);
    }

    /// <summary>
    /// The docked size: the full length along the side it is docked to when stretched, and the
    /// ribbon's thickness across it.
    /// </summary>
    internal static unsafe CSize* ResolveDockedSize(CRibbonControlBarImp* b, CSize* e, int bStretch, int bHorz)
    {
        int height = *(int*)((byte*)b + 16);
        if (bHorz != 0)
            SetSize(e, bStretch != 0 ? short.MaxValue : *(int*)((byte*)b + 44), height);
        else
            SetSize(e, height, bStretch != 0 ? short.MaxValue : *(int*)((byte*)b + 48));
        return e;
    }

    /// <summary>
    /// The ribbon takes the bar's whole client area.
    /// </summary>
    internal static unsafe void ResolveClientRect(CRibbonControlBarImp* b, CRect* rc)
    {
        GetClientRectOf((CWnd*)*(CRibbonControlBar**)b, AsRectStruct(rc));
    }

    /// <summary>
    /// The saved state's floating rectangle (left, top, right, bottom at 0 to 12) gives the
    /// floating size, and the int at 16 the docked height.
    /// </summary>
    internal static unsafe void RestoreState(CRibbonControlBarImp* b, RibbonControlBarInfo* ribbonState)
    {
        *(int*)((byte*)b + 44) = *(int*)((byte*)ribbonState + 8) - *(int*)ribbonState;
        *(int*)((byte*)b + 48) = *(int*)((byte*)ribbonState + 12) - *(int*)((byte*)ribbonState + 4);
        *(int*)((byte*)b + 16) = *(int*)((byte*)ribbonState + 16);
    }

    /// <summary>
    /// The reverse of RestoreState; the floating rectangle keeps its top-left corner.
    /// </summary>
    internal static unsafe void SaveState(CRibbonControlBarImp* b, RibbonControlBarInfo* ribbonState)
    {
        *(int*)((byte*)ribbonState + 8) = *(int*)ribbonState + *(int*)((byte*)b + 44);
        *(int*)((byte*)ribbonState + 12) = *(int*)((byte*)ribbonState + 4) + *(int*)((byte*)b + 48);
        *(int*)((byte*)ribbonState + 16) = *(int*)((byte*)b + 16);
    }

    internal static unsafe void ResetLayout(CRibbonControlBarImp* b)
    {
        RibbonControlBarInfo defaults;
        RestoreState(b, InitializeRibbonState(&defaults));
    }

    internal static unsafe void WriteContextualTabVisible(CRibbonControlBarImp* b, char* id, bool show)
    {
        if (GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) != null)
            GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).ShowContextualTab(WcharToString(id), show);
    }

    /// <summary>
    /// Loads the ribbon's tabs from the XAML file; what the file held before is saved into the
    /// state first.
    /// </summary>
    internal static unsafe void ApplyContextualTabFile(CRibbonControlBarImp* b, char* pszFile)
    {
        if (GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) != null)
            GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).Load(WcharToString(pszFile));
    }

    /// <summary>
    /// As ApplyContextualTabFile, but a file that can't be read or isn't a ribbon gives false.
    /// </summary>
    internal static unsafe bool TryApplyContextualTabFile(CRibbonControlBarImp* b, char* pszFile)
    {
        if (GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
            return false;
        try
        {
            ApplyContextualTabFile(b, pszFile);
            return true;
        }
        catch (System.IO.IOException)
        {
            return false;
        }
        catch (System.Xml.XmlException)
        {
            return false;
        }
        catch (System.Windows.Markup.XamlParseException)
        {
            return false;
        }
        catch (InvalidOperationException)
        {
            return false;
        }
    }

    // The quick-access toolbar's implementation holds its buttons' slots: a plain button at 0, a
    // toggle at 4, split buttons at 8 and 20, a checklist at 12, a menu button at 16 and the print
    // button at 24, then the window the toolbar's dialogs belong to at 28.

    internal static unsafe void InitializeQatImpl(CQuickAccessToolBarImp* implementation)
    {
        AllocRibbonButtonHandle((PlainButtonSlot*)implementation);
        AllocRibbonToggleButtonHandle((RibbonToggleButtonHandle*)((byte*)implementation + 4));
        AllocRibbonSplitButtonHandle((CommandItemSlot*)((byte*)implementation + 8));
        AllocRibbonChecklistButtonHandle((RibbonChecklistButtonHandle*)((byte*)implementation + 12));
        AllocRibbonMenuButtonHandle((RibbonMenuButtonHandle*)((byte*)implementation + 16));
        AllocRibbonSplitButtonHandle((CommandItemSlot*)((byte*)implementation + 20));
        AllocRibbonButtonHandle((PlainButtonSlot*)((byte*)implementation + 24));
        *(WindowHandle**)((byte*)implementation + 28) = null;
    }

    internal static unsafe void DestroyQatImpl(CQuickAccessToolBarImp* implementation)
    {
        FreeRibbonButtonHandle((PlainButtonSlot*)implementation);
        FreeRibbonToggleButtonHandle((RibbonToggleButtonHandle*)((byte*)implementation + 4));
        FreeRibbonSplitButtonHandle((CommandItemSlot*)((byte*)implementation + 8));
        FreeRibbonChecklistButtonHandle((RibbonChecklistButtonHandle*)((byte*)implementation + 12));
        FreeRibbonMenuButtonHandle((RibbonMenuButtonHandle*)((byte*)implementation + 16));
        FreeRibbonSplitButtonHandle((CommandItemSlot*)((byte*)implementation + 20));
        FreeRibbonButtonHandle((PlainButtonSlot*)((byte*)implementation + 24));
    }

    internal static unsafe void SetQatParentWindow(CQuickAccessToolBarImp* implementation, WindowHandle* hParent)
    {
        *(WindowHandle**)((byte*)implementation + 28) = hParent;
    }

    internal static unsafe void ClearQatItems(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.Items.Clear();
    }

    // The layout SaveQatLayout took, which RefreshQatLayout lays the toolbar out to again.
    private static string msSavedQatLayout;

    internal static unsafe void SaveQatLayout(CQuickAccessToolBarImp* implementation)
    {
        msSavedQatLayout = ComponentManager.QuickAccessToolBar.SaveState();
    }

    internal static unsafe void RefreshQatLayout(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.LoadState(msSavedQatLayout);
    }

    /// <summary>
    /// Back to the default commands: the standard commands that DefaultCommands names, then undo
    /// and redo.
    /// </summary>
    internal static unsafe void ResetQat(CQuickAccessToolBarImp* implementation)
    {
        QuickAccessToolBarSource qat = ComponentManager.QuickAccessToolBar;
        QuickAccessStandardCommands[] commands = new QuickAccessStandardCommands[] { QuickAccessStandardCommands.NewDrawing,
                QuickAccessStandardCommands.OpenDrawing, QuickAccessStandardCommands.Save, QuickAccessStandardCommands.Print,
                QuickAccessStandardCommands.SaveAs, QuickAccessStandardCommands.Undo, QuickAccessStandardCommands.Redo };
        qat.Items.Clear();
        foreach (QuickAccessStandardCommands cmd in commands)
        {
            if (cmd < QuickAccessStandardCommands.Undo && (qat.DefaultCommands & cmd) != cmd)
                continue;
            RibbonItem item = qat.FindStandardCommand(cmd);
            if (item != null)
                qat.Items.Add(item);
        }
    }

    private static bool mbQatButtonsHooked;

    /// <summary>
    /// Makes the toolbar's buttons work: the persistent items can be restored by cookie, a change
    /// of MultipleUndo or MultipleRedo rebuilds the undo and redo commands, and they are built now.
    /// </summary>
    internal static unsafe void UpdateQatButtons(CQuickAccessToolBarImp* implementation)
    {
        if (!mbQatButtonsHooked)
        {
            ComponentManager.AddPersistentObjectSource(QuickAccessToolBarCommands.QATPersistentObjectSource.Instance);
            ComponentManager.QuickAccessToolBar.PropertyChanged += OnQatPropertyChanged;
            mbQatButtonsHooked = true;
        }
        JanusCommands.Command.InitializeUndoRedoCommands();
    }

    internal static unsafe void LockQat(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.AreCustomizeVisibilityItemPositionsFixed = true;
    }

    internal static unsafe void UnlockQat(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.AreCustomizeVisibilityItemPositionsFixed = false;
    }

    internal static unsafe void ShowQatLabels(CQuickAccessToolBarImp* implementation)
    {
        foreach (RibbonItem item in ComponentManager.QuickAccessToolBar.Items)
            item.ShowText = true;
    }

    internal static unsafe void HideQatLabels(CQuickAccessToolBarImp* implementation)
    {
        foreach (RibbonItem item in ComponentManager.QuickAccessToolBar.Items)
            item.ShowText = false;
    }

    internal static unsafe void EnableQatCustomize(CQuickAccessToolBarImp* implementation)
    {
        if (ComponentManager.QuickAccessToolBar.CustomizeCommand != null)
            ComponentManager.QuickAccessToolBar.CustomizeCommand.IsEnabled = true;
    }

    internal static unsafe void DisableQatCustomize(CQuickAccessToolBarImp* implementation)
    {
        if (ComponentManager.QuickAccessToolBar.CustomizeCommand != null)
            ComponentManager.QuickAccessToolBar.CustomizeCommand.IsEnabled = false;
    }

    internal static unsafe void ApplyQatTheme(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.Theme = ComponentManager.CurrentTheme;
    }

    internal static unsafe void ShowQatMenu(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.HasCustomizeCommand = true;
    }

    internal static unsafe void HideQatMenu(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.HasCustomizeCommand = false;
    }

    internal static unsafe void AddQatSeparator(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.Items.Add(new RibbonSeparator());
    }

    internal static unsafe void RemoveQatSeparator(CQuickAccessToolBarImp* implementation)
    {
        RibbonItemCollection items = ComponentManager.QuickAccessToolBar.Items;
        for (int i = items.Count - 1; i >= 0; i--)
        {
            if (items[i] is RibbonSeparator)
            {
                items.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Moves the sample button one place along the toolbar; at either end it stays.
    /// </summary>
    internal static unsafe void MoveQatSampleButton(CQuickAccessToolBarImp* implementation, int step)
    {
        RibbonItemCollection items = ComponentManager.QuickAccessToolBar.Items;
        int index = items.IndexOf(GetRibbonButton((PlainButtonSlot*)implementation));
        if (index >= 0 && index + step >= 0 && index + step < items.Count)
            items.Move(index, index + step);
    }

    internal static unsafe void MoveQatLeft(CQuickAccessToolBarImp* implementation)
    {
        MoveQatSampleButton(implementation, -1);
    }

    internal static unsafe void MoveQatRight(CQuickAccessToolBarImp* implementation)
    {
        MoveQatSampleButton(implementation, 1);
    }

    internal static unsafe void PlaceQatAboveRibbon(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.IsAboveRibbon = true;
    }

    internal static unsafe void SetQatAboveRibbonFlag(CQuickAccessToolBarImp* implementation, bool bAboveRibbon)
    {
        ComponentManager.QuickAccessToolBar.IsAboveRibbon = bAboveRibbon;
    }

    internal static unsafe void ShowQatTooltips(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.ShowToolTips = true;
    }

    internal static unsafe void HideQatTooltips(CQuickAccessToolBarImp* implementation)
    {
        ComponentManager.QuickAccessToolBar.ShowToolTips = false;
    }

    /// <summary>
    /// Creates the info center: its toolbar, which asks the host product through a CommCtrConnector
    /// over the host's ribbon messages, in a child window of the main window, and the palette
    /// manager, with the handlers that log what the user does in them.
    /// </summary>
    internal static unsafe void InitializeInfoCenterHostImp(InfoCenterHostImp* hostImp, ARibbonMessagesInterface* messages)
    {
        Autodesk.Internal.InfoCenter.InfoToolbar toolbar = new Autodesk.Internal.InfoCenter.InfoToolbar();
        toolbar.Connector = new CommCtrConnector(new RibbonMessages(messages));
        toolbar.ItemClicked += OnToolbarItemClicked;
        toolbar.SettingsDialogLaunched += OnSettingsDialogLaunched;
        toolbar.SearchLocationClicked += OnSearchLocationClicked;
        SetInfoToolbarTarget(AllocInfoToolbarHandle((InfoToolbarHandle*)((byte*)hostImp + 4)), toolbar);

        Autodesk.Internal.InfoCenter.PaletteMgr paletteManager = ComponentManager.InfoCenterPaletteManager;
        paletteManager.ItemLaunched += OnInfoCenterItemClicked;
        paletteManager.ActivePaletteClosed += OnActivePaletteClosed;
        paletteManager.ActivePalettePinToggled += OnActivePalettePinToggled;
        paletteManager.Configuration.PropertyChanged += OnPropertyChanged;
        paletteManager.RssItems.CollectionChanged += OnRssCollectionChanged;
        paletteManager.SearchItems.CollectionChanged += OnSearchCollectionChanged;
        SetPaletteMgrTarget(AllocPaletteMgrHandle((PaletteMgrHandle*)((byte*)hostImp + 8)), paletteManager);

        HwndSource host = CreateHostChildSource("InfoCenter");
        host.RootVisual = toolbar;
        ComponentManager.InfoCenterToolBarHost = host;
    }

    /// <summary>
    /// Undoes InitializeInfoCenterHostImp: the handlers are unhooked, the window goes and the slots
    /// are freed.
    /// </summary>
    internal static unsafe void FinalizeInfoCenterHostImp(InfoCenterHostImp* hostImp)
    {
        Autodesk.Internal.InfoCenter.PaletteMgr paletteManager = ReadPaletteMgr((PaletteMgrHandle*)((byte*)hostImp + 8));
        if (paletteManager != null)
        {
            paletteManager.ItemLaunched -= OnInfoCenterItemClicked;
            paletteManager.ActivePaletteClosed -= OnActivePaletteClosed;
            paletteManager.ActivePalettePinToggled -= OnActivePalettePinToggled;
            paletteManager.Configuration.PropertyChanged -= OnPropertyChanged;
            paletteManager.RssItems.CollectionChanged -= OnRssCollectionChanged;
            paletteManager.SearchItems.CollectionChanged -= OnSearchCollectionChanged;
        }
        if (ComponentManager.InfoCenterToolBarHost != null)
        {
            ComponentManager.InfoCenterToolBarHost.Dispose();
            ComponentManager.InfoCenterToolBarHost = null;
        }
        FreeInfoToolbarHandle((InfoToolbarHandle*)((byte*)hostImp + 4));
        FreePaletteMgrHandle((PaletteMgrHandle*)((byte*)hostImp + 8));
    }

    /// <summary>
    /// Creates the host's single quick-access toolbar the first time it is asked for, with its
    /// slots ready for the Add functions and its buttons working.
    /// </summary>
    internal static unsafe CQuickAccessToolBar* CreateQuickAccessToolBarInstance()
    {
        if (null == quickAccessToolBar)
        {
            CQuickAccessToolBar* toolBar = (CQuickAccessToolBar*)AllocateMemory((uint)sizeof(CQuickAccessToolBar));
            CQuickAccessToolBarImp* implementation = (CQuickAccessToolBarImp*)AllocateMemory((uint)sizeof(CQuickAccessToolBarImp));
            InitializeQatImpl(implementation);
            UpdateQatButtons(implementation);
            *(CQuickAccessToolBarImp**)toolBar = implementation;
            quickAccessToolBar = toolBar;
        }
        return quickAccessToolBar;
    }

    /// <summary>
    /// Reads back the state file that SaveState wrote: ribbon, quick-access toolbar, menu and
    /// hideable dialogs.
    /// </summary>
    internal static unsafe void LoadState(char* pszFile)
    {
        CyroVia.CyroViaManager.LoadState(WcharToString(pszFile));
    }
}
