using System.Runtime.InteropServices;

// The native host's classes, used here only by pointer. Each is sized to hold every offset
// that the bridge reads or writes in it; the bridge never allocates them itself.

/// <summary>
/// Native AFX_MSGMAP, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AFX_MSGMAP
{
}

/// <summary>
/// Native ARibbonMessagesInterface, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ARibbonMessagesInterface
{
}

/// <summary>
/// The status bar sample dialog; its radio buttons and the status bar it drives.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 144)]
internal struct CAppStatusBarSampleDialog
{
}

/// <summary>
/// The host's application status bar; its first field points to its CApplicationStatusBarImp.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CApplicationStatusBar
{
    internal enum StatusBarMode { Normal, Command, Page }

    internal enum AppStatusBarSourcePosition { Left, Middle, Right }
}

/// <summary>
/// The application status bar's implementation: its tray, sources and mode fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 116)]
internal struct CApplicationStatusBarImp
{
    /// <summary>
    /// The implementation's named slots, at the offsets that the offset readers use: the object
    /// handle at 4, the progress tray at 8 and its progress bar at 12, the command tray at 16 and
    /// its label at 20, the main tray at 24 and its left, middle and right sources at 28, 32 and 36;
    /// then, left, middle and right each, the buttons, toggles, command items (split buttons),
    /// menu items (checklist buttons) and gallery items (menu buttons). The mode is at 104 and the
    /// cached size at 108.
    /// </summary>
    public ImpFields Fields;

    [StructLayout(LayoutKind.Explicit, Size = 116)]
    internal struct ImpFields
    {
        [FieldOffset(12)] public ProgressBarHandle ProgressBar;
        [FieldOffset(28)] public StatusBarSourceHandle LeftStatusBarSource;
        [FieldOffset(32)] public StatusBarSourceHandle MiddleStatusBarSource;
        [FieldOffset(36)] public StatusBarSourceHandle RightStatusBarSource;
        [FieldOffset(40)] public PlainButtonSlot LeftButton;
        [FieldOffset(44)] public PlainButtonSlot MiddleButton;
        [FieldOffset(48)] public PlainButtonSlot RightButton;
        [FieldOffset(52)] public RibbonToggleButtonHandle LeftToggleButton;
        [FieldOffset(56)] public RibbonToggleButtonHandle MiddleToggleButton;
        [FieldOffset(60)] public RibbonToggleButtonHandle RightToggleButton;
        [FieldOffset(64)] public CommandItemSlot LeftCommandItem;
        [FieldOffset(68)] public CommandItemSlot MiddleCommandItem;
        [FieldOffset(72)] public CommandItemSlot RightCommandItem;
        [FieldOffset(76)] public RibbonChecklistButtonHandle LeftMenuItem;
        [FieldOffset(80)] public RibbonChecklistButtonHandle MiddleMenuItem;
        [FieldOffset(84)] public RibbonChecklistButtonHandle RightMenuItem;
        [FieldOffset(88)] public RibbonMenuButtonHandle LeftGalleryItem;
        [FieldOffset(92)] public RibbonMenuButtonHandle MiddleGalleryItem;
        [FieldOffset(96)] public RibbonMenuButtonHandle RightGalleryItem;
    }
}

/// <summary>
/// Native CArchive, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CArchive
{
}

/// <summary>
/// Native CButton, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CButton
{
}

/// <summary>
/// Native CControlBar, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CControlBar
{
}

/// <summary>
/// Native CCreateContext, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CCreateContext
{
}

/// <summary>
/// Native CDataExchange, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CDataExchange
{
}

/// <summary>
/// Native CDialog, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CDialog
{
}

/// <summary>
/// The host's document status bar; its first field points to its implementation.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CDocumentStatusBar
{
}

/// <summary>
/// The document status bar's implementation.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CDocumentStatusBarImp
{
}

/// <summary>
/// Native CDumpContext, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CDumpContext
{
}

/// <summary>
/// Native CEdit, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CEdit
{
}

/// <summary>
/// Native CFrameWnd, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CFrameWnd
{
}

/// <summary>
/// Native CHostApplicationServices, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CHostApplicationServices
{
}

