/*
 * Keeps managed ribbon and status bar objects reachable from native structures, and drives the
 * native windows of a document status bar, a spinner and an info center host. Each handle slot is
 * an int-sized field holding a GCHandle value. An Alloc method creates the handle; Set (or Alloc
 * for list buttons) stores the object; Get or Read casts it back; Copy makes a second handle to
 * the same object; Free releases it and zeroes the slot. So Alloc must come first and Free last.
 * BuildStatusBarItems fills the status bar tray with a left and a right source of items. The other
 * methods read native window handles from fixed offsets in window objects and send them messages,
 * or tear down implementation objects through Release methods whose bit 0 flag also frees their
 * memory.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;
using System.Windows.Media.Imaging;

using Microsoft.VisualC;
using Autodesk;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using System.Windows;

internal partial class RibbonBridge
{
	/// <summary>
	/// Allocates a normal GCHandle with a null target and writes its value into the first four
	/// bytes of the slot. The slot holds no object until SetStatusBarSource runs, and
	/// GetStatusBarSource returns null until then.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static StatusBarSourceHandle* AllocStatusBarSourceHandle(StatusBarSourceHandle* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = value.ToInt32();
		// Returning the same pointer lets the caller chain the allocation with SetStatusBarSource
		// on the same slot.
		return handle;
	}

	/// <summary>
	/// Frees the GCHandle in the slot and writes 0 back. A second Free, or any Get or Set
	/// afterwards, converts that zero back to a GCHandle, which throws InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeStatusBarSourceHandle(StatusBarSourceHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Replaces the target of the existing handle in place, so the slot keeps the same handle value
	/// and no new handle is allocated. Storing null releases the reference while the slot stays
	/// allocated.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static StatusBarSourceHandle* SetStatusBarSource(StatusBarSourceHandle* handle, StatusBarSource source)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = source;
		return handle;
	}

	/// <summary>
	/// The cast throws InvalidCastException if the handle's target is some other type, and yields
	/// null when the slot was allocated but never set.
	/// </summary>
	internal unsafe static StatusBarSource GetStatusBarSource(StatusBarSourceHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (StatusBarSource)gcHandle.Target;
	}

	/// <summary>
	/// Reads the slot exactly as GetStatusBarSource does and returns the same object.
	/// </summary>
	internal unsafe static StatusBarSource ReadStatusBarSource(StatusBarSourceHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (StatusBarSource)gcHandle.Target;
	}

	/// <summary>
	/// Follows the same allocate, set, read and free sequence as the status bar source slot, here
	/// holding a RibbonButton. Allocation must come before SetRibbonButton, because Set reads the
	/// existing handle value from the slot.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static PlainButtonSlot* AllocRibbonButtonHandle(PlainButtonSlot* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = value.ToInt32();
		return handle;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeRibbonButtonHandle(PlainButtonSlot* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static PlainButtonSlot* SetRibbonButton(PlainButtonSlot* handle, RibbonButton button)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = button;
		return handle;
	}

	internal unsafe static RibbonButton GetRibbonButton(PlainButtonSlot* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonButton)gcHandle.Target;
	}

	internal unsafe static RibbonButton ReadRibbonButton(PlainButtonSlot* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonButton)gcHandle.Target;
	}

	/// <summary>
	/// Toggle button slots follow the same lifecycle: Alloc with a null target,
	/// SetRibbonToggleButton to attach the button, Get or Read to cast it back, and
	/// FreeRibbonToggleButtonHandle exactly once.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static RibbonToggleButtonHandle* AllocRibbonToggleButtonHandle(RibbonToggleButtonHandle* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = value.ToInt32();
		return handle;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeRibbonToggleButtonHandle(RibbonToggleButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static RibbonToggleButtonHandle* SetRibbonToggleButton(RibbonToggleButtonHandle* handle, RibbonToggleButton button)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = button;
		return handle;
	}

	internal unsafe static RibbonToggleButton GetRibbonToggleButton(RibbonToggleButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonToggleButton)gcHandle.Target;
	}

	internal unsafe static RibbonToggleButton ReadRibbonToggleButton(RibbonToggleButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonToggleButton)gcHandle.Target;
	}

	/// <summary>
	/// The split button slot has the CommandItemSlot pointer type but stores a RibbonSplitButton.
	/// GetRibbonSplitButton throws InvalidCastException if the slot's target is another command
	/// item type.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static CommandItemSlot* AllocRibbonSplitButtonHandle(CommandItemSlot* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = value.ToInt32();
		return handle;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeRibbonSplitButtonHandle(CommandItemSlot* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static CommandItemSlot* SetRibbonSplitButton(CommandItemSlot* handle, RibbonSplitButton button)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = button;
		return handle;
	}

	internal unsafe static RibbonSplitButton GetRibbonSplitButton(CommandItemSlot* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonSplitButton)gcHandle.Target;
	}

	internal unsafe static RibbonSplitButton ReadRibbonSplitButton(CommandItemSlot* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonSplitButton)gcHandle.Target;
	}

	/// <summary>
	/// Checklist button slots add a copy operation on top of the usual Alloc, Set, Get and Free.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static RibbonChecklistButtonHandle* AllocRibbonChecklistButtonHandle(RibbonChecklistButtonHandle* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = value.ToInt32();
		return handle;
	}
	
	/// <summary>
	/// Copies by allocating a second, independent GCHandle to the other slot's current target
	/// rather than copying the handle value. Both slots must therefore be freed separately, and
	/// freeing one leaves the object reachable through the other. A later Set on one slot does not
	/// change the other.
	/// </summary>
	[SpecialName]
	internal unsafe static RibbonChecklistButtonHandle* CopyRibbonChecklistButtonHandle(RibbonChecklistButtonHandle* handle, RibbonChecklistButtonHandle* other)
	{
		// Only reads the source slot, which must already be allocated. A null target there yields
		// a new handle with a null target.
		GCHandle source = (GCHandle)new IntPtr(*(int*)other);
		IntPtr value = (IntPtr)GCHandle.Alloc(source.Target);
		*(int*)handle = value.ToInt32();
		return handle;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeRibbonChecklistButtonHandle(RibbonChecklistButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static RibbonChecklistButtonHandle* SetRibbonChecklistButton(RibbonChecklistButtonHandle* handle, RibbonChecklistButton button)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = button;
		return handle;
	}

	internal unsafe static RibbonChecklistButton GetRibbonChecklistButton(RibbonChecklistButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonChecklistButton)gcHandle.Target;
	}

	internal unsafe static RibbonChecklistButton ReadRibbonChecklistButton(RibbonChecklistButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonChecklistButton)gcHandle.Target;
	}

	[DebuggerStepThrough]
	internal unsafe static RibbonMenuButtonHandle* AllocRibbonMenuButtonHandle(RibbonMenuButtonHandle* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = value.ToInt32();
		return handle;
	}

	/// <summary>
	/// Menu button copies work like the checklist copy: each slot gets a fresh handle, and the
	/// target is shared as it stood at the moment of copying.
	/// </summary>
	[SpecialName]
	internal unsafe static RibbonMenuButtonHandle* CopyRibbonMenuButtonHandle(RibbonMenuButtonHandle* handle, RibbonMenuButtonHandle* other)
	{
		GCHandle source = (GCHandle)new IntPtr(*(int*)other);
		IntPtr value = (IntPtr)GCHandle.Alloc(source.Target);
		*(int*)handle = value.ToInt32();
		return handle;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeRibbonMenuButtonHandle(RibbonMenuButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static RibbonMenuButtonHandle* SetRibbonMenuButton(RibbonMenuButtonHandle* handle, RibbonMenuButton button)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = button;
		return handle;
	}

	internal unsafe static RibbonMenuButton GetRibbonMenuButton(RibbonMenuButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonMenuButton)gcHandle.Target;
	}

	internal unsafe static RibbonMenuButton ReadRibbonMenuButton(RibbonMenuButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonMenuButton)gcHandle.Target;
	}

	/// <summary>
	/// Unlike the other Alloc methods, this stores the button when the handle is created, so
	/// GetRibbonListButton can read it straight away.
	/// </summary>
	internal unsafe static RibbonListButtonHandle* AllocRibbonListButtonHandle(RibbonListButtonHandle* handle, RibbonListButton button)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(button);
		*(int*)handle = value.ToInt32();
		return handle;
	}

	[SpecialName]
	internal unsafe static RibbonListButtonHandle* CopyRibbonListButtonHandle(RibbonListButtonHandle* handle, RibbonListButtonHandle* other)
	{
		GCHandle source = (GCHandle)new IntPtr(*(int*)other);
		IntPtr value = (IntPtr)GCHandle.Alloc(source.Target);
		*(int*)handle = value.ToInt32();
		return handle;
	}

	/// <summary>
	/// Frees the list button handle and zeroes the slot. Each slot produced by Alloc or Copy needs
	/// its own call.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeRibbonListButtonHandle(RibbonListButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	internal unsafe static RibbonListButton GetRibbonListButton(RibbonListButtonHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (RibbonListButton)gcHandle.Target;
	}

	/// <summary>
	/// Reads the native window handle stored inside the CWnd, asks for its parent, and maps that
	/// parent back to a CWnd through GetWindowFromHandle.
	/// </summary>
	internal unsafe static CWnd* GetParentWnd(CWnd* window)
	{
		// The field at offset 32 of a CWnd is read as its native window handle, here and
		// throughout this file.
		return (CWnd*)GetWindowFromHandle(GetParent(*(WindowHandle**)((byte*)window + 32)));
	}

	/// <summary>
	/// Sends message 545 to the parent window's handle. The first parameter is the child's window
	/// handle field at offset 32, read as an int; the second is 0.
	/// </summary>
	internal unsafe static void NotifyParentWindow(CMDIChildWnd* child)
	{
		SendMessage(*(WindowHandle**)((byte*)GetParentWnd((CWnd*)child) + 32), 545u, (uint)(*(int*)((byte*)child + 32)), 0);
	}

	/// <summary>
	/// The first field of the status bar points to its implementation object. Releasing with flag 1
	/// finalizes and deletes that object, and the field is then zeroed so a second call finds null
	/// and skips the release.
	/// </summary>
	internal unsafe static void DestroyDocumentStatusBar(CDocumentStatusBar* statusBar)
	{
		CDocumentStatusBarImp* statusBarImp = *(CDocumentStatusBarImp**)statusBar;
		if (statusBarImp != null)
		{
			ReleaseDocumentStatusBarImp(statusBarImp, 1u);
		}
		*(int*)statusBar = 0;
	}

	/// <summary>
	/// Bit 0 of flags decides whether memory is freed after cleanup. Without it, only FinalizeDocumentStatusBarImpl runs and
	/// the object's storage stays allocated. The pointer is returned in both cases.
	/// </summary>
	internal unsafe static void* ReleaseDocumentStatusBarImp(CDocumentStatusBarImp* statusBarImp, uint flags)
	{
		FinalizeDocumentStatusBarImpl(statusBarImp);
		if ((flags & 1u) != 0u)
		{
			delete((void*)statusBarImp);
		}
		return (void*)statusBarImp;
	}

	/// <summary>
	/// Forwards to the implementation object without a null check, so it must not run after
	/// DestroyDocumentStatusBar has zeroed that pointer.
	/// </summary>
	internal unsafe static void ResizeDocumentStatusBar(CDocumentStatusBar* statusBar, uint nType, int cx, int cy)
	{
		ResizeDocumentStatusBarImpl(*(CDocumentStatusBarImp**)statusBar, nType, cx, cy);
	}

	/// <summary>
	/// Builds two sources in the tray stored at offset 8 of the implementation object. The left one
	/// holds a time label and two image buttons; the right one holds a split button, a menu button
	/// and a checklist button. Each call adds another pair of sources next to any already in the
	/// tray.
	/// </summary>
	internal unsafe static void BuildStatusBarItems(CDocumentStatusBarImp* statusBarImp)
	{
		// All locals start as null and are assigned as each item is built. Items are added to
		// their parents in the order they are created, which sets their order in each collection.
		StatusBarSource statusBarSource = null;
		StatusBarSource statusBarSource2 = null;
		RibbonLabel ribbonLabel = null;
		StringBuilder stringBuilder = null;
		RibbonButton ribbonButton = null;
		RibbonButton ribbonButton2 = null;
		StatusBarSource statusBarSource3 = null;
		RibbonSplitButton ribbonSplitButton = null;
		RibbonCommandItem ribbonCommandItem = null;
		RibbonCommandItem ribbonCommandItem2 = null;
		RibbonCommandItem ribbonCommandItem3 = null;
		RibbonMenuButton ribbonMenuButton = null;
		RibbonMenuItem ribbonMenuItem = null;
		RibbonMenuItem ribbonMenuItem2 = null;
		RibbonSeparator ribbonSeparator = null;
		RibbonMenuItem ribbonMenuItem3 = null;
		RibbonChecklistButton ribbonChecklistButton = null;
		RibbonCommandItem ribbonCommandItem4 = null;
		RibbonCommandItem ribbonCommandItem5 = null;
		RibbonCommandItem ribbonCommandItem6 = null;
		RibbonCommandItem ribbonCommandItem7 = null;
		statusBarSource2 = (statusBarSource = new StatusBarSource());
		statusBarSource.Theme = Autodesk.Internal.Windows.ToolBars.ToolBarThemes.SecondaryStatusBar;
		((ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)statusBarImp + 8))).Items.Add(statusBarSource2);
		statusBarSource2.Id = "LeftDocumentStatusBarSource";
		statusBarSource2.HorizontalAlignment = HorizontalAlignment.Left;
		(ribbonLabel = new RibbonLabel()).Id = "ID_TIMELABEL";
		// The label text is "Created on " followed by the local time of this call, formatted by
		// DateTime.ToString with the current culture. It records when the bar was built and is not
		// updated afterwards.
		stringBuilder = new StringBuilder();
		stringBuilder.Append("Created on ");
		DateTime now = DateTime.Now;
		stringBuilder.Append(now.ToString());
		ribbonLabel.Text = stringBuilder.ToString();
		statusBarSource2.Items.Add(ribbonLabel);
		(ribbonButton = new RibbonButton()).Id = "ID_RibbonButton01";
		ribbonButton.Text = "button01";
		ribbonButton.Image = new BitmapImage(new Uri("pack://application:,,,/JanusResources;component/Resources/Images/Ribbon/Start.ico"));
		statusBarSource2.Items.Add(ribbonButton);
		(ribbonButton2 = new RibbonButton()).Id = "ID_RibbonButton02";
		ribbonButton2.Text = "button02";
		ribbonButton2.Image = new BitmapImage(new Uri("pack://application:,,,/JanusResources;component/Resources/Images/Ribbon/ShowRenderWindow.ico"));
		statusBarSource2.Items.Add(ribbonButton2);
		// The right-hand source reuses the statusBarSource variable. After this line both names
		// refer to the new source, and the left source is reached only through statusBarSource2.
		statusBarSource3 = (statusBarSource = new StatusBarSource());
		statusBarSource.Theme = Autodesk.Internal.Windows.ToolBars.ToolBarThemes.SecondaryStatusBar;
		((ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)statusBarImp + 8))).Items.Add(statusBarSource3);
		statusBarSource3.Id = "RightDocumentStatusBarSource";
		statusBarSource3.HorizontalAlignment = HorizontalAlignment.Right;
		(ribbonSplitButton = new RibbonSplitButton()).Id = "ID_SplitList";
		// The split button starts with its third item, High Detail, as Current. That assignment
		// happens only after all three items are in its Items collection.
		ribbonSplitButton.IsSynchronizedWithCurrentItem = true;
		ribbonSplitButton.IsSplit = true;
		ribbonSplitButton.Text = "SplitListButton";
		ribbonSplitButton.ListStyle = RibbonSplitButtonListStyle.Icon;
		ribbonSplitButton.ShowText = true;
		(ribbonCommandItem = new RibbonCommandItem()).Id = "ID_SplitButtonItem01";
		ribbonCommandItem.Text = "Low Detail";
		ribbonCommandItem.Name = "Low Detail";
		ribbonSplitButton.Items.Add(ribbonCommandItem);
		(ribbonCommandItem2 = new RibbonCommandItem()).Id = "ID_SplitButtonItem02";
		ribbonCommandItem2.Text = "Screened";
		ribbonCommandItem2.Name = "Screened";
		ribbonSplitButton.Items.Add(ribbonCommandItem2);
		(ribbonCommandItem3 = new RibbonCommandItem()).Id = "ID_SplitButtonItem03";
		ribbonCommandItem3.Text = "High Detail";
		ribbonCommandItem3.Name = "High Detail";
		ribbonSplitButton.Items.Add(ribbonCommandItem3);
		ribbonSplitButton.Current = ribbonCommandItem3;
		statusBarSource3.Items.Add(ribbonSplitButton);
		(ribbonMenuButton = new RibbonMenuButton()).IsSynchronizedWithCurrentItem = true;
		ribbonMenuButton.Id = "ID_MenuButton";
		ribbonMenuButton.Text = "Menu";
		ribbonMenuButton.ShowText = true;
		ribbonMenuButton.Size = RibbonItemSize.Standard;
		(ribbonMenuItem = new RibbonMenuItem()).Id = "ID_MenuItem01";
		ribbonMenuItem.Text = "menuitem01";
		ribbonMenuItem.ResizeStyle = RibbonItemResizeStyles.ResizeWidth;
		ribbonMenuButton.Items.Add(ribbonMenuItem);
		(ribbonMenuItem2 = new RibbonMenuItem()).Id = "ID_MenuItem02";
		ribbonMenuItem2.Text = "menuitem02";
		ribbonMenuItem2.ResizeStyle = RibbonItemResizeStyles.ResizeWidth;
		ribbonMenuButton.Items.Add(ribbonMenuItem2);
		ribbonSeparator = new RibbonSeparator();
		ribbonMenuButton.Items.Add(ribbonSeparator);
		(ribbonMenuItem3 = new RibbonMenuItem()).Id = "ID_MenuItem03";
		ribbonMenuItem3.Text = "menuitem03";
		ribbonMenuItem3.ResizeStyle = RibbonItemResizeStyles.ResizeWidth;
		ribbonMenuButton.Items.Add(ribbonMenuItem3);
		statusBarSource3.Items.Add(ribbonMenuButton);
		(ribbonChecklistButton = new RibbonChecklistButton()).Id = "ID_Checklistbutton01";
		ribbonChecklistButton.ShowText = true;
		ribbonChecklistButton.Text = "Checklist";
		ribbonChecklistButton.IsSynchronizedWithCurrentItem = true;
		(ribbonCommandItem4 = new RibbonCommandItem()).Id = "ID_ChecklistItem01";
		ribbonCommandItem4.Text = "Design";
		ribbonCommandItem4.Name = "Design";
		ribbonCommandItem4.ResizeStyle = RibbonItemResizeStyles.ResizeWidth;
		ribbonChecklistButton.Items.Add(ribbonCommandItem4);
		(ribbonCommandItem5 = new RibbonCommandItem()).Id = "ID_ChecklistItem02";
		ribbonCommandItem5.Name = "Document";
		ribbonCommandItem5.Text = "Document";
		ribbonCommandItem5.ResizeStyle = RibbonItemResizeStyles.ResizeWidth;
		ribbonChecklistButton.Items.Add(ribbonCommandItem5);
		(ribbonCommandItem6 = new RibbonCommandItem()).Id = "ID_ChecklistItem03";
		ribbonCommandItem6.Name = "Detailing";
		ribbonCommandItem6.Text = "Detailing";
		ribbonCommandItem6.ResizeStyle = RibbonItemResizeStyles.ResizeWidth;
		ribbonChecklistButton.Items.Add(ribbonCommandItem6);
		(ribbonCommandItem7 = new RibbonCommandItem()).Id = "ID_ChecklistItem04";
		ribbonCommandItem7.Name = "Visualization";
		ribbonCommandItem7.Text = "Visualization";
		ribbonCommandItem7.ResizeStyle = RibbonItemResizeStyles.ResizeWidth;
		ribbonChecklistButton.Items.Add(ribbonCommandItem7);
		statusBarSource3.Items.Add(ribbonChecklistButton);
	}

	internal unsafe static WindowHandle* GetDocumentStatusBarWindow(CDocumentStatusBarImp* statusBarImp)
	{
		// The status bar window is the handle of the HwndSource read from the implementation
		// object. A zero handle becomes a null pointer, which SetDocumentStatusBarSize treats as
		// failure.
		IntPtr handle = ReadHwndSource((DocumentStatusBarImpHandle*)statusBarImp).Handle;
		return (WindowHandle*)handle.ToPointer();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SetDocumentStatusBarSize(CDocumentStatusBarImp* statusBarImp, tagSIZE* size)
	{
		bool result;
		WindowHandle* window = GetDocumentStatusBarWindow(statusBarImp);
		if (window != null)
		{
			// The tagSIZE is read as two ints: width at offset 0 and height at offset 4. The
			// position is passed as 0,0, so a size of 800 by 24 yields a window 800 wide and 24
			// high at 0,0.
			SetWindowPos(window, null, 0, 0, *(int*)size, *(int*)((byte*)size + 4), 0u);
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Returns the new services pointer unchanged; oldServices is not read.
	/// </summary>
	internal unsafe static CHostApplicationServices* SelectHostServices(CHostApplicationServices* services, CHostApplicationServices* oldServices)
	{
		return services;
	}

	internal unsafe static CRuntimeClass* GetDefaultRuntimeClass()
	{
		return GetViewRuntimeClass();
	}

	/// <summary>
	/// The spinner argument is not used; every spinner gets the same map from
	/// GetSpinnerThisMessageMap.
	/// </summary>
	internal unsafe static AFX_MSGMAP* GetSpinnerMessageMap(CHwndSpinner* spinner)
	{
		return GetSpinnerThisMessageMap();
	}

	/// <summary>
	/// Runs the default handling first. Only when the spinner is visible does it stretch the child
	/// window at offset 84 over the whole 0,0,cx,cy area and re-attach the spin button at offset
	/// 168 to that child as its buddy.
	/// </summary>
	internal unsafe static void OnSpinnerSize(CHwndSpinner* spinner, uint nType, int cx, int cy)
	{
		OnSpinnerBaseSize((CWnd*)spinner, nType, cx, cy);
		if (IsWindowVisibleFlag((CWnd*)spinner) == 0)
		{
			return;
		}
		PositionWindow((NativeWindow*)((byte*)spinner + 84), (NativeWindow*)spinner, 0, 0, cx, cy, 4u);
		// The buddy is set again after each resize. The CWnd for the edit is looked up from its
		// window handle through GetWindowFromHandle.
		SetSpinnerBuddy((CSpinButtonCtrl*)((byte*)spinner + 168), (CWnd*)GetWindowFromHandle(GetWindowHandle((CWnd*)((byte*)spinner + 84))));
	}

	/// <summary>
	/// The same bEnable value goes to both children, the edit at offset 84 and the spin button at
	/// offset 168, so this method always enables or disables them together.
	/// </summary>
	internal unsafe static void EnableSpinnerWindows(CHwndSpinner* spinner, int bEnable)
	{
		EnableWindowOf((CWnd*)((byte*)spinner + 84), bEnable);
		EnableWindowOf((CWnd*)((byte*)spinner + 168), bEnable);
	}

	/// <summary>
	/// Gives the edit the keyboard focus and selects all its text (0 to -1); bNoScroll = 0 also
	/// sends the scroll message.
	/// </summary>
	internal unsafe static void OnSpinnerKillFocus(CHwndSpinner* spinner, CWnd* pOldWnd)
	{
		// The edit's handle lives at offset 32 within the child object that starts at offset 84,
		// hence 84 + 32.
		SetFocus(*(WindowHandle**)((byte*)spinner + 84 + 32));
		SelectEditText((CEdit*)((byte*)spinner + 84), 0, -1, 0);
	}

	/// <summary>
	/// Sends message 177 with the start and end characters as its parameters. Any nonzero bNoScroll
	/// returns after that; only 0 also sends message 183 with both parameters 0.
	/// </summary>
	internal unsafe static void SelectEditText(CEdit* edit, int nStartChar, int nEndChar, int bNoScroll)
	{
		SendMessage(*(WindowHandle**)((byte*)edit + 32), 177u, (uint)nStartChar, nEndChar);
		if (bNoScroll != 0)
		{
			return;
		}
		SendMessage(*(WindowHandle**)((byte*)edit + 32), 183u, 0u, 0);
	}

	/// <summary>
	/// A null CWnd yields a null handle instead of a read at offset 32, which lets SetSpinnerBuddy
	/// pass a null buddy through as 0.
	/// </summary>
	internal unsafe static WindowHandle* GetWindowHandle(CWnd* window)
	{
		WindowHandle* result;
		if (window != null)
		{
			result = *(WindowHandle**)((byte*)window + 32);
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Sends message 1129 to the spin button's window, with the buddy's handle cast to uint as the
	/// first parameter.
	/// </summary>
	internal unsafe static CWnd* SetSpinnerBuddy(CSpinButtonCtrl* spinButton, CWnd* pWndBuddy)
	{
		// The result is the CWnd of the handle returned by SendMessage.
		return (CWnd*)GetWindowFromHandle((WindowHandle*)SendMessage(*(WindowHandle**)((byte*)spinButton + 32), 1129u, (uint)GetWindowHandle(pWndBuddy), 0));
	}

	/// <summary>
	/// Returns the raw int from IsWindowVisible; callers test it against 0 rather than treating it
	/// as a bool.
	/// </summary>
	internal unsafe static int IsWindowVisibleFlag(CWnd* window)
	{
		return IsWindowVisible(*(WindowHandle**)((byte*)window + 32));
	}

	/// <summary>
	/// The size arguments are not passed on; only the window reaches DefaultWindowProc.
	/// </summary>
	internal unsafe static void OnSpinnerBaseSize(CWnd* window, uint nType, int cx, int cy)
	{
		DefaultWindowProc(window);
	}

	/// <summary>
	/// Packs both bounds into one int: the upper bound in the low 16 bits, the lower bound in the
	/// high 16 bits. For nLower = -5 and nUpper = 100, -5 masks to 0xFFFB and 100 to 0x0064, giving
	/// 0xFFFB0064.
	/// </summary>
	internal unsafe static void SetSpinnerRange(CSpinButtonCtrl* spinButton, short nLower, short nUpper)
	{
		int range = (ushort)(nUpper & 65535) | (ushort)(nLower & 65535) << 16;
		SendMessage(*(WindowHandle**)((byte*)spinButton + 32), 1125u, 0u, range);
	}

	/// <summary>
	/// Returns the shared static InfoCenterHostInstance, so every caller gets the same pointer.
	/// </summary>
	internal unsafe static InfoCenterHost* GetInfoCenterHost()
	{
		return InfoCenterHostInstance;
	}

	/// <summary>
	/// Releases the implementation with flag 1, which also deletes it, then zeroes the first field
	/// so a repeated call skips the release.
	/// </summary>
	internal unsafe static void DestroyInfoCenterHost(InfoCenterHost* host)
	{
		InfoCenterHostImp* hostImp = *(InfoCenterHostImp**)host;
		if (hostImp != null)
		{
			ReleaseInfoCenterHostImp(hostImp, 1u);
		}
		*(int*)host = 0;
	}

	/// <summary>
	/// Teardown runs in a fixed order: FinalizeInfoCenterHostImp first, then the journal host held
	/// in the first field is released, and last, when bit 0 of flags is set, the implementation's
	/// own memory is deleted. The pointer is returned either way.
	/// </summary>
	internal unsafe static void* ReleaseInfoCenterHostImp(InfoCenterHostImp* hostImp, uint flags)
	{
		FinalizeInfoCenterHostImp(hostImp);
		ReleaseInfoCenterHostImpResources(hostImp);
		if ((flags & 1u) != 0u)
		{
			delete((void*)hostImp);
		}
		return (void*)hostImp;
	}

	/// <summary>
	/// Reads the implementation pointer from the host's first field without a null check, so
	/// DestroyInfoCenterHost must not have run yet.
	/// </summary>
	internal unsafe static WindowHandle* GetInfoCenterHostWindow(InfoCenterHost* host)
	{
		return GetInfoCenterToolBarHandle(*(InfoCenterHostImp**)host);
	}

	internal unsafe static void ShowInfoCenterHost(InfoCenterHost* host)
	{
		ShowDidYouKnowBalloon(*(InfoCenterHostImp**)host);
	}

	internal unsafe static void HideInfoCenterHost(InfoCenterHost* host)
	{
		ToggleDidYouKnowBalloons(*(InfoCenterHostImp**)host);
	}

	/// <summary>
	/// The first field of the implementation is the journal host. It is released with flag 1, so it
	/// is destroyed and deleted, and the field is zeroed so a second call finds null.
	/// </summary>
	internal unsafe static void ReleaseInfoCenterHostImpResources(InfoCenterHostImp* hostImp)
	{
		InfoCenterJournalHost* journalHost = *(InfoCenterJournalHost**)hostImp;
		if (journalHost != null)
		{
			ReleaseInfoCenterJournalHost(journalHost, 1u);
		}
		*(int*)hostImp = 0;
	}

	/// <summary>
	/// DestroyInfoCenterJournalHost runs on every call, and bit 0 of flags decides whether the
	/// journal host's memory is also deleted.
	/// </summary>
	internal unsafe static void* ReleaseInfoCenterJournalHost(InfoCenterJournalHost* journalHost, uint flags)
	{
		DestroyInfoCenterJournalHost(journalHost);
		if ((flags & 1u) != 0u)
		{
			delete((void*)journalHost);
		}
		return (void*)journalHost;
	}
}
