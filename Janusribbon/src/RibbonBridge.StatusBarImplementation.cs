using System;
using System.Windows.Controls;
using System.Windows.Interop;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;

/// <summary>
/// The status bars' creation, mode and layout steps, and the items the sample dialog adds. The
/// application status bar's implementation holds its window's HwndSource at 0, the content the
/// trays are shown in at 4, the progress tray at 8 and its progress bar at 12, the command tray at
/// 16 and its label at 20, the main tray at 24 with its sources at 28, 32 and 36, the named item
/// slots from 40, the mode at 104 and the cached size at 108.
/// </summary>
internal unsafe partial class RibbonBridge
{
    private const int WS_CHILD_VISIBLE = 0x50000000;

    // Timer 2003 advances the progress bar while the bar is in page mode.
    private const uint ProgressTimerId = 2003;
    private const uint ProgressTimerInterval = 100;

    // Kept alive for as long as a native timer may call it.
    private static TimerCallback ProgressTimerCallback = TimerProc;

    /// <summary>
    /// A child window of the host's main window, for a status bar or the info center.
    /// </summary>
    internal static HwndSource CreateHostChildSource(string name)
    {
        HwndSourceParameters parameters = new HwndSourceParameters(name);
        parameters.ParentWindow = ComponentManager.ApplicationWindow;
        parameters.WindowStyle = WS_CHILD_VISIBLE;
        return new HwndSource(parameters);
    }

    internal static unsafe void InitializeStatusBarSources(CApplicationStatusBarImp* impl)
    {
        SetHwndSourceTarget(AllocateHwndSourceHandle((DocumentStatusBarImpHandle*)impl), CreateHostChildSource("ApplicationStatusBar"));
        SetObjectHandleTarget(AllocateObjectHandle((ObjectHandle*)((byte*)impl + 4)), new ContentControl());
        AllocateStatusBarTrayHandle((StatusBarTrayHandle*)((byte*)impl + 8));
        AllocateProgressBarHandle(&impl->Fields.ProgressBar);
        AllocateStatusBarTrayHandle((StatusBarTrayHandle*)((byte*)impl + 16));
        AllocateRibbonLabelHandle((LabelSlot*)((byte*)impl + 20));
        AllocateStatusBarTrayHandle((StatusBarTrayHandle*)((byte*)impl + 24));
        AllocStatusBarSourceHandle(&impl->Fields.LeftStatusBarSource);
        AllocStatusBarSourceHandle(&impl->Fields.MiddleStatusBarSource);
        AllocStatusBarSourceHandle(&impl->Fields.RightStatusBarSource);
        AllocRibbonButtonHandle(&impl->Fields.LeftButton);
        AllocRibbonButtonHandle(&impl->Fields.MiddleButton);
        AllocRibbonButtonHandle(&impl->Fields.RightButton);
        AllocRibbonToggleButtonHandle(&impl->Fields.LeftToggleButton);
        AllocRibbonToggleButtonHandle(&impl->Fields.MiddleToggleButton);
        AllocRibbonToggleButtonHandle(&impl->Fields.RightToggleButton);
        AllocRibbonSplitButtonHandle(&impl->Fields.LeftCommandItem);
        AllocRibbonSplitButtonHandle(&impl->Fields.MiddleCommandItem);
        AllocRibbonSplitButtonHandle(&impl->Fields.RightCommandItem);
        AllocRibbonChecklistButtonHandle(&impl->Fields.LeftMenuItem);
        AllocRibbonChecklistButtonHandle(&impl->Fields.MiddleMenuItem);
        AllocRibbonChecklistButtonHandle(&impl->Fields.RightMenuItem);
        AllocRibbonMenuButtonHandle(&impl->Fields.LeftGalleryItem);
        AllocRibbonMenuButtonHandle(&impl->Fields.MiddleGalleryItem);
        AllocRibbonMenuButtonHandle(&impl->Fields.RightGalleryItem);
    }

    internal static unsafe void InitializeStatusBarItems(CApplicationStatusBarImp* impl)
    {
        CApplicationStatusBar_CreateStatusBar(impl);
        CApplicationStatusBar_CreateProgressBar(impl);
        CApplicationStatusBar_CreateCommandStatusBar(impl);
    }

