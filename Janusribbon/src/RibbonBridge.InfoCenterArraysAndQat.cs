/*
 * Provides static helpers on RibbonBridge that let native code drive the managed InfoCenter,
 * ribbon and quick access toolbar objects. Native handle structs keep a managed object as a
 * GCHandle value in their first four bytes. The Alloc, Set, Read and Free helpers create,
 * retarget, read and release that GCHandle. Native integer arrays keep a count at offset 0 and a
 * data pointer at offset 4, which the Init, Get and Free array helpers fill and read. Each QAT
 * wrapper reads the implementation pointer from the toolbar's first field and forwards it, and the
 * InfoCenter event handlers only write debug traces.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.InteropServices;
using Autodesk.Windows;
using System.Diagnostics;
using Autodesk.Internal.InfoCenter;


internal partial class RibbonBridge
{
/// <summary>
/// Returns the window handle of ComponentManager's InfoCenter toolbar host, reinterpreted as a
/// native WindowHandle pointer.
/// </summary>
internal static unsafe WindowHandle* GetInfoCenterToolBarHandle(InfoCenterHostImp* host)
{
WindowHandle* handle;
IntPtr hostHandle = Autodesk.Windows.ComponentManager.InfoCenterToolBarHost.Handle;
handle = (WindowHandle*)(hostHandle.ToPointer());
return handle;
}

/// <summary>
/// Shows a test balloon with id IC_DYK_1 through ComponentManager's InfoCenter palette manager;
/// when no palette manager is available it does nothing.
/// </summary>
internal static unsafe void ShowDidYouKnowBalloon(InfoCenterHostImp* host)
{
Autodesk.Internal.InfoCenter.PaletteMgr paletteManager = null;
paletteManager = (Autodesk.Windows.ComponentManager.InfoCenterPaletteManager);
if (paletteManager != null)
{
// The last argument is XAML markup: an outer StackPanel holds the main TextBlock, plus an inner
// StackPanel holding the expanded-message TextBlock.
paletteManager.ShowBalloon("IC_DYK_1","Janus","InfoCenter - Test Did You Know Balloon Notification","<StackPanel xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"                 xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"                 xmlns:src=\"clr-namespace:Autodesk.Windows;assembly=AdWindows\"                 Height=\"Auto\" Width=\"Auto\" xml:space=\"preserve\" >                 <TextBlock Width =\"Auto\" Margin=\"0,5,0,5\" TextWrapping=\"Wrap\"                 Background=\"Transparent\" Cursor=\"Arrow\">This" +
 " is the Main Test message.</TextBlock>                 <StackPanel Height=\"Auto\" Width=\"Auto\">                     <TextBlock Width =\"Auto\" Margin=\"0,5,0,5\" TextWrapping=\"Wrap\"                     Background=\"Transparent\" Cursor=\"Arrow\">This is the Expanded Test Message.</TextBlock>                 </StackPanel>               </StackPanel>");
}
}

/// <summary>
/// Inverts the palette manager's IsEnabledDidYouKnowBalloons setting, doing nothing when
/// ComponentManager has no palette manager.
/// </summary>
internal static unsafe void ToggleDidYouKnowBalloons(InfoCenterHostImp* host)
{
Autodesk.Internal.InfoCenter.PaletteMgr paletteManager = null;
paletteManager = (Autodesk.Windows.ComponentManager.InfoCenterPaletteManager);
if (paletteManager != null)
{
byte enable;
// enable is 1 when balloons are currently off and 0 when on, so assigning enable != 0 flips the
// flag; for example, false gives 1, which gives true.
if (paletteManager.Configuration.IsEnabledDidYouKnowBalloons == false)
{
enable = (byte)(1);
}
else
{
enable = (byte)(0);
}
paletteManager.Configuration.IsEnabledDidYouKnowBalloons = (enable != 0);
}
}

/// <summary>
/// Traces the palette index and query text of a clicked InfoCenter toolbar item. Debug.WriteLine
/// calls only run in builds with DEBUG defined, as with every handler here.
/// </summary>
internal static void OnToolbarItemClicked(object sender, Autodesk.Internal.InfoCenter.InfoToolbarItemClickedEventArgs args)
{
// A null sender ends the handler before args is looked at; null args with a non-null sender writes
// nothing.
if (sender == null)
{
return;
}
if (args != null)
{
Debug.WriteLine("InofCenter Toolbar Button Clicked");
Debug.WriteLine("--PaletteIndex:" + args.PaletteIndex);
Debug.WriteLine("--Query:" + args.QueryText);
}
}

/// <summary>
/// Traces the type, category, group, title and URL fields of a launched InfoCenter item, with the
/// same null handling as OnToolbarItemClicked.
/// </summary>
internal static void OnInfoCenterItemClicked(object sender, Autodesk.Internal.InfoCenter.IcLaunchEventArgs args)
{
if (sender == null)
{
return;
}
if (args != null)
{
Debug.WriteLine("InfoCenter Item Clicked");
Debug.WriteLine(" --Type:" + args.mIcType);
Debug.WriteLine(" --Category:" + args.mCategory);
Debug.WriteLine(" --Group:" + args.mGroup);
Debug.WriteLine(" --Title:" + args.mTitle);
Debug.WriteLine(" --Url:" + args.mUrl);
}
}

internal static void OnSettingsDialogLaunched(object sender, EventArgs e)
{
Debug.WriteLine("InfoCenter Settings Dialog launched");
}

internal static void OnActivePaletteClosed(object sender, EventArgs e)
{
Debug.WriteLine("InfoCenter Active Palette Closed");
}

internal static void OnActivePalettePinToggled(object sender, EventArgs e)
{
Debug.WriteLine("InfoCenter Active Palette Pin State Toggled");
}

/// <summary>
/// Traces the name of whichever property changed on the object this handler is attached to.
/// </summary>
internal static void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
{
Debug.WriteLine("Property changed: " + args.PropertyName);
}

/// <summary>
/// The action enum is written by its name, such as Add or Remove, rather than by its number.
/// </summary>
internal static void OnRssCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
{
Debug.WriteLine ("RSS Collection Changed: " + ((NotifyCollectionChangedAction)(args.Action)).ToString());
}

internal static void OnSearchCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
{
Debug.WriteLine ("Search Collection Changed: " + ((NotifyCollectionChangedAction)(args.Action)).ToString());
}

/// <summary>
/// Traces a search dropdown click: the query, then either a Search ALL marker or the group and
/// category when SearchAll is false; null args writes nothing.
/// </summary>
internal static void OnSearchLocationClicked(object sender, SearchLocationClickedEventArgs args)
{
bool searchAllFlag = true;
if (args == null)
{
return;
}
else
{
Debug.WriteLine("Search DropDown Item Clicked");
Debug.WriteLine(" --Query: " + args.QueryText);
if (args.SearchAll == searchAllFlag)
{
Debug.WriteLine(" --Search ALL");
}
else
{
Debug.WriteLine(" --Group: " + args.SearchGroup);
Debug.WriteLine(" --Category: " + args.SearchCategory);
}
}
}

/// <summary>
/// Creates a normal GCHandle with a null target and writes its integer value into the first four
/// bytes of the native handle, so SetInfoToolbarTarget can attach a toolbar later.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe InfoToolbarHandle* AllocInfoToolbarHandle(InfoToolbarHandle* handle)
{
IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
*(int*)(handle) = (int)(pointer.ToPointer());
return handle;
}

/// <summary>
/// Releases the GCHandle stored in the handle and zeroes the field; calling it on an already zeroed
/// field would try to convert a zero IntPtr back to a GCHandle.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeInfoToolbarHandle(InfoToolbarHandle* handle)
{
IntPtr pointer = new IntPtr(*(int*)(handle));
GCHandle gcHandle = (GCHandle)(pointer);
gcHandle.Free();
*(int*)(handle) = 0;
}

/// <summary>
/// Points the existing GCHandle at toolbar t in place, so the integer stored in the native handle
/// stays the same; returns the same handle pointer.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe InfoToolbarHandle* SetInfoToolbarTarget(InfoToolbarHandle* handle, Autodesk.Internal.InfoCenter.InfoToolbar t)
{
IntPtr pointer = new IntPtr(*(int*)(handle));
GCHandle gcHandle = (GCHandle)(pointer);
gcHandle.Target = t;
return handle;
}

/// <summary>
/// Rebuilds the GCHandle from the stored integer and casts its target to InfoToolbar; a handle that
/// was never retargeted yields null.
/// </summary>
internal static unsafe Autodesk.Internal.InfoCenter.InfoToolbar ReadInfoToolbar(InfoToolbarHandle* handle)
{
IntPtr pointer = new IntPtr(*(int*)(handle));
GCHandle gcHandle = (GCHandle)(pointer);
return (Autodesk.Internal.InfoCenter.InfoToolbar)(gcHandle.Target);
}

/// <summary>
/// Reads the target in the same way as ReadInfoToolbar.
/// </summary>
internal static unsafe Autodesk.Internal.InfoCenter.InfoToolbar ReadInfoToolbarTarget(InfoToolbarHandle* handle)
{
IntPtr pointer = new IntPtr(*(int*)(handle));
GCHandle gcHandle = (GCHandle)(pointer);
return (Autodesk.Internal.InfoCenter.InfoToolbar)(gcHandle.Target);
}

/// <summary>
/// Same GCHandle scheme as AllocInfoToolbarHandle, here for a handle to a palette manager.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe PaletteMgrHandle* AllocPaletteMgrHandle(PaletteMgrHandle* handle)
{
IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
*(int*)(handle) = (int)(pointer.ToPointer());
return handle;
}

/// <summary>
/// Frees the palette manager GCHandle and zeroes the stored value.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreePaletteMgrHandle(PaletteMgrHandle* handle)
{
IntPtr pointer = new IntPtr(*(int*)(handle));
GCHandle gcHandle = (GCHandle)(pointer);
gcHandle.Free();
*(int*)(handle) = 0;
}

/// <summary>
/// Swaps the palette manager target without allocating a new GCHandle.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe PaletteMgrHandle* SetPaletteMgrTarget(PaletteMgrHandle* handle, Autodesk.Internal.InfoCenter.PaletteMgr t)
{
IntPtr pointer = new IntPtr(*(int*)(handle));
GCHandle gcHandle = (GCHandle)(pointer);
gcHandle.Target = t;
return handle;
}

/// <summary>
/// Returns the palette manager the handle currently targets, or null if none was set.
/// </summary>
internal static unsafe Autodesk.Internal.InfoCenter.PaletteMgr ReadPaletteMgr(PaletteMgrHandle* handle)
{
IntPtr pointer = new IntPtr(*(int*)(handle));
GCHandle gcHandle = (GCHandle)(pointer);
return (Autodesk.Internal.InfoCenter.PaletteMgr)(gcHandle.Target);
}

/// <summary>
/// Reads the target in the same way as ReadPaletteMgr.
/// </summary>
internal static unsafe Autodesk.Internal.InfoCenter.PaletteMgr ReadPaletteMgrTarget(PaletteMgrHandle* handle)
{
IntPtr pointer = new IntPtr(*(int*)(handle));
GCHandle gcHandle = (GCHandle)(pointer);
return (Autodesk.Internal.InfoCenter.PaletteMgr)(gcHandle.Target);
}

internal static unsafe IOPxUtil* GetArrayUtilPointer(IOPxUtil* util)
{
return util;
}

internal static unsafe void DisposeArrayUtil(IOPxUtil* util)
{
}

/// <summary>
/// Runs InitializeDpi, which fills the DPI fields that ToWpfSize divides by.
/// </summary>
internal static void InitializeDpiScaling()
{
InitializeDpi();
}

/// <summary>
/// Returns the number of UTF-16 code units up to and including the terminating zero: "ab" gives 3
/// and an empty string gives 1. The string must be zero-terminated or the loop reads past its end.
/// </summary>
internal static unsafe int GetStringLength(char* str)
{
int length = (1);
while (true)
{
ushort character = *(ushort*)(str);
// Advances two bytes to the next UTF-16 unit before the terminator check, so the zero itself is
// counted by the starting value of 1.
str = ((char*)(((IntPtr)str)+2));
if (character == 0)
{
break;
}
length = (length+1);
}
return length;
}

internal static int ToInt32(IntPtr src)
{
return (int)(((IntPtr)src));
}

/// <summary>
/// Sets logPixelsX and logPixelsY from the desktop window's device context, starting from 96 for
/// both. Each is reset to 96 when GetDeviceCaps reports zero, which keeps ToWpfSize from dividing
/// by zero.
/// </summary>
internal static unsafe void InitializeDpi()
{
logPixelsX = ( 96);
logPixelsY = ( 96);
// If GetDC fails, both values stay at 96.
DeviceContext* deviceContext = GetDC(GetDesktopWindow());
if (deviceContext != null)
{
logPixelsX = (GetDeviceCaps(deviceContext, 88));
if (logPixelsX == 0)
{
logPixelsX = 96;
}
logPixelsY = (GetDeviceCaps(deviceContext, 90));
if (logPixelsY == 0)
{
logPixelsY = 96;
}
// The DC is released against the desktop window it was taken from, and the local pointer is then
// cleared.
ReleaseDC(GetDesktopWindow(), deviceContext);
deviceContext = (DeviceContext*)(0);
}
}

/// <summary>
/// Converts a native pixel size, with width at offset 0 and height at offset 4, to WPF
/// device-independent units by multiplying by 96 and dividing by the stored DPI. At 144 DPI, for
/// example, 300 pixels becomes 200.
/// </summary>
internal static unsafe System.Windows.Size ToWpfSize(tagSIZE* size)
{
Size result, scaled;
scaled = default(System.Windows.Size);
scaled.Width = (*(int*)(size));
scaled.Height = (*(int*)(((IntPtr)size)+4));
scaled.Width *= ( 96.0);
scaled.Width /= ( logPixelsX);
scaled.Height *= ( 96.0);
scaled.Height /= ( logPixelsY);
result = scaled;
return result;
}

/// <summary>
/// Copies a managed int array into a buffer from AllocateBlock and writes the element count through
/// size. A null source leaves the count at 0 and returns a null pointer.
/// </summary>
internal static unsafe int* CopyIntArrayToNative(int[] src, int* size)
{
int* buffer = (int*)(0);
*(int*)(size) = 0;
if (src != null)
{
*(int*)(size) = src.Length;
uint count = (uint)(*(int*)(size));
uint byteCount;
// 1073741823 is the largest count whose byte size (count * 4) still fits in a uint. Larger counts
// request uint.MaxValue instead of letting the multiplication wrap to a small size.
if (count <= 1073741823)
{
byteCount = (uint)(count * 4);
}
else
{
byteCount = uint.MaxValue;
}
// The buffer comes from AllocateBlock and must be released with FreeMemory, as FreeIntArray does.
buffer = (int*)(AllocateBlock(byteCount));
for (int index = 0; index < *(int*)(size); index++)
{
*(int*)(((IntPtr)buffer)+index*4) = (src[index]);
}
}
return buffer;
}

/// <summary>
/// Copies size ints from native memory into a new managed array. A null source returns null, size 0
/// gives an empty array, and a negative size makes the array allocation throw OverflowException.
/// </summary>
internal static unsafe int[] CopyNativeToIntArray(int* src, int size)
{
int[] values = null;
int[] result;
if (src == null)
{
result = (int[])(null);
}
else
{
values = new int[size];
for (int index = 0; index < size; index++)
{
values[index] = (*(int*)(((IntPtr)src)+index*4));
}
result = values;
}
return result;
}

/// <summary>
/// Same as CopyIntArrayToNative, but for uint values, which are stored bit for bit as ints.
/// </summary>
internal static unsafe uint* CopyUIntArrayToNative(uint[] src, int* size)
{
uint* buffer = (uint*)(0);
*(int*)(size) = 0;
if (src != null)
{
*(int*)(size) = src.Length;
uint count = (uint)(*(int*)(size));
uint byteCount;
if (count <= 1073741823)
{
byteCount = (uint)(count * 4);
}
else
{
byteCount = uint.MaxValue;
}
buffer = (uint*)(AllocateBlock(byteCount));
for (int index = 0; index < *(int*)(size); index++)
{
*(int*)(((IntPtr)buffer)+index*4) = (int)(src[index]);
}
}
return buffer;
}

/// <summary>
/// Same as CopyNativeToIntArray, but returns uint values reinterpreted from the stored ints.
/// </summary>
internal static unsafe uint[] CopyNativeToUIntArray(uint* src, int size)
{
uint[] values = null;
uint[] result;
if (src == null)
{
result = (uint[])(null);
}
else
{
values = new uint[size];
for (int index = 0; index < size; index++)
{
values[index] = (uint)(*(int*)(((IntPtr)src)+index*4));
}
result = values;
}
return result;
}

/// <summary>
/// Unpacks a Win32-style COLORREF, with red in the low byte, green next and blue above that, into
/// an opaque WPF color. For example, 0x00FF8040 gives red 0x40, green 0x80 and blue 0xFF.
/// </summary>
internal static Color ToWpfColor(uint crRef)
{
Color result, color;
byte blue, green;
byte red = (byte)(crRef&255);
green = (byte)(((ushort)crRef)>>8&255);
blue = (byte)(crRef>>16&255);
color = System.Windows.Media.Color.FromRgb(red,green,blue);
result = color;
return result;
}

/// <summary>
/// Fills a native IntArray: both fields are zeroed first, then CopyIntArrayToNative writes the
/// count into offset 0 through the array pointer, and the returned buffer is stored at offset 4. A
/// null source leaves count 0 and data null.
/// </summary>
internal static unsafe IOPxUtil.IntArray* InitIntArray(IOPxUtil.IntArray* array, int[] src)
{
*(int*)(array) = 0;
*(int*)(((IntPtr)array)+4) = 0;
*(int*)(((IntPtr)array)+4) = (int)CopyIntArrayToNative(src,(int*)(array));
return array;
}

/// <summary>
/// Releases only the data buffer at offset 4, with FreeMemory; the count field and the struct
/// itself are left as they are.
/// </summary>
internal static unsafe void FreeIntArray(IOPxUtil.IntArray* array)
{
FreeMemory((void*)*(int*)(((IntPtr)array)+4));
}

/// <summary>
/// Reads the element count stored at offset 0.
/// </summary>
internal static unsafe int GetIntArrayCount(IOPxUtil.IntArray* array)
{
return *(int*)(array);
}

/// <summary>
/// Reads the data pointer stored at offset 4, which is null for an array built from a null source.
/// </summary>
internal static unsafe int* GetIntArrayData(IOPxUtil.IntArray* array)
{
return (int*)*(int*)(((IntPtr)array)+4);
}

/// <summary>
/// Uses the same count-then-pointer layout as InitIntArray, filled through CopyUIntArrayToNative.
/// </summary>
internal static unsafe IOPxUtil.UIntArray* InitUIntArray(IOPxUtil.UIntArray* array, uint[] src)
{
*(int*)(array) = 0;
*(int*)(((IntPtr)array)+4) = 0;
*(int*)(((IntPtr)array)+4) = (int)CopyUIntArrayToNative(src,(int*)(array));
return array;
}

/// <summary>
/// Releases the uint data buffer with FreeMemory, as FreeIntArray does for ints.
/// </summary>
internal static unsafe void FreeUIntArray(IOPxUtil.UIntArray* array)
{
FreeMemory((void*)*(int*)(((IntPtr)array)+4));
}

internal static unsafe int GetUIntArrayCount(IOPxUtil.UIntArray* array)
{
return *(int*)(array);
}

internal static unsafe uint* GetUIntArrayData(IOPxUtil.UIntArray* array)
{
return (uint*)*(int*)(((IntPtr)array)+4);
}

/// <summary>
/// String arrays share the layout: a count at offset 0 and a pointer to an array of char pointers
/// at offset 4.
/// </summary>
internal static unsafe int GetStringArrayCount(IOPxUtil.StringArray* array)
{
return *(int*)(array);
}

internal static unsafe char** GetStringArrayData(IOPxUtil.StringArray* array)
{
return (char**)*(int*)(((IntPtr)array)+4);
}

/// <summary>
/// Disposes the static quickAccessToolBar with the delete flag set, then clears the field, so a
/// second call finds null and does nothing.
/// </summary>
internal static unsafe void ReleaseQuickAccessToolBar()
{
CQuickAccessToolBar* toolBar = quickAccessToolBar;
if (toolBar != null)
{
DisposeQuickAccessToolBar(toolBar,1);
}
quickAccessToolBar = (CQuickAccessToolBar*)(0);
}

/// <summary>
/// Tears down the toolbar's implementation, then deletes the toolbar itself only when bit 1 of
/// flags is set; the pointer returned is the one passed in, even after deletion.
/// </summary>
internal static unsafe void* DisposeQuickAccessToolBar(CQuickAccessToolBar* toolBar, uint flags)
{
DisposeQuickAccessToolBarImpl(toolBar);
if ((flags&1) != 0)
{
delete(toolBar);
}
return toolBar;
}

/// <summary>
/// The first four bytes of a toolbar hold its implementation pointer. When set, that implementation
/// is destroyed and deleted, and the field is zeroed either way, so later wrappers see a null
/// implementation.
/// </summary>
internal static unsafe void DisposeQuickAccessToolBarImpl(CQuickAccessToolBar* toolBar)
{
CQuickAccessToolBarImp* implementation = (CQuickAccessToolBarImp*)*(int*)(toolBar);
if (implementation != null)
{
DisposeQuickAccessToolBarImplHandle(implementation,1);
}
*(int*)(toolBar) = 0;
}

/// <summary>
/// Runs DestroyQatImpl first and then, when bit 1 of flags is set, deletes the implementation
/// object.
/// </summary>
internal static unsafe void* DisposeQuickAccessToolBarImplHandle(CQuickAccessToolBarImp* implementation, uint flags)
{
DestroyQatImpl(implementation);
if ((flags&1) != 0)
{
delete(implementation);
}
return implementation;
}

/// <summary>
/// Like each wrapper below, this reads the implementation pointer from the toolbar's first field
/// and forwards it unchanged; it does not check for null after the toolbar has been disposed.
/// </summary>
internal static unsafe void ClearQuickAccessItems(CQuickAccessToolBar* toolBar)
{
ClearQatItems((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void RefreshQuickAccessLayout(CQuickAccessToolBar* toolBar)
{
RefreshQatLayout((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void ResetQuickAccessToolBar(CQuickAccessToolBar* toolBar)
{
ResetQat((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void UpdateQuickAccessButtons(CQuickAccessToolBar* toolBar)
{
UpdateQatButtons((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void LockQuickAccessToolBar(CQuickAccessToolBar* toolBar)
{
LockQat((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void UnlockQuickAccessToolBar(CQuickAccessToolBar* toolBar)
{
UnlockQat((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void ShowQuickAccessLabels(CQuickAccessToolBar* toolBar)
{
ShowQatLabels((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void HideQuickAccessLabels(CQuickAccessToolBar* toolBar)
{
HideQatLabels((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void EnableQuickAccessCustomize(CQuickAccessToolBar* toolBar)
{
EnableQatCustomize((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void DisableQuickAccessCustomize(CQuickAccessToolBar* toolBar)
{
DisableQatCustomize((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void ApplyQuickAccessTheme(CQuickAccessToolBar* toolBar)
{
ApplyQatTheme((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void SaveQuickAccessLayout(CQuickAccessToolBar* toolBar)
{
SaveQatLayout((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void ShowQuickAccessMenu(CQuickAccessToolBar* toolBar)
{
ShowQatMenu((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void HideQuickAccessMenu(CQuickAccessToolBar* toolBar)
{
HideQatMenu((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void AddQuickAccessSeparator(CQuickAccessToolBar* toolBar)
{
AddQatSeparator((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void RemoveQuickAccessSeparator(CQuickAccessToolBar* toolBar)
{
RemoveQatSeparator((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void MoveQuickAccessLeft(CQuickAccessToolBar* toolBar)
{
MoveQatLeft((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void MoveQuickAccessRight(CQuickAccessToolBar* toolBar)
{
MoveQatRight((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void SetQuickAccessAboveRibbon(CQuickAccessToolBar* toolBar)
{
PlaceQatAboveRibbon((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void ShowQuickAccessTooltips(CQuickAccessToolBar* toolBar)
{
ShowQatTooltips((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

internal static unsafe void HideQuickAccessTooltips(CQuickAccessToolBar* toolBar)
{
HideQatTooltips((CQuickAccessToolBarImp*)*(int*)(toolBar));
}

/// <summary>
/// Converts the zero-terminated UTF-16 id to a managed string and asks HasQatItem about it; the
/// bool result is marshalled as a single byte.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool HasQuickAccessButton(CQuickAccessToolBar* toolBar, char* buttonId)
{
IntPtr idPointer = new IntPtr((void*)buttonId);
return (HasQatItem((CQuickAccessToolBarImp*)*(int*)(toolBar),Marshal.PtrToStringUni(idPointer)));
}

/// <summary>
/// Visibility lookup by id, using the same string conversion and one-byte bool return as
/// HasQuickAccessButton.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsQuickAccessItemVisible(CQuickAccessToolBar* toolBar, char* buttonId)
{
IntPtr idPointer = new IntPtr((void*)buttonId);
return (IsQatItemVisible((CQuickAccessToolBarImp*)*(int*)(toolBar),Marshal.PtrToStringUni(idPointer)));
}

/// <summary>
/// Enabled-state lookup by id, again with the same conversion and one-byte bool return.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsQuickAccessItemEnabled(CQuickAccessToolBar* toolBar, char* buttonId)
{
IntPtr idPointer = new IntPtr((void*)buttonId);
return (IsQatItemEnabled((CQuickAccessToolBarImp*)*(int*)(toolBar),Marshal.PtrToStringUni(idPointer)));
}

internal static unsafe void SetQuickAccessParentWindow(CQuickAccessToolBar* toolBar, WindowHandle* hParent)
{
SetQatParentWindow((CQuickAccessToolBarImp*)*(int*)(toolBar),hParent);
}

/// <summary>
/// The flag is marshalled from a single byte, matching the one-byte bools returned above.
/// </summary>
internal static unsafe void SetQuickAccessAboveRibbonFlag(CQuickAccessToolBar* toolBar, [MarshalAs(UnmanagedType.U1)] bool bAboveRibbon)
{
SetQatAboveRibbonFlag((CQuickAccessToolBarImp*)*(int*)(toolBar),bAboveRibbon);
}

/// <summary>
/// Creates a RibbonButton in the implementation's first slot, at offset 0. It then reads the button
/// back from that slot to set its image, text and id, and appends it to the persistent QAT item
/// list, so the slot and the list share one button.
/// </summary>
internal static unsafe void AddSampleQuickAccessButton(CQuickAccessToolBarImp* implementation)
{
SetRibbonButton((PlainButtonSlot*)(implementation),new RibbonButton());
(((RibbonItem)ReadRibbonButton((PlainButtonSlot*)(implementation)))).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["PlotImage_Janus"]);
(((RibbonItem)ReadRibbonButton((PlainButtonSlot*)(implementation)))).Text = "Sample Button";
(((RibbonItem)ReadRibbonButton((PlainButtonSlot*)(implementation)))).Id = "ID_Sample_Button1";
(((System.Collections.ObjectModel.Collection<RibbonItem>)QuickAccessToolBarCommands.QATPersistentObjectSource.Instance.Items)).Add((RibbonItem)GetRibbonButton((PlainButtonSlot*)(implementation)));
}

/// <summary>
/// Creates a RibbonToggleButton in the slot at offset 4, sets its image, text and id through that
/// slot, then adds it to the persistent QAT items.
/// </summary>
internal static unsafe void AddToggleQuickAccessButton(CQuickAccessToolBarImp* implementation)
{
SetRibbonToggleButton((RibbonToggleButtonHandle*)((IntPtr)implementation+4),new RibbonToggleButton());
(((RibbonItem)ReadRibbonToggleButton((RibbonToggleButtonHandle*)((IntPtr)implementation+4)))).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["TurnAllLayersOnImage_Janus"]);
(((RibbonItem)ReadRibbonToggleButton((RibbonToggleButtonHandle*)((IntPtr)implementation+4)))).Text = "Toggle Button";
(((RibbonItem)ReadRibbonToggleButton((RibbonToggleButtonHandle*)((IntPtr)implementation+4)))).Id = "ID_TOGGLE_BUTTON1";
(((System.Collections.ObjectModel.Collection<RibbonItem>)QuickAccessToolBarCommands.QATPersistentObjectSource.Instance.Items)).Add((RibbonItem)GetRibbonToggleButton((RibbonToggleButtonHandle*)((IntPtr)implementation+4)));
}

/// <summary>
/// Builds a split button in the slot at offset 8 and adds it to the persistent QAT items. It then
/// fills the split button's own Items with ten zoom command items, with separators after the fourth
/// and sixth. Each child is added to the button read back from the slot, so the slot must already
/// hold the button.
/// </summary>
internal static unsafe void AddSplitZoomQuickAccessButton(CQuickAccessToolBarImp* implementation)
{
Autodesk.Windows.RibbonCommandItem commandItem = null;
Autodesk.Windows.RibbonSeparator separator = null;
SetRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8),new RibbonSplitButton());
(((RibbonItem)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Text = "Split Button";
(((RibbonItem)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Id = "ID_SPLIT_BUTTON1";
(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).IsSynchronizedWithCurrentItem = true;
(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).IsSplit = false;
(((RibbonSplitButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).ListStyle = RibbonSplitButtonListStyle.IconText;
(((RibbonSplitButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).ListImageSize = RibbonImageSize.Standard;
(((RibbonItem)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["PanImage_Janus"]);
(((System.Collections.ObjectModel.Collection<RibbonItem>)QuickAccessToolBarCommands.QATPersistentObjectSource.Instance.Items)).Add((RibbonItem)GetRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)));
// commandItem is reassigned to a new RibbonCommandItem for every entry, so each Add stores a
// distinct object.
commandItem = new RibbonCommandItem();
(((RibbonItem)commandItem)).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["ExtentsImage_Janus"]);
(((RibbonItem)commandItem)).Id = "ID_ZoomExten1";
(((RibbonItem)commandItem)).Text = "Extents";
(((RibbonItem)commandItem)).Description = "Zooms to display the drawing extents";
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)commandItem);
commandItem = new RibbonCommandItem();
(((RibbonItem)commandItem)).Id = "ID_ZoomWindo1";
(((RibbonItem)commandItem)).Text = "Window";
(((RibbonItem)commandItem)).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["WindowImage_Janus"]);
(((RibbonItem)commandItem)).Description = "Zooms to display an area specified by a rectangular window";
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)commandItem);
commandItem = new RibbonCommandItem();
(((RibbonItem)commandItem)).Id = "ID_ZoomPrevi1";
(((RibbonItem)commandItem)).Text = "Previous";
(((RibbonItem)commandItem)).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["PreviousImage_Janus"]);
(((RibbonItem)commandItem)).Description = "Zooms to display the previous view";
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)commandItem);
// All is the fourth entry; the separator added next closes the first group of four.
commandItem = new RibbonCommandItem();
(((RibbonItem)commandItem)).Id = "ID_ZoomAll1";
(((RibbonItem)commandItem)).Text = "All";
(((RibbonItem)commandItem)).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["AllImage_Janus"]);
(((RibbonItem)commandItem)).Description = "Zooms to display the drawing extents or the grid limits";
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)commandItem);
// Ends the first group, after Extents, Window, Previous and All.
separator = new RibbonSeparator();
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)separator);
// Dynamic starts the second group, which Scale completes.
commandItem = new RibbonCommandItem();
(((RibbonItem)commandItem)).Id = "ID_ZoomDynam1";
(((RibbonItem)commandItem)).Text = "Dynamic";
(((RibbonItem)commandItem)).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["DynamicImage_Janus"]);
(((RibbonItem)commandItem)).Description = "Zooms to display the generated portion of the drawing";
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)commandItem);
commandItem = new RibbonCommandItem();
(((RibbonItem)commandItem)).Id = "ID_ZoomScale1";
(((RibbonItem)commandItem)).Text = "Scale";
(((RibbonItem)commandItem)).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["ScaleImage_Janus"]);
(((RibbonItem)commandItem)).Description = "Zooms the display using a specified scale factor";
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)commandItem);
// Closes the two-item group before the final four entries.
separator = new RibbonSeparator();
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)separator);
// In opens the last group: In, Out, Center and Object.
commandItem = new RibbonCommandItem();
(((RibbonItem)commandItem)).Id = "ID_ZoomIn1";
(((RibbonItem)commandItem)).Text = "In";
(((RibbonItem)commandItem)).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["InImage_Janus"]);
(((RibbonItem)commandItem)).Description = "Zooms to increase the apparent size of objects";
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)commandItem);
commandItem = new RibbonCommandItem();
(((RibbonItem)commandItem)).Id = "ID_ZoomOut1";
(((RibbonItem)commandItem)).Text = "Out";
(((RibbonItem)commandItem)).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["OutImage_Janus"]);
(((RibbonItem)commandItem)).Description = "Zooms to decrease the apparent size of objects";
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)commandItem);
commandItem = new RibbonCommandItem();
(((RibbonItem)commandItem)).Id = "ID_ZoomCente1";
(((RibbonItem)commandItem)).Text = "Center";
(((RibbonItem)commandItem)).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["CenterImage_Janus"]);
(((RibbonItem)commandItem)).Description = "Zooms to display a view specified by a center point and magnification or height";
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)commandItem);
// Object is the tenth and last command item, appended after Center and not followed by a
// separator.
commandItem = new RibbonCommandItem();
(((RibbonItem)commandItem)).Id = "ID_ZoomObjec1";
(((RibbonItem)commandItem)).Text = "Object";
(((RibbonItem)commandItem)).Image = (ImageSource)(CyroVia.CyroViaManager.Resources["ObjectImage_Janus"]);
(((RibbonItem)commandItem)).Description = "Zooms to display an area specified by the extents of an object";
(((System.Collections.ObjectModel.Collection<RibbonItem>)(((RibbonListButton)ReadRibbonSplitButton((CommandItemSlot*)((IntPtr)implementation+8)))).Items)).Add((RibbonItem)commandItem);
}

}
