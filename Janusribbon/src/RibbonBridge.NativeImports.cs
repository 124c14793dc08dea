/*
 * Declares the unmanaged entry points RibbonBridge calls. Most come from JanusHost.dll; window,
 * message, timer, rectangle and device-context functions come from user32.dll, with one import
 * each from gdi32.dll and kernel32.dll. Native handles and objects are passed as typed pointers,
 * so every caller needs an unsafe context and must pass pointers that stay valid for the whole
 * call. JanusHost imports declared ThisCall take the native object they act on as the first
 * argument. Every DllImport sets SetLastError, and the static fields at the end are pinned so
 * native code can hold their addresses across calls.
 */
using System.Runtime.InteropServices;
using System.Security;

internal partial class RibbonBridge
{
    /// <summary>
    /// Cdecl means the caller removes the arguments from the stack. On x86 a convention that does
    /// not match the export unbalances the stack; on x64 the setting is ignored. The runtime cannot
    /// check what the untyped p0 points to, so the caller must make sure it refers to the right
    /// kind of memory.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void delete(void* p0);

    /// <summary>
    /// SuppressUnmanagedCodeSecurity skips the per-call stack walk for unmanaged-code permission,
    /// and the same attribute is on every import here. The returned block is raw native memory the
    /// garbage collector does not track, so it is never released automatically, and a null result
    /// has to be checked before the pointer is used.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void* AllocateMemory(uint p0);

    /// <summary>
    /// ThisCall puts p0 in ECX on x86 as the instance the native member runs on. The result is
    /// sbyte*, a pointer to 8-bit characters, unlike the char* (UTF-16) results elsewhere in this
    /// class. Reading it needs an 8-bit conversion such as new string(sbyte*) or
    /// Marshal.PtrToStringAnsi, not PtrToStringUni.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe sbyte* GetNativeStringChars(NativeString* p0);

    /// <summary>
    /// Like delete and FreeMemory, this takes a single void* and returns nothing. Nothing in the
    /// three signatures ties a pointer to the call that produced it, so handing a pointer to the
    /// wrong one is not caught at compile time.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void ReleaseMemory(void* p0);

    /// <summary>
    /// No EntryPoint is given, so both AssignObject overloads bind to the same exported name. C#
    /// picks the overload from the pointer type of the second argument, and that decides what is
    /// pushed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe NativeObject* AssignObject(NativeObject* p0, NativeHandle* p1);

    /// <summary>
    /// char is 16 bits in C#, so p1 carries UTF-16 text. A managed string can supply it through
    /// fixed (char* s = text), which pins the string for the call and gives a null-terminated
    /// buffer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe NativeObject* AssignObject(NativeObject* p0, char* p1);

    /// <summary>
    /// With ThisCall on x86, p0 goes in ECX and p1 and p2 go on the stack, where the callee removes
    /// them. The declared argument count and types must therefore match the export exactly.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe int CreateDialog(CDialog* p0, char* p1, NativeWindow* p2);

    /// <summary>
    /// A nonzero p1 enables input to the window and zero disables it. The return value reports the
    /// previous state: it is nonzero when the window was already disabled, so it is not a success
    /// flag.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int EnableWindow(WindowHandle* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SaveDialogValues(CDialog* p0);

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int InitDialogControls(CDialog* p0);

    /// <summary>
    /// Marshal.PtrToStringUni or new string(char*) reads the result up to its first null. Test for
    /// null first: new string((char*)null) yields an empty string, while PtrToStringUni returns
    /// null, so the two conversions disagree on that case.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe char* GetHandleText(NativeHandle* p0);

