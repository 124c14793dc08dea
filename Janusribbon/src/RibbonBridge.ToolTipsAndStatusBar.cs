/*
 * Bridges native host objects to managed ribbon tooltips and status bar parts, and drives a sample
 * dialog that edits the status bar. Tooltip services and status bar objects each store an
 * implementation pointer in their first field. Most methods read that pointer and forward to a
 * managed routine, turning UTF-16 character pointers into strings on the way. Tooltips are reached
 * through a GCHandle kept in the first slot of a native block, and status bar state sits at fixed
 * byte offsets in the implementation object. Singleton instances are held in shared statics and
 * torn down through helpers that free outer and inner objects in turn.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
internal partial class RibbonBridge
{
#pragma warning disable CS0626

    /// <summary>
    /// Native dialog creation uses the thiscall convention, so the first argument is the dialog
    /// object the call acts on. SetLastError lets callers read the Win32 error after a failed call.
    /// </summary>
    [DllImport("JanusHost.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImplAttribute(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CreateDialog(CDialog* p0, char* p1, CWnd* p2);

#pragma warning restore CS0626

    /// <summary>
    /// Releases memory that the matching AllocateToolTipService obtained; the two are meant to be
    /// used as a pair.
    /// </summary>
    internal static unsafe void FreeToolTipService(void* memory)
    {
        delete(memory);
    }

    /// <summary>
    /// Obtains nSize bytes through AllocateMemory for a native tooltip service object, to be freed
    /// only through FreeToolTipService.
    /// </summary>
    internal static unsafe void* AllocateToolTipService(uint nSize)
    {
        return AllocateMemory(nSize);
    }

    /// <summary>
    /// Loads tooltip content and shows it. The XAML file name is resolved against the support
    /// directory, and the key picks the entry inside that file.
    /// </summary>
    internal static unsafe void ShowToolTip(ImpJanusToolTipService* service, NativeString* strContentXamlFile, NativeString* strContentKey)
    {
        // Path.Combine puts the support directory before a relative name, so "tips.xaml" becomes
        // that directory plus "tips.xaml". A rooted name replaces the directory entirely. new Uri
        // throws UriFormatException unless the combined path is absolute.
        GetToolTip((NativeBlock*)service).ContentSource = new Autodesk.Windows.UriKey(new Uri(Path.Combine(CyroVia.JanusUtil.SupportDirectory, new string(GetNativeStringChars(strContentXamlFile)))), new string(GetNativeStringChars(strContentKey)));
        // The content and help flag are set before Show so the tooltip opens with them already
        // applied. Each GetToolTip call reads the GCHandle target again rather than caching it.
        GetToolTip((NativeBlock*)service).IsHelpEnabled = true;
        GetToolTip((NativeBlock*)service).Show();
    }

    /// <summary>
    /// Any nonzero bImmediately becomes true, so 2 or -1 also close at once; only 0 requests the
    /// normal, non-immediate close.
    /// </summary>
    internal static unsafe void CloseToolTip(ImpJanusToolTipService* service, int bImmediately)
    {
        GetToolTip((NativeBlock*)service).Close(0 != bImmediately);
    }

    /// <summary>
    /// Tears down the shared tooltip service, if one exists, and frees it (flag 1). The static is
    /// cleared even when it was already null, so repeated calls are harmless.
    /// </summary>
    internal static unsafe void DestroyToolTipServiceInstance()
    {
        TordeRexToolTipService* service = ToolTipServiceInstance;
        if (null != service)
            DestroyToolTipService(service, 1);
        // Clearing the static after the destroy call stops later readers from getting the freed
        // pointer.
        ToolTipServiceInstance = null;
    }

    /// <summary>
    /// Releases the inner implementation first, then frees the outer service only when bit 0 of
    /// flags is set. With flags 0 the object stays allocated but empty. The same pointer is
    /// returned in both cases, even after it has been freed.
    /// </summary>
    internal static unsafe void* DestroyToolTipService(TordeRexToolTipService* service, uint flags)
    {
        ReleaseToolTipServiceImpl(service);
        // Only bit 0 matters: flags 1 or 3 free the service, while 0 or 2 leave its memory in
        // place.
        if (0 != (flags & 1))
            delete(service);
        // When bit 0 was set the returned pointer no longer refers to live memory, so callers may
        // compare it but must not read through it.
        return service;
    }

    /// <summary>
    /// The service's first pointer-sized field holds its implementation. That implementation is
    /// destroyed and freed, and the field is set to null. A second call therefore finds null and
    /// does nothing.
    /// </summary>
    internal static unsafe void ReleaseToolTipServiceImpl(TordeRexToolTipService* service)
    {
        // Reads the implementation pointer stored at the start of the service object.
        ImpJanusToolTipService* impl = *(ImpJanusToolTipService**)service;
        if (null != impl)
            DestroyToolTipServiceImpl(impl, 1);
        *(ImpJanusToolTipService**)service = null;
    }

    /// <summary>
    /// Frees the GCHandle held in the implementation first, so the managed tooltip is no longer
    /// referenced. Then, when bit 0 of flags is set, it frees the implementation itself.
    /// </summary>
    internal static unsafe void* DestroyToolTipServiceImpl(ImpJanusToolTipService* impl, uint flags)
    {
        ReleaseToolTipHandle(impl);
        if (0 != (flags & 1))
            delete(impl);
        return impl;
    }

    /// <summary>
    /// The implementation block's first slot holds the tooltip's GCHandle, so releasing the
    /// implementation means freeing that handle.
    /// </summary>
    internal static unsafe void ReleaseToolTipHandle(ImpJanusToolTipService* impl)
    {
        FreeToolTipHandle((NativeBlock*)impl);
    }

    /// <summary>
    /// Forwards show requests from the outer service to its implementation, which it reads from the
    /// service's first field.
    /// </summary>
    internal static unsafe void ShowToolTipContent(TordeRexToolTipService* service, NativeString* strContentXamlFile, NativeString* strContentKey)
    {
        ImpJanusToolTipService* impl = *(ImpJanusToolTipService**)service;
        ShowToolTip(impl, strContentXamlFile, strContentKey);
    }

    /// <summary>
    /// Same forwarding as ShowToolTipContent, for closing; bImmediately passes through unchanged.
    /// </summary>
    internal static unsafe void CloseToolTipContent(TordeRexToolTipService* service, int bImmediately)
    {
        ImpJanusToolTipService* impl = *(ImpJanusToolTipService**)service;
        CloseToolTip(impl, bImmediately);
    }

    /// <summary>
    /// Creates a GCHandle with no target and writes its value into the block's first slot.
    /// AssignToolTipHandle must run before ShowToolTip or CloseToolTip, because GetToolTip returns
    /// null until a target is set.
    /// </summary>
    [DebuggerStepThroughAttribute]
    internal static unsafe NativeBlock* AllocateToolTipHandle(NativeBlock* root)
    {
        System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)root = handle.ToPointer();
        return (root);
    }

    [DebuggerStepThroughAttribute]
    internal static unsafe void FreeToolTipHandle(NativeBlock* root)
    {
        // The handle value is read from the first 32 bits of the block. This is the same slot that
        // AllocateToolTipHandle wrote and that AssignToolTipHandle and GetToolTip read.
        System.IntPtr handle = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Replaces the target of the existing handle without allocating a new one, so the block keeps
    /// the same slot value and the old tooltip is no longer rooted by it.
    /// </summary>
    [DebuggerStepThroughAttribute]
    internal static unsafe NativeBlock* AssignToolTipHandle(NativeBlock* root, Autodesk.Internal.Windows.ToolTip t)
    {
        System.IntPtr handle = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Target = t;
        return root;
    }

    /// <summary>
    /// Returns the tooltip currently stored as the handle's target, or null when nothing has been
    /// assigned yet.
    /// </summary>
    internal static unsafe Autodesk.Internal.Windows.ToolTip GetToolTip(NativeBlock* root)
    {
        System.IntPtr handle = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (Autodesk.Internal.Windows.ToolTip)gch.Target;
    }

    /// <summary>
    /// The status bar mode is an int at byte offset 104 of the implementation.
    /// RestoreNormalModeImpl and ShowCommandImpl write this same slot.
    /// </summary>
    internal static unsafe CApplicationStatusBar.StatusBarMode GetStatusBarModeImpl(CApplicationStatusBarImp* impl)
    {
        return (CApplicationStatusBar.StatusBarMode)(*(int*)((byte*)impl + 104));
    }

    /// <summary>
    /// Mirrors ReleaseToolTipServiceImpl: it destroys and frees the implementation found in the
    /// first field, then nulls that field, so a repeated call is a no-op.
    /// </summary>
    internal static unsafe void ReleaseStatusBarImpl(CApplicationStatusBar* statusBar)
    {
        CApplicationStatusBarImp* impl = *(CApplicationStatusBarImp**)statusBar;
        if (null != impl)
            DestroyStatusBarImpl(impl, 1);
        *(CApplicationStatusBarImp**)statusBar = null;
    }

    /// <summary>
    /// Runs FinalizeStatusBarImpl before any freeing, so finalization still sees valid memory. Bit
    /// 0 of flags then decides whether the implementation block is freed.
    /// </summary>
    internal static unsafe void* DestroyStatusBarImpl(CApplicationStatusBarImp* impl, uint flags)
    {
        FinalizeStatusBarImpl(impl);
        if (0 != (flags & 1))
            delete(impl);
        return impl;
    }

    /// <summary>
    /// Returns the shared status bar pointer as stored. It is null before creation or after
    /// DestroyStatusBarInstance.
    /// </summary>
    internal static unsafe CApplicationStatusBar* GetStatusBarInstance()
    {
        return StatusBarInstance;
    }

    /// <summary>
    /// Outer half of status bar teardown. The inner implementation is always released, and the
    /// outer object is freed only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyStatusBar(CApplicationStatusBar* statusBar, uint flags)
    {
        ReleaseStatusBarImpl(statusBar);
        if (0 != (flags & 1))
            delete(statusBar);
        return statusBar;
    }

    /// <summary>
    /// Destroys and frees the shared status bar if one exists, then resets the static to null
    /// whether or not it was set.
    /// </summary>
    internal static unsafe void DestroyStatusBarInstance()
    {
        if (null != StatusBarInstance)
        {
            CApplicationStatusBar* statusBar = StatusBarInstance;
            if (null != statusBar)
                DestroyStatusBar(statusBar, 1);
        }
        // Any later GetStatusBarInstance call, including one from TimerProc, returns null after
        // this point.
        StatusBarInstance = null;
    }

    /// <summary>
    /// Each status bar wrapper below reads the implementation pointer from the status bar's first
    /// field and passes its own arguments on unchanged.
    /// </summary>
    internal static unsafe void ResizeStatusBar(CApplicationStatusBar* statusBar, uint nType, int cx, int cy)
    {
        ResizeStatusBarImpl(*(CApplicationStatusBarImp**)statusBar, nType, cx, cy);
    }

    internal static unsafe CApplicationStatusBar.StatusBarMode GetStatusBarMode(CApplicationStatusBar* statusBar)
    {
        CApplicationStatusBarImp* impl = *(CApplicationStatusBarImp**)statusBar;
        return GetStatusBarModeImpl(impl);
    }

    internal static unsafe void AdvanceStatusBarProgress(CApplicationStatusBar* statusBar)
    {
        AdvanceAppStatusProgress(*(CApplicationStatusBarImp**)statusBar);
    }

    internal static unsafe void RestoreNormalMode(CApplicationStatusBar* statusBar)
    {
        RestoreNormalModeImpl(*(CApplicationStatusBarImp**)statusBar);
    }

    internal static unsafe void ShowCommand(CApplicationStatusBar* statusBar, char* strCommand)
    {
        // PtrToStringUni reads UTF-16 characters up to the first null. A null pointer gives a null
        // string rather than an empty one.
        System.IntPtr text = new System.IntPtr(strCommand);
        ShowCommandImpl(*(CApplicationStatusBarImp**)statusBar, System.Runtime.InteropServices.Marshal.PtrToStringUni(text));
    }

    internal static unsafe void BeginProgress(CApplicationStatusBar* statusBar, char* strCurrentOperation, int nMinPos, int nMaxPos)
    {
        System.IntPtr text = new System.IntPtr(strCurrentOperation);
        BeginProgressImpl(*(CApplicationStatusBarImp**)statusBar, System.Runtime.InteropServices.Marshal.PtrToStringUni(text), nMinPos, nMaxPos);
    }

    /// <summary>
    /// U1 marshalling passes the bool as a single byte, so native callers see 0 or 1 in one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ShowProgressCancelButton(CApplicationStatusBar* statusBar, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        return ShowProgressCancelButtonImpl(*(CApplicationStatusBarImp**)statusBar, bShow);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasProgressCancelButton(CApplicationStatusBar* statusBar)
    {
        return HasProgressCancelButtonImpl(*(CApplicationStatusBarImp**)statusBar);
    }

    internal static unsafe void EndProgress(CApplicationStatusBar* statusBar)
    {
        EndProgressImpl(*(CApplicationStatusBarImp**)statusBar);
    }

    /// <summary>
    /// Sets the resize mode and returns the result of SetResizeEquallyImpl. IsResizeEqually reads
    /// the mode back from the tray's ResizeStyle.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetResizeEqually(CApplicationStatusBar* statusBar, [MarshalAs(UnmanagedType.U1)] bool bResizeEqually)
    {
        return SetResizeEquallyImpl(*(CApplicationStatusBarImp**)statusBar, bResizeEqually);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsResizeEqually(CApplicationStatusBar* statusBar)
    {
        return IsResizeEquallyImpl(*(CApplicationStatusBarImp**)statusBar);
    }

    /// <summary>
    /// Item IDs use the same string conversion as ShowCommand, so a null itemId reaches
    /// AddTrayItemImpl as a null string.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AddTrayItem(CApplicationStatusBar* statusBar, char* itemId)
    {
        System.IntPtr text = new System.IntPtr(itemId);
        return AddTrayItemImpl(*(CApplicationStatusBarImp**)statusBar, System.Runtime.InteropServices.Marshal.PtrToStringUni(text));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RemoveTrayItems(CApplicationStatusBar* statusBar)
    {
        return RemoveTrayItemsImpl(*(CApplicationStatusBarImp**)statusBar);
    }

    /// <summary>
    /// Reports whether tray items exist, as decided by AreTrayItemsDefinedImpl; nothing changes
    /// here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreTrayItemsDefined(CApplicationStatusBar* statusBar)
    {
        return AreTrayItemsDefinedImpl(*(CApplicationStatusBarImp**)statusBar);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AddToolBarItem(CApplicationStatusBar* statusBar, char* itemId)
    {
        System.IntPtr text = new System.IntPtr(itemId);
        return AddToolBarItemImpl(*(CApplicationStatusBarImp**)statusBar, System.Runtime.InteropServices.Marshal.PtrToStringUni(text));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RemoveToolBarItems(CApplicationStatusBar* statusBar)
    {
        return RemoveToolBarItemsImpl(*(CApplicationStatusBarImp**)statusBar);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreToolBarItemsDefined(CApplicationStatusBar* statusBar)
    {
        return AreToolBarItemsDefinedImpl(*(CApplicationStatusBarImp**)statusBar);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AddPaneItem(CApplicationStatusBar* statusBar, char* itemId)
    {
        System.IntPtr text = new System.IntPtr(itemId);
        return AddPaneItemImpl(*(CApplicationStatusBarImp**)statusBar, System.Runtime.InteropServices.Marshal.PtrToStringUni(text));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RemovePaneItems(CApplicationStatusBar* statusBar)
    {
        return RemovePaneItemsImpl(*(CApplicationStatusBarImp**)statusBar);
    }

    /// <summary>
    /// Asks AreStatusButtonsDefined whether any status buttons exist on the implementation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasStatusButtons(CApplicationStatusBar* statusBar)
    {
        return AreStatusButtonsDefined(*(CApplicationStatusBarImp**)statusBar);
    }

    /// <summary>
    /// Every per-position wrapper from here on takes a Left, Middle or Right position and forwards
    /// it unchanged to the matching implementation routine.
    /// </summary>
    internal static unsafe void AddStatusButton(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        AddAppStatusButton(*(CApplicationStatusBarImp**)statusBar, position);
    }

    internal static unsafe void RemoveStatusButton(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        RemoveAppStatusButton(*(CApplicationStatusBarImp**)statusBar, position);
    }

    internal static unsafe void SetStatusButtonEnabled(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position, [MarshalAs(UnmanagedType.U1)] bool isEnabled)
    {
        SetAppStatusButtonEnabled(*(CApplicationStatusBarImp**)statusBar, position, isEnabled);
    }

    internal static unsafe void SetStatusButtonVisible(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position, [MarshalAs(UnmanagedType.U1)] bool isEnabled)
    {
        SetAppStatusButtonVisible(*(CApplicationStatusBarImp**)statusBar, position, isEnabled);
    }

    internal static unsafe void AddStatusToggleButton(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        AddAppStatusToggleButton(*(CApplicationStatusBarImp**)statusBar, position);
    }

    internal static unsafe void RemoveStatusToggleButton(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        RemoveAppStatusToggleButton(*(CApplicationStatusBarImp**)statusBar, position);
    }

    internal static unsafe void ClearStatusButtons(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        ClearAppStatusButtons(*(CApplicationStatusBarImp**)statusBar, position);
    }

    internal static unsafe void RemoveStatusMenuItems(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        RemoveAppStatusMenuItems(*(CApplicationStatusBarImp**)statusBar, position);
    }

    internal static unsafe void ClearStatusMenuItems(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        ClearAppStatusMenuItems(*(CApplicationStatusBarImp**)statusBar, position);
    }

    internal static unsafe void RemoveStatusCommandItems(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        RemoveAppStatusCommandItems(*(CApplicationStatusBarImp**)statusBar, position);
    }

    internal static unsafe void ClearStatusCommandItems(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        ClearAppStatusCommandItems(*(CApplicationStatusBarImp**)statusBar, position);
    }

    internal static unsafe void RemoveStatusGalleryItems(CApplicationStatusBar* statusBar, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        RemoveAppStatusGalleryItems(*(CApplicationStatusBarImp**)statusBar, position);
    }

    /// <summary>
    /// Gives the runtime class of the sample dialog by returning GetDialogRuntimeClass.
    /// </summary>
    internal static unsafe CRuntimeClass* GetSampleDialogRuntimeClass()
    {
        return GetDialogRuntimeClass();
    }

    /// <summary>
    /// Forwards to WindowDoDataExchange, whose body is empty here, so no control values move
    /// between the dialog and its fields.
    /// </summary>
    internal static unsafe void DoDataExchange(CAppStatusBarSampleDialog* dialog, CDataExchange* pDX)
    {
        WindowDoDataExchange((CWnd*)dialog, pDX);
    }

    /// <summary>
    /// The message map is the same for every dialog, so the dialog argument is ignored.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetMessageMap(CAppStatusBarSampleDialog* dialog)
    {
        return GetThisMessageMap();
    }

    /// <summary>
    /// All three radio handlers do the same thing. Child window 1 is enabled when any position
    /// button is checked and disabled otherwise, so they stay interchangeable.
    /// </summary>
    internal static unsafe void OnLeftRadioClicked(CAppStatusBarSampleDialog* dialog)
    {
        EnableWindowOf((CWnd*)GetChildWindow((NativeWindow*)dialog, 1), IsAnyPositionChecked(dialog));
    }

    internal static unsafe void OnMiddleRadioClicked(CAppStatusBarSampleDialog* dialog)
    {
        EnableWindowOf((CWnd*)GetChildWindow((NativeWindow*)dialog, 1), IsAnyPositionChecked(dialog));
    }

    internal static unsafe void OnRightRadioClicked(CAppStatusBarSampleDialog* dialog)
    {
        EnableWindowOf((CWnd*)GetChildWindow((NativeWindow*)dialog, 1), IsAnyPositionChecked(dialog));
    }

    /// <summary>
    /// Returns 1 if the Left, Middle or Right button (pointers at offsets 128, 132 and 136) has a
    /// window and reports BM_GETCHECK state 1. Otherwise it returns 0.
    /// </summary>
    internal static unsafe int IsAnyPositionChecked(CAppStatusBarSampleDialog* dialog)
    {
        int isChecked;
        // Each button's window handle is tested before GetCheck, so a button whose window does not
        // exist counts as unchecked. The || chain stops at the first checked button.
        if ((0 != GetWindowHandle2((NativeWindow*)*(CButton**)((byte*)dialog + 128))
                    && 1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
                || (0 != GetWindowHandle2((NativeWindow*)*(CButton**)((byte*)dialog + 132))
                    && 1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
                || (0 != GetWindowHandle2((NativeWindow*)*(CButton**)((byte*)dialog + 136))
                    && 1 == GetCheck(*(CButton**)((byte*)dialog + 136))))
            isChecked = 1;
        else
            isChecked = 0;
        return isChecked;
    }

    /// <summary>
    /// Reads the status bar pointer at offset 124 and adds a button at every checked position, in
    /// the order Left, Middle, Right. Two checked positions give two calls.
    /// </summary>
    internal static unsafe void ApplyAddButton(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            AddStatusButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            AddStatusButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            AddStatusButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right);
    }

    /// <summary>
    /// Same check pattern as ApplyAddButton, removing the status button at each checked position.
    /// </summary>
    internal static unsafe void ApplyRemoveButton(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            RemoveStatusButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            RemoveStatusButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            RemoveStatusButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right);
    }

    /// <summary>
    /// Enable and Disable differ only in the final argument, true or false; the Show and Hide
    /// appliers below do the same for visibility.
    /// </summary>
    internal static unsafe void ApplyEnableButton(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            SetStatusButtonEnabled(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left, true);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            SetStatusButtonEnabled(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle, true);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            SetStatusButtonEnabled(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right, true);
    }

    internal static unsafe void ApplyDisableButton(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            SetStatusButtonEnabled(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left, false);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            SetStatusButtonEnabled(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle, false);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            SetStatusButtonEnabled(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right, false);
    }

    internal static unsafe void ApplyShowButton(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            SetStatusButtonVisible(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left, true);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            SetStatusButtonVisible(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle, true);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            SetStatusButtonVisible(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right, true);
    }

    internal static unsafe void ApplyHideButton(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            SetStatusButtonVisible(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left, false);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            SetStatusButtonVisible(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle, false);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            SetStatusButtonVisible(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right, false);
    }

    /// <summary>
    /// Toggle buttons follow the same pattern. Each checked position gets one add or remove call,
    /// against the status bar at offset 124.
    /// </summary>
    internal static unsafe void ApplyAddToggleButton(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            AddStatusToggleButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            AddStatusToggleButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            AddStatusToggleButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right);
    }

    internal static unsafe void ApplyRemoveToggleButton(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            RemoveStatusToggleButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            RemoveStatusToggleButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            RemoveStatusToggleButton(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right);
    }

    /// <summary>
    /// The item appliers check positions the same way. Each clears or removes one kind of item
    /// (menu, command or gallery) at every checked position.
    /// </summary>
    internal static unsafe void ApplyClearMenuItems(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            ClearStatusMenuItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            ClearStatusMenuItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            ClearStatusMenuItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right);
    }

    internal static unsafe void ApplyRemoveCommandItems(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            RemoveStatusCommandItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            RemoveStatusCommandItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            RemoveStatusCommandItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right);
    }

    internal static unsafe void ApplyClearButtons(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            ClearStatusButtons(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            ClearStatusButtons(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            ClearStatusButtons(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right);
    }

    internal static unsafe void ApplyRemoveMenuItems(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            RemoveStatusMenuItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            RemoveStatusMenuItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            RemoveStatusMenuItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right);
    }

    internal static unsafe void ApplyClearCommandItems(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            ClearStatusCommandItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            ClearStatusCommandItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            ClearStatusCommandItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right);
    }

    internal static unsafe void ApplyRemoveGalleryItems(CAppStatusBarSampleDialog* dialog)
    {
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 128)))
            RemoveStatusGalleryItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Left);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 132)))
            RemoveStatusGalleryItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Middle);
        if (1 == GetCheck(*(CButton**)((byte*)dialog + 136)))
            RemoveStatusGalleryItems(*(CApplicationStatusBar**)((byte*)dialog + 124), CApplicationStatusBar.AppStatusBarSourcePosition.Right);
    }

    /// <summary>
    /// Runs one action chosen by two ints in the dialog. Offset 120 selects the group and offset
    /// 116 selects the action within it. For example, 120 = 1 and 116 = 0 runs
    /// ApplyAddToggleButton.
    /// </summary>
    internal static unsafe void ApplySelection(CAppStatusBarSampleDialog* dialog)
    {
        // Group 0 has six actions (add, remove, enable, disable, show, hide), and groups 1 to 4
        // have two each. Any other group value does nothing.
        switch (*(int*)((byte*)dialog + 120))
        {
        case 0:
            // An action index outside a group's cases falls to default and changes nothing; only
            // SaveDialogValues still runs.
            switch (*(int*)((byte*)dialog + 116))
            {
                case 0:
                    ApplyAddButton(dialog);
                    break;
                case 1:
                    ApplyRemoveButton(dialog);
                    break;
                case 2:
                    ApplyEnableButton(dialog);
                    break;
                case 3:
                    ApplyDisableButton(dialog);
                    break;
                case 4:
                    ApplyShowButton(dialog);
                    break;
                case 5:
                    ApplyHideButton(dialog);
                    break;
                default:
                    break;
                }
            break;
        case 1:
            switch (*(int*)((byte*)dialog + 116))
            {
                case 0:
                    ApplyAddToggleButton(dialog);
                    break;
                case 1:
                    ApplyRemoveToggleButton(dialog);
                    break;
                default:
                    break;
                }
            break;
        case 2:
            switch (*(int*)((byte*)dialog + 116))
            {
                case 0:
                    ApplyClearMenuItems(dialog);
                    break;
                case 1:
                    ApplyRemoveCommandItems(dialog);
                    break;
                default:
                    break;
                }
            break;
        case 3:
            switch (*(int*)((byte*)dialog + 116))
            {
                case 0:
                    ApplyClearButtons(dialog);
                    break;
                case 1:
                    ApplyRemoveMenuItems(dialog);
                    break;
                default:
                    break;
                }
            break;
        case 4:
            switch (*(int*)((byte*)dialog + 116))
            {
                case 0:
                    ApplyClearCommandItems(dialog);
                    break;
                case 1:
                    ApplyRemoveGalleryItems(dialog);
                    break;
                default:
                    break;
                }
            break;
        default:
            break;
        }
        // Runs after every selection, including unmatched ones, so the dialog values are always
        // saved once per ApplySelection call.
        SaveDialogValues((CDialog*)dialog);
    }

    /// <summary>
    /// Converts a numeric template ID into the resource-name pointer form the native CreateDialog
    /// accepts.
    /// </summary>
    internal static unsafe int CreateDialog(CDialog* dialog, uint nIDTemplate, CWnd* pParentWnd)
    {
        // The ushort cast keeps only the low 16 bits, so 0x10065 becomes 0x0065. This matches the
        // Win32 rule that resource IDs passed as names fit in 16 bits.
        return CreateDialog(dialog, (char*)(ushort)nIDTemplate, pParentWnd);
    }

    /// <summary>
    /// Reads the window handle at offset 32 of the window object and enables it.
    /// DisableDialogWindow uses the same slot with 0.
    /// </summary>
    internal static unsafe void EnableDialogWindow(CWnd* window)
    {
        EnableWindow(*(WindowHandle**)((byte*)window + 32), 1);
    }

    internal static unsafe void DisableDialogWindow(CWnd* window)
    {
        EnableWindow(*(WindowHandle**)((byte*)window + 32), 0);
    }

    internal static unsafe void Dump(CObject* obj, CDumpContext* dc)
    {
    }

    internal static unsafe void AssertValid(CObject* obj)
    {
    }

    internal static unsafe void Serialize(CObject* obj, CArchive* ar)
    {
    }

    /// <summary>
    /// The button's window handle sits at the same offset 32 used for dialog windows. The check
    /// state travels in wParam, and lParam is unused.
    /// </summary>
    internal static unsafe void SetCheck(CButton* button, int nCheck)
    {
        SendMessage(*(WindowHandle**)((byte*)button + 32), /* BM_SETCHECK */0x000000F1, (uint)nCheck, 0);
    }

    internal static unsafe int SendMessage(WindowHandle* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }

    /// <summary>
    /// Returns the raw BM_GETCHECK result. Callers here treat only 1 as checked, so other states
    /// count as unchecked.
    /// </summary>
    internal static unsafe int GetCheck(CButton* button)
    {
        return SendMessage(*(WindowHandle**)((byte*)button + 32), /* BM_GETCHECK */0x000000F0, 0, 0);
    }

    internal static unsafe void WindowDoDataExchange(CWnd* window, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// The timer arguments are ignored. Each tick advances the progress of whatever
    /// StatusBarInstance holds at that moment.
    /// </summary>
    internal static unsafe void TimerProc(WindowHandle* hwnd, uint uMsg, uint idEvent, uint dwTime)
    {
        AdvanceStatusBarProgress(GetStatusBarInstance());
    }

    /// <summary>
    /// Sets up sources, then items, then layout, in that fixed sequence.
    /// </summary>
    internal static unsafe void InitializeStatusBarImpl(CApplicationStatusBarImp* impl)
    {
        InitializeStatusBarSources(impl);
        InitializeStatusBarItems(impl);
        InitializeStatusBarLayout(impl);
    }

    /// <summary>
    /// Returns the status bar to Normal mode. It leaves Page mode if needed, shows the normal tray,
    /// stops the progress timer and recomputes the size. Calling it while already Normal changes
    /// nothing.
    /// </summary>
    internal static unsafe void RestoreNormalModeImpl(CApplicationStatusBarImp* impl)
    {
        // The early exit keeps the tray, timer and size untouched when no mode change is needed.
        if (CApplicationStatusBar.StatusBarMode.Normal == *(CApplicationStatusBar.StatusBarMode*)((byte*)impl + 104))
            return;
        // Page mode is left before the mode slot is overwritten, so LeavePageMode still sees the
        // Page state.
        if (CApplicationStatusBar.StatusBarMode.Page == *(CApplicationStatusBar.StatusBarMode*)((byte*)impl + 104))
            LeavePageMode(impl);
        *(CApplicationStatusBar.StatusBarMode*)((byte*)impl + 104) = CApplicationStatusBar.StatusBarMode.Normal;
        // Normal mode shows the tray held at offset 24 in the object at offset 4. Command mode
        // uses the tray at offset 16 instead.
        Autodesk.Windows.ToolBars.StatusBarTraySource.ApplySource(GetObjectHandleTarget((ObjectHandle*)((byte*)impl + 4)), GetStatusBarTray((StatusBarTrayHandle*)((byte*)impl + 24)));
        System.IntPtr windowHandle = ReadHwndSource((DocumentStatusBarImpHandle*)impl).Handle;
        // ProgressTimerId is the timer whose ticks reach TimerProc and advance progress. Killing it
        // here and in ShowCommandImpl stops progress updates once the mode changes.
        KillTimer((WindowHandle*)windowHandle.ToPointer(), ProgressTimerId);
        // The size at offset 108 is recomputed after the tray swap so the new content is measured.
        UpdateStatusBarSize(impl, (tagSIZE*)((byte*)impl + 108));
    }

    /// <summary>
    /// Shows a command string on the status bar label at offset 20. The label text is updated on
    /// every call, but the mode switch, tray change, timer stop and resize happen only when
    /// entering Command mode.
    /// </summary>
    internal static unsafe void ShowCommandImpl(CApplicationStatusBarImp* impl, string strCommand)
    {
        // Page mode is left first so the label update and mode switch start from a non-page state.
        if (CApplicationStatusBar.StatusBarMode.Page == *(CApplicationStatusBar.StatusBarMode*)((byte*)impl + 104))
            LeavePageMode(impl);
        ((Autodesk.Windows.RibbonItem)ReadRibbonLabel((LabelSlot*)((byte*)impl + 20))).Text = strCommand;
        // Already in Command mode means only the text changes; the tray and size stay as they are.
        if (CApplicationStatusBar.StatusBarMode.Command == *(CApplicationStatusBar.StatusBarMode*)((byte*)impl + 104))
            return;
        if (CApplicationStatusBar.StatusBarMode.Command != *(CApplicationStatusBar.StatusBarMode*)((byte*)impl + 104))
        {
            *(CApplicationStatusBar.StatusBarMode*)((byte*)impl + 104) = CApplicationStatusBar.StatusBarMode.Command;
            // On entering Command mode, the tray at offset 16 is applied to the same object that
            // Normal mode uses at offset 4.
            Autodesk.Windows.ToolBars.StatusBarTraySource.ApplySource(GetObjectHandleTarget((ObjectHandle*)((byte*)impl + 4)), GetStatusBarTray((StatusBarTrayHandle*)((byte*)impl + 16)));
        }
        // The same window handle lookup and timer stop as in RestoreNormalModeImpl, so no progress
        // ticks arrive while a command is shown.
        System.IntPtr windowHandle = ReadHwndSource((DocumentStatusBarImpHandle*)impl).Handle;
        KillTimer((WindowHandle*)windowHandle.ToPointer(), ProgressTimerId);
        UpdateStatusBarSize(impl, (tagSIZE*)((byte*)impl + 108));
    }

    /// <summary>
    /// Sets the cancel button flag on the progress bar source at offset 12 and always reports true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ShowProgressCancelButtonImpl(CApplicationStatusBarImp* impl, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        GetProgressBarSource((ProgressBarHandle*)((byte*)impl + 12)).HasCancelButton = bShow;
        return true;
    }

    /// <summary>
    /// Reports false when the progress bar at offset 12 has no source object, and otherwise its
    /// HasCancelButton value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasProgressCancelButtonImpl(CApplicationStatusBarImp* impl)
    {
        bool result;
        // Checking for a missing source first avoids reading HasCancelButton from a source that
        // does not exist.
        if (null == GetProgressBarSourceFromHandle((ProgressBarHandle*)((byte*)impl + 12)))
            result = false;
        else
            result = GetProgressBarSource((ProgressBarHandle*)((byte*)impl + 12)).HasCancelButton;
        return result;
    }

    /// <summary>
    /// Treats "resize equally" as the tray at offset 24 having the default (zero) ResizeStyle
    /// value; any other style returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsResizeEquallyImpl(CApplicationStatusBarImp* impl)
    {
        int isDefaultStyle;
        // default(ResizeStyle) is the enum's zero value, so the result depends on which style the
        // enum defines as zero.
        if (default(Autodesk.Windows.ToolBars.ResizeStyle) == ((Autodesk.Windows.ToolBars.ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)impl + 24))).ResizeStyle)
            isDefaultStyle = 1;
        else
            isDefaultStyle = 0;
        return 0 != isDefaultStyle;
    }

    /// <summary>
    /// Attaches the object at offset 4 as the root visual of the implementation's HwndSource, then
    /// returns that source's window handle as a native pointer.
    /// </summary>
    internal static unsafe WindowHandle* GetStatusBarWindow(CApplicationStatusBarImp* impl)
    {
        // The root visual is set on every call, so the returned window always shows the status bar
        // object.
        Autodesk.Windows.ToolBars.StatusBarTraySource.ApplyRootVisual(GetHwndSource((DocumentStatusBarImpHandle*)impl), GetObjectHandleTarget((ObjectHandle*)((byte*)impl + 4)));
        System.IntPtr handle = ReadHwndSource((DocumentStatusBarImpHandle*)impl).Handle;
        return (WindowHandle*)handle.ToPointer();
    }
}
