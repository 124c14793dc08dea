using System.Runtime.InteropServices;

// Four-byte slots in native memory, each holding a GCHandle to one managed object, in the form of
// RibbonChecklistButtonHandle, RibbonListButtonHandle and RibbonMenuButtonHandle.

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AddItemHandleSlot
{
}

/// <summary>
/// A slot with an empty body is only ever addressed through a pointer. Size = 4 alone gives it its
/// width in the native layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AddSampleButtonHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AddStandardItemHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CommandItemSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DialogHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DisableItemHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DisableSampleButtonHandleSlot
{
}

/// <summary>
/// Handle is the only field, so it sits at offset 0 of the slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct DocumentStatusBarImpHandle
{
    /// <summary>The GCHandle, as its IntPtr value.</summary>
    public void* Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct EnableItemHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct EnableSampleButtonHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HideItemHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HideSampleButtonHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HwndSourceHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct InfoToolbarHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct InsertPrintStandardItemHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct InteropHandle
{
}

/// <summary>
/// The slot at offset 20 of CApplicationStatusBarImp, which holds the command bar's label.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct LabelSlot
{
    /// <summary>The GCHandle, as its IntPtr value.</summary>
    public void* Handle;
}

/// <summary>
/// The slot at offset 4 of CApplicationStatusBarImp, which ApplySource binds the main tray to.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct ObjectHandle
{
    /// <summary>The GCHandle, as its IntPtr value.</summary>
    public void* Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct PaletteMgrHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct PlainButtonSlot
{
}

/// <summary>
/// The slot at offset 12 of CApplicationStatusBarImp. It stays unset until CreateProgressBar runs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct ProgressBarHandle
{
    /// <summary>The GCHandle, as its IntPtr value.</summary>
    public void* Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RemoveItemHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RemoveSampleButtonHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RibbonControlHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RibbonToggleButtonHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ShowItemHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ShowSampleButtonHandleSlot
{
}

/// <summary>
/// Typed slots for the left, middle and right sources at offsets 28, 32 and 36.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct StatusBarSourceHandle
{
}

/// <summary>
/// Used for the three trays at offsets 8, 16 and 24.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct StatusBarTrayHandle
{
    /// <summary>The GCHandle, as its IntPtr value.</summary>
    public void* Handle;
}