    /// <summary>
    /// Starts in normal mode with no size; the host sizes the bar through ResizeStatusBar.
    /// </summary>
    internal static unsafe void InitializeStatusBarLayout(CApplicationStatusBarImp* impl)
    {
        InitializeDpi();
        *(CApplicationStatusBar.StatusBarMode*)((byte*)impl + 104) = CApplicationStatusBar.StatusBarMode.Normal;
        *(int*)((byte*)impl + 108) = 0;
        *(int*)((byte*)impl + 112) = 0;
        StatusBarTraySource.ApplyRootVisual(GetHwndSource((DocumentStatusBarImpHandle*)impl), GetObjectHandleTarget((ObjectHandle*)((byte*)impl + 4)));
    }

    /// <summary>
    /// Undoes InitializeStatusBarSources: the progress timer stops, the window goes and every slot
    /// is freed.
    /// </summary>
    internal static unsafe void FinalizeStatusBarImpl(CApplicationStatusBarImp* impl)
    {
        HwndSource source = GetHwndSource((DocumentStatusBarImpHandle*)impl);
        if (source != null)
        {
            KillTimer((WindowHandle*)source.Handle.ToPointer(), ProgressTimerId);
            source.Dispose();
        }
        FreeHwndSourceHandle((DocumentStatusBarImpHandle*)impl);
        FreeObjectHandle((ObjectHandle*)((byte*)impl + 4));
        FreeStatusBarTrayHandle((StatusBarTrayHandle*)((byte*)impl + 8));
        FreeProgressBarHandle(&impl->Fields.ProgressBar);
        FreeStatusBarTrayHandle((StatusBarTrayHandle*)((byte*)impl + 16));
        FreeRibbonLabelHandle((LabelSlot*)((byte*)impl + 20));
        FreeStatusBarTrayHandle((StatusBarTrayHandle*)((byte*)impl + 24));
        FreeStatusBarSourceHandle(&impl->Fields.LeftStatusBarSource);
        FreeStatusBarSourceHandle(&impl->Fields.MiddleStatusBarSource);
        FreeStatusBarSourceHandle(&impl->Fields.RightStatusBarSource);
        FreeRibbonButtonHandle(&impl->Fields.LeftButton);
        FreeRibbonButtonHandle(&impl->Fields.MiddleButton);
        FreeRibbonButtonHandle(&impl->Fields.RightButton);
        FreeRibbonToggleButtonHandle(&impl->Fields.LeftToggleButton);
        FreeRibbonToggleButtonHandle(&impl->Fields.MiddleToggleButton);
        FreeRibbonToggleButtonHandle(&impl->Fields.RightToggleButton);
        FreeRibbonSplitButtonHandle(&impl->Fields.LeftCommandItem);
        FreeRibbonSplitButtonHandle(&impl->Fields.MiddleCommandItem);
        FreeRibbonSplitButtonHandle(&impl->Fields.RightCommandItem);
        FreeRibbonChecklistButtonHandle(&impl->Fields.LeftMenuItem);
        FreeRibbonChecklistButtonHandle(&impl->Fields.MiddleMenuItem);
        FreeRibbonChecklistButtonHandle(&impl->Fields.RightMenuItem);
        FreeRibbonMenuButtonHandle(&impl->Fields.LeftGalleryItem);
        FreeRibbonMenuButtonHandle(&impl->Fields.MiddleGalleryItem);
        FreeRibbonMenuButtonHandle(&impl->Fields.RightGalleryItem);
    }

    /// <summary>
    /// Caches the new size at offset 108 and lays the bar out to it.
    /// </summary>
    internal static unsafe void ResizeStatusBarImpl(CApplicationStatusBarImp* impl, uint nType, int cx, int cy)
    {
        *(int*)((byte*)impl + 108) = cx;
        *(int*)((byte*)impl + 112) = cy;
        UpdateStatusBarSize(impl, (tagSIZE*)((byte*)impl + 108));
    }

    /// <summary>
    /// Sizes the bar's window to size, in device pixels, and its content to the same size in WPF
    /// units, so the tray now shown is laid out again.
    /// </summary>
    internal static unsafe void UpdateStatusBarSize(CApplicationStatusBarImp* impl, tagSIZE* size)
    {
        HwndSource source = GetHwndSource((DocumentStatusBarImpHandle*)impl);
        if (source == null)
            return;
        SetWindowPos((WindowHandle*)source.Handle.ToPointer(), null, 0, 0, *(int*)size, *(int*)((byte*)size + 4), 0x14u /* SWP_NOZORDER | SWP_NOACTIVATE */);
        ContentControl content = GetObjectHandleTarget((ObjectHandle*)((byte*)impl + 4)) as ContentControl;
        if (content != null)
        {
            System.Windows.Size wpfSize = ToWpfSize(size);
            content.Width = wpfSize.Width;
            content.Height = wpfSize.Height;
        }
    }

