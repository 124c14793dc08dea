/*
 * Connects native ribbon-bar code to a managed ribbon control and to library-wide settings. Native
 * structures are read and written at fixed byte offsets, and managed objects are reached through
 * GCHandle values stored in those structures. A handle slot is filled with a null target by an
 * Alloc method, given its object by a Set method, read by Get methods and released by a Free
 * method that zeroes it, so Get and Set are valid only between Alloc and Free. Each bar method
 * that uses the control first checks the slot at offset 8 for a target and otherwise returns 0 or
 * false or skips the control. The other methods turn native strings, rectangles, sizes and
 * messages into managed values and forward them to static settings and dialog services.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Interop;
using System.Runtime;
using System.Diagnostics;
using CyroVia;
using Autodesk.Windows;

internal partial class RibbonBridge
{
    /// <summary>
    /// Returns the control's lock mode as its raw enum number, or 0 when the handle slot at offset
    /// 8 has no target.
    /// </summary>
    internal static unsafe uint GetRibbonLockMode(CRibbonControlBarImp* b)
    {
        uint result;
        if (GetRibbonControl((RibbonControlHandle*)((ulong)b + 8uL)) == null)
        {
            result = 0;
        }
        else
        {
            result = (uint)GetRibbonControlTarget((RibbonControlHandle*)((ulong)b + 8uL)).LockMode;
        }
        return result;
    }

    /// <summary>
    /// The number is cast straight to the lock-mode enum with no range check, so any value is
    /// passed on; without a control the call does nothing.
    /// </summary>
    internal static unsafe void SetRibbonLockMode(CRibbonControlBarImp* b, uint lockMode)
    {
        if (GetRibbonControl((RibbonControlHandle*)((ulong)b + 8uL)) == null)
        {
            return;
        }
        GetRibbonControlTarget((RibbonControlHandle*)((ulong)b + 8uL)).LockMode = (Autodesk.Internal.Windows.RibbonLockModes)lockMode;
    }

    /// <summary>
    /// The U1 marshalling makes the bool cross to native code as a single byte; the other bool
    /// getters and setters below use the same convention.
    /// </summary>
    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsContextualTabVisible(CRibbonControlBarImp* b, char* id)
    {
        bool result;
        if (GetRibbonControl((RibbonControlHandle*)((ulong)b + 8uL)) == null)
        {
            result = false;
        }
        else
        {
            // id must be a null-terminated wide string; it is copied to a managed string before
            // the lookup.
            result = GetRibbonControlTarget((RibbonControlHandle*)((ulong)b + 8uL)).IsContextualTabVisible(WcharToString(id));
        }
        return result;
    }

    /// <summary>
    /// Reads the dock state cached at offset 12, which SetDockState writes first, so this returns
    /// the last value set even when no control is attached.
    /// </summary>
    internal static unsafe uint GetDockState(CRibbonControlBarImp* b)
    {
        return *(uint*)((ulong)b + 12uL);
    }

    /// <summary>
    /// The new state is cached at offset 12 before anything else, so the cache changes even when
    /// neither the control nor the host source exists.
    /// </summary>
    internal static unsafe void SetDockState(CRibbonControlBarImp* b, uint nDockState)
    {
        *(int*)((ulong)b + 12uL) = (int)nDockState;
        if (GetRibbonControl((RibbonControlHandle*)((ulong)b + 8uL)) != null)
        {
            GetRibbonControlTarget((RibbonControlHandle*)((ulong)b + 8uL)).Dock = ConvertDockState(nDockState);
        }
        // The host source sizes itself to the content height only for dock state DockBarTop. Every
        // other state switches it back to manual sizing, so a later change away from DockBarTop
        // undoes the height tracking.
        if (GetHwndSource((HwndSourceHandle*)((ulong)b + 4uL)) != null)
        {
            // This reads back the value just stored, so the test is effectively on nDockState.
            if (*(uint*)((ulong)b + 12uL) == DockBarTop)
            {
                GetHostHwndSource((HwndSourceHandle*)((ulong)b + 4uL)).SizeToContent = SizeToContent.Height;
            }
            else
            {
                GetHostHwndSource((HwndSourceHandle*)((ulong)b + 4uL)).SizeToContent = SizeToContent.Manual;
            }
        }
    }

    /// <summary>
    /// Any theme other than Dark selects Light. The result goes to the static
    /// ComponentManager.CurrentTheme, not to this bar's control.
    /// </summary>
    internal static unsafe void SetTheme(CRibbonControlBarImp* b, ThemeSetting theme)
    {
        Autodesk.Internal.Windows.Theme currentTheme;
        if (theme == ThemeSetting.Dark)
        {
            currentTheme = Autodesk.Internal.Windows.Themes.Dark;
        }
        else
        {
            currentTheme = Autodesk.Internal.Windows.Themes.Light;
        }
        ComponentManager.CurrentTheme = currentTheme;
    }

    internal static unsafe void HandleFrameTarget(CRibbonControlBarImp* b, CFrameWnd* pTarget, int bDisableIfNoHndler)
    {
    }

    /// <summary>
    /// The mode bits are checked in a fixed precedence: 8 or 16 first, then 4, then the store path,
    /// where 32 picks which field is written.
    /// </summary>
    internal static unsafe CSize* ResolveBarSize(CRibbonControlBarImp* b, CSize* result, int nLength, uint nMode)
    {
        if ((nMode & 8) != 0 || (nMode & 16) != 0)
        {
            // The bar's first 32-bit field is treated as a pointer to the control bar that
            // computes the size.
            CalcControlBarSize((CControlBar*)*(int*)b, result, nLength, nMode);
        }
        else if ((nMode & 4) != 0)
        {
            // Bit 4 reports the pair stored at offsets 44 and 48 without changing either.
            SetSize(result, *(int*)((ulong)b + 44uL), *(int*)((ulong)b + 48uL));
        }
        else
        {
            // nLength is stored before the result is built, so the result includes it. Example:
            // stored 300 and 80, nMode 32, nLength 120 gives offset 48 = 120 and a result of 300
            // by 120.
            if ((nMode & 32) != 0)
            {
                *(int*)((ulong)b + 48uL) = nLength;
            }
            else
            {
                *(int*)((ulong)b + 44uL) = nLength;
            }
            SetSize(result, *(int*)((ulong)b + 44uL), *(int*)((ulong)b + 48uL));
        }
        return result;
    }

    /// <summary>
    /// Snoop runs only when a control is attached.
    /// </summary>
    internal static unsafe void SnoopControl(CRibbonControlBarImp* b)
    {
        if (GetRibbonControl((RibbonControlHandle*)((ulong)b + 8uL)) != null)
        {
            GetRibbonControlTarget((RibbonControlHandle*)((ulong)b + 8uL)).Snoop();
        }
    }

    /// <summary>
    /// The flags are read from offset 24 of the position structure. If neither bit 64 nor bit 128
    /// is set, nothing changes.
    /// </summary>
    internal static unsafe void ApplyWindowPosVisibility(CRibbonControlBarImp* b, tagWINDOWPOS* lpwndpos)
    {
        if (GetRibbonControl((RibbonControlHandle*)((ulong)b + 8uL)) == null)
        {
            return;
        }
        // Bit 64 is tested first, so when both bits are set the control is shown and offset 16 is
        // left as it is.
        if ((*(uint*)((ulong)lpwndpos + 24uL) & 64u) != 0u)
        {
            GetRibbonControlTarget((RibbonControlHandle*)((ulong)b + 8uL)).Visibility = System.Windows.Visibility.Visible;
        }
        else if ((*(uint*)((ulong)lpwndpos + 24uL) & 128u) != 0u)
        {
            // Only hiding clears the value at offset 16.
            GetRibbonControlTarget((RibbonControlHandle*)((ulong)b + 8uL)).Visibility = System.Windows.Visibility.Collapsed;
            *(uint*)((ulong)b + 16uL) = 0;
        }
    }

    /// <summary>
    /// Both fields are set to 96 first, so they stay 96 when GetDC returns null.
    /// </summary>
    internal static unsafe void ReadScreenDpi(CRibbonControlBarImp* b)
    {
        *(int*)((ulong)b + 60uL) = 96;
        *(int*)((ulong)b + 64uL) = 96;
        DeviceContext* hdc = GetDC(GetDesktopWindow());
        if (hdc != null)
        {
            *(int*)((ulong)b + 60uL) = GetDeviceCaps(hdc, 88);
            // A query that returns 0 falls back to 96, so neither field is 0 when the method ends.
            if (*(uint*)((ulong)b + 60uL) == 0u)
            {
                *(int*)((ulong)b + 60uL) = 96;
            }
            *(int*)((ulong)b + 64uL) = GetDeviceCaps(hdc, 90);
            if (*(uint*)((ulong)b + 64uL) == 0u)
            {
                *(int*)((ulong)b + 64uL) = 96;
            }
            // The DC is released against the same desktop window it came from, pairing the GetDC
            // call above.
            ReleaseDC(GetDesktopWindow(), hdc);
            hdc = null;
        }
    }

    /// <summary>
    /// The slot's first 32 bits receive a new handle whose target is null, so Get returns null
    /// until SetHwndSource runs; each Alloc needs one Free.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe HwndSourceHandle* AllocHwndSourceHandle(HwndSourceHandle* b)
    {
        *(int*)b = (int)(System.IntPtr)GCHandle.Alloc(null);
        return b;
    }

    /// <summary>
    /// After this the slot holds 0 and must be allocated again before any Get or Set.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeHwndSourceHandle(HwndSourceHandle* b)
    {
        ((GCHandle)new System.IntPtr(*(uint*)b)).Free();
        *(uint*)b = 0;
    }

    /// <summary>
    /// Replaces the target of the existing handle instead of allocating one, so the slot must
    /// already hold a handle from AllocHwndSourceHandle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe HwndSourceHandle* SetHwndSource(HwndSourceHandle* b, RibbonHwndSource t)
    {
        object target = t;
        GCHandle handle = (GCHandle)new System.IntPtr(*(uint*)b);
        handle.Target = target;
        return b;
    }

    /// <summary>
    /// GetHwndSource and GetHostHwndSource read the same handle the same way; SetDockState uses the
    /// first for its null test and the second for access. A target of another type throws on the
    /// cast.
    /// </summary>
    internal static unsafe RibbonHwndSource GetHwndSource(HwndSourceHandle* b)
    {
        return (RibbonHwndSource)((GCHandle)new System.IntPtr(*(uint*)b)).Target;
    }

    internal static unsafe RibbonHwndSource GetHostHwndSource(HwndSourceHandle* b)
    {
        return (RibbonHwndSource)((GCHandle)new System.IntPtr(*(uint*)b)).Target;
    }

    [DebuggerStepThrough]
    internal static unsafe RibbonControlHandle* AllocRibbonControlHandle(RibbonControlHandle* b)
    {
        *(int*)b = (int)(System.IntPtr)GCHandle.Alloc(null);
        return b;
    }

    /// <summary>
    /// A second, independent handle to r's target is written into b, overwriting b's previous
    /// value; b and r then each own a handle and each needs FreeRibbonControlHandle.
    /// </summary>
    internal static unsafe RibbonControlHandle* CopyRibbonControlHandle(RibbonControlHandle* b, RibbonControlHandle* r)
    {
        object target = ((GCHandle)new System.IntPtr(*(uint*)r)).Target;
        *(int*)b = (int)(System.IntPtr)GCHandle.Alloc(target);
        return b;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeRibbonControlHandle(RibbonControlHandle* b)
    {
        ((GCHandle)new System.IntPtr(*(uint*)b)).Free();
        *(uint*)b = 0;
    }

    /// <summary>
    /// Follows the same fill pattern as SetHwndSource: the handle in b must come from
    /// AllocRibbonControlHandle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe RibbonControlHandle* SetRibbonControl(RibbonControlHandle* b, CyroVia.CyroViaControl t)
    {
        object target = t;
        GCHandle handle = (GCHandle)new System.IntPtr(*(uint*)b);
        handle.Target = target;
        return b;
    }

    /// <summary>
    /// The bar methods use this as the null test before GetRibbonControlTarget reads the same
    /// handle.
    /// </summary>
    internal static unsafe CyroViaControl GetRibbonControl(RibbonControlHandle* b)
    {
        return (CyroViaControl)((GCHandle)new System.IntPtr(*(uint*)b)).Target;
    }

    internal static unsafe CyroViaControl GetRibbonControlTarget(RibbonControlHandle* b)
    {
        return (CyroViaControl)((GCHandle)new System.IntPtr(*(uint*)b)).Target;
    }

    /// <summary>
    /// The holder is treated as a pointer array and the stored pointer is cast back to a spinner;
    /// the element type is not checked.
    /// </summary>
    internal static unsafe CHwndSpinner* GetSpinnerAt(PointerArrayHolder* b, int nIndex)
    {
        return (CHwndSpinner*)GetPointerAt((CPtrArray*)b, nIndex);
    }

    /// <summary>
    /// Returns the index the spinner was stored at, taken from AppendPointer.
    /// </summary>
    internal static unsafe int AddSpinner(PointerArrayHolder* b, CHwndSpinner* newElement)
    {
        return AppendPointer((CPtrArray*)b, (void*)newElement);
    }

    /// <summary>
    /// The application-services slot follows the same lifecycle; SetApplicationServices fills its
    /// target.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe InteropHandle* AllocInteropHandle(InteropHandle* b)
    {
        *(int*)b = (int)(System.IntPtr)GCHandle.Alloc(null);
        return b;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeInteropHandle(InteropHandle* b)
    {
        ((GCHandle)new System.IntPtr(*(uint*)b)).Free();
        *(uint*)b = 0;
    }

    /// <summary>
    /// The element is written at the index equal to the count at offset 8, the field
    /// GetPointerCount reads. With a count of 3, the element goes to index 3 and 3 is returned.
    /// </summary>
    internal static unsafe int AppendPointer(CPtrArray* b, void* newElement)
    {
        uint num = *(uint*)((ulong)b + 8uL);
        SetPtrArrayItem(b, (int)num, newElement);
        return (int)num;
    }

    /// <summary>
    /// The window handle lives at offset 32, the same field GetWindowRectOf and GetClientRectOf
    /// read. The PostMessageW result is returned as is, nonzero when the message was queued.
    /// </summary>
    internal static unsafe int PostWindowMessage(CWnd* b, uint message, uint wParam, int lParam)
    {
        return PostMessageW(*(WindowHandle**)((ulong)b + 32uL), message, wParam, lParam);
    }

    /// <summary>
    /// Width goes in the first 32-bit field and height in the second; b is returned so calls can be
    /// chained.
    /// </summary>
    internal static unsafe CSize* SetSize(CSize* b, int initCX, int initCY)
    {
        *(int*)b = initCX;
        *(int*)((ulong)b + 4uL) = initCY;
        return b;
    }

    internal static unsafe CSize* GetRectSize(CRect* b, CSize* result)
    {
        // Example: left 10, top 20, right 110, bottom 70 give a size of 100 by 50.
        SetSize(result, *(int*)((ulong)b + 8uL) - *(int*)b, *(int*)((ulong)b + 12uL) - *(int*)((ulong)b + 4uL));
        return result;
    }

    internal static unsafe tagRECT* AsRectStruct(CRect* b)
    {
        return (tagRECT*)b;
    }

    internal static unsafe void MoveWindowToRect(CWnd* b, tagRECT* lpRect, int bRepaint)
    {
        // Converts left, top, right and bottom into x, y, width and height. The rectangle 10, 20,
        // 110, 70 moves the window to 10, 20 with size 100 by 50.
        MoveWindowRect((NativeWindow*)b, *(int*)lpRect, *(int*)((ulong)lpRect + 4uL), *(int*)((ulong)lpRect + 8uL) - *(int*)lpRect, *(int*)((ulong)lpRect + 12uL) - *(int*)((ulong)lpRect + 4uL), bRepaint);
    }

    internal static unsafe void GetWindowRectOf(CWnd* b, tagRECT* lpRect)
    {
        GetWindowRect(*(WindowHandle**)((ulong)b + 32uL), lpRect);
    }

    /// <summary>
    /// Copies characters up to the first null; a null pointer gives an empty string.
    /// </summary>
    internal static unsafe string WcharToString(char* value)
    {
        return new string((char*)value);
    }

    internal static unsafe int GetRectWidth(CRect* b)
    {
        // right minus left, the same width GetRectSize computes.
        return *(int*)((ulong)b + 8uL) - *(int*)b;
    }

    internal static unsafe int GetRectHeight(CRect* b)
    {
        return *(int*)((ulong)b + 12uL) - *(int*)((ulong)b + 4uL);
    }

    internal static unsafe void GetClientRectOf(CWnd* b, tagRECT* lpRect)
    {
        GetClientRect(*(WindowHandle**)((ulong)b + 32uL), lpRect);
    }

    /// <summary>
    /// Returns the same pointer, not a copy.
    /// </summary>
    internal static unsafe CRect* GetRectRef(CRect* b)
    {
        return b;
    }

    internal static unsafe int GetPointerCount(CPtrArray* b)
    {
        return (int)(*(uint*)((ulong)b + 8uL));
    }

    /// <summary>
    /// The l, t, r, b order matches the field layout that GetRectWidth and GetRectHeight read.
    /// </summary>
    internal static unsafe CRect* SetRectValues(CRect* result, int l, int t, int r, int b)
    {
        *(int*)result = l;
        *(int*)((ulong)result + 4uL) = t;
        *(int*)((ulong)result + 8uL) = r;
        *(int*)((ulong)result + 12uL) = b;
        return result;
    }

    /// <summary>
    /// Only the handle at offset 4 is freed and zeroed; the pointer field at offset 0 that
    /// GetWcharPointer reads is left unchanged.
    /// </summary>
    internal static unsafe void FreeWcharHandle(StringToWchar* b)
    {
        ((GCHandle)new System.IntPtr(*(uint*)((ulong)b + 4uL))).Free();
        *(uint*)((ulong)b + 4uL) = 0;
    }

    internal static unsafe char* GetWcharPointer(StringToWchar* b)
    {
        return (char*)*(uint*)b;
    }

    internal static unsafe void SetHostApplicationName(char* pszAppName)
    {
        // The native string is copied, so the caller keeps ownership of pszAppName.
        CyroVia.Module.HostApplicationName = WcharToString(pszAppName);
    }

    internal static unsafe void SetHostApplicationWindow(WindowHandle* hwnd)
    {
        // The raw window handle is forwarded as an IntPtr without validation.
        CyroVia.Module.HostApplicationMainWindow = (System.IntPtr)(void*)hwnd;
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSearchEnabledInMenu()
    {
        // This and the menu setters below read or write the static MenuServices properties
        // directly; nothing is cached here.
        return CyroVia.MenuServices.IsSearchEnabled;
    }

    internal static void EnableSearchInMenu([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        CyroVia.MenuServices.IsSearchEnabled = value;
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsShowingDefaultMenuContent()
    {
        return CyroVia.MenuServices.ShowDefaultMenuContent;
    }

    internal static void ShowDefaultMenuContent([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        CyroVia.MenuServices.ShowDefaultMenuContent = value;
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsUsingCustomSearchTemplate()
    {
        return CyroVia.MenuServices.UseCustomSearchTemplate;
    }

    internal static void UseCustomSearchTemplate([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        CyroVia.MenuServices.UseCustomSearchTemplate = value;
    }

    internal static unsafe void ShowTaskDialogUsingCode(WindowHandle* hOwner)
    {
        // Each dialog call forwards the owner window handle as an IntPtr.
        CyroVia.TaskDialogs.ShowUsingCode((System.IntPtr)(void*)hOwner);
    }

    internal static unsafe void ShowTaskDialogUsingResource(WindowHandle* hOwner)
    {
        CyroVia.TaskDialogs.ShowUsingResources((System.IntPtr)(void*)hOwner);
    }

    internal static unsafe void ShowHideableDialog1(WindowHandle* hOwner)
    {
        CyroVia.TaskDialogs.ShowHideableDialog1((System.IntPtr)(void*)hOwner);
    }

    internal static unsafe void ShowHideableDialog2(WindowHandle* hOwner)
    {
        CyroVia.TaskDialogs.ShowHideableDialog2((System.IntPtr)(void*)hOwner);
    }

    internal static unsafe void ShowHideableDialog3(WindowHandle* hOwner)
    {
        CyroVia.TaskDialogs.ShowHideableDialog3((System.IntPtr)(void*)hOwner);
    }

    internal static unsafe void ShowHideableDialogSettingsDialog(WindowHandle* hOwner)
    {
        CyroVia.TaskDialogs.ShowHideableDialogSettingsDialog((System.IntPtr)(void*)hOwner);
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasSnoop()
    {
        return CyroVia.JanusUtil.HasSnoop;
    }

    /// <summary>
    /// A null pointer does nothing; any other pointer is passed to OnRibbonIdle.
    /// </summary>
    internal static unsafe void SnoopRibbon(CRibbonControlBar* ribbonControlBar)
    {
        if (ribbonControlBar != null)
        {
            OnRibbonIdle(ribbonControlBar);
        }
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsToolTipEnabled()
    {
        // The tooltip getters and setters below read and write ComponentManager.ToolTipSettings
        // directly.
        return ComponentManager.ToolTipSettings.IsEnabled;
    }

    internal static void SetIsToolTipEnabled([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enable)
    {
        ComponentManager.ToolTipSettings.IsEnabled = enable;
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool AreKeyTipsVisible()
    {
        return ComponentManager.AreKeyTipsVisible;
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ProcessKey(tagMSG* pMsg)
    {
        // The fields are taken from the 32-bit MSG layout: message at offset 4, wParam at 8,
        // lParam at 12 and the window handle at 0, which is passed last. Each is read as a 32-bit
        // value and then widened.
        return ComponentManager.ProcessKey((uint)(*(int*)((ulong)pMsg + 4uL)), (System.IntPtr)(*(int*)((ulong)pMsg + 8uL)), (System.IntPtr)(*(int*)((ulong)pMsg + 12uL)), (System.IntPtr)(*(int*)pMsg));
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsToolTipEnabledOnDisabled()
    {
        return ComponentManager.ToolTipSettings.ShowOnDisabled;
    }

    internal static void SetIsToolTipEnabledOnDisabled([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enable)
    {
        ComponentManager.ToolTipSettings.ShowOnDisabled = enable;
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsProgressiveDisplayEnabled()
    {
        return ComponentManager.ToolTipSettings.IsProgressiveDisplayEnabled;
    }

    internal static void SetIsProgressiveDisplayEnabled([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enable)
    {
        ComponentManager.ToolTipSettings.IsProgressiveDisplayEnabled = enable;
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool GetShowShortcutInToolTip()
    {
        return ComponentManager.ToolTipSettings.ShowShortcut;
    }

    internal static void SetShowShortcutInToolTip([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool show)
    {
        ComponentManager.ToolTipSettings.ShowShortcut = show;
    }

    internal static unsafe void SaveState(char* pszFile)
    {
        // The file path is converted to a managed string before being handed to the manager.
        CyroVia.CyroViaManager.SaveState(WcharToString(pszFile));
    }

    internal static void InitializeHelp()
    {
        CyroVia.Module.InitializeHelp();
    }

    internal static unsafe void SetCurrentLanguage(char* pszLanguage)
    {
        CyroVia.CyroViaManager.SetCurrentLanguage(WcharToString(pszLanguage));
    }

    internal static unsafe void ShowMessage(char* pszMsg, char* pszMainInstruction)
    {
        // The message text is passed first and the main instruction second.
        CyroVia.JanusUtil.ShowMessage(WcharToString(pszMsg), WcharToString(pszMainInstruction));
    }

    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool GetIsCIPEnabled()
    {
        return ComponentManager.IsCIPEnabled;
    }

    internal static void SetIsCIPEnabled([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsCIPEnable)
    {
        ComponentManager.IsCIPEnabled = bIsCIPEnable;
    }

    internal static void SetTestMode([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bTestMode)
    {
        CyroVia.CyroViaManager.TestMode = bTestMode;
    }

    [DebuggerStepThrough]
    internal static unsafe InteropHandle* SetApplicationServices(InteropHandle* b, RaldeDexApplicationServices t)
    {
        // Follows the same fill pattern as the other Set methods: the slot must hold a handle from
        // AllocInteropHandle.
        object target = t;
        GCHandle handle = (GCHandle)new System.IntPtr(*(uint*)b);
        handle.Target = target;
        return b;
    }

    internal static unsafe RaldeDexApplicationServices GetApplicationServices(InteropHandle* b)
    {
        return (RaldeDexApplicationServices)((GCHandle)new System.IntPtr(*(uint*)b)).Target;
    }

    internal static unsafe RaldeDexApplicationServices GetApplicationServicesTarget(InteropHandle* b)
    {
        return (RaldeDexApplicationServices)((GCHandle)new System.IntPtr(*(uint*)b)).Target;
    }

    internal static unsafe int AddLanguage(LanguageArrayHandle* b, LANGUAGE* newElement)
    {
        // The language holder is treated as a pointer array, so the returned index is the array's
        // count before the append.
        return AppendPointer((CPtrArray*)b, (void*)newElement);
    }
}
