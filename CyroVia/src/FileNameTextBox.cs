using Autodesk.Windows;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace CyroVia
{
    /// <summary>
    /// A TextBox item for the Ribbon that allows setting the file name.
    /// </summary>
    public class FileNameTextBox : Autodesk.Windows.RibbonItem
    {
        string msFileName;
        bool mbIsReadOnly;

        /// <summary>
        /// The file name displayed in the ribbon
        /// </summary>
        public string FileName
        {
            get { return msFileName; }
            set
            {
                // Returning early on an equal value avoids raising PropertyChanged, so bindings
                // are not refreshed for no change.
                if (msFileName == value)
                    return;

                msFileName = value;
                NotifyPropertyChanged("FileName");
            }
        }

        /// <summary>
        /// Controls whether or not the value in the textbox can be changed through the ribbon UI.
        /// </summary>
        public bool IsReadOnly
        {
            get { return mbIsReadOnly; }
            set
            {
                // Same early return as FileName, so IsReadOnly notifies only on a real change.
                if (mbIsReadOnly == value)
                    return;

                mbIsReadOnly = value;
                NotifyPropertyChanged("IsReadOnly");
            }
        }	        
    }
    
    /// <summary>
    /// Special button to attach to the file name textbox that allows 
    /// browsing for a file.
    /// </summary>
    class FileNameTextBoxBrowseButton : System.Windows.Controls.Button
    {
        /// <summary>
        /// Raised when the button is pressed.
        /// </summary>
        protected override void OnClick()
        {
            // Find out who we are supposed top work for
            FileNameTextBox parent = DataContext as FileNameTextBox;
            // The button only works when its DataContext is the owning FileNameTextBox; otherwise
            // the click does nothing.
            if (parent == null)
                return;

            // Do an openfile dialog first
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // FilterIndex is 1-based, so 2 selects "All files (*.*)" as the initial filter.
            dialog.FilterIndex = 2;
            // RestoreDirectory puts the process working directory back after the dialog closes.
            dialog.RestoreDirectory = true;

            // Show my dialog, and return if it is canceled.
            if (dialog.ShowDialog(Win32Window.HostApplicationWin32Window) != DialogResult.OK)
                return;

            // Now update my conaining textbox
            parent.FileName = dialog.FileName;
        }
    }
}
