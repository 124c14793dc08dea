using System;
using Autodesk.Internal.Windows;
using CyroVia;

/// <summary>
/// The IHostApplicationServices members: each forwards to the native host services it wraps.
/// </summary>
partial class RaldeDexApplicationServices
{
    unsafe public bool HandleCommand(string id)
    {
        fixed (char* pszId = id)
            return 0 != Module1.HandleHostCommand(mpHostApplicationServices, pszId);
    }

    unsafe public IntPtr CreateHwndControl(string ctrlName, IntPtr hwnd)
    {
        fixed (char* pszName = ctrlName)
            return (IntPtr)Module1.CreateHostHwndControl(mpHostApplicationServices, pszName, (WindowHandle*)hwnd);
    }

    unsafe public void DestroyHwndControl(IntPtr hwnd)
    {
        Module1.DestroyHostHwndControl(mpHostApplicationServices, (WindowHandle*)hwnd);
    }

    unsafe public RibbonDock RibbonLocation
    {
        get { return (RibbonDock)Module1.GetHostRibbonLocation(mpHostApplicationServices); }
        set { Module1.SetHostRibbonLocation(mpHostApplicationServices, (int)value); }
    }
}