    /// <summary>
    /// Unlike user32's SetWindowTextW, this binds to JanusHost.dll with ThisCall and takes a window
    /// object rather than a raw handle. Callers must pass a NativeWindow*, not a WindowHandle*.
    /// </summary>
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void SetWindowText(NativeWindow* p0, char* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetWindowObject(NativeWindow* p0, NativeObject* p1);

    /// <summary>
    /// Three ConstructObject overloads share one export name and differ only by their second
    /// argument: none, a NativeObject* or a char*. p0 is passed as the instance pointer, so it must
    /// point to storage laid out as a NativeObject.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe NativeObject* ConstructObject(NativeObject* p0);

    /// <summary>
    /// The call blocks until the target window procedure has processed the message. Across threads
    /// it therefore waits on the other thread's message loop. The meaning of the int result depends
    /// on the message in p1.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int SendMessageW(WindowHandle* p0, uint p1, uint p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe int GetWindowHandle2(NativeWindow* p0);

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeWindow* GetChildWindow(NativeWindow* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe int SetWindowFlag(NativeWindow* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe void ReleaseObject(NativeObject* p0);

    /// <summary>
    /// Passing a second NativeObject* selects this form of the shared ConstructObject export.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe NativeObject* ConstructObject(NativeObject* p0, NativeObject* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ShowDialog(CDialog* p0);

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe CDialog* ConstructDialog(CDialog* p0, uint p1, NativeWindow* p2);

    /// <summary>
    /// No arguments and StdCall, so no instance pointer is passed. The returned CRuntimeClass
    /// pointer is an MFC class descriptor, the kind used for runtime type checks such as IsKindOf.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe CRuntimeClass* GetDialogRuntimeClass();

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe int IsDialogOpen(CDialog* p0);

    /// <summary>
    /// Takes the raw user32-style handle that GetParent and GetDesktopWindow return and gives back
    /// a NativeWindow*. It links the two pointer families this class uses.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe NativeWindow* GetWindowFromHandle(WindowHandle* p0);

    /// <summary>
    /// Returns null when the window has no parent or owner, or when the call fails. Because
    /// SetLastError is on, Marshal.GetLastWin32Error read straight afterwards tells these cases
    /// apart.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe WindowHandle* GetParent(WindowHandle* p0);

    /// <summary>
    /// p1 points to an int the callee may read or write. It must address storage that stays live
    /// for the whole call, for example a local taken with &amp;.
    /// </summary>
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe CMDIChildWnd* GetActiveMdiChild(CMDIFrameWnd* p0, int* p1);

    /// <summary>
    /// Gives MFC's thread object for the thread making the call. Because the result depends on the
    /// current thread, it should not be reused on a different thread.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe CWinThread* AfxGetThread();

    /// <summary>
    /// p0 and p1 must match the window handle and identifier used when the timer was set; the call
    /// returns zero if no such timer exists. Timer messages already posted stay in the queue, so a
    /// handler can still run once after this call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int KillTimer(WindowHandle* p0, uint p1);

    /// <summary>
    /// p1 is the window to place this one after in Z order, and p2 to p5 are x, y, width and
    /// height. The flags in p6 can tell the call to ignore any of those values.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SetWindowPos(WindowHandle* p0, WindowHandle* p1, int p2, int p3, int p4, int p5, uint p6);

    /// <summary>
    /// A null p1 invalidates the whole client area, and a nonzero p2 asks for the background to be
    /// erased. The repaint happens later through WM_PAINT, not inside this call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int InvalidateRect(WindowHandle* p0, tagRECT* p1, int p2);

    /// <summary>
    /// Writes the whole window's rectangle, borders included, into the tagRECT at p1 in screen
    /// coordinates. GetClientRect below reports client coordinates instead.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int GetWindowRect(WindowHandle* p0, tagRECT* p1);

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe NativeWindow* GetWindowOwner(NativeWindow* p0);

    /// <summary>
    /// Has the same argument shape as SetWindowPos: a window, an insert-after window, four ints and
    /// a uint. It takes NativeWindow objects where SetWindowPos takes handles, so the two cannot
    /// share arguments directly.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe int PositionWindow(NativeWindow* p0, NativeWindow* p1, int p2, int p3, int p4, int p5, uint p6);

    /// <summary>
    /// Nonzero only if the window and every ancestor have the visible style. A window reported
    /// visible may still be fully covered by other windows.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int IsWindowVisible(WindowHandle* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int IsWindowEnabled(NativeWindow* p0);

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CreateEditControl(CEdit* p0, uint p1, tagRECT* p2, NativeWindow* p3, uint p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ShowEditControl(CEdit* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe NativeWindow* GetWindowParent(NativeWindow* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void RefreshWindow(NativeWindow* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ResetSpinButton(CSpinButtonCtrl* p0);

    /// <summary>
    /// With ThisCall on x86, p0 goes in ECX and the other seven arguments go on the stack, where
    /// the callee removes them. A mismatch in any parameter's size corrupts the stack.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe int CreateViewWindow(NativeWindow* p0, char* p1, char* p2, uint p3, tagRECT* p4, NativeWindow* p5, uint p6, CCreateContext* p7);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe CRuntimeClass* GetViewRuntimeClass();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void FreeMemory(void* p0);

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe char* _wcsdup(char* p0);

    /// <summary>
    /// Shares the uint-in, void*-out shape of AllocateMemory, so the compiler cannot tell the two
    /// apart at a call site. The result is untracked native memory that may be null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void* AllocateBlock(uint p0);

    /// <summary>
    /// Must receive the same window handle that was passed to GetDC for this context. It returns 1
    /// when the context was released and 0 otherwise.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ReleaseDC(WindowHandle* p0, DeviceContext* p1);

    /// <summary>
    /// p1 selects the capability to query, for example LOGPIXELSX for horizontal dots per inch. The
    /// context in p0 has to stay valid until the call returns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int GetDeviceCaps(DeviceContext* p0, int p1);

    /// <summary>
    /// The desktop window is owned by the system, so the caller never destroys or releases this
    /// handle.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe WindowHandle* GetDesktopWindow();

    /// <summary>
    /// Passing null for p0 returns a context for the entire screen. Every successful GetDC needs a
    /// matching ReleaseDC with the same handle, or device contexts leak.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe DeviceContext* GetDC(WindowHandle* p0);

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe int wcscpy_s(char* p0, uint p1, char* p2);

    /// <summary>
    /// The trailing int* must address storage that stays live for the call, because the callee
    /// receives only its address.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe int SendWindowMessage(NativeWindow* p0, uint p1, uint p2, int p3, int* p4);

    /// <summary>
    /// tagCREATESTRUCTW is the wide-character creation record, so any name pointers stored in it
    /// must point to UTF-16 text.
    /// </summary>
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe int CreateControlBar(CControlBar* p0, tagCREATESTRUCTW* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void UpdateControlBar(CControlBar* p0);

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe CControlBar* GetControlBarOwner(CControlBar* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe CRuntimeClass* GetControlBarRuntimeClass();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe int SetObjectText(NativeObject* p0, char* p1, int p2);

    /// <summary>
    /// All indexing happens in native code. Nothing on the managed side checks p1 against the
    /// array's size.
    /// </summary>
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void SetPtrArrayItem(CPtrArray* p0, int p1, void* p2);

    /// <summary>
    /// Queues the message and returns at once without waiting for it to be handled. Any pointer
    /// passed in p2 or p3 must stay valid until the receiving window processes it. A zero result
    /// means the message was not queued.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int PostMessageW(WindowHandle* p0, uint p1, uint p2, int p3);

    /// <summary>
    /// MSVC's dynamic_cast helper. p0 is the object, p1 the offset of its vfptr, p2 and p3 the
    /// source and target type descriptors, and a nonzero p4 marks a reference cast. A failed
    /// pointer cast returns null, so the result must be null-checked.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe CSize* CalcControlBarSize(CControlBar* p0, CSize* p1, int p2, uint p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe void MoveWindowRect(NativeWindow* p0, int p1, int p2, int p3, int p4, int p5);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe int GetControlBarStyle(CControlBar* p0);

    /// <summary>
    /// Throws MFC's invalid-argument exception instead of returning normally. It surfaces on the
    /// managed side as an exception, typically SEHException, so code after the call does not run.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern void AfxThrowInvalidArgException();

    /// <summary>
    /// The char* form of the shared ConstructObject export takes UTF-16 text, which a pinned
    /// managed string can supply.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeObject* ConstructObject(NativeObject* p0, char* p1);

    /// <summary>
    /// Left and top come back as 0, so right and bottom equal the client width and height. For
    /// example, a 300 by 200 client area yields right 300 and bottom 200.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetClientRect(WindowHandle* p0, tagRECT* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe void InsertPtrArrayItem(CPtrArray* p0, int p1, int p2);

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void ClearPtrArray(CPtrArray* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe CPtrArray* GetPtrArrayData(CPtrArray* p0);

    /// <summary>
    /// As with ConstructObject, two CreateNativeString overloads share one export and are chosen by
    /// whether a UTF-16 pointer is supplied.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeString2* CreateNativeString(NativeString2* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe NativeString2* CreateNativeString(NativeString2* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe void ReleaseNativeString(NativeString2* p0);

    /// <summary>
    /// Returns UTF-16 data from a NativeString2, while GetNativeStringChars returns 8-bit
    /// characters from a NativeString. The two string types and their readers are not
    /// interchangeable.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    public static extern unsafe char* GetNativeStringData(NativeString2* p0);

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe NativeObject* AppendObjectText(NativeObject* p0, char* p1);

    /// <summary>
    /// Modal: returns only after the user dismisses the box, and the result identifies the button
    /// chosen. p1 holds the style flags and p2 a help context.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int AfxMessageBox(char* p0, uint p1, uint p2);

    /// <summary>
    /// PreserveSig keeps the declared void* return exactly as written instead of turning an HRESULT
    /// into an exception.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void _amsg_exit(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    /// <summary>
    /// Suspends the calling thread for p0 milliseconds, and 0 gives up the rest of the current time
    /// slice. On a thread that runs a message loop, the window stops responding for the whole wait.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    /// <summary>
    /// No CharSet is set, so the string is marshaled as a temporary null-terminated ANSI copy that
    /// is freed when the call returns. The native side must not keep that pointer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReportError(string p0, System.Exception p1);

    /// <summary>
    /// Overload without the exception argument; it binds to the same ReportError export name.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ReportError(string p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ResetErrorState();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void ChainExceptions(System.Exception p0, System.Exception p1);

    /// <summary>
    /// The delegate is marshaled as a native function pointer. The caller must keep the
    /// EventHandler referenced for as long as native code may call it, or the garbage collector can
    /// collect it and leave the pointer dangling.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RegisterEventHandler(System.EventHandler p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    /// <summary>
    /// An encoded pointer must go back through _decode_pointer before it is dereferenced. The
    /// encoded value itself is not a usable address.
    /// </summary>
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void* _encode_pointer(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* p0);

    /// <summary>
    /// Gives the encoded form of null, so stored encoded pointers can be compared against it
    /// without decoding them first.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("JanusHost.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void* _encoded_null();

    /// <summary>
    /// FixedAddressValueType keeps this static at one address for its whole lifetime, so native
    /// code can hold a pointer to it. Every field below carries the same attribute.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int startupResult;

    /// <summary>
    /// All four ProgressState fields, A to D, share one enum type and hold the enum's zero value
    /// until something assigns them.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State ProgressStateA;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool progressFlag;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State ProgressStateB;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int progressCount;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State ProgressStateC;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State ProgressStateD;

    /// <summary>
    /// Starts at zero, like every static here, until it is assigned.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// A pointer to parameterless unmanaged function pointers. Paired with __onexitend_app_domain,
    /// it can delimit a contiguous table of such entries. With three entries, end minus begin
    /// equals 3 in pointer arithmetic.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// An untyped pointer that stays null until assigned. Its fixed address lets native code write
    /// through a stored pointer to it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* startupBlock;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int startupCount;
}
