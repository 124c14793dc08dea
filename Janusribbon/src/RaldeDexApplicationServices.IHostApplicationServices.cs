using System;
using Autodesk.Internal.Windows;
using CyroVia;

/// <summary>
/// The IHostApplicationServices members: each forwards to the native host services it wraps.
/// </summary>
partial class RaldeDexApplicationServices
{
    /// <summary>
    /// Pins the string with fixed so the host reads its characters in place, and casts IntPtr
    /// windows to WindowHandle pointers. The mpHostApplicationServices pointer comes from
    /// SetHostApplicationServices, which CreateRibbonHost calls right after constructing this
    /// wrapper.
    /// </summary>
    unsafe public bool HandleCommand(string id)
    {
        // The pinned pointer is valid only for the duration of the call, so the host must copy the
        // id if it keeps it.
        fixed (char* pszId = id)
            return 0 != RibbonBridge.HandleHostCommand(mpHostApplicationServices, pszId);
    }

    unsafe public IntPtr CreateHwndControl(string ctrlName, IntPtr hwnd)
    {
        fixed (char* pszName = ctrlName)
            return (IntPtr)RibbonBridge.CreateHostHwndControl(mpHostApplicationServices, pszName, (WindowHandle*)hwnd);
    }

    unsafe public void DestroyHwndControl(IntPtr hwnd)
    {
        RibbonBridge.DestroyHostHwndControl(mpHostApplicationServices, (WindowHandle*)hwnd);
    }

    unsafe public RibbonDock RibbonLocation
    {
        get { return (RibbonDock)RibbonBridge.GetHostRibbonLocation(mpHostApplicationServices); }
        set { RibbonBridge.SetHostRibbonLocation(mpHostApplicationServices, (int)value); }
    }
}
