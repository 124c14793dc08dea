/*
 * Defines undoable quick access toolbar actions on top of a Command base class. Each
 * QATItemCommand subclass holds one ribbon item and overrides ExecuteCommand and UndoCommand as
 * paired opposites against a QuickAccessToolBarSource: add/remove, enable/disable, show/hide, and
 * add or insert a standard item. The sample-button classes only fix a command name and limit the
 * item to a RibbonButton. QATOpenCommand is a separate WPF ICommand that forwards an open request
 * to the host services.
 */
using System;
using System.Collections.Generic;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using System.Windows.Input;
using JanusCommands;
using System.Windows.Forms;
using System.Windows.Threading;
using CyroVia;

namespace QuickAccessToolBarCommands
{
    /// <summary>
    /// Binds one ribbon item to a named command. The name goes to the Command constructor, and
    /// subclasses act on Item in their execute and undo overrides.
    /// </summary>
    public abstract class QATItemCommand : Command
    {
        private RibbonItem mItem;

        public QATItemCommand(RibbonItem item, string commandName) : base(commandName)
        {
            mItem = item;
        }

        public RibbonItem Item
        {
            get { return mItem; }
            // The setter is protected, so only subclasses can swap the item after construction.
            protected set { mItem = value; }
        }
    }

    //----------------------- AddItemCommand class ---------------------//

    public class AddItemCommand : QATItemCommand
    {
        public AddItemCommand(RibbonItem item, string commandName)
            : base(item, commandName)
        {
        }

        protected override bool ExecuteCommand(QuickAccessToolBarSource qat)
        {
            // UndoCommand removes this same instance, so Item must still refer to the object that
            // was added.
            qat.Items.Add(Item);
            return true;
        }

        protected override bool UndoCommand(QuickAccessToolBarSource qat)
        {
            qat.Items.Remove(Item);
            return true;
        }
    }

    //----------------------- RemoveItemCommand class ---------------------//

    public class RemoveItemCommand : QATItemCommand
    {
        public RemoveItemCommand(RibbonItem item, string commandName)
            : base(item, commandName)
        {
        }

        protected override bool ExecuteCommand(QuickAccessToolBarSource qat)
        {
            // Undo calls Add without any saved index, so the item's earlier position in the
            // toolbar is not passed back.
            qat.Items.Remove(Item);
            return true;
        }

        protected override bool UndoCommand(QuickAccessToolBarSource qat)
        {
            qat.Items.Add(Item);
            return true;
        }
    }

    //--------------------- EnableItemCommand class --------------------//

    public class EnableItemCommand : QATItemCommand
    {
        public EnableItemCommand(RibbonItem item, string commandName)
            : base(item, commandName)
        {
        }

        protected override bool ExecuteCommand(QuickAccessToolBarSource qat)
        {
            // Only the item's IsEnabled flag changes; the item stays in qat.Items. That flag is
            // what QATPersistentObjectSource saves as the IsEnabled attribute.
            Item.IsEnabled = true;
            return true;
        }

        protected override bool UndoCommand(QuickAccessToolBarSource qat)
        {
            Item.IsEnabled = false;
            return true;
        }
    }
    //--------------------- DisableItemCommand class --------------------//

    public class DisableItemCommand : QATItemCommand
    {
        public DisableItemCommand(RibbonItem item, string commandName)
            : base(item, commandName)
        {
        }

        protected override bool ExecuteCommand(QuickAccessToolBarSource qat)
        {
            // The mirror of EnableItemCommand: execute clears the flag and undo sets it.
            Item.IsEnabled = false;
            return true;
        }

        protected override bool UndoCommand(QuickAccessToolBarSource qat)
        {
            Item.IsEnabled = true;
            return true;
        }
    }

    //--------------------- ShowItemCommand class --------------------//

    public class ShowItemCommand : QATItemCommand
    {
        public ShowItemCommand(RibbonItem item, string commandName)
            : base(item, commandName)
        {
        }

        protected override bool ExecuteCommand(QuickAccessToolBarSource qat)
        {
            // Changes IsVisible only; unlike RemoveItemCommand, the item stays in the toolbar's
            // Items collection.
            Item.IsVisible = true;
            return true;
        }

        protected override bool UndoCommand(QuickAccessToolBarSource qat)
        {
            Item.IsVisible = false;
            return true;
        }
    }
    //--------------------- HideItemCommand class --------------------//

    public class HideItemCommand : QATItemCommand
    {
        public HideItemCommand(RibbonItem item, string commandName)
            : base(item, commandName)
        {
        }

        protected override bool ExecuteCommand(QuickAccessToolBarSource qat)
        {
            // The mirror of ShowItemCommand: execute clears IsVisible and undo sets it.
            Item.IsVisible = false;
            return true;
        }

        protected override bool UndoCommand(QuickAccessToolBarSource qat)
        {
            Item.IsVisible = true;
            return true;
        }
    }


