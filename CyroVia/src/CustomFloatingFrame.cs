/*
 * Provides a floating ribbon frame and two templated controls. CustomFloatingFrame copies its
 * frame buttons from a resource collection and becomes an owned window of the host application
 * window when one is set. It builds a context menu from resource menu items and detaches their
 * click handlers again when it closes. Its Expand and Contract overrides only set IsExpanded on a
 * FloatingFrameContent, whose property change triggers a new measure pass. PanelPreview finds
 * named parts in its template and steps the preview selection through the selectable ribbon items,
 * reporting each change in a text block.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using Autodesk.Internal.Windows;
using Autodesk.Windows;
using System.Windows.Interop;

namespace CyroVia
{
    /// <summary>
    /// This class is a configuration of FloatingFrame.
    /// </summary>
    internal class CustomFloatingFrame : FloatingFrame
    {
        #region Members for ContextMenu

        /// <summary>
        /// Created once in the constructor and never replaced; Expand and Contract dereference it
        /// without a null check.
        /// </summary>
        private FloatingFrameContent mContent;
        /// <summary>
        /// Kept so the Opened handler can sync its check mark and Closing can unhook its Click
        /// handler; the close item is instead fetched from the resources again.
        /// </summary>
        private MenuItem mAutoCollapseMenuItem = null;

        #endregion

        #region Constructors

        internal CustomFloatingFrame()
        {
            RibbonCommandItemCollection collection = Module.Resources["CustomFloatingFrameButtons"] as RibbonCommandItemCollection;
            foreach (RibbonCommandItem item in collection)
            {
                // The implicit conversion means cloneable is null only when the collection holds a
                // null entry, which is skipped.
                ICloneable cloneable = item;
                if (cloneable == null)
                    continue;

                // Each frame gets its own clone instead of the resource's item.
                FrameButtons.Add((RibbonCommandItem)cloneable.Clone());
            }

            // Starts with hover expansion on; the auto collapse menu item toggles this flag and
            // shows it as its check mark.
            ExpandOnMouseOver = true;

            // Fixed initial screen position of 400,400 in device-independent units.
            Left = 400;
            Top = 400;

            mContent = new FloatingFrameContent();
            Content = mContent;

            // The frame is owned by the host window only when a handle has been published; an
            // owned window stays above its owner and minimizes with it, while with IntPtr.Zero the
            // frame stays unowned.
            if (ComponentManager.ApplicationWindow != IntPtr.Zero)
            {
                WindowInteropHelper helper = new WindowInteropHelper(this);
                helper.Owner = ComponentManager.ApplicationWindow;
            }

            // configure context menu
            ContextMenu menu = new ContextMenu();

            // menu item #1: close window
            MenuItem closeMenuItem = Module.Resources["CloseFrameMenuItem"] as MenuItem;
            // Closing removes this handler again.
            closeMenuItem.Click += new RoutedEventHandler(CloseFrameMenuItem_Click);
            menu.Items.Add(closeMenuItem);

            // menu item #2: auto collapse
            mAutoCollapseMenuItem = Module.Resources["AutoCollapseMenuItem"] as MenuItem;
            mAutoCollapseMenuItem.Click += new RoutedEventHandler(AutoCollapseMenuItem_Click);
            menu.Items.Add(mAutoCollapseMenuItem);

            //event handler for contextMenu changes.
            menu.Opened += new RoutedEventHandler(ContextMenu_Opened);

            ContextMenu = menu;

            // Cleanup runs in Closing, while the window still exists.
            this.Closing += new System.ComponentModel.CancelEventHandler(CustomFloatingFrame_Closing);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Refreshes the check mark from ExpandOnMouseOver each time the menu opens, so it shows
        /// the current state even if the flag was changed elsewhere.
        /// </summary>
        void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            if (mAutoCollapseMenuItem != null)
                mAutoCollapseMenuItem.IsChecked = ExpandOnMouseOver;
        }

        private void CloseFrameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void AutoCollapseMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Only the flag is toggled here; the check mark is updated on the next Opened.
            ExpandOnMouseOver = !ExpandOnMouseOver;
        }

        void CustomFloatingFrame_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Removing the items from this menu releases them as its logical children, so the
            // resource MenuItem instances can be added to another frame's menu; a WPF element can
            // have only one logical parent.
            if (ContextMenu != null)
                ContextMenu.Items.Clear();
            // The menu items are shared resources: their handlers would keep this frame alive
            // and act on it after it is closed.
            ((MenuItem)Module.Resources["CloseFrameMenuItem"]).Click -= new RoutedEventHandler(CloseFrameMenuItem_Click);
            // Removing a newly created delegate works because delegates for the same instance
            // method and target compare equal.
            mAutoCollapseMenuItem.Click -= new RoutedEventHandler(AutoCollapseMenuItem_Click);
            // Clearout Content, the resource content will be disposed correctly.
            Content = null;
        }
        #endregion


        /// <summary>
        /// Invoked for the frame buttons cloned in the constructor; only the one with Id ID_Close
        /// acts, any other id is ignored, and a parameter that is not a RibbonCommandItem throws
        /// InvalidOperationException.
        /// </summary>
        protected override void OnFrameButtonCommand(object parameter)
        {
            RibbonCommandItem item = parameter as RibbonCommandItem;
            if (item == null)
                throw new System.InvalidOperationException("Unexpected. Command parameter must be RibbonCommandItem.");
            if (item.Id == "ID_Close")
                Close();
        }

        /// <summary>
        /// IsExpanded is registered with AffectsMeasure, so setting it makes the content measure
        /// again and the layout is recomputed for the new size.
        /// </summary>
        protected override void Expand()
        {
            mContent.IsExpanded = true;
        }

        protected override void Contract()
        {
            mContent.IsExpanded = false;
        }
    }


    /// <summary>
    /// Holds no logic of its own; its look comes from a default style keyed on its type, and
    /// IsExpanded is the only state the frame pushes into it.
    /// </summary>
    internal class FloatingFrameContent : Control
    {
        // Member for my own IsExpanded property.
        internal static readonly DependencyProperty IsExpandedProperty =
               DependencyProperty.Register("IsExpanded", typeof(bool), typeof(FloatingFrameContent),
               new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure));


        /// Init DefaultStyleKeyProperty.
        static FloatingFrameContent()
        {
            // Makes WPF look up the default style under this type's key instead of Control's, so
            // the theme style supplies the template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FloatingFrameContent),
            new FrameworkPropertyMetadata(typeof(FloatingFrameContent)));
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }
    }
    /// <summary>
    /// Panel preview control with a button that selects the next item.
    /// </summary>
    class PanelPreview : RibbonPanelPreviewControl
    {
        #region Members

        /// <summary>
        /// Template parts; each stays null if the template has no element of that name.
        /// </summary>
        private RibbonPanelPreviewControl mPreviewControl;
        private TextBlock mSelectionChangedEventText;

        #endregion
        /// <summary>
        /// Get template part handles.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName returns null when a part is missing, so the selection handler and the next
            // button are wired only when their parts are found.
            mPreviewControl = Template.FindName("mPreviewControl", this) as RibbonPanelPreviewControl;
            if (mPreviewControl != null)
                mPreviewControl.SelectedItemChanged += new EventHandler<RibbonItemSelectionChangedEventArgs>(PreviewCtrl_SelectedItemChanged);

            mSelectionChangedEventText = Template.FindName("mSelectionChangedEventText", this) as TextBlock;

            Button nextButton = Template.FindName("mNextButton", this) as Button;
            if (nextButton != null)
                nextButton.Click += new RoutedEventHandler(NextButton_Click);
        }

        /// <summary>
        /// Same default style key override as FloatingFrameContent.
        /// </summary>
        static PanelPreview()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PanelPreview),
            new FrameworkPropertyMetadata(typeof(PanelPreview)));
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (mPreviewControl != null && mPreviewControl.Source != null)
            {
                // With nothing selected, found starts true and the first selectable item is taken.
                // Example: items A, RowBreak, B with A selected: A sets found, RowBreak fails
                // CanSelect, B becomes nextItem. With B selected the loop ends without a nextItem.
                bool found = mPreviewControl.SelectedItem == null;
                RibbonItem defaultItem = null;
                RibbonItem nextItem = null;
                foreach (RibbonItem item in mPreviewControl.Source.GetItemEnumerator())
                {
                    // defaultItem remembers the first selectable item for wrap-around.
                    if (defaultItem == null && CanSelect(item))
                        defaultItem = item;
                    if (found == false && object.ReferenceEquals(item, mPreviewControl.SelectedItem))
                    {
                        found = true;
                    }
                    else if (found && CanSelect(item))
                    {
                        nextItem = item;
                        break;
                    }
                }

                // If nothing selectable follows the selection, or the selection is not in the
                // source, this wraps to the first selectable item; it is null when no item is
                // selectable.
                mPreviewControl.SelectedItem = nextItem != null ? nextItem : defaultItem;
            }
        }

        private bool CanSelect(RibbonItem item)
        {
            // Row and panel breaks are never selected; every other item type, separators included,
            // can be.
            return !(item is RibbonRowBreak) && !(item is RibbonPanelBreak);
        }

        void PreviewCtrl_SelectedItemChanged(object sender, RibbonItemSelectionChangedEventArgs e)
        {
            // Separators are labelled Separator instead of their Text, and a null item is shown as
            // <None>.
            mSelectionChangedEventText.Text = string.Format("SelectedItemChanged. Old Item: {0}, New Item: {1}",
                e.OldSelectedItem != null ? (e.OldSelectedItem is RibbonSeparator ? "Separator" : e.OldSelectedItem.Text) : "<None>",
                e.NewSelectedItem != null ? (e.NewSelectedItem is RibbonSeparator ? "Separator" : e.NewSelectedItem.Text) : "<None>");
        }
    }
}
