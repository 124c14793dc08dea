/*
 * Wraps a native window handle as a Windows Forms IWin32Window, so WinForms windows can take the
 * host's main window as owner.
 */
using System;
using System.Windows.Forms;

namespace CyroVia
{
    public class Win32Window : IWin32Window
    {
        IntPtr mHwnd;
        
        static Win32Window mHostApplicationWin32Window;

        private Win32Window(IntPtr HWND)
        {
            mHwnd = HWND;
        }

        public IntPtr Handle 
        {
            get {return mHwnd;}
        }
        
        public static Win32Window HostApplicationWin32Window
        {
            get
            {
                // Builds a new wrapper on each read, holding whatever handle Module reports at
                // that moment.
                mHostApplicationWin32Window = new Win32Window(Module.HostApplicationMainWindow);
                return mHostApplicationWin32Window;
            }
        }

    }
}