    internal static unsafe void RedrawStatusBar(CApplicationStatusBarImp* impl)
    {
        HwndSource source = GetHwndSource((DocumentStatusBarImpHandle*)impl);
        if (source != null)
            InvalidateRect((WindowHandle*)source.Handle.ToPointer(), null, 1);
    }

    /// <summary>
    /// Page mode shows the progress tray. Leaving it clears the progress, so the next operation
    /// starts from its minimum.
    /// </summary>
    internal static unsafe void LeavePageMode(CApplicationStatusBarImp* impl)
    {
        CApplicationStatusBar_ResetProgress(impl);
    }

    /// <summary>
    /// Shows the progress tray with the operation's name and range, and starts the timer whose
    /// ticks advance it.
    /// </summary>
    internal static unsafe void BeginProgressImpl(CApplicationStatusBarImp* impl, string strCurrentOperation, int nMinPos, int nMaxPos)
    {
        ProgressBarSource progress = GetProgressBarSource(&impl->Fields.ProgressBar);
        progress.CurrentOperation = strCurrentOperation;
        progress.MinimumValue = nMinPos;
        progress.MaximumValue = nMaxPos;
        progress.CurrentValue = nMinPos;
        if (CApplicationStatusBar.StatusBarMode.Page != *(CApplicationStatusBar.StatusBarMode*)((byte*)impl + 104))
        {
            *(CApplicationStatusBar.StatusBarMode*)((byte*)impl + 104) = CApplicationStatusBar.StatusBarMode.Page;
            StatusBarTraySource.ApplySource(GetObjectHandleTarget((ObjectHandle*)((byte*)impl + 4)), GetStatusBarTray((StatusBarTrayHandle*)((byte*)impl + 8)));
            UpdateStatusBarSize(impl, (tagSIZE*)((byte*)impl + 108));
        }
        SetTimer((WindowHandle*)ReadHwndSource((DocumentStatusBarImpHandle*)impl).Handle.ToPointer(), ProgressTimerId, ProgressTimerInterval, ProgressTimerCallback);
    }

