using System;
using System.Runtime.InteropServices;

namespace CyroVia
{
    internal enum SearchResultSource
    {
        Menu = 0,
        Ribbon = 1,
    }

    /// <summary>
    /// The layout must match the native structure. CharSet.Auto picks Unicode on Windows NT, which
    /// matches the default SHGetFileInfo export.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public IntPtr iIcon;
        public uint dwAttributes;
        /// <summary>
        /// 260 matches MAX_PATH and must stay at 260 for the native size to be right.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    };

    internal static class NativeMethods
    {
        public const uint SHGFI_ICON = 0x000000100; // get icon
        public const uint SHGFI_LARGEICON = 0x000000000;    // get large icon
        public const uint SHGFI_SMALLICON = 0x000000001;    // get small icon

        /// <summary>
        /// This posts WM_QUIT to the calling thread's message queue, which ends its message loop.
        /// </summary>
        [DllImport("user32")]
        public static extern void PostQuitMessage(int nExitCode);

        [DllImport("Shell32.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath,
                                    uint dwFileAttributes,
                                    ref SHFILEINFO psfi,
                                    uint cbSizeFileInfo,
                                    uint uFlags); 
        
        //
        // Summary:
        //     Destroys an icon and frees any memory the icon occupied.
        //
        //
        // Returns:
        //     If the function succeeds, the return value is nonzero.
        //
        //     If the function fails, the return value is zero.
        [DllImport("User32.dll")]
        public static extern bool DestroyIcon(IntPtr handle);
    }
}
