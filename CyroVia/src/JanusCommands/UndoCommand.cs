using System.Windows.Input;

using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using System.Windows.Threading;
using System.Collections.Generic;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace JanusCommands
{
	/// <summary>
	/// UndoCommandHandler
	/// </summary>
	class UndoCommandHandler : ICommand
	{
		#region ICommand Members
        public event EventHandler CanExecuteChanged;

		/// <summary>
		/// The timer only raises CanExecuteChanged on each tick; nothing in this class starts it.
		/// </summary>
		private DispatcherTimer mTimer;


		/// <summary>
		/// default constructor
		/// </summary>
		public UndoCommandHandler()
		{
			mTimer = new DispatcherTimer();
			mTimer.Tick += new EventHandler(Timer_Tick);
			mTimer.Interval = new TimeSpan(0, 0, 2);
		}
		/// <summary>
		///  Determines whether the Execute function will do anything based on  
		///  last commands fifo items.
		/// </summary>
		/// <param name="parameter">QuickAccessToolBarSource type that states if command was executed</param>
		/// <returns>True/False</returns>			
		public bool CanExecute(object parameter)
		{
			bool canExecute = true;

            RibbonButton undoButton = Command.UndoButton;
            RibbonButton redoButton = Command.RedoButton;

            // Only the QAT undo and redo buttons get history-based answers; any other parameter
            // can always execute.
            if (parameter != null && parameter is RibbonItem)
            {
                RibbonItem item = parameter as RibbonItem;
                if (object.ReferenceEquals(item, undoButton))
                {
                    canExecute = Command.HaveUndoItems;
                    // The button is enabled here when history exists but never disabled here;
                    // AddToUndoStack disables Redo.
                    if (canExecute && !undoButton.IsEnabled)
                    {
                        undoButton.IsEnabled = canExecute;
                    }
                }
                else if (object.ReferenceEquals(item, redoButton))
                {
                    canExecute = Command.HaveRedoItems;
                    if (canExecute && !redoButton.IsEnabled)
                    {
                        redoButton.IsEnabled = canExecute;
                    }
                }
            }

			// We are ceding authority to the History fifo, but I need to know when can fire this event
			if (CanExecuteChanged != null)
				CanExecuteChanged(this, new EventArgs());

			return canExecute;
		}

		/// <summary>
		/// Calls the Undo method on last Command Item
		/// </summary>
		/// <param name="parameter">QuickAccessToolBarSource type that states if command was executed</param>
		/// <returns>True/False</returns>
		public void Execute(object parameter)
		{
			RibbonItem item = parameter as RibbonItem;
			if (item != null)
			{
                // Buttons are matched by Id here, while CanExecute compares object references.
                if (item.Id == Command.UndoButton.Id)
                {
                    Undo(item);
                }
                else if (item.Id == Command.RedoButton.Id)
                {
                    Redo(item);
                }
			}

			// We are ceding authority to the History fifo, but I need to know when can fire this event
			if (CanExecuteChanged != null)
				CanExecuteChanged(this, new EventArgs());
		}
		#endregion

		#region Helpers

        private void Undo(RibbonItem item)
        {
            QuickAccessToolBarSource qat = ComponentManager.QuickAccessToolBar;

            bool handled = false;
            QuickAccessUndoButton undoButton = Command.UndoButton as QuickAccessUndoButton;
            if(undoButton != null)
            {
                // When the history drop-down has a selection, every selected entry is undone in
                // the returned order; otherwise only the newest entry (index 0) is undone.
                if (undoButton.SelectionCount > 0)
                {
                    foreach (Command commandItem in undoButton.GetSelectedItems(item))
                    {
                        // Each Undo removes its command from UndoItems, so this loop must iterate
                        // over the selection, not UndoItems itself.
                        commandItem.Undo(qat, undoButton);
                    }
                    handled = true;
                }
            }
            if (!handled)
            {
                ObservableCollection<object> undoItems = Command.UndoItems;
                if (undoItems.Count > 0)
                {
                    // Index 0 is the newest entry because AddToUndoStack inserts at the front.
                    Command commandItem = undoItems[0] as Command;
                    commandItem.Undo(qat, undoButton);
                }
            }
        }

        private void Redo(RibbonItem item)
        {
            QuickAccessToolBarSource qat = ComponentManager.QuickAccessToolBar;

            bool handled = false;
            QuickAccessRedoButton redoButton = Command.RedoButton as QuickAccessRedoButton;
            if (redoButton != null)
            {
                if (redoButton.SelectionCount > 0)
                {
                    foreach (Command commandItem in redoButton.GetSelectedItems(item))
                    {
                        commandItem.Redo(qat, redoButton);
                        // Unlike Undo, handled is set only inside the loop, so an empty selection
                        // falls back to redoing the newest entry.
                        handled = true;
                    }
                }
            }
            if (!handled)
            {
                ObservableCollection<object> redoItems = Command.RedoItems;
                if (redoItems.Count > 0)
                {
                    Command commandItem = redoItems[0] as Command;
                    // Redo runs ExecuteCommand again and, on success, moves the command back onto
                    // the undo stack without clearing redo.
                    commandItem.Redo(qat, redoButton);
                }
            }
        }


        private void Timer_Tick(object sender, EventArgs e)
        {
            if(CanExecuteChanged != null)
                CanExecuteChanged(this, new EventArgs());
        }

		#endregion
	}


	/// <summary>
	/// Command class.
	/// Base class for commands that support undo/redo
	/// </summary>
	public abstract class Command : ICommand
	{
		#region ICommand Members
        public event EventHandler CanExecuteChanged;

		// Don't use these lists for List Databinding if you want
		// Undo/Redo to work correctly
		private static ObservableCollection<object> mUndoItems;
		private static ObservableCollection<object> mRedoItems;
		private static UndoCommandHandler mCommandHandler;

		private string mName = string.Empty;


		/// <summary>
		/// default constructor
		/// </summary>
		protected Command()
		{
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="name">command name</param>
		protected Command(string name)
		{
			mName = name;
		}


		/// <summary>
		/// Read-Only name get accessor
		/// </summary>
		public string Name
		{
			get {return mName;}
		}

		/// <summary>
		///  Determines whether the command can execute in its current state.
		/// </summary>
		/// <param name="parameter">qat</param>
		/// <returns>true if this command can be executed; otherwise, false.</returns>
		public virtual bool CanExecute(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Calls the Execute method on the Command
		/// </summary>
		/// <param name="parameter">qat</param>
		public void Execute(object parameter)
		{
			// The parameter must be the QuickAccessToolBarSource; Convert throws
			// InvalidCastException otherwise.
			QuickAccessToolBarSource qat = Convert(parameter);

			// Only a command that ExecuteCommand reports as done goes on the undo stack, and its
			// execution clears the redo history.
			if (ExecuteCommand(qat))
				AddToUndoStack(qat, true);
		}

		/// <summary>
		///  Determines whether the command can be undone.
		/// </summary>
		/// <param name="parameter">qat</param>
		/// <returns>true if this command can be undone; otherwise, false.</returns>
		public virtual bool CanUndo(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Calls the UnExecute method on the command, if its possible.  
		/// </summary>
		/// <param name="parameter">qat</param>
		public void Undo(object parameter, RibbonButton undoButton)
		{
			QuickAccessToolBarSource qat = Convert(parameter);

			// The command moves to the redo stack only when UndoCommand reports success; on
			// failure it stays on the undo stack.
			if(UndoCommand(qat))
			{
				MoveFromUndoToRedoStack(qat, undoButton);
			}
		}

		/// <summary>
		/// Calls the Redo method on the command, if its possible.  
		/// </summary>
		/// <param name="parameter">qat</param>
		public void Redo(object parameter, RibbonButton redoButton)
		{
			QuickAccessToolBarSource qat = Convert(parameter);

			if (ExecuteCommand(qat))
			{
				MoveFromRedoToUndoStack(qat, redoButton);
			}
		}

		/// <summary>
		/// Overide for Console output
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			if(!string.IsNullOrEmpty(Name))
			{
				return Name;
			}
			else
				return base.ToString();
		}
		#endregion

		#region Statics

		/// <summary>
		/// Internal indicator of whether the undo buttons are enabled
		/// </summary>
		internal static bool HaveUndoItems
		{
			// These throw NullReferenceException until InitializeUndoRedoCommands has created the
			// lists.
			get { return mUndoItems.Count > 0; }
		}

		/// <summary>
		/// Internal indicator of whether the redo buttons are enabled
		/// </summary>
		internal static bool HaveRedoItems
		{
			get { return mRedoItems.Count > 0; }
		}

		/// <summary>
		/// internal access to the undo items for the history dropdown picker
		/// </summary>
		internal static ObservableCollection<object> UndoItems
		{
			get { return mUndoItems; }
		}

		/// <summary>
		/// internal access to the redo items for the history dropdown picker
		/// </summary>
		internal static ObservableCollection<object> RedoItems
		{
			get { return mRedoItems; }
		}


		/// <summary>
		/// Call this once to setup the handler and hook it up to the undo/redo buttons
		/// </summary>
		public static void InitializeUndoRedoCommands()
		{
			// Null checks make repeated calls reuse the same stacks and handler, so history
			// survives re-initialization.
			if (mUndoItems == null)
			{
				mUndoItems = new ObservableCollection<object>();					
			}

			if (mRedoItems == null)
			{
				mRedoItems = new ObservableCollection<object>();
			}

			if (mCommandHandler == null)
			{
                mCommandHandler = new UndoCommandHandler();
			}

            // Both QAT buttons must exist here; a null UndoButton or RedoButton throws inside
            // InitializeButton.
            InitializeButton(UndoButton, mCommandHandler, mUndoItems, HaveUndoItems);
            InitializeButton(RedoButton, mCommandHandler, mRedoItems, HaveRedoItems);
            
			ForceRequeryCanExecute();
		}

        internal static RibbonButton UndoButton
        {
            get
            {
                QuickAccessToolBarSource qat = ComponentManager.QuickAccessToolBar;

                if (qat != null)
                    return qat.FindStandardCommand(QuickAccessStandardCommands.Undo) as Autodesk.Windows.RibbonButton;

                return null;
            }

        }

        internal static RibbonButton RedoButton
        {
            get
            {
                QuickAccessToolBarSource qat = ComponentManager.QuickAccessToolBar;

                if (qat != null)
                    return qat.FindStandardCommand(QuickAccessStandardCommands.Redo) as Autodesk.Windows.RibbonButton;

                return null;
            }
        }

		#endregion
		#region Abstract Members

		/// <summary>
		/// Abstract function for derived classes to implement the execute
		/// </summary>
		/// <param name="qat">ComponentManager.QuickAccessToolBar</param>
		/// <returns></returns>
		protected abstract bool ExecuteCommand(QuickAccessToolBarSource qat);

		/// <summary>
		/// Abstract function for derived classes to implement the undo
		/// </summary>
		/// <param name="qat">ComponentManager.QuickAccessToolBar</param>
		/// <returns>True/False</returns>
		protected abstract bool UndoCommand(QuickAccessToolBarSource qat);
		#endregion
		#region Protected Members
		/// <summary>
		/// Can be called to cause CanExecute to be requeried in the commandhandler
		/// </summary>
		protected virtual void RaiseCanExecuteChanged()
		{
			if (CanExecuteChanged != null)
				CanExecuteChanged(this, new EventArgs());
		}

        /// <summary>
        /// Called from Execute()
        /// </summary>
        /// <param name="qat">ComponentManager.QuickAccessToolBar</param>
        /// <param name="clearRedoStack">Clears the redo fifo</param>
        protected void AddToUndoStack(QuickAccessToolBarSource qat, bool clearRedoStack)
        {
            if (clearRedoStack)
            {
                mRedoItems.Clear();
                // Disabled directly because the handler's CanExecute only ever enables buttons.
                RedoButton.IsEnabled = false;
            }

            // Inserting at index 0 keeps the newest command first, which Undo and the drop-down
            // rely on.
            mUndoItems.Insert(0, this);
            ForceRequeryCanExecute();
        }

        /// <summary>
        /// Called from Undo()
        /// </summary>
        /// <param name="qat">ComponentManager.QuickAccessToolBar</param>
        protected void AddToRedoStack(QuickAccessToolBarSource qat)
        {
            mRedoItems.Insert(0, this);
        }

        /// <summary>
        /// Removes the command item from the undo stack and adds it to the redo
        /// </summary>
        /// <param name="qat">ComponentManager.QuickAccessToolBar</param>
        protected void MoveFromUndoToRedoStack(QuickAccessToolBarSource qat, RibbonButton undoButton)
        {
            // Remove drops the first occurrence of this instance; a command executed twice sits in
            // the stack twice.
            mUndoItems.Remove(this);
            AddToRedoStack(qat);
            ForceRequeryCanExecute();
        }


        /// <summary>
        /// Removes the command item from the redo stack and adds it to the undo
        /// </summary>
        /// <param name="qat">ComponentManager.QuickAccessToolBar</param>
        protected void MoveFromRedoToUndoStack(QuickAccessToolBarSource qat, RibbonButton redoButton)
        {
            mRedoItems.Remove(this);
            AddToUndoStack(qat, false);
            ForceRequeryCanExecute();
        }

		/// <summary>
		/// Makes sure a parameter is the correct type for the command to work
		/// </summary>
		/// <param name="parameter">QuickAccessToolBarSource</param>
		/// <returns></returns>
		protected QuickAccessToolBarSource Convert(object parameter)
		{
			QuickAccessToolBarSource qat = parameter as QuickAccessToolBarSource;
			if(qat == null)
			{
				throw new InvalidCastException("parameter must be of type QuickAccessToolBarSource");
			}
			return qat;
		}
		#endregion


        /// <summary>
        /// WPF requeries CanExecute on all commands asynchronously, including the undo/redo
        /// handler.
        /// </summary>
        protected static void ForceRequeryCanExecute()
        {
            CommandManager.InvalidateRequerySuggested();
        }


		/// <summary>
		/// Initializes one of the Undo/Redo buttons
		/// </summary>
		/// <param name="isEnabled">UndoButton.IsEnabled or RedoButton.IsEnabled</param>
		private static void InitializeButton(RibbonButton button, ICommand commandHandler, ObservableCollection<object> commands, bool isEnabled)
		{
			// Set the button properties
            button.CommandHandler = commandHandler;
            // Passing the button itself lets the handler answer from the matching stack.
            button.IsEnabled = commandHandler.CanExecute(button);

            // This code sets up the history drop down picker
            if (button is ToolBarHistoryButton)
            {
                ToolBarHistoryButton toolbarButton = button as ToolBarHistoryButton;
                // The history button then takes its enabled state from the command handler.
                toolbarButton.EnableUsingCommandHandler = true;
                toolbarButton.DropDownOpening += new EventHandler(OnDropDownOpening);
                toolbarButton.DropDownClosed += new EventHandler(OnDropDownClosed);
            }
		}

		/// <summary>
		/// Cleanup history picker on close
		/// </summary>
		private static void OnDropDownClosed(object sender, EventArgs e)
		{
			ToolBarHistoryButton button = sender as ToolBarHistoryButton;
			if(button != null)
			{
				// BEST PRACTICE - In order to reclaim memory better,
				// I'd rather set the ItemsSource to null on drop close, then
				// circumvent the garbage collector and set it to null on drop up
				// The downside to this is the items are being recreated every time
				// the history drop down is opened
				button.ItemsSource = null;
			}
		}

		/// <summary>
		/// Sets the item list for the history picker
		/// </summary>
		private static void OnDropDownOpening(object sender, EventArgs e)
		{
			ToolBarHistoryButton button = sender as ToolBarHistoryButton;
			if(button == null)
				return;


            if (object.ReferenceEquals(button, UndoButton))
            {
                // The button shows the live static collection, so undo and redo changes appear
                // while the drop-down is open.
                button.ItemsSource = UndoItems; 
            }
            else if (object.ReferenceEquals(button, RedoButton))
            {
                button.ItemsSource = RedoItems;
            }
		}
	}
}
