/*
 * Shows a WPF list of ribbon items that the user can drag out as a group. Moving the mouse over
 * the list with the left button held gathers the selected items not already on the quick access
 * toolbar. It wraps them in a data object in the ribbon's drag format and starts a drag-and-drop,
 * and Escape cancels that drag. The second constructor ties the window to a native parent handle,
 * and Items returns a new collection of everything the list shows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using QuickAccessToolBarCommands;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;

namespace CyroVia
{
    public partial class CustomizeQuickAccessToolBarDialog : Window
    {
        public CustomizeQuickAccessToolBarDialog()
            : base()
        {
            this.InitializeComponent();
            // The tunnelling preview event reaches this handler before the list box handles the
            // move itself, so a drag can begin while the button is held over the list.
            mRibbonItemListBox.PreviewMouseMove += new MouseEventHandler(RibbonItemListBox_PreviewMouseMove);
            mRibbonItemListBox.QueryContinueDrag += new QueryContinueDragEventHandler(RibbonItemListBox_QueryContinueDrag);
        }

        public CustomizeQuickAccessToolBarDialog(IntPtr hParentWindow)
            : this()
        {
            // Owner sets the native window as owner. SetParent then also makes the dialog a child
            // of it. EnsureHandle creates the Win32 handle before the window is shown, because
            // SetParent needs a real handle.
            WindowInteropHelper helper = new WindowInteropHelper(this);
            helper.Owner = hParentWindow;
            SetParent(helper.EnsureHandle(), hParentWindow);
        }

        // this is the interesting line to change dialog's parent
        [System.Runtime.InteropServices.DllImport("user32")]
        public static extern IntPtr SetParent(IntPtr hWnd, IntPtr hParentWnd);


        private void RibbonItemListBox_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Only Escape cancels here; every other case keeps the default drag behaviour.
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
            }
        }

        private void RibbonItemListBox_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                RibbonItemCollection items = new RibbonItemCollection();
                foreach (RibbonItem item in mRibbonItemListBox.SelectedItems)
                {
                    // Selected items already on the toolbar, matched by reference or by Id, are
                    // left out. If every selected item is already there, the drag still starts
                    // with an empty collection.
                    if (!this.IsItemInQAT(item))
                    {
                        items.Add(item);
                    }
                }

                // Drag the item
                DataObject ro = new DataObject(ComponentManager.RibbonItemDragFormat, items, false);
                try
                {
                    // DoDragDrop blocks until the drop completes or is cancelled. An
                    // ArgumentException from it is shown to the user instead of escaping the mouse
                    // handler.
                    DragDrop.DoDragDrop(mRibbonItemListBox, ro, DragDropEffects.All);
                }
                catch (ArgumentException ex)
                {
                    JanusUtil.ShowMessage(ex.Message, "Invalid Operation");
                }
            }
        }

        public RibbonItemCollection Items
        {
            get
            {
                // A new collection is built on each read, so a caller changing the result does not
                // change the list box.
                RibbonItemCollection retval = new RibbonItemCollection();
                foreach (RibbonItem item in mRibbonItemListBox.Items)
                    retval.Add(item);

                return retval;
            }
        }


        private bool IsItemInQAT(RibbonItem item)
        {
            // The reference test comes first; the Id loop also matches a different object that
            // carries the same Id as a toolbar item.
            if (ComponentManager.QuickAccessToolBar.Items.Contains(item))
                return true;

            foreach (RibbonItem qatItem in ComponentManager.QuickAccessToolBar.Items)
            {
                if (qatItem.Id == item.Id)
                    return true;
            }

            return false;
        }
    }
}
