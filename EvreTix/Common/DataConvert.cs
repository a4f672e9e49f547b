using System;

namespace EvreTix.Common
{
    public static class DataConvert
    {
        /// <summary>
        /// The value as an int, 0 when it isn't one.
        /// </summary>
        public static int CLng(object value)
        {
            int i;
            int.TryParse(Convert.ToString(value), out i);
            return i;
        }

        /// <summary>
        /// The text as a date, DateTime.MinValue when it isn't one.
        /// </summary>
        public static DateTime CDate(string value)
        {
            DateTime d;
            DateTime.TryParse(value, out d);
            return d;
        }
    }
}
