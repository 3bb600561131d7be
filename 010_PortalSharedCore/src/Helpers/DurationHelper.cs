using System;

namespace Portal.Shared.Core.Helpers
{
    public class DurationHelper
    {
        /// <summary>
        /// Converts a date in the future to a duration beginning from <see cref="DateTime.Now"/>, for example:
        /// <para>
        /// If the date to convert is tomorrow's date (i.e. <see cref="DateTime.Now"/>.AddDays(1)), then
        /// the duration would be <c>"P1D"</c>.
        /// </para>
        /// <para>
        /// If the date to convert falls on today, then the duration runs until 23:30 of that day.
        /// </para>
        /// A date before today gives an empty string.
        /// </summary>
        public static string ConvertFutureDateToDuration(DateTime futureDate)
        {
            var today = DateTime.Now;
            // Only the date parts are compared, so a time earlier today still counts as today.
            if (futureDate.Date < today.Date) return ""; // invalid input
            // On the same day the span runs to 23:30, e.g. at 10:00 it is 13h30m, giving
            // "PT13H30M". After 23:30 the span turns negative.
            var timeSpan = futureDate.Date == today.Date // same day?
                ? futureDate.Date + new TimeSpan(23, 30, 0) - today // to end of day.
                : futureDate - today;
            return System.Xml.XmlConvert.ToString(timeSpan);
        }

        /// <summary>
        /// Rounds a <see cref="TimeSpan"/> to the nearest 100,000 ticks (10 milliseconds).
        /// </summary>
        public static TimeSpan RoundTimeSpan(TimeSpan ts)
        {
            // 10^5 ticks is 10 ms. For example, 1.234567 s is 12,345,670 ticks; 123.4567 rounds to
            // 123, giving 1.23 s. Math.Round sends exact halves to the even neighbour.
            var decimalPlaces = (int) Math.Pow(10, 5);
            return new TimeSpan((long) Math.Round(1.0*ts.Ticks/decimalPlaces)*decimalPlaces);
        }

        /// <summary>
        /// Converts a duration and rounds its decimal places and returns it as a duration string.
        /// </summary>
        public static string RoundDurationString(string duration)
        {
            // XmlConvert.ToTimeSpan throws FormatException for text that is not an xs:duration.
            return System.Xml.XmlConvert.ToString(RoundTimeSpan(System.Xml.XmlConvert.ToTimeSpan(duration)));
        }
    }
}
