/*
 * Lets native dialog and control-bar structures work with managed objects. Each handle slot keeps
 * a GCHandle value in its first four bytes. A Store method allocates the handle and writes it, Get
 * methods read the target back and cast it, and Release frees the handle and zeroes the slot. A
 * slot must therefore be stored before it is read, and released once. The ribbon bar methods read
 * the implementation pointer at offset 152 of the bar and forward to implementation methods, which
 * reach the managed ribbon control through the handle at offset 8 of the implementation; when that
 * control is absent, readers return fixed defaults and writers do nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using CyroVia;
using Microsoft.VisualC;
using QuickAccessToolBarCommands;

internal partial class RibbonBridge
{
    /// <summary>
    /// Reads the check state of the dialog's child button with the given control id. Only a state
    /// of exactly 1 counts as checked, so 0 or any other value the button reports gives false.
    /// </summary>
    internal static unsafe bool IsDialogButtonChecked(CQATDefaultCommandsDialog* b, int controlId)
    {
        int l;
        // The child window is looked up by id on every call and cast to a button, so the id must
        // name a button on this dialog.
        if (GetCheck((CButton*)GetChildWindow((NativeWindow*)b, controlId)) == 1)
        {
            l = 1;
        }
        else
        {
            l = 0;
        }

        return l != 0;
    }

    /// <summary>
    /// Writes 1 for true and 0 for false, so this method sets no check state other than those two.
    /// </summary>
    internal static unsafe void SetDialogButtonChecked(CQATDefaultCommandsDialog* b, int controlId, bool bCheck)
    {
        SetCheck((CButton*)GetChildWindow((NativeWindow*)b, controlId), bCheck ? 1 : 0);
    }

    /// <summary>
    /// Allocates a new handle for the dialog and narrows its value into the slot's first four
    /// bytes. Whatever the slot held before is overwritten without being freed, so an occupied slot
    /// should be released first. The slot pointer is returned unchanged so the call can be chained.
    /// The handle keeps the dialog reachable until ReleaseDialogHandle frees it.
    /// </summary>
    internal static unsafe DialogHandleSlot* StoreDialogHandle(DialogHandleSlot* b, CustomizeQuickAccessToolBarDialog t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    /// <summary>
    /// Makes b refer to the same dialog as r by allocating a second, independent handle rather than
    /// sharing r's value. Both slots then own a handle, and each must be released on its own;
    /// releasing r leaves b's target alive. r must hold a live handle, because converting a zero
    /// value to a GCHandle throws.
    /// </summary>
    internal static unsafe DialogHandleSlot* CopyDialogHandle(DialogHandleSlot* b, DialogHandleSlot* r)
    {
        IntPtr o = new IntPtr(*(int*)r);
        IntPtr copy;
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        // The target is read once here, so a later change to r's target is not seen through b.
        copy = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(gCHandle.Target);
        *(int*)b = (int)(void*)copy;
        return b;
    }

    /// <summary>
    /// Frees the handle in the slot and writes zero back, after which the dialog may be collected.
    /// Calling this a second time, or on a slot that was never stored, fails at the conversion
    /// because the slot then holds zero.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseDialogHandle(DialogHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    /// <summary>
    /// Repoints the slot's existing handle at a new dialog without allocating, so the slot still
    /// owns one handle and stops holding the previous dialog. The slot must already hold a live
    /// handle.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe DialogHandleSlot* SetDialogHandleTarget(DialogHandleSlot* b, CustomizeQuickAccessToolBarDialog t)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Copies r's target into b's existing handle. Unlike CopyDialogHandle, no handle is allocated
    /// here, so b must already be stored and owes no extra release. Afterwards both slots reach one
    /// dialog through two handles.
    /// </summary>
    internal static unsafe DialogHandleSlot* SetDialogHandleTargetFromHandle(DialogHandleSlot* b, DialogHandleSlot* r)
    {
        object obj = null;
        // The read goes through GetDialogFromHandle, so a target in r of another type throws an
        // InvalidCastException before b is touched.
        obj = GetDialogFromHandle(r);
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Target = obj;
        return b;
    }

    /// <summary>
    /// Returns the handle's target cast to the dialog type. A null target yields null, and a target
    /// of any other type throws.
    /// </summary>
    internal static unsafe CustomizeQuickAccessToolBarDialog GetDialogFromHandle(DialogHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (CustomizeQuickAccessToolBarDialog)gCHandle.Target;
    }

    /// <summary>
    /// Performs the same read as GetDialogFromHandle, step for step.
    /// </summary>
    internal static unsafe CustomizeQuickAccessToolBarDialog ReadDialogFromHandle(DialogHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (CustomizeQuickAccessToolBarDialog)gCHandle.Target;
    }

    /// <summary>
    /// The command slot methods below repeat one pattern per command type: Store allocates a handle
    /// and writes it to the slot, Get casts the target back, and Release frees the handle and
    /// zeroes the slot. Store and Release must be paired once each per slot. Storing again before
    /// releasing overwrites the earlier handle value while that handle stays allocated.
    /// </summary>
    internal static unsafe AddStandardItemHandleSlot* StoreAddStandardItemCommand(AddStandardItemHandleSlot* b, AddStandardItemCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    /// <summary>
    /// Zeroing the slot after Free marks it empty, so a later Get on it throws rather than reading
    /// a freed handle.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseAddStandardItemCommand(AddStandardItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    /// <summary>
    /// The cast requires the stored target to be an AddStandardItemCommand; a null target yields
    /// null.
    /// </summary>
    internal static unsafe AddStandardItemCommand GetAddStandardItemCommand(AddStandardItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (AddStandardItemCommand)gCHandle.Target;
    }

    /// <summary>
    /// The order for this slot is one Store, then any number of Gets, then one Release.
    /// </summary>
    internal static unsafe InsertPrintStandardItemHandleSlot* StoreInsertPrintStandardItemCommand(InsertPrintStandardItemHandleSlot* b, InsertPrintStandardItemCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    /// <summary>
    /// Once this returns, the slot holds zero and a following Store may reuse it.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseInsertPrintStandardItemCommand(InsertPrintStandardItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    /// <summary>
    /// Throws if the slot is empty, because a zero value cannot be converted to a GCHandle.
    /// </summary>
    internal static unsafe InsertPrintStandardItemCommand GetInsertPrintStandardItemCommand(InsertPrintStandardItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (InsertPrintStandardItemCommand)gCHandle.Target;
    }

    /// <summary>
    /// GCHandle.Alloc with only an object makes a normal handle. The handle keeps the command
    /// reachable but does not pin it, and only the handle value, not the object's address, is
    /// written to the slot.
    /// </summary>
    internal static unsafe AddSampleButtonHandleSlot* StoreAddSampleButtonCommand(AddSampleButtonHandleSlot* b, AddSampleButtonCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    /// <summary>
    /// Only the handle is freed here; the command object itself stays alive while any other
    /// reference holds it.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseAddSampleButtonCommand(AddSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    /// <summary>
    /// Reads without freeing, so this can be called any number of times between Store and Release.
    /// </summary>
    internal static unsafe AddSampleButtonCommand GetAddSampleButtonCommand(AddSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (AddSampleButtonCommand)gCHandle.Target;
    }

    /// <summary>
    /// Like the other Store methods, this returns the slot pointer it was given.
    /// </summary>
    internal static unsafe RemoveSampleButtonHandleSlot* StoreRemoveSampleButtonCommand(RemoveSampleButtonHandleSlot* b, RemoveSampleButtonCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseRemoveSampleButtonCommand(RemoveSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static unsafe RemoveSampleButtonCommand GetRemoveSampleButtonCommand(RemoveSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (RemoveSampleButtonCommand)gCHandle.Target;
    }

    internal static unsafe EnableSampleButtonHandleSlot* StoreEnableSampleButtonCommand(EnableSampleButtonHandleSlot* b, EnableSampleButtonCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseEnableSampleButtonCommand(EnableSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    /// <summary>
    /// Throws an InvalidCastException if the slot's handle has a target of another type.
    /// </summary>
    internal static unsafe EnableSampleButtonCommand GetEnableSampleButtonCommand(EnableSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (EnableSampleButtonCommand)gCHandle.Target;
    }

    internal static unsafe DisableSampleButtonHandleSlot* StoreDisableSampleButtonCommand(DisableSampleButtonHandleSlot* b, DisableSampleButtonCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseDisableSampleButtonCommand(DisableSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static unsafe DisableSampleButtonCommand GetDisableSampleButtonCommand(DisableSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (DisableSampleButtonCommand)gCHandle.Target;
    }

    internal static unsafe ShowSampleButtonHandleSlot* StoreShowSampleButtonCommand(ShowSampleButtonHandleSlot* b, ShowSampleButtonCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseShowSampleButtonCommand(ShowSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static unsafe ShowSampleButtonCommand GetShowSampleButtonCommand(ShowSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (ShowSampleButtonCommand)gCHandle.Target;
    }

    internal static unsafe HideSampleButtonHandleSlot* StoreHideSampleButtonCommand(HideSampleButtonHandleSlot* b, HideSampleButtonCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseHideSampleButtonCommand(HideSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static unsafe HideSampleButtonCommand GetHideSampleButtonCommand(HideSampleButtonHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (HideSampleButtonCommand)gCHandle.Target;
    }

    /// <summary>
    /// Follows the same Store, Get and Release pairing as the sample-button slots above.
    /// </summary>
    internal static unsafe ShowItemHandleSlot* StoreShowItemCommand(ShowItemHandleSlot* b, ShowItemCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseShowItemCommand(ShowItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static unsafe ShowItemCommand GetShowItemCommand(ShowItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (ShowItemCommand)gCHandle.Target;
    }

    internal static unsafe HideItemHandleSlot* StoreHideItemCommand(HideItemHandleSlot* b, HideItemCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseHideItemCommand(HideItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static unsafe HideItemCommand GetHideItemCommand(HideItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (HideItemCommand)gCHandle.Target;
    }

    internal static unsafe EnableItemHandleSlot* StoreEnableItemCommand(EnableItemHandleSlot* b, EnableItemCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseEnableItemCommand(EnableItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static unsafe EnableItemCommand GetEnableItemCommand(EnableItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (EnableItemCommand)gCHandle.Target;
    }

    internal static unsafe DisableItemHandleSlot* StoreDisableItemCommand(DisableItemHandleSlot* b, DisableItemCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseDisableItemCommand(DisableItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static unsafe DisableItemCommand GetDisableItemCommand(DisableItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (DisableItemCommand)gCHandle.Target;
    }

    /// <summary>
    /// Each call allocates a fresh handle, even when the same command object is stored in several
    /// slots.
    /// </summary>
    internal static unsafe AddItemHandleSlot* StoreAddItemCommand(AddItemHandleSlot* b, AddItemCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseAddItemCommand(AddItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static unsafe AddItemCommand GetAddItemCommand(AddItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (AddItemCommand)gCHandle.Target;
    }

    /// <summary>
    /// The slot type and the command type must match the ones used by the matching Get and Release.
    /// </summary>
    internal static unsafe RemoveItemHandleSlot* StoreRemoveItemCommand(RemoveItemHandleSlot* b, RemoveItemCommand t)
    {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)b = (int)(void*)intPtr;
        return b;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseRemoveItemCommand(RemoveItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static unsafe RemoveItemCommand GetRemoveItemCommand(RemoveItemHandleSlot* b)
    {
        IntPtr o = new IntPtr(*(int*)b);
        GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)o;
        return (RemoveItemCommand)gCHandle.Target;
    }

    /// <summary>
    /// Returns whatever GetControlBarRuntimeClass supplies; no ribbon-specific class is built here.
    /// </summary>
    internal static unsafe CRuntimeClass* GetRuntimeClass()
    {
        return GetControlBarRuntimeClass();
    }

    /// <summary>
    /// The bar argument is ignored, and every bar gets the message map from GetBaseMessageMap.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetMessageMap(CRibbonControlBar* b)
    {
        return GetBaseMessageMap();
    }

    /// <summary>
    /// Runs the destructor, then frees the memory only when bit 0 of e is set. For example, e = 1
    /// destroys and frees, while e = 0 destroys in place and leaves the memory to the caller. The
    /// pointer is returned in both cases, so after a free it must not be dereferenced.
    /// </summary>
    internal static unsafe void* DestroyRibbonControlBarImp(CRibbonControlBarImp* b, uint e)
    {
        DestructRibbonControlBarImp(b);
        if ((e & 1) != 0)
        {
            delete(b);
        }
        return b;
    }

    /// <summary>
    /// This and the bar-level wrappers that follow read a 32-bit implementation pointer from offset
    /// 152 of the bar and forward to it. That pointer must be set before any of them is called.
    /// </summary>
    internal static unsafe void NotifyHostWindowMoved(CRibbonControlBar* b)
    {
        RaiseHostWindowMoved((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    /// <summary>
    /// Gives false when the implementation has no managed ribbon control.
    /// </summary>
    internal static unsafe bool IsRibbonTruncated(CRibbonControlBar* b)
    {
        return ReadRibbonTruncated((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    internal static unsafe void SetRibbonTruncated(CRibbonControlBar* b, bool truncated)
    {
        WriteRibbonTruncated((CRibbonControlBarImp*)*(int*)((nint)b + 152), truncated);
    }

    /// <summary>
    /// The result comes from TryApplyContextualTabFile, and the file name is passed through as a
    /// wide-char pointer.
    /// </summary>
    internal static unsafe bool TryLoadContextualTabFile(CRibbonControlBar* b, char* pszFile)
    {
        return TryApplyContextualTabFile((CRibbonControlBarImp*)*(int*)((nint)b + 152), pszFile);
    }

    internal static unsafe void LoadContextualTabFile(CRibbonControlBar* b, char* pszFile)
    {
        ApplyContextualTabFile((CRibbonControlBarImp*)*(int*)((nint)b + 152), pszFile);
    }

    /// <summary>
    /// Only sets the file name on the managed control as a string; unlike LoadContextualTabFile, it
    /// calls no apply step.
    /// </summary>
    internal static unsafe void SetContextualTabFile(CRibbonControlBar* b, char* pszFile)
    {
        WriteContextualTabFile((CRibbonControlBarImp*)*(int*)((nint)b + 152), pszFile);
    }

    /// <summary>
    /// Reports true when no managed ribbon control exists, so callers see tab switching as enabled
    /// by default.
    /// </summary>
    internal static unsafe bool IsTabSwitchingEnabled(CRibbonControlBar* b)
    {
        return ReadTabSwitchingEnabled((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    internal static unsafe void SetTabSwitchingEnabled(CRibbonControlBar* b, bool value)
    {
        WriteTabSwitchingEnabled((CRibbonControlBarImp*)*(int*)((nint)b + 152), value);
    }

    /// <summary>
    /// Also defaults to true when there is no control.
    /// </summary>
    internal static unsafe bool IsPanelEnabled(CRibbonControlBar* b)
    {
        return ReadPanelEnabled((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    internal static unsafe void SetPanelEnabled(CRibbonControlBar* b, bool value)
    {
        WritePanelEnabled((CRibbonControlBarImp*)*(int*)((nint)b + 152), value);
    }

    /// <summary>
    /// Also gives true when the ribbon has no active tab.
    /// </summary>
    internal static unsafe bool IsActiveTabPanelEnabled(CRibbonControlBar* b)
    {
        return ReadActiveTabPanelEnabled((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    /// <summary>
    /// With no control, or with no active tab, the value is dropped.
    /// </summary>
    internal static unsafe void SetActiveTabPanelEnabled(CRibbonControlBar* b, bool value)
    {
        WriteActiveTabPanelEnabled((CRibbonControlBarImp*)*(int*)((nint)b + 152), value);
    }

    /// <summary>
    /// Reflects the WPF IsEnabled of the managed control itself, not of a tab or panel.
    /// </summary>
    internal static unsafe bool IsElementEnabled(CRibbonControlBar* b)
    {
        return ReadElementEnabled((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    internal static unsafe void SetElementEnabled(CRibbonControlBar* b, bool value)
    {
        WriteElementEnabled((CRibbonControlBarImp*)*(int*)((nint)b + 152), value);
    }

    /// <summary>
    /// The lock mode value is passed through unchanged, and GetRibbonLockMode defines its meaning.
    /// </summary>
    internal static unsafe uint GetLockMode(CRibbonControlBar* b)
    {
        return GetRibbonLockMode((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    internal static unsafe void SetLockMode(CRibbonControlBar* b, uint lockMode)
    {
        SetRibbonLockMode((CRibbonControlBarImp*)*(int*)((nint)b + 152), lockMode);
    }

    /// <summary>
    /// Reads the state from the caller's structure; InitializeRibbonState can fill one with
    /// starting values.
    /// </summary>
    internal static unsafe void RestoreRibbonState(CRibbonControlBar* b, RibbonControlBarInfo* ribbonState)
    {
        RestoreState((CRibbonControlBarImp*)*(int*)((nint)b + 152), ribbonState);
    }

    /// <summary>
    /// Writes into the caller's structure, which must point to writable storage.
    /// </summary>
    internal static unsafe void SaveRibbonState(CRibbonControlBar* b, RibbonControlBarInfo* ribbonState)
    {
        SaveState((CRibbonControlBarImp*)*(int*)((nint)b + 152), ribbonState);
    }

    internal static unsafe void ResetRibbonLayout(CRibbonControlBar* b)
    {
        ResetLayout((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    /// <summary>
    /// id is a wide-char string passed straight through to the implementation.
    /// </summary>
    internal static unsafe void SetContextualTabVisible(CRibbonControlBar* b, char* id, bool show)
    {
        WriteContextualTabVisible((CRibbonControlBarImp*)*(int*)((nint)b + 152), id, show);
    }

    internal static unsafe bool IsContextualTabVisible(CRibbonControlBar* b, char* id)
    {
        return IsContextualTabVisible((CRibbonControlBarImp*)*(int*)((nint)b + 152), id);
    }

    internal static unsafe uint GetDockState(CRibbonControlBar* b)
    {
        return GetDockState((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    internal static unsafe void SetDockState(CRibbonControlBar* b, uint nDockState)
    {
        SetDockState((CRibbonControlBarImp*)*(int*)((nint)b + 152), nDockState);
    }

    internal static unsafe void SetTheme(CRibbonControlBar* b, ThemeSetting theme)
    {
        SetTheme((CRibbonControlBarImp*)*(int*)((nint)b + 152), theme);
    }

    /// <summary>
    /// The frame target and flag are not passed on; HandleFrameTarget receives null and 0 whatever
    /// the caller gives.
    /// </summary>
    internal static unsafe void UpdateCommandTargets(CRibbonControlBar* b, CFrameWnd* pTarget, int bDisableIfNoHndler)
    {
        HandleFrameTarget((CRibbonControlBarImp*)*(int*)((nint)b + 152), null, 0);
    }

    /// <summary>
    /// The size is written into the caller's e and the same pointer is returned, so e must point to
    /// writable storage.
    /// </summary>
    internal static unsafe CSize* CalculateDockedSize(CRibbonControlBar* b, CSize* e, int bStretch, int bHorz)
    {
        ResolveDockedSize((CRibbonControlBarImp*)*(int*)((nint)b + 152), e, bStretch, bHorz);
        return e;
    }

    /// <summary>
    /// Follows the same pattern, with nLength and nMode passed through to ResolveBarSize.
    /// </summary>
    internal static unsafe CSize* CalculateFloatingSize(CRibbonControlBar* b, CSize* e, int nLength, uint nMode)
    {
        ResolveBarSize((CRibbonControlBarImp*)*(int*)((nint)b + 152), e, nLength, nMode);
        return e;
    }

    /// <summary>
    /// Creates the base control bar first. If that reports -1, the ribbon host is never created and
    /// -1 is returned. Otherwise the result is HandleCreateRibbon's, which is 0 once the host is
    /// created.
    /// </summary>
    internal static unsafe int CreateRibbonControl(CRibbonControlBar* b, tagCREATESTRUCTW* lpCreateStruct)
    {
        int result;
        if (CreateControlBar((CControlBar*)b, lpCreateStruct) == -1)
        {
            result = -1;
        }
        else
        {
            result = HandleCreateRibbon((CRibbonControlBarImp*)*(int*)((nint)b + 152), lpCreateStruct);
        }
        return result;
    }

    /// <summary>
    /// Tells the managed ribbon control that its host window is gone; nothing happens when there is
    /// no control.
    /// </summary>
    internal static unsafe void OnDestroyRibbon(CRibbonControlBar* b)
    {
        RaiseHostWindowDestroyed((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    /// <summary>
    /// Base sizing runs first, so the implementation handles the size only after the base handler
    /// has.
    /// </summary>
    internal static unsafe void OnRibbonSize(CRibbonControlBar* b, uint nType, int cx, int cy)
    {
        OnSpinnerBaseSize((CWnd*)b, nType, cx, cy);
        HandleRibbonSize((CRibbonControlBarImp*)*(int*)((nint)b + 152), nType, cx, cy);
    }

    internal static unsafe void OnRibbonIdle(CRibbonControlBar* b)
    {
        SnoopControl((CRibbonControlBarImp*)*(int*)((nint)b + 152));
    }

    /// <summary>
    /// The order is the reverse of sizing: the implementation applies visibility from the new
    /// position first, then the base handler runs.
    /// </summary>
    internal static unsafe void OnRibbonWindowPosChanged(CRibbonControlBar* b, tagWINDOWPOS* lpwndpos)
    {
        ApplyWindowPosVisibility((CRibbonControlBarImp*)*(int*)((nint)b + 152), lpwndpos);
        InvokeWindowPosBase((CWnd*)b, lpwndpos);
    }

    internal static unsafe void CalculateClientRect(CRibbonControlBar* b, CRect* rc)
    {
        ResolveClientRect((CRibbonControlBarImp*)*(int*)((nint)b + 152), rc);
    }

    /// <summary>
    /// Special-cases message 10, then forwards every message, this one included, to
    /// SendWindowMessage and returns its result. For message 10, wParam 0 saves the element's
    /// current enabled state in the byte at offset 156 of the bar and disables the element. A
    /// nonzero wParam restores the saved state and resets the byte to 1. For example, an enabled
    /// element given wParam 0 stores 1 and is disabled, and wParam 1 then enables it again. Had the
    /// element been disabled first, 0 would be stored and wParam 1 would keep it disabled.
    /// </summary>
    internal static unsafe int HandleRibbonMessage(CRibbonControlBar* b, uint uMsg, uint wParam, int lParam, int* pResult)
    {
        if (uMsg == 10)
        {
            CRibbonControlBarImp* ptr = (CRibbonControlBarImp*)*(int*)((byte*)b + 152);
            int num = (int)wParam;
            if (num == 0)
            {
                *(bool*)((byte*)b + 156) = ReadElementEnabled(ptr);
                WriteElementEnabled(ptr, false);
            }
            else
            {
                // The saved byte is read before it is overwritten. Because it is then reset to 1,
                // a second nonzero wParam with no 0 in between enables the element.
                bool wasEnabled = *(byte*)((byte*)b + 156) != 0;
                WriteElementEnabled(ptr, wasEnabled);
                *(sbyte*)((byte*)b + 156) = 1;
            }
        }
        return SendWindowMessage((NativeWindow*)b, uMsg, wParam, lParam, pResult);
    }

    /// <summary>
    /// lpwndpos is not used; the call goes straight to DefaultWindowProc for b.
    /// </summary>
    internal static unsafe void InvokeWindowPosBase(CWnd* b, tagWINDOWPOS* lpwndpos)
    {
        DefaultWindowProc(b);
    }

    /// <summary>
    /// Returns the DefaultWindowProc result reinterpreted as unsigned, so a negative result becomes
    /// a large value.
    /// </summary>
    internal static unsafe uint GetBaseStyle(CWnd* b)
    {
        return (uint)DefaultWindowProc(b);
    }

    /// <summary>
    /// Fills the first five ints (20 bytes) with 300, 300, 500, 500 and 300 and returns b for
    /// chaining. Any bytes past offset 20 are left as they were.
    /// </summary>
    internal static unsafe RibbonControlBarInfo* InitializeRibbonState(RibbonControlBarInfo* b)
    {
        *(int*)b = 300;
        *(int*)((byte*)b + 4) = 300;
        *(int*)((byte*)b + 8) = 500;
        *(int*)((byte*)b + 12) = 500;
        *(int*)((byte*)b + 16) = 300;
        return b;
    }

    /// <summary>
    /// The holder is treated as a CPtrArray, so it must begin with one.
    /// </summary>
    internal static unsafe void ClearPointerArray(PointerArrayHolder* b)
    {
        ClearPtrArray((CPtrArray*)b);
    }

    /// <summary>
    /// Creates the ribbon host and reports 0 in every case; lpCreateStruct is not used.
    /// </summary>
    internal static unsafe int HandleCreateRibbon(CRibbonControlBarImp* b, tagCREATESTRUCTW* lpCreateStruct)
    {
        CreateRibbonHost(b);
        return 0;
    }

    /// <summary>
    /// The managed ribbon control is reached through the handle at offset 8 of the implementation.
    /// GetRibbonControl tests whether it exists, and GetRibbonControlTarget returns it for use.
    /// With no control, the call does nothing.
    /// </summary>
    internal static unsafe void RaiseHostWindowDestroyed(CRibbonControlBarImp* b)
    {
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
        }
        else
        {
            GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).HostWindowDestroyed();
        }
    }

    internal static unsafe void RaiseHostWindowMoved(CRibbonControlBarImp* b)
    {
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
        }
        else
        {
            GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).HostWindowMoved();
        }
    }

    /// <summary>
    /// Gives false when there is no control.
    /// </summary>
    internal static unsafe bool ReadRibbonTruncated(CRibbonControlBarImp* b)
    {
        bool result;
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
            result = false;
        }
        else
        {
            result = GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).IsTruncated;
        }
        return result;
    }

    internal static unsafe void WriteRibbonTruncated(CRibbonControlBarImp* b, bool truncated)
    {
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
        }
        else
        {
            GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).IsTruncated = truncated;
        }
    }

    /// <summary>
    /// The file name is converted to a managed string with WcharToString before it is set.
    /// </summary>
    internal static unsafe void WriteContextualTabFile(CRibbonControlBarImp* b, char* pszFile)
    {
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
        }
        else
        {
            GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).ContextualTabFile = WcharToString(pszFile);
        }
    }

    /// <summary>
    /// Defaults to true when there is no control, matching ReadPanelEnabled and ReadElementEnabled.
    /// </summary>
    internal static unsafe bool ReadTabSwitchingEnabled(CRibbonControlBarImp* b)
    {
        bool result;
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
            result = true;
        }
        else
        {
            result = GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).IsTabSwitchingEnabled;
        }
        return result;
    }

    internal static unsafe void WriteTabSwitchingEnabled(CRibbonControlBarImp* b, bool value)
    {
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
        }
        else
        {
            GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).IsTabSwitchingEnabled = value;
        }
    }

    internal static unsafe bool ReadPanelEnabled(CRibbonControlBarImp* b)
    {
        bool result;
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
            result = true;
        }
        else
        {
            result = GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).IsPanelEnabled;
        }
        return result;
    }

    internal static unsafe void WritePanelEnabled(CRibbonControlBarImp* b, bool value)
    {
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
        }
        else
        {
            GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).IsPanelEnabled = value;
        }
    }

    /// <summary>
    /// Two cases give true: no managed control, or a control with no active tab. Otherwise the
    /// active tab's own panel flag is returned.
    /// </summary>
    internal static unsafe bool ReadActiveTabPanelEnabled(CRibbonControlBarImp* b)
    {
        bool result;
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
            result = true;
        }
        else if (GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).ActiveTab == null)
        {
            result = true;
        }
        else
        {
            result = GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).ActiveTab.IsPanelEnabled;
        }
        return result;
    }

    internal static unsafe void WriteActiveTabPanelEnabled(CRibbonControlBarImp* b, bool value)
    {
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
        }
        else if (GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).ActiveTab != null)
        {
            GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8)).ActiveTab.IsPanelEnabled = value;
        }
    }

    /// <summary>
    /// Reads UIElement.IsEnabled, which in WPF also reads false when an ancestor is disabled. This
    /// can therefore give false even after WriteElementEnabled(true), and HandleRibbonMessage saves
    /// whatever value is read here.
    /// </summary>
    internal static unsafe bool ReadElementEnabled(CRibbonControlBarImp* b)
    {
        bool result;
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
            result = true;
        }
        else
        {
            result = ((UIElement)GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8))).IsEnabled;
        }
        return result;
    }

    /// <summary>
    /// Sets IsEnabled on the managed control. HandleRibbonMessage uses this together with
    /// ReadElementEnabled to disable the ribbon and later restore it.
    /// </summary>
    internal static unsafe void WriteElementEnabled(CRibbonControlBarImp* b, bool value)
    {
        if ((object)GetRibbonControl((RibbonControlHandle*)((byte*)b + 8)) == null)
        {
        }
        else
        {
            ((UIElement)GetRibbonControlTarget((RibbonControlHandle*)((byte*)b + 8))).IsEnabled = value;
        }
    }
}
