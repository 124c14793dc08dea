using Autodesk.Windows;
using System;
using System.Globalization;

namespace CyroVia
{
    /// <summary>
    /// A DateTime spinner that behaves similar to the the 
    /// VB DateTimePicker.
    /// </summary>
    public class DateTimeSpinner : RibbonSpinner
    {
        /// <summary>
        /// Overriden to support DateTime.
        /// </summary>
        protected override object Spin(object value, bool up)
        {
            if (value is DateTime)
                return SpinDateTime((DateTime)value, up);

            // Only DateTime values can be spun; any other value type throws.
            throw new InvalidOperationException("Unsupported object in value argument in RibbonSpinner.Spin method.");
        }

        /// <summary>
        /// Override to force within the datetime min and max
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override object ValidateValue(object value)
        {
            if (value == null)
                return null;

            // The cast assumes every non-null value is a DateTime; any other type throws
            // InvalidCastException.
            DateTime dt = (DateTime)value;
            // A null Maximum or Minimum means no bound on that side, so the full DateTime range
            // applies.
            DateTime max = Maximum == null? DateTime.MaxValue : (DateTime)Maximum;
            DateTime min = Minimum == null ? DateTime.MinValue : (DateTime)Minimum;
            if (dt < min)
                return min;

            if (dt > max)
                return max;

            return dt;
        }

        DateTime SpinDateTime(DateTime dt, bool up)
        {
            // Without an explicit Change, a value with a time part steps by one hour and a
            // date-only value by one day; e.g. 10:30 becomes 11:30, and midnight values step a
            // whole day.
            TimeSpan interval = Change == null ? (HasTime(dt) ? new TimeSpan(1, 0, 0) : new TimeSpan(1, 0, 0, 0)) : (TimeSpan)Change;

            // Adding past DateTime.MaxValue or subtracting below MinValue throws
            // ArgumentOutOfRangeException; the result is not clamped here.
            return up ? dt + interval : dt - interval;
        }
        
        /// <summary>
        /// Overriden to support DateTime.
        /// </summary>
        protected override string ConvertToString(object value, CultureInfo info)
        {
            if (value == null)
                return "";

            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                // A value with a time part shows only the long time ("T"), hiding its date; a
                // date-only value shows the short date ("d").
                if (HasTime(dt))
                    return dt.ToString("T", info);

                return dt.ToString("d", info);
            }

            throw new InvalidOperationException("Object passed to ConvertToString is not DateTime");
        }

        /// <summary>
        /// Overriden to support DateTime.
        /// </summary>
        protected override object ConvertFromString(string stringValue, CultureInfo info)
        {
            DateTime dt;
            // Parsed text is clamped into Minimum..Maximum; unparseable text yields null instead
            // of throwing.
            if (DateTime.TryParse(stringValue, info, System.Globalization.DateTimeStyles.None, out dt))
                return ValidateValue(dt);

            return null;
        }


        /// <summary>
        /// Determines if the DateTime has a time component.  
        /// </summary>
        /// <param name="dt">The DateTime to check for time component</param>
        /// <returns>True if the time component exists</returns>
        bool HasTime(DateTime dt)
        {
            // Any time after midnight, even one millisecond, counts as having a time component.
            return dt.TimeOfDay.TotalMilliseconds > 0;
        }
    }
}
