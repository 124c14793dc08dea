using System;
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using Autodesk.Internal.Windows;

namespace CyroVia
{
    /// <summary>
    /// Fallback command handler: it offers the command to the host first, otherwise it shows the
    /// item's properties in a message box.
    /// </summary>
    class GlobalCommandHandler : ICommand
    {
        public event EventHandler CanExecuteChanged;
        public GlobalCommandHandler()
        {
            mTimer = new DispatcherTimer();
            mTimer.Tick += new EventHandler(Timer_Tick);
            // The timer raises CanExecuteChanged every two seconds once it is started; it is never
            // started in the constructor.
            mTimer.Interval = new TimeSpan(0, 0, 2); 
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            Collection<string> properties = new Collection<string>();
            RibbonItem item = parameter as RibbonItem;

            if (item != null)
            {
                // if there's nothing registered to handle the command then pop up a message box that contains info about the item itself

                if(Module.HostApplicationServices != null && Module.HostApplicationServices.HandleCommand(item.Id))
                    return; // if the command is handled by the host app simply return

                // The quick access New command is mapped to the host's ID_FILE_NEW when the host
                // does not handle its own id.
                if(item.Id == QuickAccessToolBarSource.StandardCommandId(QuickAccessStandardCommands.New))
                {
                    if(Module.HostApplicationServices != null && Module.HostApplicationServices.HandleCommand("ID_FILE_NEW"))
                        return;
                }

                // see if this is a test button from the test ribbon panel
                if (!string.IsNullOrEmpty(item.Id) && item.Id.IndexOf("ID_ChecklistItem") >= 0)
                    return;

                // we didn't handle the command so put up a message box showing the item's properties.

                properties.Add(FormatPropertyValue("Type\t", parameter.GetType().FullName));
                properties.Add(FormatPropertyValue("Id\t", item.Id));
                properties.Add(FormatPropertyValue("Text\t", item.Text));
                properties.Add(FormatPropertyValue("Name\t", item.Name));
                properties.Add(FormatPropertyValue("Tag\t", (item.Tag != null) ? item.Tag.ToString() : null));
            }
            else
            {
                if (parameter is SearchResult)
                {
                    // we didn't handle the command so put up a message box showing the item's properties.

                    SearchResult searchResult = (SearchResult)parameter;
                    properties.Add(FormatPropertyValue("Type\t", parameter.GetType().FullName));
                    properties.Add(FormatPropertyValue("Id\t", searchResult.Id));
                    properties.Add(FormatPropertyValue("Text\t", searchResult.Text));
                    properties.Add(FormatPropertyValue("Name\t", searchResult.Name));
                    properties.Add(FormatPropertyValue("Tag\t", (searchResult.Tag != null) ? searchResult.Tag.ToString() : null));
                }
                else
                {
                    properties.Add(FormatPropertyValue("Type\t", "<null>"));
                }
            }

            // If the item is not a check box then make it active (checked) while we are in this method
            // The purpose of this is to simulate a check box in this method.
            RibbonCommandItem commandItem = parameter as RibbonCommandItem;
            // Shows the item as pressed while the blocking message box is open; it is reset below
            // after the box closes.
            if (commandItem != null && !commandItem.IsCheckable)
                commandItem.IsActive = true;

            string message = "";
            foreach (string s in properties)
            {
                if (message != "")
                    message += "\n";
                message += s;
            }
            JanusUtil.ShowMessage(string.Format("Global command handler invoked for the following item:\n\n{0}", message), "Janus Command Handler");

            // Don't forget to uncheck it; a check box keeps the state the user gave it.
            if (commandItem != null && !commandItem.IsCheckable)
                commandItem.IsActive = false;
        }

        private string FormatPropertyValue(string name, string value)
        {
            string s = null;
            // Carriage returns are shown as the literal text \n so one value stays on one line; a
            // null value prints as empty.
            if (value != null)
                s = value.Replace("\r", "\\n");

            return string.Format("{0}: {1}", name, s);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Raised without a check on the calling thread; DispatcherTimer ticks on its
            // dispatcher's thread.
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, new EventArgs());
        }

        DispatcherTimer mTimer;
    }
}
