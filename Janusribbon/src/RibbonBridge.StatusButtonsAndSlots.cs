/*
 * Builds and tears down the buttons and items in the three positions (left, middle and right) of
 * an application status bar, and advances its progress bar. It also manages GCHandle slots that
 * let an unmanaged struct refer to managed WPF and ribbon objects. The position methods only
 * switch on the position and call a per-position worker, which reaches the Left, Middle or Right
 * fields through b->Fields. Each worker stores or reads a ribbon object in a slot and adds or
 * removes it from that position's status bar source Items. Every handle slot follows the same
 * order: Allocate, then Set…Target, then Get/Read while it is live, then Free.
 */
using System;
using System.Runtime;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using CyroVia;

internal unsafe partial class RibbonBridge
{
    /// <summary>
    /// The &amp;&amp; in each clause checks DoesItemExist first, so IsEnabled is only asked about
    /// items that exist. The || chain goes left, middle, right and stops at the first match, so
    /// later positions are not queried once one qualifies.
    /// </summary>
    internal static unsafe bool AreStatusButtonsDefined(CApplicationStatusBarImp* b)
    {
        // True if any of the three positions has a button that exists and is disabled.
        return (CApplicationStatusBar_DoesItemExist(b, "ID_LEFT_RibbonButton") && !CApplicationStatusBar_IsEnabled(b, "ID_LEFT_RibbonButton"))
            || (CApplicationStatusBar_DoesItemExist(b, "ID_MIDDLE_RibbonButton") && !CApplicationStatusBar_IsEnabled(b, "ID_MIDDLE_RibbonButton"))
            || (CApplicationStatusBar_DoesItemExist(b, "ID_RIGHT_RibbonButton") && !CApplicationStatusBar_IsEnabled(b, "ID_RIGHT_RibbonButton"));
    }
    
    /// <summary>
    /// Picks the worker for the given position. A value outside Left, Middle and Right matches no
    /// case, so the call does nothing and raises no error.
    /// </summary>
    internal static unsafe void AddAppStatusButton(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                AddLeftAppStatusButton(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                AddMiddleAppStatusButton(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                AddRightAppStatusButton(b);
                break;
        }
    }
    
    /// <summary>
    /// Routes to the per-position remove worker. An unmatched position value is silently ignored.
    /// </summary>
    internal static unsafe void RemoveAppStatusButton(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                RemoveLeftAppStatusButton(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                RemoveMiddleAppStatusButton(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                RemoveRightAppStatusButton(b);
                break;
        }
    }
    
    /// <summary>
    /// Forwards isEnabled unchanged to the per-position worker, which writes it to that slot's
    /// button IsEnabled.
    /// </summary>
    internal static unsafe void SetAppStatusButtonEnabled(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position, bool isEnabled)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                SetLeftAppStatusButtonEnabled(b, isEnabled);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                SetMiddleAppStatusButtonEnabled(b, isEnabled);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                SetRightAppStatusButtonEnabled(b, isEnabled);
                break;
        }
    }
    