    // The following customer commands are defined as an example of how you can use the group of QAT commands described above.

    //--------------------- AddSampleButtonCommand class --------------------//
    public class AddSampleButtonCommand : AddItemCommand
    {
        /// <summary>
        /// A static name shared by every instance, passed up as the command name; each sample class
        /// below follows the same pattern.
        /// </summary>
        private static string mDefaultName = "Add sample button";

        public AddSampleButtonCommand(RibbonButton sampleButton)
            : base(sampleButton, mDefaultName)
        {
        }
    }


    //--------------------- RemoveSampleButtonCommand class --------------------//
    public class RemoveSampleButtonCommand : RemoveItemCommand
    {
        private static string mDefaultName = "Remove sample button";

        public RemoveSampleButtonCommand(RibbonButton sampleButton)
            : base(sampleButton, mDefaultName)
        {
        }
    }

    //--------------------- EnableSampleButtonCommand class --------------------//

    public class EnableSampleButtonCommand : EnableItemCommand
    {
        private static string mDefaultName = "Enable sample button";

        public EnableSampleButtonCommand(RibbonButton sampleButton)
            : base(sampleButton, mDefaultName)
        {
        }
    }

    //--------------------- DisableSampleButtonCommand class --------------------//

    public class DisableSampleButtonCommand : DisableItemCommand
    {
        private static string mDefaultName = "Disable sample button";
        public DisableSampleButtonCommand(RibbonButton sampleButton)
            : base(sampleButton, mDefaultName)
        {
        }
    }

    //--------------------- ShowSampleButtonCommand class --------------------//

    public class ShowSampleButtonCommand : ShowItemCommand
    {
        private static string mDefaultName = "Show sample button";
        public ShowSampleButtonCommand(RibbonButton sampleButton)
            : base(sampleButton, mDefaultName)
        {
        }
    }

    //--------------------- HideSampleButtonCommand class --------------------//

    public class HideSampleButtonCommand : HideItemCommand
    {
        private static string mDefaultName = "Hide sample button";

        public HideSampleButtonCommand(RibbonButton sampleButton)
            : base(sampleButton, mDefaultName)
        {
        }
    }

    //--------------------- AddStandardItemCommand class --------------------//
    public class AddStandardItemCommand : QATItemCommand
    {
        private static string mCommandName = "Add standard command";

        public AddStandardItemCommand(RibbonItem standardItem)
            : base(standardItem, mCommandName)
        {
        }

        protected override bool ExecuteCommand(QuickAccessToolBarSource qat)
        {
            // Standard items go through AddStandardItem and RemoveStandardItem on the source
            // rather than through Items directly.
            qat.AddStandardItem(Item);
            return true;
        }

        protected override bool UndoCommand(QuickAccessToolBarSource qat)
        {
            qat.RemoveStandardItem(Item);
            return true;
        }
    }

    //--------------------- InsertPrintStandardItemCommand class --------------------//
    public class InsertPrintStandardItemCommand : QATItemCommand
    {
        private static string mCommandName = "Insert print command";

        public InsertPrintStandardItemCommand(RibbonItem printItem)
            : base(printItem, mCommandName)
        {
        }

        protected override bool ExecuteCommand(QuickAccessToolBarSource qat)
        {
            // Inserts the item at the Print standard-command slot. Undo uses the same
            // RemoveStandardItem as AddStandardItemCommand.
            qat.InsertStandardItem(QuickAccessStandardCommands.Print, Item);
            return true;
        }

        protected override bool UndoCommand(QuickAccessToolBarSource qat)
        {
            qat.RemoveStandardItem(Item);
            return true;
        }
    }


    //--------------------- QATOpenCommand class ---------------------//

    public class QATOpenCommand : ICommand
    {
        /// <summary>
        /// On each tick the timer raises CanExecuteChanged, so bound controls query CanExecute
        /// again.
        /// </summary>
        private DispatcherTimer mTimer;

        public QATOpenCommand()
        {
            mTimer = new DispatcherTimer();
            mTimer.Tick += new EventHandler(Timer_Tick);
            // TimeSpan(hours, minutes, seconds) gives an interval of two seconds.
            mTimer.Interval = new TimeSpan(0, 0, 2);
        }

        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            // Reports true for any parameter; the conditions are checked in Execute.
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            RibbonItem layoutItem = parameter as RibbonItem;

            // Does nothing unless the parameter is a RibbonItem and host services have been set.
            // Otherwise it asks the host to handle ID_FILE_OPEN, and the result is not passed back
            // to the caller.
            if (layoutItem != null && Module.HostApplicationServices != null)
                if (Module.HostApplicationServices.HandleCommand("ID_FILE_OPEN"))
                    return;
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            // DispatcherTimer ticks run on the dispatcher thread that created the timer, so
            // handlers are raised there.
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, new EventArgs());
        }
        #endregion

    }
}
