/*
 * Builds the custom controls of the quick access toolbar and backs the dialog that edits the
 * toolbar's default commands. Each Add…ToQat method creates one ribbon control, stores it in its
 * own slot at a fixed byte offset inside the native toolbar object b, sets its properties through
 * that slot, registers it with QATPersistentObjectSource, and then fills in its items. The lookup
 * helpers search the live toolbar held by ComponentManager by Id and answer null or false when
 * nothing matches. The dialog methods copy state both ways: InitDefaultCommandsDialog ticks
 * checkboxes from the toolbar's default-command flags and options, and ApplyDefaultCommands
 * rebuilds those flags from the checkboxes and writes them back.
 */
using System;
using System.Collections;
using System.Windows.Media;

partial class RibbonBridge
{
    /// <summary>
    /// Builds a checkable checklist button holding ten command items split into three groups by two
    /// separators, and keeps it in the slot at byte offset 12 of b.
    /// </summary>
    internal static unsafe void AddChecklistButtonToQat(CQuickAccessToolBarImp* b)
    {
        Autodesk.Windows.RibbonCommandItem ribbonCommandItem;
        Autodesk.Windows.RibbonSeparator ribbonSeparator;
        // The slot must be set before any Read call below, because every later property write goes
        // through this same slot.
        SetRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12), new Autodesk.Windows.RibbonChecklistButton());
        // The text, Id, image and flags are all set before the button is registered and before any
        // item is added.
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Text = "Checklist Button";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Id = "ID_CHECKLIST_BUTTON1";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).IsSynchronizedWithCurrentItem = true;
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).IsSplit = false;
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Image = (ImageSource) CyroVia.CyroViaManager.Resources["PanImage_Janus"];
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).IsCheckable = true;
        // The button is registered with the persistent source before its item list is filled.
        QuickAccessToolBarCommands.QATPersistentObjectSource.Instance.Items.Add(GetRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)));
        // One local is reused for every item, but each item is a new instance, so items already
        // added to Items are not changed when the local is reassigned.
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["ExtentsImage_Janus"];
        ribbonCommandItem.Id = "ID_ChecklistItem_QAT1";
        ribbonCommandItem.Text = "Extents";
        ribbonCommandItem.Description = "Zooms to display the drawing extents";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonCommandItem);
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_ChecklistItem_QAT2";
        ribbonCommandItem.Text = "Window";
        ribbonCommandItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["WindowImage_Janus"];
        ribbonCommandItem.Description = "Zooms to display an area specified by a rectangular window";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonCommandItem);
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_ChecklistItem_QAT3";
        ribbonCommandItem.Text = "Previous";
        ribbonCommandItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["PreviousImage_Janus"];
        ribbonCommandItem.Description = "Zooms to display the previous view";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonCommandItem);
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_ChecklistItem_QAT4";
        ribbonCommandItem.Text = "All";
        ribbonCommandItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["AllImage_Janus"];
        ribbonCommandItem.Description = "Zooms to display the drawing extents or the grid limits";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonCommandItem);
        // The separators split the list into groups of four, two and four command items.
        ribbonSeparator = new Autodesk.Windows.RibbonSeparator();
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonSeparator);
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_ChecklistItem_QAT5";
        ribbonCommandItem.Text = "Dynamic";
        ribbonCommandItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["DynamicImage_Janus"];
        ribbonCommandItem.Description = "Zooms to display the generated portion of the drawing";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonCommandItem);
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_ChecklistItem_QAT6";
        ribbonCommandItem.Text = "Scale";
        ribbonCommandItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["ScaleImage_Janus"];
        ribbonCommandItem.Description = "Zooms the display using a specified scale factor";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonCommandItem);
        ribbonSeparator = new Autodesk.Windows.RibbonSeparator();
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonSeparator);
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_ChecklistItem_QAT7";
        ribbonCommandItem.Text = "In";
        ribbonCommandItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["InImage_Janus"];
        ribbonCommandItem.Description = "Zooms to increase the apparent size of objects";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonCommandItem);
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_ChecklistItem_QAT8";
        ribbonCommandItem.Text = "Out";
        ribbonCommandItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["OutImage_Janus"];
        ribbonCommandItem.Description = "Zooms to decrease the apparent size of objects";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonCommandItem);
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_ChecklistItem_QAT9";
        ribbonCommandItem.Text = "Center";
        ribbonCommandItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["CenterImage_Janus"];
        ribbonCommandItem.Description = "Zooms to display a view specified by a center point and magnification or height";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonCommandItem);
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_ChecklistItem_QAT10";
        ribbonCommandItem.Text = "Object";
        ribbonCommandItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["ObjectImage_Janus"];
        ribbonCommandItem.Description = "Zooms to display an area specified by the extents of an object";
        ReadRibbonChecklistButton((RibbonChecklistButtonHandle*)((byte*)b + 12)).Items.Add(ribbonCommandItem);
    }

    /// <summary>
    /// Builds a menu button in the slot at byte offset 16 of b with three levels. The top level
    /// holds three zoom items, a separator, the "Others" and "More" submenus, a second separator
    /// and a checked item. "More" holds a third level named "Some More".
    /// </summary>
    internal static unsafe void AddMenuButtonToQat(CQuickAccessToolBarImp* b)
    {
        Autodesk.Windows.RibbonMenuItem ribbonMenuItem;
        Autodesk.Windows.RibbonMenuItem ribbonMenuItem3;
        Autodesk.Windows.RibbonSeparator ribbonSeparator;
        Autodesk.Windows.RibbonMenuItem ribbonMenuItem4;
        ribbonMenuItem3 = null;
        ribbonMenuItem4 = null;
        Autodesk.Windows.RibbonMenuItem ribbonMenuItem5 = null;
        // The slot is set first because every later write reads the button back from it.
        SetRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16), new Autodesk.Windows.RibbonMenuButton());
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Text = "Menu Button";
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Id = "ID_MENU_BUTTON1";
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).IsSynchronizedWithCurrentItem = true;
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).IsSplit = false;
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Image = (ImageSource) CyroVia.CyroViaManager.Resources["PanImage_Janus"];
        // The button is registered before its items exist, as in the checklist builder.
        QuickAccessToolBarCommands.QATPersistentObjectSource.Instance.Items.Add(GetRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)));
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["ExtentsImage_Janus"];
        ribbonMenuItem.Id = "ID_ZoomExten6";
        ribbonMenuItem.Text = "Extents";
        ribbonMenuItem.Description = "Zooms to display the drawing extents";
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Items.Add(ribbonMenuItem);
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Id = "ID_ZoomWindo5";
        ribbonMenuItem.Text = "Window";
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["WindowImage_Janus"];
        ribbonMenuItem.Description = "Zooms to display an area specified by a rectangular window";
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Items.Add(ribbonMenuItem);
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Id = "ID_ZoomPrevi5";
        ribbonMenuItem.Text = "Previous";
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["PreviousImage_Janus"];
        ribbonMenuItem.Description = "Zooms to display the previous view";
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Items.Add(ribbonMenuItem);
        // Line-style separators mark off the flat items from the submenus and the submenus from
        // the final checked item.
        ribbonSeparator = new Autodesk.Windows.RibbonSeparator();
        ribbonSeparator.SeparatorStyle = Autodesk.Windows.RibbonSeparatorStyle.Line;
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Items.Add(ribbonSeparator);
        // "Others" has no Id. It only groups All, Dynamic and Scale, and it is attached to the
        // button only after all three children are added.
        ribbonMenuItem3 = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem3.Text = "Others";
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Id = "ID_ZoomAll5";
        ribbonMenuItem.Text = "All";
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["AllImage_Janus"];
        ribbonMenuItem.Description = "Zooms to display the drawing extents or the grid limits";
        ribbonMenuItem3.Items.Add(ribbonMenuItem);
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Id = "ID_ZoomDynam5";
        ribbonMenuItem.Text = "Dynamic";
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["DynamicImage_Janus"];
        ribbonMenuItem.Description = "Zooms to display the generated portion of the drawing";
        ribbonMenuItem3.Items.Add(ribbonMenuItem);
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Id = "ID_ZoomScale5";
        ribbonMenuItem.Text = "Scale";
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["ScaleImage_Janus"];
        ribbonMenuItem.Description = "Zooms the display using a specified scale factor";
        ribbonMenuItem3.Items.Add(ribbonMenuItem);
        // Adding "Others" here places it after the first separator and before "More" in the
        // top-level list.
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Items.Add(ribbonMenuItem3);
        // "More" holds In and Out directly plus the nested "Some More" submenu, which is attached
        // after its own two children.
        ribbonMenuItem4 = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem4.Text = "More";
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Id = "ID_ZoomIn5";
        ribbonMenuItem.Text = "In";
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["InImage_Janus"];
        ribbonMenuItem.Description = "Zooms to increase the apparent size of objects";
        ribbonMenuItem4.Items.Add(ribbonMenuItem);
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Id = "ID_ZoomOut5";
        ribbonMenuItem.Text = "Out";
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["OutImage_Janus"];
        ribbonMenuItem.Description = "Zooms to decrease the apparent size of objects";
        ribbonMenuItem4.Items.Add(ribbonMenuItem);
        // This third-level submenu is added to "More" rather than to the button, so Center and
        // Object appear two levels down.
        ribbonMenuItem5 = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem5.Text = "Some More";
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Id = "ID_ZoomCente5";
        ribbonMenuItem.Text = "Center";
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["CenterImage_Janus"];
        ribbonMenuItem.Description = "Zooms to display a view specified by a center point and magnification or height";
        ribbonMenuItem5.Items.Add(ribbonMenuItem);
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Id = "ID_ZoomObjec5";
        ribbonMenuItem.Text = "Object";
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["ObjectImage_Janus"];
        ribbonMenuItem.Description = "Zooms to display an area specified by the extents of an object";
        ribbonMenuItem5.Items.Add(ribbonMenuItem);
        // "Some More" must be complete before "More" is added to the button, so the whole branch
        // is attached in one step.
        ribbonMenuItem4.Items.Add(ribbonMenuItem5);
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Items.Add(ribbonMenuItem4);
        ribbonSeparator = new Autodesk.Windows.RibbonSeparator();
        ribbonSeparator.SeparatorStyle = Autodesk.Windows.RibbonSeparatorStyle.Line;
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Items.Add(ribbonSeparator);
        // This last top-level item starts with IsChecked set to true and reuses the Object image
        // and description under its own Id.
        ribbonMenuItem = new Autodesk.Windows.RibbonMenuItem();
        ribbonMenuItem.Id = "ID_ZoomObjec55";
        ribbonMenuItem.Text = "Checked";
        ribbonMenuItem.Image = (ImageSource) CyroVia.CyroViaManager.Resources["ObjectImage_Janus"];
        ribbonMenuItem.Description = "Zooms to display an area specified by the extents of an object";
        ribbonMenuItem.IsChecked = true;
        ReadRibbonMenuButton((RibbonMenuButtonHandle*)((byte*)b + 16)).Items.Add(ribbonMenuItem);
    }

    /// <summary>
    /// Builds a text-only split button in the slot at byte offset 20 of b with two text-only
    /// children, and registers it before the children are added.
    /// </summary>
    internal static unsafe void AddSplitButtonToQat(CQuickAccessToolBarImp* b)
    {
        Autodesk.Windows.RibbonCommandItem ribbonCommandItem;
        Autodesk.Windows.RibbonCommandItem ribbonCommandItem1 = null;
        ribbonCommandItem = null;
        // This slot is typed CommandItemSlot, and all reads and writes below go through it with
        // the same type.
        SetRibbonSplitButton((CommandItemSlot*)((byte*)b + 20), new Autodesk.Windows.RibbonSplitButton());
        ReadRibbonSplitButton((CommandItemSlot*)((byte*)b + 20)).Text = "Standard Command";
        ReadRibbonSplitButton((CommandItemSlot*)((byte*)b + 20)).Id = "ID_JANUS_STANDARD_COMMAND";
        ReadRibbonSplitButton((CommandItemSlot*)((byte*)b + 20)).ShowImage = false;
        ReadRibbonSplitButton((CommandItemSlot*)((byte*)b + 20)).ShowText = true;
        // ShowImage is false and ShowText is true, so the toolbar entry shows only its text.
        QuickAccessToolBarCommands.QATPersistentObjectSource.Instance.Items.Add(GetRibbonSplitButton((CommandItemSlot*)((byte*)b + 20)));
        // Both children are fully set up before either is added to the button.
        ribbonCommandItem1 = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem1.Id = "ID_JANUS_STANDARD_COMMAND1";
        ribbonCommandItem1.Text = "Standard Command 1";
        ribbonCommandItem1.ShowImage = false;
        ribbonCommandItem1.ShowText = true;
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_JANUS_STANDARD_COMMAND2";
        ribbonCommandItem.Text = "Standard Command 2";
        ribbonCommandItem.ShowImage = false;
        ribbonCommandItem.ShowText = true;
        // The order of these adds sets the order in the drop-down: Command 1, then Command 2.
        ReadRibbonSplitButton((CommandItemSlot*)((byte*)b + 20)).Items.Add(ribbonCommandItem1);
        ReadRibbonSplitButton((CommandItemSlot*)((byte*)b + 20)).Items.Add(ribbonCommandItem);
    }

    /// <summary>
    /// Adds a single image-only Print button, with no child items, kept in the slot at byte offset
    /// 24 of b.
    /// </summary>
    internal static unsafe void AddPrintButtonToQat(CQuickAccessToolBarImp* b)
    {
        // The slot is typed PlainButtonSlot, and the Set, Read and Get calls below all use that
        // type.
        SetRibbonButton((PlainButtonSlot*)((byte*)b + 24), new Autodesk.Windows.RibbonButton());
        ReadRibbonButton((PlainButtonSlot*)((byte*)b + 24)).Text = "Print";
        ReadRibbonButton((PlainButtonSlot*)((byte*)b + 24)).Id = "ID_JANUS_PRINT_COMMAND";
        ReadRibbonButton((PlainButtonSlot*)((byte*)b + 24)).Image = (ImageSource) CyroVia.CyroViaManager.Resources["PlotImage_Janus"];
        ReadRibbonButton((PlainButtonSlot*)((byte*)b + 24)).ShowImage = true;
        ReadRibbonButton((PlainButtonSlot*)((byte*)b + 24)).ShowText = false;
        // The button is registered only after all its properties are set, because it has no items
        // to add later.
        QuickAccessToolBarCommands.QATPersistentObjectSource.Instance.Items.Add(GetRibbonButton((PlainButtonSlot*)((byte*)b + 24)));
    }

    /// <summary>
    /// Ignores b and replaces the toolbar's OpenDrawing standard command with a new QATOpenCommand
    /// instance.
    /// </summary>
    internal static unsafe void SetStandardQatCommand(CQuickAccessToolBarImp* b)
    {
        // Each call passes a new command object, so calling this again swaps in another instance.
        Autodesk.Windows.ComponentManager.QuickAccessToolBar.SetStandardCommand(Autodesk.Windows.ToolBars.QuickAccessStandardCommands.OpenDrawing, new QuickAccessToolBarCommands.QATOpenCommand());
    }

    /// <summary>
    /// Passes commandId straight to the toolbar's own lookup. The pointer b is not used.
    /// </summary>
    internal static unsafe Autodesk.Windows.RibbonItem FindStandardQatCommand(CQuickAccessToolBarImp* b, Autodesk.Windows.ToolBars.QuickAccessStandardCommands commandId)
    {
        return Autodesk.Windows.ComponentManager.QuickAccessToolBar.FindStandardCommand(commandId);
    }

    /// <summary>
    /// Returns the first toolbar item whose Id matches buttonId, ignoring case under the current
    /// culture, or null when none matches. If Ids repeat, only the earliest item in Items order is
    /// found.
    /// </summary>
    internal static unsafe Autodesk.Windows.RibbonItem FindQatItemById(CQuickAccessToolBarImp* b, string buttonId)
    {
        IEnumerator enumerator;
        Autodesk.Windows.RibbonItem ribbonItem;
        enumerator = null;
        ribbonItem = null;
        // The search covers only the top-level toolbar Items, so controls nested inside menus or
        // split buttons are not reached.
        enumerator = Autodesk.Windows.ComponentManager.QuickAccessToolBar.Items.GetEnumerator();
        enumerator.Reset();
        while (enumerator.MoveNext())
        {
            ribbonItem = (Autodesk.Windows.RibbonItem) enumerator.Current;
            // For a case-insensitive compare, "id_janus_print_command" matches the Print button's
            // "ID_JANUS_PRINT_COMMAND". A null buttonId equals only an item whose Id is also null.
            if (string.Compare(buttonId, ribbonItem.Id, true, System.Globalization.CultureInfo.CurrentCulture) != 0)
            {
                continue;
            }
            // The search stops at the first hit, so later items with the same Id are never
            // checked.
            return ribbonItem;
        }
        // Reached when the toolbar has no items or no Id matches.
        return null;
    }

    /// <summary>
    /// Presence test built on FindQatItemById. MarshalAs U1 makes the native caller get a one-byte
    /// bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasQatItem(CQuickAccessToolBarImp* b, string buttonId)
    {
        Autodesk.Windows.RibbonItem ribbonItem;
        // It uses the same case-insensitive, first-match rule as FindQatItemById.
        ribbonItem = FindQatItemById(b, buttonId);
        return ribbonItem != null;
    }

    /// <summary>
    /// Returns true only when an item with this Id exists and is visible. A missing item gives
    /// false, so false alone cannot tell "hidden" from "absent".
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsQatItemVisible(CQuickAccessToolBarImp* b, string buttonId)
    {
        Autodesk.Windows.RibbonItem ribbonItem;
        ribbonItem = FindQatItemById(b, buttonId);
        // The null test comes first, so a missing item short-circuits to false before IsVisible is
        // read.
        return (ribbonItem != null) && ribbonItem.IsVisible == true;
    }

    /// <summary>
    /// Same pattern as the visibility check but reads IsEnabled: a missing item gives false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsQatItemEnabled(CQuickAccessToolBarImp* b, string buttonId)
    {
        Autodesk.Windows.RibbonItem ribbonItem;
        ribbonItem = FindQatItemById(b, buttonId);
        // Short-circuit evaluation keeps IsEnabled from being read on a null item.
        return (ribbonItem != null) && ribbonItem.IsEnabled == true;
    }

    /// <summary>
    /// Installs a new command item with Id "ID_CustomizeCommand" as the toolbar's customize command
    /// and turns that command on.
    /// </summary>
    internal static unsafe void SetCustomizeQatCommand(CQuickAccessToolBarImp* b)
    {
        Autodesk.Windows.RibbonCommandItem ribbonCommandItem;
        // The item is created even when no toolbar exists, in which case it is simply discarded.
        ribbonCommandItem = new Autodesk.Windows.RibbonCommandItem();
        ribbonCommandItem.Id = "ID_CustomizeCommand";
        // When ComponentManager has no toolbar, neither property is set and the method does
        // nothing visible.
        if (Autodesk.Windows.ComponentManager.QuickAccessToolBar != null)
        {
            // CustomizeCommand is assigned before HasCustomizeCommand is set to true, so the flag
            // never refers to an unset command.
            Autodesk.Windows.ComponentManager.QuickAccessToolBar.CustomizeCommand = ribbonCommandItem;
            Autodesk.Windows.ComponentManager.QuickAccessToolBar.HasCustomizeCommand = true;
        }
    }

    /// <summary>
    /// Property-change handler that rebuilds the undo and redo commands whenever MultipleUndo or
    /// MultipleRedo changes, and ignores every other property.
    /// </summary>
    internal static void OnQatPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // The compare is ordinal, so names must match exactly in case. A null PropertyName differs
        // from both names and is ignored.
        if (string.CompareOrdinal(e.PropertyName, "MultipleUndo") == 0 || string.CompareOrdinal(e.PropertyName, "MultipleRedo") == 0)
        {
            JanusCommands.Command.InitializeUndoRedoCommands();
        }
        return;
    }

    /// <summary>
    /// Forwards to GetDialogRuntimeClass, so the toolbar side and the dialog share one runtime
    /// class.
    /// </summary>
    internal static unsafe CRuntimeClass* GetDialogRuntimeClassForQat()
    {
        return GetDialogRuntimeClass();
    }

    /// <summary>
    /// The dialog binds no controls of its own here. The exchange is passed whole to the base
    /// window routine, and checkbox state is moved by InitDefaultCommandsDialog and
    /// ApplyDefaultCommands instead.
    /// </summary>
    internal static unsafe void DoDataExchange(CQATDefaultCommandsDialog* b, CDataExchange* pDX)
    {
        WindowDoDataExchange((CWnd*) b, pDX);
        return;
    }

    /// <summary>
    /// Runs the base dialog setup, then ticks eight checkboxes from the current toolbar state, and
    /// returns the base setup's result unchanged.
    /// </summary>
    internal static unsafe int InitDefaultCommandsDialog(CQATDefaultCommandsDialog* b)
    {
        Autodesk.Windows.ToolBars.QuickAccessStandardCommands defaultCommands;
        int num;
        // The base setup runs first so the controls exist before their checked state is set.
        num = InitDialogControls((CDialog*) b);
        // The flags are read once and tested below once per standard command.
        defaultCommands = Autodesk.Windows.ComponentManager.QuickAccessToolBar.DefaultCommands;
        // Controls 2009 to 2013 map in turn to NewDrawing, OpenDrawing, Save, Print and SaveAs.
        // ApplyDefaultCommands reads the same controls back in the same order.
        bool flag = HasCommandFlag((CQATDefaultCommandsDialog *) b, defaultCommands, Autodesk.Windows.ToolBars.QuickAccessStandardCommands.NewDrawing);
        SetDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2009, flag);
        flag = HasCommandFlag((CQATDefaultCommandsDialog *) b, defaultCommands, Autodesk.Windows.ToolBars.QuickAccessStandardCommands.OpenDrawing);
        SetDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2010, flag);
        flag = HasCommandFlag((CQATDefaultCommandsDialog *) b, defaultCommands, Autodesk.Windows.ToolBars.QuickAccessStandardCommands.Save);
        SetDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2011, flag);
        flag = HasCommandFlag((CQATDefaultCommandsDialog *) b, defaultCommands, Autodesk.Windows.ToolBars.QuickAccessStandardCommands.Print);
        SetDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2012, flag);
        flag = HasCommandFlag((CQATDefaultCommandsDialog *) b, defaultCommands, Autodesk.Windows.ToolBars.QuickAccessStandardCommands.SaveAs);
        SetDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2013, flag);
        // Controls 2014, 2015 and 2019 mirror three plain boolean options rather than flags.
        flag = Autodesk.Windows.ComponentManager.QuickAccessToolBar.MultipleUndo == true;
        SetDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2014, flag);
        flag = Autodesk.Windows.ComponentManager.QuickAccessToolBar.MultipleRedo == true;
        SetDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2015, flag);
        flag = Autodesk.Windows.ComponentManager.QuickAccessToolBar.AreCustomizeVisibilityItemPositionsFixed == true;
        SetDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2019, flag);
        // The base result is returned so that the caller keeps the base dialog's decision.
        return num;
    }

    /// <summary>
    /// Returns the shared message map. The dialog pointer is not used.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetDialogMessageMap(CQATDefaultCommandsDialog* b)
    {
        return GetQatDialogThisMessageMap();
    }

    /// <summary>
    /// Rebuilds the default-command flags from checkboxes 2009 to 2013, writes three boolean
    /// options from 2014, 2015 and 2019, and then saves the dialog values.
    /// </summary>
    internal static unsafe void ApplyDefaultCommands(CQATDefaultCommandsDialog* b)
    {
        uint num;
        // The mask starts at zero and only five bits can be set, so any unchecked box clears its
        // flag and no other earlier flag bits survive.
        num = 0;
        // Each checked box ORs in one bit: 2009 gives 1, 2010 gives 2, 2011 gives 4, 2012 gives 8
        // and 2013 gives 16. For example, checking only 2009 and 2011 yields 1 | 4 = 5.
        bool flag = IsDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2009);
        if (flag == true)
        {
            num = 1;
        }
        flag = IsDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2010);
        if (flag == true)
        {
            num = num | 2;
        }
        flag = IsDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2011);
        if (flag == true)
        {
            num = num | 4;
        }
        flag = IsDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2012);
        if (flag == true)
        {
            num = num | 8;
        }
        flag = IsDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2013);
        if (flag == true)
        {
            num = num | 16;
        }
        // The raw mask is cast straight into the enum, so each bit must equal the enum flag that
        // InitDefaultCommandsDialog tests for the same control, or the dialog and toolbar drift
        // apart.
        Autodesk.Windows.ComponentManager.QuickAccessToolBar.DefaultCommands = (Autodesk.Windows.ToolBars.QuickAccessStandardCommands) num;
        // Writing MultipleUndo and MultipleRedo raises property changes with exactly the names
        // that OnQatPropertyChanged reacts to.
        flag = IsDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2014);
        Autodesk.Windows.ComponentManager.QuickAccessToolBar.MultipleUndo = flag == true;
        flag = IsDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2015);
        Autodesk.Windows.ComponentManager.QuickAccessToolBar.MultipleRedo = flag == true;
        flag = IsDialogButtonChecked((CQATDefaultCommandsDialog *) b, 2019);
        Autodesk.Windows.ComponentManager.QuickAccessToolBar.AreCustomizeVisibilityItemPositionsFixed = flag == true;
        // SaveDialogValues runs only after every toolbar property has been written.
        SaveDialogValues((CDialog *) b);
        return;
    }

    /// <summary>
    /// Tests whether every bit of flag is set in value. With value 5, flag 4 gives 4 == 4, true,
    /// while flag 2 gives 0, false. A flag of zero always tests true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasCommandFlag(CQATDefaultCommandsDialog* b, Autodesk.Windows.ToolBars.QuickAccessStandardCommands value, Autodesk.Windows.ToolBars.QuickAccessStandardCommands flag)
    {
        // Comparing the masked result to flag, rather than to zero, makes a multi-bit flag pass
        // only when all its bits are present.
        return (value & flag) == flag;
    }
}