    /// <summary>
    /// The flag is named isEnabled but travels down to IsVisible on the chosen button. It controls
    /// whether the button shows, not whether it reacts to clicks.
    /// </summary>
    internal static unsafe void SetAppStatusButtonVisible(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position, bool isEnabled)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                SetLeftAppStatusButtonVisible(b, isEnabled);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                SetMiddleAppStatusButtonVisible(b, isEnabled);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                SetRightAppStatusButtonVisible(b, isEnabled);
                break;
        }
    }
    
    /// <summary>
    /// Same dispatch shape as AddAppStatusButton, but it creates toggle buttons in the ToggleButton
    /// slots instead of plain buttons.
    /// </summary>
    internal static unsafe void AddAppStatusToggleButton(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                AddLeftAppStatusToggleButton(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                AddMiddleAppStatusToggleButton(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                AddRightAppStatusToggleButton(b);
                break;
        }
    }
    
    /// <summary>
    /// Removes whatever toggle button the chosen position's ToggleButton slot currently holds from
    /// that position's source.
    /// </summary>
    internal static unsafe void RemoveAppStatusToggleButton(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                RemoveLeftAppStatusToggleButton(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                RemoveMiddleAppStatusToggleButton(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                RemoveRightAppStatusToggleButton(b);
                break;
        }
    }
    
    /// <summary>
    /// Despite the name, each case calls the Add…AppStatusMenuItem worker for its position, and
    /// nothing is removed here. Callers get whatever those add workers do.
    /// </summary>
    internal static unsafe void ClearAppStatusButtons(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                AddLeftAppStatusMenuItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                AddMiddleAppStatusMenuItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                AddRightAppStatusMenuItem(b);
                break;
        }
    }
    
    /// <summary>
    /// Each case removes the object in the position's MenuItem slot, which the workers read through
    /// GetRibbonChecklistButton.
    /// </summary>
    internal static unsafe void RemoveAppStatusMenuItems(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                RemoveLeftAppStatusMenuItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                RemoveMiddleAppStatusMenuItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                RemoveRightAppStatusMenuItem(b);
                break;
        }
    }
    
    /// <summary>
    /// Each case calls the Add…AppStatusCommandItem worker for the position. The name's "Clear" is
    /// not reflected in any removal here.
    /// </summary>
    internal static unsafe void ClearAppStatusMenuItems(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                AddLeftAppStatusCommandItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                AddMiddleAppStatusCommandItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                AddRightAppStatusCommandItem(b);
                break;
        }
    }
    
    /// <summary>
    /// Removes the object held in the position's CommandItem slot, which the workers read as a
    /// split button.
    /// </summary>
    internal static unsafe void RemoveAppStatusCommandItems(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                RemoveLeftAppStatusCommandItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                RemoveMiddleAppStatusCommandItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                RemoveRightAppStatusCommandItem(b);
                break;
        }
    }
    
    /// <summary>
    /// Each case calls the Add…AppStatusGalleryItem worker for its position rather than removing
    /// anything.
    /// </summary>
    internal static unsafe void ClearAppStatusCommandItems(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                AddLeftAppStatusGalleryItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                AddMiddleAppStatusGalleryItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                AddRightAppStatusGalleryItem(b);
                break;
        }
    }
    
    /// <summary>
    /// Removes the object in the position's GalleryItem slot, which the workers read through
    /// GetRibbonMenuButton.
    /// </summary>
    internal static unsafe void RemoveAppStatusGalleryItems(CApplicationStatusBarImp* b, CApplicationStatusBar.AppStatusBarSourcePosition position)
    {
        switch (position)
        {
            case CApplicationStatusBar.AppStatusBarSourcePosition.Left: 
                
                RemoveLeftAppStatusGalleryItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Middle: 
                
                RemoveMiddleAppStatusGalleryItem(b);
                break;
            
            case CApplicationStatusBar.AppStatusBarSourcePosition.Right: 
                
                RemoveRightAppStatusGalleryItem(b);
                break;
        }
    }
    
    /// <summary>
    /// Creates a fresh button, configures it, then adds it to the left source. Because a new
    /// instance is made each call, a later RemoveLeftAppStatusButton only removes whichever
    /// instance the LeftButton slot holds at that time.
    /// </summary>
    internal static unsafe void AddLeftAppStatusButton(CApplicationStatusBarImp* b)
    {
        // The button must be stored in the slot first, because every following line reaches it
        // through the slot rather than through a local variable.
        SetRibbonButton(&b->Fields.LeftButton, new RibbonButton());
        ReadRibbonButton(&b->Fields.LeftButton).Id = "ID_LEFT_RibbonButton";
        ReadRibbonButton(&b->Fields.LeftButton).Text = "LeftAppStatusButton";
        // The image is taken from the resource dictionary by key and cast to ImageSource. A
        // resource of another type would make this cast throw.
        ReadRibbonButton(&b->Fields.LeftButton).Image = (ImageSource)CyroViaManager.Resources["EraseImage_Janus"];
        // The add happens last, so the button joins the Items collection with Id, Text and Image
        // already set.
        ReadStatusBarSource(&b->Fields.LeftStatusBarSource).Items.Add(GetRibbonButton(&b->Fields.LeftButton));
    }
    
    /// <summary>
    /// Same four steps as the left variant, using the MiddleButton slot and the middle source. Its
    /// Id string is "ID_Middle_RibbonButton" exactly as written.
    /// </summary>
    internal static unsafe void AddMiddleAppStatusButton(CApplicationStatusBarImp* b)
    {
        SetRibbonButton(&b->Fields.MiddleButton, new RibbonButton());
        ReadRibbonButton(&b->Fields.MiddleButton).Id = "ID_Middle_RibbonButton";
        ReadRibbonButton(&b->Fields.MiddleButton).Text = "MiddleAppStatusButton";
        ReadRibbonButton(&b->Fields.MiddleButton).Image = (ImageSource)CyroViaManager.Resources["EraseImage_Janus"];
        ReadStatusBarSource(&b->Fields.MiddleStatusBarSource).Items.Add(GetRibbonButton(&b->Fields.MiddleButton));
    }
    
    /// <summary>
    /// Same sequence as the left variant, writing the RightButton slot and adding to the right
    /// source.
    /// </summary>
    internal static unsafe void AddRightAppStatusButton(CApplicationStatusBarImp* b)
    {
        SetRibbonButton(&b->Fields.RightButton, new RibbonButton());
        ReadRibbonButton(&b->Fields.RightButton).Id = "ID_RIGHT_RibbonButton";
        ReadRibbonButton(&b->Fields.RightButton).Text = "RightAppStatusButton";
        ReadRibbonButton(&b->Fields.RightButton).Image = (ImageSource)CyroViaManager.Resources["EraseImage_Janus"];
        ReadStatusBarSource(&b->Fields.RightStatusBarSource).Items.Add(GetRibbonButton(&b->Fields.RightButton));
    }
    
    /// <summary>
    /// Removes by the object currently in LeftButton. The slot itself is left untouched, so the
    /// same button can still be re-enabled, hidden or added again afterwards.
    /// </summary>
    internal static unsafe void RemoveLeftAppStatusButton(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.LeftStatusBarSource).Items.Remove(GetRibbonButton(&b->Fields.LeftButton));
    }
    
    /// <summary>
    /// Removes the MiddleButton slot's current object from the middle source; the slot keeps its
    /// reference.
    /// </summary>
    internal static unsafe void RemoveMiddleAppStatusButton(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.MiddleStatusBarSource).Items.Remove(GetRibbonButton(&b->Fields.MiddleButton));
    }
    
    /// <summary>
    /// Removes the RightButton slot's current object from the right source; the slot keeps its
    /// reference.
    /// </summary>
    internal static unsafe void RemoveRightAppStatusButton(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.RightStatusBarSource).Items.Remove(GetRibbonButton(&b->Fields.RightButton));
    }
    
    /// <summary>
    /// Acts on the button object in the slot directly, so the value sticks whether or not that
    /// button is presently in the source's Items.
    /// </summary>
    internal static unsafe void SetLeftAppStatusButtonEnabled(CApplicationStatusBarImp* b, bool isEnabled)
    {
        ReadRibbonButton(&b->Fields.LeftButton).IsEnabled = isEnabled;
    }
    
    /// <summary>
    /// Same as the left variant, targeting the MiddleButton slot.
    /// </summary>
    internal static unsafe void SetMiddleAppStatusButtonEnabled(CApplicationStatusBarImp* b, bool isEnabled)
    {
        ReadRibbonButton(&b->Fields.MiddleButton).IsEnabled = isEnabled;
    }
    
    /// <summary>
    /// Same as the left variant, targeting the RightButton slot.
    /// </summary>
    internal static unsafe void SetRightAppStatusButtonEnabled(CApplicationStatusBarImp* b, bool isEnabled)
    {
        ReadRibbonButton(&b->Fields.RightButton).IsEnabled = isEnabled;
    }
    
    /// <summary>
    /// Writes the incoming flag to IsVisible of the object in LeftButton. The button stays in Items
    /// either way; only its visibility changes.
    /// </summary>
    internal static unsafe void SetLeftAppStatusButtonVisible(CApplicationStatusBarImp* b, bool isEnabled)
    {
        ReadRibbonButton(&b->Fields.LeftButton).IsVisible = isEnabled;
    }
    
    /// <summary>
    /// Visibility setter for the MiddleButton slot; membership in the middle source is not touched.
    /// </summary>
    internal static unsafe void SetMiddleAppStatusButtonVisible(CApplicationStatusBarImp* b, bool isEnabled)
    {
        ReadRibbonButton(&b->Fields.MiddleButton).IsVisible = isEnabled;
    }
    
    /// <summary>
    /// Visibility setter for the RightButton slot; membership in the right source is not touched.
    /// </summary>
    internal static unsafe void SetRightAppStatusButtonVisible(CApplicationStatusBarImp* b, bool isEnabled)
    {
        ReadRibbonButton(&b->Fields.RightButton).IsVisible = isEnabled;
    }
    
    /// <summary>
    /// Mirrors AddLeftAppStatusButton for a RibbonToggleButton. It uses the LeftToggleButton slot
    /// and a different image resource key, and gets a separate Id so plain and toggle buttons can
    /// share the left source.
    /// </summary>
    internal static unsafe void AddLeftAppStatusToggleButton(CApplicationStatusBarImp* b)
    {
        SetRibbonToggleButton(&b->Fields.LeftToggleButton, new RibbonToggleButton());
        ReadRibbonToggleButton(&b->Fields.LeftToggleButton).Id = "ID_LEFT_RibbonToggleButton";
        ReadRibbonToggleButton(&b->Fields.LeftToggleButton).Text = "LeftAppStatusToggleButton";
        ReadRibbonToggleButton(&b->Fields.LeftToggleButton).Image = (ImageSource)CyroViaManager.Resources["SingleLineTextImage_Janus"];
        ReadStatusBarSource(&b->Fields.LeftStatusBarSource).Items.Add(GetRibbonToggleButton(&b->Fields.LeftToggleButton));
    }
    
    /// <summary>
    /// Middle toggle variant. Its Id string is "ID_Middle_RibbonToggleButton" as written.
    /// </summary>
    internal static unsafe void AddMiddleAppStatusToggleButton(CApplicationStatusBarImp* b)
    {
        SetRibbonToggleButton(&b->Fields.MiddleToggleButton, new RibbonToggleButton());
        ReadRibbonToggleButton(&b->Fields.MiddleToggleButton).Id = "ID_Middle_RibbonToggleButton";
        ReadRibbonToggleButton(&b->Fields.MiddleToggleButton).Text = "MiddleAppStatusToggleButton";
        ReadRibbonToggleButton(&b->Fields.MiddleToggleButton).Image = (ImageSource)CyroViaManager.Resources["SingleLineTextImage_Janus"];
        ReadStatusBarSource(&b->Fields.MiddleStatusBarSource).Items.Add(GetRibbonToggleButton(&b->Fields.MiddleToggleButton));
    }
    
    /// <summary>
    /// Right toggle variant, filling RightToggleButton and appending it to the right source.
    /// </summary>
    internal static unsafe void AddRightAppStatusToggleButton(CApplicationStatusBarImp* b)
    {
        SetRibbonToggleButton(&b->Fields.RightToggleButton, new RibbonToggleButton());
        ReadRibbonToggleButton(&b->Fields.RightToggleButton).Id = "ID_RIGHT_RibbonToggleButton";
        ReadRibbonToggleButton(&b->Fields.RightToggleButton).Text = "RightAppStatusToggleButton";
        ReadRibbonToggleButton(&b->Fields.RightToggleButton).Image = (ImageSource)CyroViaManager.Resources["SingleLineTextImage_Janus"];
        ReadStatusBarSource(&b->Fields.RightStatusBarSource).Items.Add(GetRibbonToggleButton(&b->Fields.RightToggleButton));
    }
    
    /// <summary>
    /// Removes the current LeftToggleButton object. The plain LeftButton in the same source is
    /// unaffected, since removal is by object.
    /// </summary>
    internal static unsafe void RemoveLeftAppStatusToggleButton(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.LeftStatusBarSource).Items.Remove(GetRibbonToggleButton(&b->Fields.LeftToggleButton));
    }
    
    /// <summary>
    /// Removes the current MiddleToggleButton object from the middle source.
    /// </summary>
    internal static unsafe void RemoveMiddleAppStatusToggleButton(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.MiddleStatusBarSource).Items.Remove(GetRibbonToggleButton(&b->Fields.MiddleToggleButton));
    }
    
    /// <summary>
    /// Removes the current RightToggleButton object from the right source.
    /// </summary>
    internal static unsafe void RemoveRightAppStatusToggleButton(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.RightStatusBarSource).Items.Remove(GetRibbonToggleButton(&b->Fields.RightToggleButton));
    }
    
    /// <summary>
    /// Returns a new, detached command item filled from the arguments. It is stored in no slot and
    /// added to no source, so the caller decides where it goes. A BitmapImage is accepted because
    /// it is an ImageSource.
    /// </summary>
    internal static unsafe RibbonCommandItem CreateAppStatusCommandItem(CApplicationStatusBarImp* b, string id, string text, string description, BitmapImage imageSource)
    {
        RibbonCommandItem item = new RibbonCommandItem();
        item.Id = id;
        item.Text = text;
        item.Description = description;
        item.Image = imageSource;
        return item;
    }
    
    /// <summary>
    /// Same construction as CreateAppStatusCommandItem but yields a RibbonMenuItem. The result is
    /// likewise not attached to any collection.
    /// </summary>
    internal static unsafe RibbonMenuItem CreateAppStatusMenuItem(CApplicationStatusBarImp* b, string id, string text, string description, BitmapImage imageSource)
    {
        RibbonMenuItem item = new RibbonMenuItem();
        item.Id = id;
        item.Text = text;
        item.Description = description;
        item.Image = imageSource;
        return item;
    }
    
    /// <summary>
    /// Reads the LeftCommandItem slot through GetRibbonSplitButton and removes that object from the
    /// left source.
    /// </summary>
    internal static unsafe void RemoveLeftAppStatusCommandItem(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.LeftStatusBarSource).Items.Remove(GetRibbonSplitButton(&b->Fields.LeftCommandItem));
    }
    
    /// <summary>
    /// Middle counterpart, reading MiddleCommandItem as a split button.
    /// </summary>
    internal static unsafe void RemoveMiddleAppStatusCommandItem(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.MiddleStatusBarSource).Items.Remove(GetRibbonSplitButton(&b->Fields.MiddleCommandItem));
    }
    
    /// <summary>
    /// Right counterpart, reading RightCommandItem as a split button.
    /// </summary>
    internal static unsafe void RemoveRightAppStatusCommandItem(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.RightStatusBarSource).Items.Remove(GetRibbonSplitButton(&b->Fields.RightCommandItem));
    }
    
    /// <summary>
    /// Reads LeftMenuItem through GetRibbonChecklistButton and removes that object from the left
    /// source.
    /// </summary>
    internal static unsafe void RemoveLeftAppStatusMenuItem(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.LeftStatusBarSource).Items.Remove(GetRibbonChecklistButton(&b->Fields.LeftMenuItem));
    }
    
    /// <summary>
    /// Middle counterpart, reading MiddleMenuItem as a checklist button.
    /// </summary>
    internal static unsafe void RemoveMiddleAppStatusMenuItem(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.MiddleStatusBarSource).Items.Remove(GetRibbonChecklistButton(&b->Fields.MiddleMenuItem));
    }
    
    /// <summary>
    /// Right counterpart, reading RightMenuItem as a checklist button.
    /// </summary>
    internal static unsafe void RemoveRightAppStatusMenuItem(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.RightStatusBarSource).Items.Remove(GetRibbonChecklistButton(&b->Fields.RightMenuItem));
    }
    
    /// <summary>
    /// Reads LeftGalleryItem through GetRibbonMenuButton and removes that object from the left
    /// source.
    /// </summary>
    internal static unsafe void RemoveLeftAppStatusGalleryItem(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.LeftStatusBarSource).Items.Remove(GetRibbonMenuButton(&b->Fields.LeftGalleryItem));
    }
    
    /// <summary>
    /// Middle counterpart, reading MiddleGalleryItem as a menu button.
    /// </summary>
    internal static unsafe void RemoveMiddleAppStatusGalleryItem(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.MiddleStatusBarSource).Items.Remove(GetRibbonMenuButton(&b->Fields.MiddleGalleryItem));
    }
    
    /// <summary>
    /// Right counterpart, reading RightGalleryItem as a menu button.
    /// </summary>
    internal static unsafe void RemoveRightAppStatusGalleryItem(CApplicationStatusBarImp* b)
    {
        ReadStatusBarSource(&b->Fields.RightStatusBarSource).Items.Remove(GetRibbonMenuButton(&b->Fields.RightGalleryItem));
    }
    
    /// <summary>
    /// Steps the progress bar held in the ProgressBar handle slot by one and wraps it back to its
    /// minimum once it reaches the maximum. The local and each later GetProgressBarSource call
    /// resolve the same handle target.
    /// </summary>
    internal static unsafe void AdvanceAppStatusProgress(CApplicationStatusBarImp* b)
    {
        ProgressBarSource progress = GetProgressBarSource(&b->Fields.ProgressBar);
        // The step is a fixed 1 regardless of range. With a minimum of 0 and a maximum of 100,
        // starting from 0, the 100th call brings the value to 100 and wraps it.
        progress.CurrentValue = progress.CurrentValue + 1d;
        // Using >= rather than == also catches a value already past the maximum. For example, 12
        // with a maximum of 10 becomes 13 and is still reset.
        if (GetProgressBarSource(&b->Fields.ProgressBar).CurrentValue >= GetProgressBarSource(&b->Fields.ProgressBar).MaximumValue)
        {
            // Trace with minimum 0, maximum 10 and current 9: the increment gives 10, 10 >= 10
            // holds, and the value is set back to 0 before the redraw.
            GetProgressBarSource(&b->Fields.ProgressBar).CurrentValue = GetProgressBarSource(&b->Fields.ProgressBar).MinimumValue;
            // The redraw runs only on the call that wraps, so it fires once per full cycle and not once
            // per step.
            RedrawStatusBar(b);
        }
    }
    
    /// <summary>
    /// Starts the handle lifecycle for an HwndSource slot and returns b so it can be nested, for
    /// example SetHwndSourceTarget(AllocateHwndSourceHandle(p), src). DebuggerStepThrough makes the
    /// debugger step over it.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe DocumentStatusBarImpHandle* AllocateHwndSourceHandle(DocumentStatusBarImpHandle* b)
    {
        // Alloc(null) creates a Normal handle with no target yet, so the slot holds a valid handle
        // before any object exists. ToIntPtr turns it into a raw value that fits the struct's
        // void* field.
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        b->Handle = handle.ToPointer();
        return b;
    }
    
    [DebuggerStepThrough]
    internal static unsafe void FreeHwndSourceHandle(DocumentStatusBarImpHandle* b)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        handle.Free();
        b->Handle = null;
    }
    
    [DebuggerStepThrough]
    internal static unsafe DocumentStatusBarImpHandle* SetHwndSourceTarget(DocumentStatusBarImpHandle* b, HwndSource t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        handle.Target = t;
        return b;
    }
    
    /// <summary>
    /// Resolves the handle and casts its target. It returns null while no target has been set, and
    /// throws InvalidCastException if the target is not an HwndSource.
    /// </summary>
    internal static unsafe HwndSource GetHwndSource(DocumentStatusBarImpHandle* b)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        return (HwndSource)handle.Target;
    }
    
    /// <summary>
    /// Resolves the handle exactly as GetHwndSource does, with the same null and cast behaviour.
    /// </summary>
    internal static unsafe HwndSource ReadHwndSource(DocumentStatusBarImpHandle* b)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        return (HwndSource)handle.Target;
    }
    
    /// <summary>
    /// Untyped version of the same lifecycle. Any object can be parked in this slot, and b is
    /// returned for nesting.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ObjectHandle* AllocateObjectHandle(ObjectHandle* b)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        b->Handle = handle.ToPointer();
        return b;
    }
    
    [DebuggerStepThrough]
    internal static unsafe void FreeObjectHandle(ObjectHandle* b)
    {
        // Same teardown as the other Free methods: the handle is released and the field set to
        // null.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        handle.Free();
        b->Handle = null;
    }
    
    [DebuggerStepThrough]
    internal static unsafe ObjectHandle* SetObjectHandleTarget(ObjectHandle* b, object t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        handle.Target = t;
        return b;
    }
    
    /// <summary>
    /// No cast is applied, so callers receive the raw target and must check its type themselves.
    /// The result is null before a target is set.
    /// </summary>
    internal static unsafe object GetObjectHandleTarget(ObjectHandle* b)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        return handle.Target;
    }
    
    /// <summary>
    /// Allocates the tray slot's handle with an empty target, ready for SetStatusBarTrayTarget.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe StatusBarTrayHandle* AllocateStatusBarTrayHandle(StatusBarTrayHandle* b)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        b->Handle = handle.ToPointer();
        return b;
    }
    
    [DebuggerStepThrough]
    internal static unsafe void FreeStatusBarTrayHandle(StatusBarTrayHandle* b)
    {
        // Frees the tray handle and nulls the field. Any later Get or Read on this slot fails in
        // FromIntPtr.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        handle.Free();
        b->Handle = null;
    }
    
    [DebuggerStepThrough]
    internal static unsafe StatusBarTrayHandle* SetStatusBarTrayTarget(StatusBarTrayHandle* b, StatusBarTraySource t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        handle.Target = t;
        return b;
    }
    
    /// <summary>
    /// Casts the target to StatusBarTraySource; null before a target is set, InvalidCastException
    /// for any other type.
    /// </summary>
    internal static unsafe StatusBarTraySource GetStatusBarTray(StatusBarTrayHandle* b)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        return (StatusBarTraySource)handle.Target;
    }
    
    /// <summary>
    /// Same resolution and cast as GetStatusBarTray.
    /// </summary>
    internal static unsafe StatusBarTraySource ReadStatusBarTray(StatusBarTrayHandle* b)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        return (StatusBarTraySource)handle.Target;
    }
    
    /// <summary>
    /// Allocates the progress slot read by AdvanceAppStatusProgress. That method needs a
    /// ProgressBarSource target set here through SetProgressBarTarget first.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ProgressBarHandle* AllocateProgressBarHandle(ProgressBarHandle* b)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        b->Handle = handle.ToPointer();
        return b;
    }
    
    [DebuggerStepThrough]
    internal static unsafe void FreeProgressBarHandle(ProgressBarHandle* b)
    {
        // Frees the progress handle and nulls the field. AdvanceAppStatusProgress called
        // afterwards throws in FromIntPtr.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        handle.Free();
        b->Handle = null;
    }
    
    [DebuggerStepThrough]
    internal static unsafe ProgressBarHandle* SetProgressBarTarget(ProgressBarHandle* b, ProgressBarSource t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        handle.Target = t;
        return b;
    }
    
    /// <summary>
    /// Resolves the same way as GetProgressBarSource below and returns the cast target.
    /// </summary>
    internal static unsafe ProgressBarSource GetProgressBarSourceFromHandle(ProgressBarHandle* b)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        return (ProgressBarSource)handle.Target;
    }
    
    /// <summary>
    /// This is the resolver AdvanceAppStatusProgress calls, once for the increment and up to four
    /// more times in the wrap check and reset.
    /// </summary>
    internal static unsafe ProgressBarSource GetProgressBarSource(ProgressBarHandle* b)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        return (ProgressBarSource)handle.Target;
    }
    
    /// <summary>
    /// Allocates an empty handle for a label slot and returns b for nesting with
    /// SetRibbonLabelTarget.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe LabelSlot* AllocateRibbonLabelHandle(LabelSlot* b)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        b->Handle = handle.ToPointer();
        return b;
    }
    
    [DebuggerStepThrough]
    internal static unsafe void FreeRibbonLabelHandle(LabelSlot* b)
    {
        // Frees the label handle and clears the field, ending this slot's lifecycle.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        handle.Free();
        b->Handle = null;
    }
    
    [DebuggerStepThrough]
    internal static unsafe LabelSlot* SetRibbonLabelTarget(LabelSlot* b, RibbonLabel t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        handle.Target = t;
        return b;
    }
    
    /// <summary>
    /// Casts the target to RibbonLabel; null while unset, InvalidCastException for other types.
    /// </summary>
    internal static unsafe RibbonLabel GetRibbonLabel(LabelSlot* b)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        return (RibbonLabel)handle.Target;
    }
    
    /// <summary>
    /// Same resolution and cast as GetRibbonLabel.
    /// </summary>
    internal static unsafe RibbonLabel ReadRibbonLabel(LabelSlot* b)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(b->Handle));
        return (RibbonLabel)handle.Target;
    }
}
