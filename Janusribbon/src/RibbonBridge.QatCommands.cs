using System;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using CyroVia;
using QuickAccessToolBarCommands;

/// <summary>
/// The quick-access toolbar's undoable commands and its customize dialog. Each command is made
/// for its item and kept in its handle slot until the host releases it; running one puts it on
/// the undo stack, where the toolbar's undo and redo buttons find it.
/// </summary>
internal unsafe partial class RibbonBridge
{
    /// <summary>
    /// Runs the command kept in any of the command slots on the toolbar.
    /// </summary>
    internal static unsafe void ExecuteQatCommand(void* slot)
    {
        JanusCommands.Command command = (JanusCommands.Command)((System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)slot)).Target;
        command.Execute(ComponentManager.QuickAccessToolBar);
    }

    /// <summary>
    /// The sample button, at offset 0 of the toolbar's implementation.
    /// </summary>
    internal static unsafe RibbonButton GetQatSampleButton(CQuickAccessToolBarImp* implementation)
    {
        return GetRibbonButton((PlainButtonSlot*)implementation);
    }

    /// <summary>
    /// A persistent toolbar item by its id (its cookie), or null.
    /// </summary>
    internal static unsafe RibbonItem GetQatPersistentItem(char* itemId)
    {
        return QATPersistentObjectSource.Instance.GetObjectFromCookie(WcharToString(itemId)) as RibbonItem;
    }

    internal static unsafe void CreateAddSampleButtonCommand(AddSampleButtonHandleSlot* slot, CQuickAccessToolBarImp* implementation)
    {
        StoreAddSampleButtonCommand(slot, new AddSampleButtonCommand(GetQatSampleButton(implementation)));
    }

    internal static unsafe void CreateRemoveSampleButtonCommand(RemoveSampleButtonHandleSlot* slot, CQuickAccessToolBarImp* implementation)
    {
        StoreRemoveSampleButtonCommand(slot, new RemoveSampleButtonCommand(GetQatSampleButton(implementation)));
    }

    internal static unsafe void CreateEnableSampleButtonCommand(EnableSampleButtonHandleSlot* slot, CQuickAccessToolBarImp* implementation)
    {
        StoreEnableSampleButtonCommand(slot, new EnableSampleButtonCommand(GetQatSampleButton(implementation)));
    }

    internal static unsafe void CreateDisableSampleButtonCommand(DisableSampleButtonHandleSlot* slot, CQuickAccessToolBarImp* implementation)
    {
        StoreDisableSampleButtonCommand(slot, new DisableSampleButtonCommand(GetQatSampleButton(implementation)));
    }

    internal static unsafe void CreateShowSampleButtonCommand(ShowSampleButtonHandleSlot* slot, CQuickAccessToolBarImp* implementation)
    {
        StoreShowSampleButtonCommand(slot, new ShowSampleButtonCommand(GetQatSampleButton(implementation)));
    }

    internal static unsafe void CreateHideSampleButtonCommand(HideSampleButtonHandleSlot* slot, CQuickAccessToolBarImp* implementation)
    {
        StoreHideSampleButtonCommand(slot, new HideSampleButtonCommand(GetQatSampleButton(implementation)));
    }

    internal static unsafe void CreateAddItemCommand(AddItemHandleSlot* slot, char* itemId, char* commandName)
    {
        StoreAddItemCommand(slot, new AddItemCommand(GetQatPersistentItem(itemId), WcharToString(commandName)));
    }

    internal static unsafe void CreateRemoveItemCommand(RemoveItemHandleSlot* slot, char* itemId, char* commandName)
    {
        StoreRemoveItemCommand(slot, new RemoveItemCommand(GetQatPersistentItem(itemId), WcharToString(commandName)));
    }

    internal static unsafe void CreateEnableItemCommand(EnableItemHandleSlot* slot, char* itemId, char* commandName)
    {
        StoreEnableItemCommand(slot, new EnableItemCommand(GetQatPersistentItem(itemId), WcharToString(commandName)));
    }

    internal static unsafe void CreateDisableItemCommand(DisableItemHandleSlot* slot, char* itemId, char* commandName)
    {
        StoreDisableItemCommand(slot, new DisableItemCommand(GetQatPersistentItem(itemId), WcharToString(commandName)));
    }

    internal static unsafe void CreateShowItemCommand(ShowItemHandleSlot* slot, char* itemId, char* commandName)
    {
        StoreShowItemCommand(slot, new ShowItemCommand(GetQatPersistentItem(itemId), WcharToString(commandName)));
    }

    internal static unsafe void CreateHideItemCommand(HideItemHandleSlot* slot, char* itemId, char* commandName)
    {
        StoreHideItemCommand(slot, new HideItemCommand(GetQatPersistentItem(itemId), WcharToString(commandName)));
    }

    internal static unsafe void CreateAddStandardItemCommand(AddStandardItemHandleSlot* slot, QuickAccessStandardCommands commandId)
    {
        StoreAddStandardItemCommand(slot, new AddStandardItemCommand(ComponentManager.QuickAccessToolBar.FindStandardCommand(commandId)));
    }

    /// <summary>
    /// Inserts the print button, at offset 24 of the toolbar's implementation, as the standard
    /// Print command.
    /// </summary>
    internal static unsafe void CreateInsertPrintStandardItemCommand(InsertPrintStandardItemHandleSlot* slot, CQuickAccessToolBarImp* implementation)
    {
        StoreInsertPrintStandardItemCommand(slot, new InsertPrintStandardItemCommand(GetRibbonButton((PlainButtonSlot*)((byte*)implementation + 24))));
    }

    /// <summary>
    /// Shows the dialog that lists the persistent toolbar items for dragging onto the toolbar, owned
    /// by the toolbar's window, and keeps it in the slot until the host releases it.
    /// </summary>
    internal static unsafe void ShowCustomizeQatDialog(DialogHandleSlot* slot, CQuickAccessToolBarImp* implementation)
    {
        StoreDialogHandle(slot, new CustomizeQuickAccessToolBarDialog((IntPtr)(*(WindowHandle**)((byte*)implementation + 28))));
        ReadDialogFromHandle(slot).Show();
    }
}