/// <summary>
/// The host's native spinner: an edit and its buddy spin button.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 208)]
internal struct CHwndSpinner
{
}

/// <summary>
/// Native CMDIChildWnd, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CMDIChildWnd
{
}

/// <summary>
/// Native CMDIFrameWnd, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CMDIFrameWnd
{
}

/// <summary>
/// Native CObject, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CObject
{
}

/// <summary>
/// Native CPtrArray, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CPtrArray
{
}

/// <summary>
/// Native CQATDefaultCommandsDialog, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CQATDefaultCommandsDialog
{
}

/// <summary>
/// The host's quick-access toolbar; its first field points to its implementation.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CQuickAccessToolBar
{
}

/// <summary>
/// The quick-access toolbar's implementation and its item slots.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct CQuickAccessToolBarImp
{
}

/// <summary>
/// Native CRect, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CRect
{
}

/// <summary>
/// The host's ribbon control bar (a CControlBar).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 164)]
internal struct CRibbonControlBar
{
}

/// <summary>
/// The ribbon control bar's implementation; the ribbon control's handle slot is at offset 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 72)]
public struct CRibbonControlBarImp
{
}

/// <summary>
/// Native CRuntimeClass, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CRuntimeClass
{
}

/// <summary>
/// Native CSize, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct CSize
{
}

/// <summary>
/// Native CSpinButtonCtrl, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CSpinButtonCtrl
{
}

/// <summary>
/// Native CWinThread, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct CWinThread
{
}

/// <summary>
/// Native CWnd, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CWnd
{
}

/// <summary>
/// Native DeviceContext, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DeviceContext
{
}

/// <summary>
/// Native IOPxUtil, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IOPxUtil
{
    /// <summary>A count at offset 0 and a pointer to the native elements at offset 4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IntArray { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct UIntArray { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct StringArray { }
}

/// <summary>
/// Native ImpJanusToolTipService, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ImpJanusToolTipService
{
}

/// <summary>
/// Native InfoCenterHost, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct InfoCenterHost
{
}

/// <summary>
/// The info center host's implementation: its journal host at 0, the info toolbar's slot at 4 and the palette manager's at 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct InfoCenterHostImp
{
}

/// <summary>
/// Native InfoCenterJournalHost, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct InfoCenterJournalHost
{
}

/// <summary>
/// Native LANGUAGE, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct LANGUAGE
{
}

/// <summary>
/// Native LanguageArrayHandle, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct LanguageArrayHandle
{
}

/// <summary>
/// Native NativeBlock, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeBlock
{
}

/// <summary>
/// Native NativeHandle, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeHandle
{
}

/// <summary>
/// Native NativeObject, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeObject
{
}

/// <summary>
/// Native NativeString, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeString
{
}

/// <summary>
/// Native NativeString2, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeString2
{
}

/// <summary>
/// Native NativeWindow, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeWindow
{
}

/// <summary>
/// Native PointerArrayHolder, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct PointerArrayHolder
{
}

/// <summary>
/// What the ribbon bar keeps for its layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct RibbonControlBarInfo
{
}

/// <summary>
/// Native StringToWchar, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct StringToWchar
{
}

/// <summary>
/// Native TordeRexToolTipService, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct TordeRexToolTipService
{
}

/// <summary>
/// Native WindowHandle, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct WindowHandle
{
}

/// <summary>
/// Native _EXCEPTION_POINTERS, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _EXCEPTION_POINTERS
{
}

/// <summary>
/// Native tagCREATESTRUCTW, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct tagCREATESTRUCTW
{
}

/// <summary>
/// Native tagMSG, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct tagMSG
{
}

/// <summary>
/// Native tagRECT, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct tagRECT
{
}

/// <summary>
/// Native tagSIZE, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct tagSIZE
{
}

/// <summary>
/// Native tagWINDOWPOS, used by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct tagWINDOWPOS
{
}

internal enum ThemeSetting { Dark, Light }

namespace CrtImplementationDetails
{
    /// <summary>
    /// Start-up progress of the mixed-mode module's native initialization.
    /// </summary>
    internal class Progress
    {
        internal enum State { NotInitialized, Initializing, Initialized }
    }
}
