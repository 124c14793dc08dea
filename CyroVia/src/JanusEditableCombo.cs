/*
 * An editable ribbon combo that forces typed text into an integer range, with the bounds kept as
 * notifying Minimum and Maximum properties.
 */
using Autodesk.Windows;

namespace CyroVia
{
    public class JanusEditableCombo : RibbonCombo
    {
        public int Maximum
        {
            get { return mnMaximum; }
            set
            {
                if (mnMaximum == value)
                    return;
                mnMaximum = value;
                NotifyPropertyChanged("Maximum");
            }
        }

        public int Minimum
        {
            get { return mnMinimum; }
            set
            {
                if (mnMinimum == value)
                    return;
                mnMinimum = value;
                NotifyPropertyChanged("Minimum");
            }
        }

        /// <summary>
        /// Rewrites the pending text after the base handler runs. With Minimum 1 and Maximum 10,
        /// "25" becomes "10", "-3" becomes "1", and non-numeric "abc" falls back to "1". Both
        /// bounds start at 0, so until they are set every entry becomes "0".
        /// </summary>
        protected override void OnEditableTextChanging(RibbonPropertyChangingEventArgs e)
        {
            base.OnEditableTextChanging(e);

            int val;
            if (int.TryParse((string)e.NewValue, out val))
            {
                if (val < mnMinimum)
                    val = mnMinimum;
                else if (val > mnMaximum)
                    val = mnMaximum;
                e.NewValue = val.ToString();
            }
            else
            {
                e.NewValue = Minimum.ToString();
            }
        }

        private int mnMaximum;
        private int mnMinimum;
    }
}
