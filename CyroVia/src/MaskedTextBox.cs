using System;
using Autodesk.Windows;
using System.Windows.Forms;
using System.Windows;

namespace CyroVia
{
    /// <summary>
    /// A Masked TextBox item for the Ribbon.
    /// </summary>
    public class MaskedTextBox : Autodesk.Windows.RibbonForm
    {
        /// <summary>
        /// Create the HWND
        /// </summary>
        /// <returns></returns>
        protected override object CreateControl()
        {
            // The WinForms control is returned as the hosted object; the ribbon form hosts it
            // rather than a WPF element.
            System.Windows.Forms.MaskedTextBox textBox = new System.Windows.Forms.MaskedTextBox();

            // Now set the properties of the MaskedTextBox
            textBox.Mask = "00/00/0000";
            textBox.Text = "12/11/2010";
            // With ValidatingType set, the mask's text is parsed as a DateTime when the box loses
            // focus, which raises TypeValidationCompleted.
            textBox.ValidatingType = typeof(System.DateTime);

            textBox.TypeValidationCompleted += new
            TypeValidationEventHandler(maskedTextBox_TypeValidationCompleted);

            return textBox;
        }


        private void maskedTextBox_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
        {
            if (!e.IsValidInput)
            {
                System.Windows.MessageBox.Show("The data you supplied must be a valid date " +
                "in the format mm/dd/yyyy.", "Invalid Date");
            }
            else
            {
                // Make sure that the date and time is greater than today's date.
                DateTime selectedDateTime = (DateTime)e.ReturnValue;
                // DateTime.Now includes the current time, so today's date with a midnight time is
                // already in the past and is rejected.
                if (selectedDateTime < DateTime.Now)
                {
                    System.Windows.MessageBox.Show("The date in this field must be greater " +
                    "than today's date.", "Invalid Date");
                    // Cancelling keeps focus in the box until a future date is entered; an
                    // unparseable date only shows the message and does not cancel.
                    e.Cancel = true;
                }
            }
        }
    }
}
