using System.Runtime.InteropServices;
using System.Security;

internal partial class RibbonBridge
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

    /// <summary>
    /// Gives the window the keyboard focus; returns the window that had it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe WindowHandle* SetFocus(WindowHandle* p0);

    /// <summary>
    /// CWnd::Default: passes the message being handled on to the window's default procedure and
    /// returns its result.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe int DefaultWindowProc(CWnd* p0);

    /// <summary>
    /// The message maps of the sample dialog, the default commands dialog, the HWND spinner and the
    /// ribbon bar. Each is a native static that lives as long as the module.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe AFX_MSGMAP* GetThisMessageMap();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe AFX_MSGMAP* GetQatDialogThisMessageMap();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe AFX_MSGMAP* GetSpinnerThisMessageMap();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe AFX_MSGMAP* GetBaseMessageMap();

    /// <summary>
    /// The journal host's destructor; the memory itself is released by the caller.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe void DestroyInfoCenterJournalHost(InfoCenterJournalHost* p0);

    internal unsafe delegate void TimerCallback(WindowHandle* hwnd, uint uMsg, uint idEvent, uint dwTime);

    /// <summary>
    /// Starts timer p1 on window p0; p3 runs on each tick and must stay alive until KillTimer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe uint SetTimer(WindowHandle* p0, uint p1, uint p2, TimerCallback p3);

    /// <summary>
    /// The host's single instances, which the native side creates and the functions here read.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe CApplicationStatusBar* StatusBarInstance;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe TordeRexToolTipService* ToolTipServiceInstance;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe InfoCenterHost* InfoCenterHostInstance;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe CQuickAccessToolBar* quickAccessToolBar;

    /// <summary>
    /// The desktop's dots per inch, from InitializeDpi; 96 means 1:1 with WPF units.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int logPixelsX = 96;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int logPixelsY = 96;
}
