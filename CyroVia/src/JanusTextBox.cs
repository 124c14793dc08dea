using Autodesk.Windows;
using System.Windows.Forms;

namespace CyroVia
{
	/// <summary>
	/// A custom subclass of RibbonTextBox
	/// Its purpose it to demonstrate ConvertFromString and ConvertToString functions.
	/// This class parses input in the RibbonTextBox and checks to make sure the input is valid for our purposes
	/// Additionally, it also takes the input and shows it in a currency format
	/// </summary>
	public class JanusTextBox : RibbonTextBox
	{

		#region Protected methods

		/// <summary>
		/// Converts the RibbonTextBox Value into something it can display to the user.
		/// History example:
		/// JanusTextBox value "1.500" displays as '$1.50'
		/// Item value "2.500" displays as '$2.50'
		/// GalleryItem value "3.500" displays as '$3.50'
		/// </summary>
		/// <param name="value">value</param>
		/// <returns>string representation of value ($X.XX)</returns>
		protected override string ConvertToString(object value)
		{
			// Both int and double values format with the current culture's currency symbol and
			// decimals, e.g. 1.5 shows as $1.50 under en-US.
			if (value is int)
			{
				int val = (int)value;
				return val.ToString("C", System.Globalization.CultureInfo.CurrentCulture);
			}
			else if (value is double)
			{
				double val = (double)value;
				return val.ToString("C", System.Globalization.CultureInfo.CurrentCulture);
			}
			else
				return base.ConvertToString(value);
		}

		/// <summary>
		/// Converts user input into the RibbonTextBox value, Which is type of object
		/// 
		/// This function also handles validation.
		/// Valid input is considered a value that is convertable into a double that is in the range of 0 to 10000
		/// </summary>
		/// <param name="source">string entered by the user into the textbox</param>
		/// <returns>input converted into (double) type object</returns>
		protected override object ConvertFromString(string source)
		{
			// if our string is usable, we will store it in this variable
			bool validInput = false;
			double d = double.NaN;

			// parse input
			int parsedInt;
			double parsedDouble;
			// int is tried first so whole-number text stays exact; anything else falls back to a
			// culture-aware double parse.
			if (int.TryParse(source, out parsedInt))
			{
				d = parsedInt;
				validInput = true;
			}
			else if (double.TryParse(source, out parsedDouble))
			{
				d = parsedDouble;
				validInput = true;
			}

			// we need to check to see if we should display a pop up notifying the user the input was not we coud use
			string message = null;

			// validate input
			if (validInput)
			{
				// notify the user if input is out of range (I limited this example for validation demonstration purposes)
				if (d < 0)
				{
					// Out-of-range values are clamped rather than rejected, e.g. "-5" becomes 0
					// and "12000" becomes 10000, with a message either way.
					message = string.Format("{0} is out of range. Value must be in the range 0 to 10000. Value will be set to 0.", source);
					d = 0;
				}
				else if (d > 10000)
				{
					message = string.Format("{0} is out of range. Value must be in the range 0 to 10000. Value will be set to 10000.", source);
					d = 10000;
				}
			}
			else
			{
				// Unparseable text leaves d as NaN, which becomes a null value below.
				message = string.Format("'{0}' is invalid. Value must be a number in the range 0 to 10000.", source);
			}

			// display a pop up message of the appropriate type
			if (message != null && base.IsInitialized)
				JanusUtil.ShowMessage(message, "Invalid Value");
			
			// Null signals invalid input; any valid number is boxed as a double, even when it was
			// parsed as an int.
			return double.IsNaN(d) ? null : (object)d;
		}

		#endregion

	}
}
