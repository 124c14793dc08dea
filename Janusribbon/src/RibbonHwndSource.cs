/*
 * Wraps an HwndSource with a message hook that answers WM_GETDLGCODE itself with a fixed value of
 * 4.
 */
using System;
using System.Windows.Interop;

class RibbonHwndSource : HwndSource
{
    private const int WM_GETDLGCODE = 0x0087;

    private IntPtr HwndHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg == WM_GETDLGCODE)
        {
            handled = true;
            return new IntPtr(4);
        }
        // Other messages are left unhandled, so they are processed normally.
        return IntPtr.Zero;
    }

    public RibbonHwndSource(HwndSourceParameters p) : base(p)
    {
        bool hwndSourceConstructed = false;
        try
        {
            AddHook(new HwndSourceHook(HwndHook));
            hwndSourceConstructed = true;
        }
        finally
        {
            // If adding the hook throws, the flag stays false and the source is disposed before
            // the exception propagates.
            if (!hwndSourceConstructed)
                Dispose();
        }
    }
}
