/*
 * Builds and queries the WPF status bar of a native application status-bar object, which is
 * reached through a raw pointer whose fixed byte offsets hold handles to the managed ribbon
 * objects. Each Create method fills only its own slots. CreateStatusBar fills the tray at 24 and
 * the left, middle and right sources at 28, 32 and 36. CreateProgressBar fills the tray at 8 and
 * the progress bar at 12, and CreateCommandStatusBar fills the tray at 16 and the label at 20. The
 * Find, Exists, Enabled and Visible queries read only the sources at 28, 32 and 36, so
 * CreateStatusBar must run before them. Cancelling, by the progress bar's button or by Cancel,
 * ends progress on the instance from GetStatusBarInstance and then passes the active MDI child to
 * NotifyParentWindow.
 */
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

internal partial class RibbonBridge
{
    /// <summary>
    /// Every item is created, configured and added in one pass. Only the tray and the three sources
    /// are stored back into b, so later code can reach these items only by Id through the sources'
    /// Items.
    /// </summary>
    internal static unsafe void CApplicationStatusBar_CreateStatusBar(CApplicationStatusBarImp* b)
    {
        RibbonMenuButton statusBarLeftMenu = default(RibbonMenuButton);
        RibbonSplitButton statusBarMiddleSplitButton = default(RibbonSplitButton);
        RibbonChecklistButton statusBarMiddleChecklistButton = default(RibbonChecklistButton);
        RibbonCombo statusBarLeftCombo = default(RibbonCombo);
        RibbonToggleButton statusBarMiddleToggle01 = default(RibbonToggleButton);
        RibbonToggleButton statusBarMiddleToggle02 = default(RibbonToggleButton);
        RibbonToggleButton statusBarMiddleToggle03 = default(RibbonToggleButton);
        RibbonToggleButton statusBarMiddleToggle04 = default(RibbonToggleButton);
        RibbonToggleButton statusBarMiddleToggle05 = default(RibbonToggleButton);
        RibbonToggleButton statusBarMiddleToggle06 = default(RibbonToggleButton);
        RibbonToggleButton statusBarMiddleToggle07 = default(RibbonToggleButton);
        RibbonButton statusBarLeftButton = default(RibbonButton);
        RibbonMenuItem statusBarLeftMenuItem01 = default(RibbonMenuItem);
        RibbonMenuItem statusBarLeftMenuItem02 = default(RibbonMenuItem);
        RibbonSeparator statusBarLeftMenuSeparator01 = default(RibbonSeparator);
        RibbonMenuItem statusBarLeftMenuItem03 = default(RibbonMenuItem);
        RibbonCommandItem statusBarLeftMenuSplitItem01 = default(RibbonCommandItem);
        RibbonCommandItem statusBarLeftMenuSplitItem02 = default(RibbonCommandItem);
        RibbonCommandItem statusBarLeftMenuCheckItem01 = default(RibbonCommandItem);
        RibbonCommandItem statusBarLeftMenuCheckItem02 = default(RibbonCommandItem);
        RibbonCommandItem statusBarLeftMenuCheckItem03 = default(RibbonCommandItem);
        RibbonCommandItem statusBarLeftMenuCheckItem04 = default(RibbonCommandItem);
        RibbonLabel statusBarLabel = default(RibbonLabel);
        statusBarLabel = null;
        statusBarMiddleToggle05 = null;
        statusBarMiddleToggle02 = null;
        statusBarMiddleToggle01 = null;
        statusBarMiddleToggle07 = null;
        statusBarMiddleToggle06 = null;
        statusBarMiddleToggle04 = null;
        statusBarMiddleToggle03 = null;
        statusBarLeftCombo = null;
        statusBarLeftButton = null;
        statusBarLeftMenuItem02 = null;
        statusBarLeftMenuItem01 = null;
        statusBarMiddleChecklistButton = null;
        statusBarMiddleSplitButton = null;
        statusBarLeftMenu = null;
        statusBarLeftMenuCheckItem04 = null;
        statusBarLeftMenuCheckItem03 = null;
        statusBarLeftMenuCheckItem02 = null;
        statusBarLeftMenuCheckItem01 = null;
        statusBarLeftMenuSplitItem02 = null;
        statusBarLeftMenuSplitItem01 = null;
        statusBarLeftMenuItem03 = null;
        statusBarLeftMenuSeparator01 = null;
        // The tray must be stored at offset 24 before the next lines, because they read it back
        // from that slot to set its theme and to pass it to ApplySource.
        SetStatusBarTrayTarget((StatusBarTrayHandle*)((byte*)b + 24), new StatusBarTraySource());
        ((ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)b + 24))).Theme = Autodesk.Internal.Windows.ToolBars.ToolBarThemes.PrimaryStatusBar;
        // Hands the tray to the target of the object handle at offset 4. The three sources are
        // added to the tray's Items only after this call.
        StatusBarTraySource.ApplySource(GetObjectHandleTarget((ObjectHandle*)((byte*)b + 4)), GetStatusBarTray((StatusBarTrayHandle*)((byte*)b + 24)));
        // This is the left source: left-aligned, with ResizePriority 3. The middle and right
        // sources below repeat these steps with Center and 2, then Right and 1, so each alignment
        // and each priority value is used once.
        SetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28), new StatusBarSource());
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28))).Theme = Autodesk.Internal.Windows.ToolBars.ToolBarThemes.PrimaryStatusBar;
        ((Collection<ToolBarSource>)((ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)b + 24))).Items).Add((ToolBarSource)GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28)));
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28))).Id = "LeftStatusBarSource";
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28))).HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28))).ResizePriority = 3;
        // The label has a fixed width of 135 and is the first item of the left source. button01
        // follows it.
        statusBarLabel = new RibbonLabel();
        statusBarLabel.Id = "ID_AppStatusBarLabel";
        statusBarLabel.Text = "I am testing ribbon label!";
        statusBarLabel.Width = 135.0;
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28))).Items).Add((RibbonItem)statusBarLabel);
        // The local statusBarLeftButton is assigned again for button02 in the middle source. That
        // reassignment does not take button01 out of the left source, because the source's Items
        // keeps its own reference.
        statusBarLeftButton = new RibbonButton();
        statusBarLeftButton.Id = "ID_RibbonButton01";
        statusBarLeftButton.Text = "button01";
        // Images are looked up by key in CyroViaManager.Resources and cast to ImageSource.
        // A key that holds something other than an ImageSource fails this cast.
        statusBarLeftButton.Image = (System.Windows.Media.ImageSource)CyroVia.CyroViaManager.Resources["TableImage_Janus"];
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28))).Items).Add((RibbonItem)statusBarLeftButton);
        // This is the middle source (Center, priority 3 minus 1 = 2). It receives the seven
        // toggles, the combo and button02 in that order.
        SetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32), new StatusBarSource());
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Theme = Autodesk.Internal.Windows.ToolBars.ToolBarThemes.PrimaryStatusBar;
        ((Collection<ToolBarSource>)((ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)b + 24))).Items).Add((ToolBarSource)GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32)));
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Id = "MiddleStatusBarSource";
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).ResizePriority = 2;
        // The seven toggles are added in Id order ID_ToggleButton01 to 07, each with HideText. The
        // local names do not follow that order (statusBarMiddleToggle07 holds ID_ToggleButton03),
        // so go by Id when editing. Only ID_ToggleButton02 and ID_ToggleButton04 start checked.
        statusBarMiddleToggle01 = new RibbonToggleButton();
        statusBarMiddleToggle01.Id = "ID_ToggleButton01";
        statusBarMiddleToggle01.Text = "Tog01";
        statusBarMiddleToggle01.Image = (System.Windows.Media.ImageSource)CyroVia.CyroViaManager.Resources["XImage_Janus"];
        statusBarMiddleToggle01.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Items).Add((RibbonItem)statusBarMiddleToggle01);
        statusBarMiddleToggle02 = new RibbonToggleButton();
        statusBarMiddleToggle02.Id = "ID_ToggleButton02";
        statusBarMiddleToggle02.Text = "Tog02";
        statusBarMiddleToggle02.IsChecked = true;
        statusBarMiddleToggle02.Image = (System.Windows.Media.ImageSource)CyroVia.CyroViaManager.Resources["YImage_Janus"];
        statusBarMiddleToggle02.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Items).Add((RibbonItem)statusBarMiddleToggle02);
        statusBarMiddleToggle07 = new RibbonToggleButton();
        statusBarMiddleToggle07.Id = "ID_ToggleButton03";
        statusBarMiddleToggle07.Text = "Tog03";
        statusBarMiddleToggle07.Image = (System.Windows.Media.ImageSource)CyroVia.CyroViaManager.Resources["ZImage_Janus"];
        statusBarMiddleToggle07.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Items).Add((RibbonItem)statusBarMiddleToggle07);
        statusBarMiddleToggle06 = new RibbonToggleButton();
        statusBarMiddleToggle06.Id = "ID_ToggleButton04";
        statusBarMiddleToggle06.Text = "Tog04";
        statusBarMiddleToggle06.IsChecked = true;
        statusBarMiddleToggle06.Image = (System.Windows.Media.ImageSource)CyroVia.CyroViaManager.Resources["View2Image_Janus"];
        statusBarMiddleToggle06.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Items).Add((RibbonItem)statusBarMiddleToggle06);
        statusBarMiddleToggle04 = new RibbonToggleButton();
        statusBarMiddleToggle04.Id = "ID_ToggleButton05";
        statusBarMiddleToggle04.Text = "Tog05";
        statusBarMiddleToggle04.Image = (System.Windows.Media.ImageSource)CyroVia.CyroViaManager.Resources["ViewDetailsImage_Janus"];
        statusBarMiddleToggle04.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Items).Add((RibbonItem)statusBarMiddleToggle04);
        statusBarMiddleToggle05 = new RibbonToggleButton();
        statusBarMiddleToggle05.Id = "ID_ToggleButton06";
        statusBarMiddleToggle05.Text = "Tog06";
        statusBarMiddleToggle05.Image = (System.Windows.Media.ImageSource)CyroVia.CyroViaManager.Resources["ViewportClipImage_Janus"];
        statusBarMiddleToggle05.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Items).Add((RibbonItem)statusBarMiddleToggle05);
        statusBarMiddleToggle03 = new RibbonToggleButton();
        statusBarMiddleToggle03.Id = "ID_ToggleButton07";
        statusBarMiddleToggle03.Text = "Tog07";
        statusBarMiddleToggle03.Image = (System.Windows.Media.ImageSource)CyroVia.CyroViaManager.Resources["ViewportsJoinImage_Janus"];
        statusBarMiddleToggle03.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Items).Add((RibbonItem)statusBarMiddleToggle03);
        // The combo is placed in the middle source. Width is copied from MinWidth after MinWidth
        // is set, so both start at 110.
        statusBarLeftCombo = new RibbonCombo();
        statusBarLeftCombo.Id = "ID_ComboTest";
        statusBarLeftCombo.Text = "ComboTest01";
        statusBarLeftCombo.MinWidth = 110.0;
        statusBarLeftCombo.Width = statusBarLeftCombo.MinWidth;
        RibbonItem item01 = new RibbonItem();
        item01.Id = "ID_ComboItem01";
        item01.Text = "comboItem01";
        ((System.Collections.ObjectModel.ObservableCollection<object>)statusBarLeftCombo.Items).Add(item01);
        RibbonItem item02 = new RibbonItem();
        item02.Id = "ID_ComboItem02";
        item02.Text = "comboItem02";
        ((System.Collections.ObjectModel.ObservableCollection<object>)statusBarLeftCombo.Items).Add(item02);
        // Current is set only after both items are in Items, so the combo starts with item01, the
        // first one added.
        statusBarLeftCombo.Current = item01;
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Items).Add((RibbonItem)statusBarLeftCombo);
        statusBarLeftButton = new RibbonButton();
        statusBarLeftButton.Id = "ID_RibbonButton02";
        statusBarLeftButton.Text = "button02";
        statusBarLeftButton.Image = (System.Windows.Media.ImageSource)CyroVia.CyroViaManager.Resources["TileVerticallyImage_Janus"];
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))).Items).Add((RibbonItem)statusBarLeftButton);
        // This is the right source (Right, priority 1). It holds the split button, the menu button
        // and the checklist button in that order.
        SetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36), new StatusBarSource());
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36))).Theme = Autodesk.Internal.Windows.ToolBars.ToolBarThemes.PrimaryStatusBar;
        ((Collection<ToolBarSource>)((ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)b + 24))).Items).Add((ToolBarSource)GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36)));
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36))).Id = "RightStatusBarSource";
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36))).HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
        ((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36))).ResizePriority = 1;
        // The two command items go into the split button's own Items, not into the source, so the
        // status-bar lookups below cannot see them. Each item gets both Text and Name.
        statusBarMiddleSplitButton = new RibbonSplitButton();
        statusBarMiddleSplitButton.Id = "ID_SplitList";
        statusBarMiddleSplitButton.IsSynchronizedWithCurrentItem = true;
        statusBarMiddleSplitButton.IsSplit = true;
        statusBarMiddleSplitButton.Text = "split list";
        statusBarMiddleSplitButton.ListStyle = RibbonSplitButtonListStyle.List;
        statusBarMiddleSplitButton.ShowText = true;
        statusBarLeftMenuSplitItem01 = new RibbonCommandItem();
        statusBarLeftMenuSplitItem01.Id = "ID_SplitButtonItem01";
        statusBarLeftMenuSplitItem01.Text = "Item 01";
        statusBarLeftMenuSplitItem01.Name = "Item Name 01";
        ((Collection<RibbonItem>)statusBarMiddleSplitButton.Items).Add((RibbonItem)statusBarLeftMenuSplitItem01);
        statusBarLeftMenuSplitItem02 = new RibbonCommandItem();
        statusBarLeftMenuSplitItem02.Id = "ID_SplitButtonItem02";
        statusBarLeftMenuSplitItem02.Text = "Item 02";
        statusBarLeftMenuSplitItem02.Name = "Item Name 02";
        ((Collection<RibbonItem>)statusBarMiddleSplitButton.Items).Add((RibbonItem)statusBarLeftMenuSplitItem02);
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36))).Items).Add((RibbonItem)statusBarMiddleSplitButton);
        // A menu of three items with a separator between the second and the third. The separator
        // gets no Id, so only the three menu items can be told apart by Id.
        statusBarLeftMenu = new RibbonMenuButton();
        statusBarLeftMenu.IsSynchronizedWithCurrentItem = true;
        statusBarLeftMenu.Id = "ID_MenuButton";
        statusBarLeftMenu.Text = "Menu";
        statusBarLeftMenu.ShowText = true;
        statusBarLeftMenu.Size = RibbonItemSize.Standard;
        statusBarLeftMenuItem01 = new RibbonMenuItem();
        statusBarLeftMenuItem01.Id = "ID_MenuItem01";
        statusBarLeftMenuItem01.Text = "menuitem01";
        statusBarLeftMenuItem01.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)statusBarLeftMenu.Items).Add((RibbonItem)statusBarLeftMenuItem01);
        statusBarLeftMenuItem02 = new RibbonMenuItem();
        statusBarLeftMenuItem02.Id = "ID_MenuItem02";
        statusBarLeftMenuItem02.Text = "menuitem02";
        statusBarLeftMenuItem02.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)statusBarLeftMenu.Items).Add((RibbonItem)statusBarLeftMenuItem02);
        statusBarLeftMenuSeparator01 = new RibbonSeparator();
        ((Collection<RibbonItem>)statusBarLeftMenu.Items).Add((RibbonItem)statusBarLeftMenuSeparator01);
        statusBarLeftMenuItem03 = new RibbonMenuItem();
        statusBarLeftMenuItem03.Id = "ID_MenuItem03";
        statusBarLeftMenuItem03.Text = "menuitem03";
        statusBarLeftMenuItem03.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)statusBarLeftMenu.Items).Add((RibbonItem)statusBarLeftMenuItem03);
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36))).Items).Add((RibbonItem)statusBarLeftMenu);
        // The checklist's four items get a Name and no Text, unlike the split items, which get
        // both.
        statusBarMiddleChecklistButton = new RibbonChecklistButton();
        statusBarMiddleChecklistButton.Id = "ID_Checklistbutton01";
        statusBarMiddleChecklistButton.ShowText = true;
        statusBarMiddleChecklistButton.Text = "Checklist button";
        statusBarLeftMenuCheckItem01 = new RibbonCommandItem();
        statusBarLeftMenuCheckItem01.Id = "ID_ChecklistItem1";
        statusBarLeftMenuCheckItem01.Name = "Item 1";
        statusBarLeftMenuCheckItem01.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)statusBarMiddleChecklistButton.Items).Add((RibbonItem)statusBarLeftMenuCheckItem01);
        statusBarLeftMenuCheckItem02 = new RibbonCommandItem();
        statusBarLeftMenuCheckItem02.Id = "ID_ChecklistItem2";
        statusBarLeftMenuCheckItem02.Name = "Item 2";
        statusBarLeftMenuCheckItem02.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)statusBarMiddleChecklistButton.Items).Add((RibbonItem)statusBarLeftMenuCheckItem02);
        statusBarLeftMenuCheckItem03 = new RibbonCommandItem();
        statusBarLeftMenuCheckItem03.Id = "ID_ChecklistItem3";
        statusBarLeftMenuCheckItem03.Name = "Item 3";
        statusBarLeftMenuCheckItem03.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)statusBarMiddleChecklistButton.Items).Add((RibbonItem)statusBarLeftMenuCheckItem03);
        statusBarLeftMenuCheckItem04 = new RibbonCommandItem();
        statusBarLeftMenuCheckItem04.Id = "ID_ChecklistItem4";
        statusBarLeftMenuCheckItem04.Name = "Item 4";
        statusBarLeftMenuCheckItem04.ResizeStyle = RibbonItemResizeStyles.HideText;
        ((Collection<RibbonItem>)statusBarMiddleChecklistButton.Items).Add((RibbonItem)statusBarLeftMenuCheckItem04);
        ((Collection<RibbonItem>)((ToolBarSource)ReadStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36))).Items).Add((RibbonItem)statusBarMiddleChecklistButton);
    }

    /// <summary>
    /// Builds a second, separate tray at offset 8 with one left-aligned source that users cannot
    /// rearrange (CanUserControlContent is false). Its only item is the progress bar, which is
    /// stored at offset 12 so that ResetProgress can reach it later.
    /// </summary>
    internal static unsafe void CApplicationStatusBar_CreateProgressBar(CApplicationStatusBarImp* b)
    {
        StatusBarSource progressBarSource = null;
        SetStatusBarTrayTarget((StatusBarTrayHandle*)((byte*)b + 8), new StatusBarTraySource());
        ((ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)b + 8))).Theme = Autodesk.Internal.Windows.ToolBars.ToolBarThemes.PrimaryStatusBar;
        progressBarSource = new StatusBarSource();
        ((Collection<ToolBarSource>)((ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)b + 8))).Items).Add(progressBarSource);
        progressBarSource.Id = "ProgressStatusBarSource";
        progressBarSource.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        progressBarSource.CanUserControlContent = false;
        // The progress bar is stored at offset 12 and then read back through two accessors,
        // GetProgressBarSource and GetProgressBarSourceFromHandle. Both must return the same
        // object for the Id, the cancel button and the handler to land on the item that is added
        // to the source.
        SetProgressBarTarget((ProgressBarHandle*)((byte*)b + 12), new ProgressBarSource());
        ((RibbonItem)GetProgressBarSource((ProgressBarHandle*)((byte*)b + 12))).Id = "ID_ProgressBarSource";
        ((Collection<RibbonItem>)progressBarSource.Items).Add((RibbonItem)GetProgressBarSourceFromHandle((ProgressBarHandle*)((byte*)b + 12)));
        GetProgressBarSource((ProgressBarHandle*)((byte*)b + 12)).HasCancelButton = true;
        // The handler is static and takes no pointer, so it cannot tell which status bar raised
        // it. It works on GetStatusBarInstance instead.
        GetProgressBarSource((ProgressBarHandle*)((byte*)b + 12)).CancelButtonPressed += new System.EventHandler<System.EventArgs>(CApplicationStatusBar_OnCancelButtonPressed);
    }

    /// <summary>
    /// Builds a third tray at offset 16. Its single left-aligned, non-user-controlled source holds
    /// one label, created here with no Id or text and stored at offset 20, where it stays reachable
    /// after this method returns.
    /// </summary>
    internal static unsafe void CApplicationStatusBar_CreateCommandStatusBar(CApplicationStatusBarImp* b)
    {
        StatusBarSource commandLineStatusSource = null;
        SetStatusBarTrayTarget((StatusBarTrayHandle*)((byte*)b + 16), new StatusBarTraySource());
        ((ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)b + 16))).Theme = Autodesk.Internal.Windows.ToolBars.ToolBarThemes.PrimaryStatusBar;
        commandLineStatusSource = new StatusBarSource();
        commandLineStatusSource.Theme = Autodesk.Internal.Windows.ToolBars.ToolBarThemes.PrimaryStatusBar;
        ((Collection<ToolBarSource>)((ToolBarTraySource)ReadStatusBarTray((StatusBarTrayHandle*)((byte*)b + 16))).Items).Add(commandLineStatusSource);
        commandLineStatusSource.Id = "CommandStatusBarSource";
        commandLineStatusSource.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        commandLineStatusSource.CanUserControlContent = false;
        SetRibbonLabelTarget((LabelSlot*)((byte*)b + 20), new RibbonLabel());
        ((Collection<RibbonItem>)commandLineStatusSource.Items).Add((RibbonItem)GetRibbonLabel((LabelSlot*)((byte*)b + 20)));
    }
    /// <summary>
    /// Runs the same steps as pressing the progress bar's cancel button. b is not passed on, and
    /// the null sender and args are harmless because the handler reads neither.
    /// </summary>
    internal static unsafe void CApplicationStatusBar_Cancel(CApplicationStatusBarImp* b)
    {
        CApplicationStatusBar_OnCancelButtonPressed(null, null);
    }
    /// <summary>
    /// Progress always ends first, even when no main window exists. The MDI step is skipped when
    /// AfxGetMainWnd gives null or when there is no active child. The main window is cast to
    /// CMDIFrameWnd* without any type check.
    /// </summary>
    internal static unsafe void CApplicationStatusBar_OnCancelButtonPressed(object sender, EventArgs args)
    {
        EndProgress(GetStatusBarInstance());
        CMDIChildWnd* childWnd = default(CMDIChildWnd*);
        CMDIFrameWnd* mainWnd = (CMDIFrameWnd*)AfxGetMainWnd();
        if (mainWnd != null)
        {
            childWnd = GetActiveMdiChild(mainWnd, null);
            if (childWnd != null)
                NotifyParentWindow(childWnd);
        }
    }
    /// <summary>
    /// Does nothing when slot 12 holds no progress bar, as before CreateProgressBar has run.
    /// Otherwise it clears the operation text and moves CurrentValue back to MinimumValue; for
    /// example, a bar at 70 with minimum 0 returns to 0. MaximumValue is left unchanged.
    /// </summary>
    internal static unsafe void CApplicationStatusBar_ResetProgress(CApplicationStatusBarImp* b)
    {
        if (null != (object)GetProgressBarSourceFromHandle((ProgressBarHandle*)((byte*)b + 12)))
        {
            GetProgressBarSource((ProgressBarHandle*)((byte*)b + 12)).CurrentOperation = string.Empty;
            GetProgressBarSource((ProgressBarHandle*)((byte*)b + 12)).CurrentValue = GetProgressBarSource((ProgressBarHandle*)((byte*)b + 12)).MinimumValue;
        }
    }
    /// <summary>
    /// Searches only the top-level items of one source. Items nested inside the split button, the
    /// menu, the checklist or the combo are never found. Ids are compared case-insensitively with
    /// the invariant culture, so "ID_MIDDLE_RibbonButton" matches "ID_Middle_RibbonButton" also
    /// where the current culture is Turkish. The first match wins, and
    /// null is returned when there is no match or the source is empty. The source must not be null.
    /// </summary>
    internal static unsafe RibbonItem CApplicationStatusBar_FindItem(CApplicationStatusBarImp* b, string itemId, ToolBarSource source)
	{
		IEnumerator<RibbonItem> items = default(IEnumerator<RibbonItem>);
		RibbonItem item = default(RibbonItem);
		// A new enumerator starts before the first item, so MoveNext in the loop begins at item 0
		// whether or not Reset is called.
		items = ((Collection<RibbonItem>)source.Items).GetEnumerator();
		items.Reset();
		while (items.MoveNext())
		{
			item = items.Current;
			// A null itemId does not throw. string.Compare treats two nulls as equal and orders
			// null before any string, so a null itemId matches only an item whose Id is null.
			if (string.Compare(itemId, item.Id, ignoreCase: true, System.Globalization.CultureInfo.InvariantCulture) == 0)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches the left, middle and right sources in that order and returns true at the first hit.
	/// An Id present in more than one source is found in the earliest one.
	/// </summary>
	internal static unsafe bool CApplicationStatusBar_DoesItemExist(CApplicationStatusBarImp* b, string itemId)
	{
		if (null != CApplicationStatusBar_FindItem(b, itemId, GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28))))
		{
			return true;
		}
		if (null != CApplicationStatusBar_FindItem(b, itemId, GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32))))
		{
			return true;
		}
		if (null != CApplicationStatusBar_FindItem(b, itemId, GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36))))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks three fixed Ids with ||, stopping at the first one found. Each check can run FindItem
	/// up to three times, so when none of the Ids is present this costs 3 × 3 = 9 source scans.
	/// </summary>
	internal static unsafe bool CApplicationStatusBar_AnyButtonExists(CApplicationStatusBarImp* b)
	{
		return CApplicationStatusBar_DoesItemExist(b, "ID_LEFT_RibbonButton") || CApplicationStatusBar_DoesItemExist(b, "ID_MIDDLE_RibbonButton") || CApplicationStatusBar_DoesItemExist(b, "ID_RIGHT_RibbonButton");
	}

	/// <summary>
	/// &amp;&amp; stops at the first missing Id. For example, if ID_LEFT_RibbonButton is absent,
	/// the middle and right Ids are never searched and the result is false.
	/// </summary>
	internal static unsafe bool CApplicationStatusBar_AllButtonsExist(CApplicationStatusBarImp* b)
	{
		return CApplicationStatusBar_DoesItemExist(b, "ID_LEFT_RibbonButton") && CApplicationStatusBar_DoesItemExist(b, "ID_MIDDLE_RibbonButton") && CApplicationStatusBar_DoesItemExist(b, "ID_RIGHT_RibbonButton");
	}

	/// <summary>
	/// Returns false both for a missing Id and for a match that is disabled. A disabled match does
	/// not end the search: if the left source holds a disabled item with the Id and the middle
	/// source an enabled one, the result is true.
	/// </summary>
	internal static unsafe bool CApplicationStatusBar_IsEnabled(CApplicationStatusBarImp* b, string itemId)
	{
		RibbonItem item = null;
		item = CApplicationStatusBar_FindItem(b, itemId, GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28)));
		if (null != item && item.IsEnabled)
		{
			return true;
		}
		item = CApplicationStatusBar_FindItem(b, itemId, GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32)));
		if (null != item && item.IsEnabled)
		{
			return true;
		}
		item = CApplicationStatusBar_FindItem(b, itemId, GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36)));
		if (null != item && item.IsEnabled)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True as soon as any of the three fixed Ids has an enabled match in any source. Missing Ids
	/// simply count as not enabled.
	/// </summary>
	internal static unsafe bool CApplicationStatusBar_AnyButtonEnabled(CApplicationStatusBarImp* b)
	{
		return CApplicationStatusBar_IsEnabled(b, "ID_LEFT_RibbonButton") || CApplicationStatusBar_IsEnabled(b, "ID_MIDDLE_RibbonButton") || CApplicationStatusBar_IsEnabled(b, "ID_RIGHT_RibbonButton");
	}

	/// <summary>
	/// Each Id is paired with DoesItemExist because IsEnabled also returns false for a missing Id.
	/// Without that check, a status bar lacking ID_LEFT_RibbonButton would count as having a
	/// disabled button. An Id with a disabled match and an enabled duplicate counts as enabled
	/// here.
	/// </summary>
	internal static unsafe bool CApplicationStatusBar_AnyButtonDisabled(CApplicationStatusBarImp* b)
	{
		return (CApplicationStatusBar_DoesItemExist(b, "ID_LEFT_RibbonButton") && !CApplicationStatusBar_IsEnabled(b, "ID_LEFT_RibbonButton")) || (CApplicationStatusBar_DoesItemExist(b, "ID_MIDDLE_RibbonButton") && !CApplicationStatusBar_IsEnabled(b, "ID_MIDDLE_RibbonButton")) || (CApplicationStatusBar_DoesItemExist(b, "ID_RIGHT_RibbonButton") && !CApplicationStatusBar_IsEnabled(b, "ID_RIGHT_RibbonButton"));
	}

	/// <summary>
	/// Same three-source search as IsEnabled, but reading IsVisible. A hidden match is passed over
	/// and the later sources are still searched, and a missing Id also gives false.
	/// </summary>
	internal static unsafe bool CApplicationStatusBar_IsVisible(CApplicationStatusBarImp* b, string itemId)
	{
		RibbonItem item = null;
		item = CApplicationStatusBar_FindItem(b, itemId, GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 28)));
		if (null != item && item.IsVisible)
		{
			return true;
		}
		item = CApplicationStatusBar_FindItem(b, itemId, GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 32)));
		if (null != item && item.IsVisible)
		{
			return true;
		}
		item = CApplicationStatusBar_FindItem(b, itemId, GetStatusBarSource((StatusBarSourceHandle*)((byte*)b + 36)));
		if (null != item && item.IsVisible)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True as soon as any of the three fixed Ids has a visible match. This cannot tell a missing
	/// Id from a hidden one, since both count as not visible.
	/// </summary>
	internal static unsafe bool CApplicationStatusBar_AnyButtonVisible(CApplicationStatusBarImp* b)
	{
		return CApplicationStatusBar_IsVisible(b, "ID_LEFT_RibbonButton") || CApplicationStatusBar_IsVisible(b, "ID_MIDDLE_RibbonButton") || CApplicationStatusBar_IsVisible(b, "ID_RIGHT_RibbonButton");
	}
}