    internal static unsafe void EndProgressImpl(CApplicationStatusBarImp* impl)
    {
        RestoreNormalModeImpl(impl);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetResizeEquallyImpl(CApplicationStatusBarImp* impl, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bResizeEqually)
    {
        ReadStatusBarTray((StatusBarTrayHandle*)((byte*)impl + 24)).ResizeStyle = bResizeEqually ? ResizeStyle.ResizeEqually : ResizeStyle.ResizeByPriority;
        return true;
    }

    // The host's own items: pane items go to the left section, toolbar items to the middle and tray
    // items to the right. Each is a button named by its id and tagged with its kind.
    private const string PaneItemTag = "PaneItem";
    private const string ToolBarItemTag = "ToolBarItem";
    private const string TrayItemTag = "TrayItem";

    /// <summary>
    /// Adds a button for itemId to the section; false when an item with that id is already there.
    /// </summary>
    internal static unsafe bool AddHostItem(CApplicationStatusBarImp* impl, StatusBarSourceHandle* section, string itemId, string tag)
    {
        StatusBarSource source = GetStatusBarSource(section);
        if (CApplicationStatusBar_FindItem(impl, itemId, source) != null)
            return false;
        RibbonButton button = new RibbonButton();
        button.Id = itemId;
        button.Text = itemId;
        button.Tag = tag;
        source.Items.Add(button);
        return true;
    }

    /// <summary>
    /// Removes the section's items of that kind; false when there were none.
    /// </summary>
    internal static unsafe bool RemoveHostItems(StatusBarSourceHandle* section, string tag)
    {
        StatusBarSource source = GetStatusBarSource(section);
        bool removed = false;
        for (int i = source.Items.Count - 1; i >= 0; i--)
        {
            if (tag.Equals(source.Items[i].Tag))
            {
                source.Items.RemoveAt(i);
                removed = true;
            }
        }
        return removed;
    }

    internal static unsafe bool AreHostItemsDefined(StatusBarSourceHandle* section, string tag)
    {
        foreach (RibbonItem item in GetStatusBarSource(section).Items)
        {
            if (tag.Equals(item.Tag))
                return true;
        }
        return false;
    }

    internal static unsafe bool AddPaneItemImpl(CApplicationStatusBarImp* impl, string itemId)
    {
        return AddHostItem(impl, &impl->Fields.LeftStatusBarSource, itemId, PaneItemTag);
    }

    internal static unsafe bool RemovePaneItemsImpl(CApplicationStatusBarImp* impl)
    {
        return RemoveHostItems(&impl->Fields.LeftStatusBarSource, PaneItemTag);
    }

    internal static unsafe bool AddToolBarItemImpl(CApplicationStatusBarImp* impl, string itemId)
    {
        return AddHostItem(impl, &impl->Fields.MiddleStatusBarSource, itemId, ToolBarItemTag);
    }

    internal static unsafe bool RemoveToolBarItemsImpl(CApplicationStatusBarImp* impl)
    {
        return RemoveHostItems(&impl->Fields.MiddleStatusBarSource, ToolBarItemTag);
    }

    internal static unsafe bool AreToolBarItemsDefinedImpl(CApplicationStatusBarImp* impl)
    {
        return AreHostItemsDefined(&impl->Fields.MiddleStatusBarSource, ToolBarItemTag);
    }

    internal static unsafe bool AddTrayItemImpl(CApplicationStatusBarImp* impl, string itemId)
    {
        return AddHostItem(impl, &impl->Fields.RightStatusBarSource, itemId, TrayItemTag);
    }

    internal static unsafe bool RemoveTrayItemsImpl(CApplicationStatusBarImp* impl)
    {
        return RemoveHostItems(&impl->Fields.RightStatusBarSource, TrayItemTag);
    }

    internal static unsafe bool AreTrayItemsDefinedImpl(CApplicationStatusBarImp* impl)
    {
        return AreHostItemsDefined(&impl->Fields.RightStatusBarSource, TrayItemTag);
    }

    // The sample dialog's command items are split buttons, its menu items checklist buttons and its
    // gallery items menu buttons, each kept in its named slot so that Remove finds the same object.

    internal static unsafe void AddAppStatusCommandItem(CApplicationStatusBarImp* b, CommandItemSlot* slot, StatusBarSourceHandle* section, string position)
    {
        RibbonSplitButton button = new RibbonSplitButton();
        button.Id = "ID_" + position + "_RibbonSplitButton";
        button.Text = position + "AppStatusCommandItem";
        button.IsSplit = true;
        button.IsSynchronizedWithCurrentItem = true;
        button.ShowText = true;
        button.Items.Add(CreateAppStatusCommandItem(b, "ID_" + position + "_SplitItem01", "Command 1", "First command", null));
        button.Items.Add(CreateAppStatusCommandItem(b, "ID_" + position + "_SplitItem02", "Command 2", "Second command", null));
        button.Current = button.Items[0];
        SetRibbonSplitButton(slot, button);
        ReadStatusBarSource(section).Items.Add(GetRibbonSplitButton(slot));
    }

    internal static unsafe void AddAppStatusMenuItem(CApplicationStatusBarImp* b, RibbonChecklistButtonHandle* slot, StatusBarSourceHandle* section, string position)
    {
        RibbonChecklistButton button = new RibbonChecklistButton();
        button.Id = "ID_" + position + "_RibbonChecklistButton";
        button.Text = position + "AppStatusMenuItem";
        button.ShowText = true;
        button.Items.Add(CreateAppStatusCommandItem(b, "ID_" + position + "_ChecklistItem01", "Option 1", "First option", null));
        button.Items.Add(CreateAppStatusCommandItem(b, "ID_" + position + "_ChecklistItem02", "Option 2", "Second option", null));
        SetRibbonChecklistButton(slot, button);
        ReadStatusBarSource(section).Items.Add(GetRibbonChecklistButton(slot));
    }

    internal static unsafe void AddAppStatusGalleryItem(CApplicationStatusBarImp* b, RibbonMenuButtonHandle* slot, StatusBarSourceHandle* section, string position)
    {
        RibbonMenuButton button = new RibbonMenuButton();
        button.Id = "ID_" + position + "_RibbonMenuButton";
        button.Text = position + "AppStatusGalleryItem";
        button.ShowText = true;
        button.Items.Add(CreateAppStatusMenuItem(b, "ID_" + position + "_MenuItem01", "Item 1", "First item", null));
        button.Items.Add(CreateAppStatusMenuItem(b, "ID_" + position + "_MenuItem02", "Item 2", "Second item", null));
        SetRibbonMenuButton(slot, button);
        ReadStatusBarSource(section).Items.Add(GetRibbonMenuButton(slot));
    }

    internal static unsafe void AddLeftAppStatusCommandItem(CApplicationStatusBarImp* b)
    {
        AddAppStatusCommandItem(b, &b->Fields.LeftCommandItem, &b->Fields.LeftStatusBarSource, "LEFT");
    }

    internal static unsafe void AddMiddleAppStatusCommandItem(CApplicationStatusBarImp* b)
    {
        AddAppStatusCommandItem(b, &b->Fields.MiddleCommandItem, &b->Fields.MiddleStatusBarSource, "MIDDLE");
    }

    internal static unsafe void AddRightAppStatusCommandItem(CApplicationStatusBarImp* b)
    {
        AddAppStatusCommandItem(b, &b->Fields.RightCommandItem, &b->Fields.RightStatusBarSource, "RIGHT");
    }

    internal static unsafe void AddLeftAppStatusMenuItem(CApplicationStatusBarImp* b)
    {
        AddAppStatusMenuItem(b, &b->Fields.LeftMenuItem, &b->Fields.LeftStatusBarSource, "LEFT");
    }

    internal static unsafe void AddMiddleAppStatusMenuItem(CApplicationStatusBarImp* b)
    {
        AddAppStatusMenuItem(b, &b->Fields.MiddleMenuItem, &b->Fields.MiddleStatusBarSource, "MIDDLE");
    }

    internal static unsafe void AddRightAppStatusMenuItem(CApplicationStatusBarImp* b)
    {
        AddAppStatusMenuItem(b, &b->Fields.RightMenuItem, &b->Fields.RightStatusBarSource, "RIGHT");
    }

    internal static unsafe void AddLeftAppStatusGalleryItem(CApplicationStatusBarImp* b)
    {
        AddAppStatusGalleryItem(b, &b->Fields.LeftGalleryItem, &b->Fields.LeftStatusBarSource, "LEFT");
    }

    internal static unsafe void AddMiddleAppStatusGalleryItem(CApplicationStatusBarImp* b)
    {
        AddAppStatusGalleryItem(b, &b->Fields.MiddleGalleryItem, &b->Fields.MiddleStatusBarSource, "MIDDLE");
    }

    internal static unsafe void AddRightAppStatusGalleryItem(CApplicationStatusBarImp* b)
    {
        AddAppStatusGalleryItem(b, &b->Fields.RightGalleryItem, &b->Fields.RightStatusBarSource, "RIGHT");
    }

    /// <summary>
    /// The document status bar: its window's HwndSource at 0, the content its tray is shown in at 4
    /// and the tray at 8, which BuildStatusBarItems fills.
    /// </summary>
    internal static unsafe void InitializeDocumentStatusBarImpl(CDocumentStatusBarImp* statusBarImp)
    {
        SetHwndSourceTarget(AllocateHwndSourceHandle((DocumentStatusBarImpHandle*)statusBarImp), CreateHostChildSource("DocumentStatusBar"));
        SetObjectHandleTarget(AllocateObjectHandle((ObjectHandle*)((byte*)statusBarImp + 4)), new ContentControl());
        SetStatusBarTrayTarget(AllocateStatusBarTrayHandle((StatusBarTrayHandle*)((byte*)statusBarImp + 8)), new StatusBarTraySource());
        BuildStatusBarItems(statusBarImp);
        StatusBarTraySource.ApplySource(GetObjectHandleTarget((ObjectHandle*)((byte*)statusBarImp + 4)), GetStatusBarTray((StatusBarTrayHandle*)((byte*)statusBarImp + 8)));
        StatusBarTraySource.ApplyRootVisual(GetHwndSource((DocumentStatusBarImpHandle*)statusBarImp), GetObjectHandleTarget((ObjectHandle*)((byte*)statusBarImp + 4)));
    }

    internal static unsafe void FinalizeDocumentStatusBarImpl(CDocumentStatusBarImp* statusBarImp)
    {
        HwndSource source = GetHwndSource((DocumentStatusBarImpHandle*)statusBarImp);
        if (source != null)
            source.Dispose();
        FreeHwndSourceHandle((DocumentStatusBarImpHandle*)statusBarImp);
        FreeObjectHandle((ObjectHandle*)((byte*)statusBarImp + 4));
        FreeStatusBarTrayHandle((StatusBarTrayHandle*)((byte*)statusBarImp + 8));
    }

    internal static unsafe void ResizeDocumentStatusBarImpl(CDocumentStatusBarImp* statusBarImp, uint nType, int cx, int cy)
    {
        tagSIZE size;
        *(int*)&size = cx;
        *(int*)((byte*)&size + 4) = cy;
        SetDocumentStatusBarSize(statusBarImp, &size);
    }

    /// <summary>
    /// CWnd::EnableWindow on the window handle at offset 32.
    /// </summary>
    internal static unsafe int EnableWindowOf(CWnd* window, int bEnable)
    {
        return EnableWindow(*(WindowHandle**)((byte*)window + 32), bEnable);
    }

    /// <summary>
    /// The main window of the current thread, at offset 32 of its CWinThread (its first member
    /// after CCmdTarget); null before the thread has one.
    /// </summary>
    internal static unsafe CWnd* AfxGetMainWnd()
    {
        CWinThread* thread = AfxGetThread();
        return thread == null ? null : *(CWnd**)((byte*)thread + 32);
    }

    /// <summary>
    /// CPtrArray::GetAt: the element array is at offset 4.
    /// </summary>
    internal static unsafe void* GetPointerAt(CPtrArray* b, int nIndex)
    {
        return ((void**)*(int*)((byte*)b + 4))[nIndex];
    }

    /// <summary>
    /// Creates the host's single application status bar, with its implementation built, the first
    /// time it is asked for; TimerProc and the cancel button reach it through StatusBarInstance.
    /// </summary>
    internal static unsafe CApplicationStatusBar* CreateStatusBarInstance()
    {
        if (null == StatusBarInstance)
        {
            CApplicationStatusBar* statusBar = (CApplicationStatusBar*)AllocateMemory((uint)sizeof(CApplicationStatusBar));
            CApplicationStatusBarImp* impl = (CApplicationStatusBarImp*)AllocateMemory((uint)sizeof(CApplicationStatusBarImp));
            InitializeStatusBarImpl(impl);
            *(CApplicationStatusBarImp**)statusBar = impl;
            StatusBarInstance = statusBar;
        }
        return StatusBarInstance;
    }

    /// <summary>
    /// Creates the host's single tooltip service the first time it is asked for: its
    /// implementation's first slot holds the tooltip that shows the XAML content.
    /// </summary>
    internal static unsafe TordeRexToolTipService* CreateToolTipServiceInstance()
    {
        if (null == ToolTipServiceInstance)
        {
            TordeRexToolTipService* service = (TordeRexToolTipService*)AllocateToolTipService((uint)sizeof(TordeRexToolTipService));
            ImpJanusToolTipService* impl = (ImpJanusToolTipService*)AllocateToolTipService((uint)sizeof(ImpJanusToolTipService));
            AssignToolTipHandle(AllocateToolTipHandle((NativeBlock*)impl), new Autodesk.Internal.Windows.ToolTip());
            *(ImpJanusToolTipService**)service = impl;
            ToolTipServiceInstance = service;
        }
        return ToolTipServiceInstance;
    }

    /// <summary>
    /// Creates the host's single info center host the first time it is asked for; messages is the
    /// host's ribbon message interface, which the info center's connector asks.
    /// </summary>
    internal static unsafe InfoCenterHost* CreateInfoCenterHostInstance(ARibbonMessagesInterface* messages)
    {
        if (null == InfoCenterHostInstance)
        {
            InfoCenterHost* host = (InfoCenterHost*)AllocateMemory((uint)sizeof(InfoCenterHost));
            InfoCenterHostImp* hostImp = (InfoCenterHostImp*)AllocateMemory((uint)sizeof(InfoCenterHostImp));
            *(InfoCenterJournalHost**)hostImp = null;
            InitializeInfoCenterHostImp(hostImp, messages);
            *(InfoCenterHostImp**)host = hostImp;
            InfoCenterHostInstance = host;
        }
        return InfoCenterHostInstance;
    }
}
