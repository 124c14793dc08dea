/*
 * A dialog window hosting a settings control preset to the host application's name; OK saves the
 * control's settings and closes with a true result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

namespace CyroVia
{
    /// <summary>
    /// Interaction logic for HideableSettingsDialog.xaml
    /// </summary>

    public partial class HideableSettingsDialog : Window
    {
        public HideableSettingsDialog()
        {
            InitializeComponent();
            if (mHideableDialogSettingsControl != null)
                mHideableDialogSettingsControl.DefaultApplication = Module.HostApplicationName;
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            // Saving comes before closing so the changes are stored first.
            mHideableDialogSettingsControl.Save();
            this.DialogResult = true;
            Close();
        }
    }
}
