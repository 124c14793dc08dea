using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// The host services and ribbon message interfaces that the managed wrappers forward to. Each is
    /// a method of the native object passed first. Returns nonzero when the host handled the command.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe int HandleHostCommand(CHostApplicationServices* p0, char* p1);

    /// <summary>
    /// Creates the named native control as a child of p2 and returns its window, or null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe WindowHandle* CreateHostHwndControl(CHostApplicationServices* p0, char* p1, WindowHandle* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe void DestroyHostHwndControl(CHostApplicationServices* p0, WindowHandle* p1);

    /// <summary>
    /// The ribbon's dock position, in the order of RibbonDock.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe int GetHostRibbonLocation(CHostApplicationServices* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe void SetHostRibbonLocation(CHostApplicationServices* p0, int p1);

    /// <summary>
    /// Fills p1 with nine wide strings owned by the host: HKCU path, HKLM path, name and version,
    /// MSI GUID, product path, locale, serial number, user data path and subscription client info.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe void GetRibbonProductProfile(ARibbonMessagesInterface* p0, char** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe void LaunchRibbonSubAware(ARibbonMessagesInterface* p0, short p1, char* p2, char* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe void ShowRibbonContextHelp(ARibbonMessagesInterface* p0, short p1);
}
