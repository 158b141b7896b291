using System.Globalization;
using Intuit.Jalrato.Foundations.Portability.Util;

namespace Intuit.Jalrato.Foundations.Portability.Text
{
    /// <summary>
    /// Writes a calendar's time as text in the invariant culture.
    /// </summary>
    public class SpcfDateFormat
    {
        protected SpcfDateFormat()
        {}

        /// <summary>
        /// The long date, a space and the long time, e.g. "Sunday, 13 December 2026 20:12:05".
        /// LongFormat is the only format either enumeration offers.
        /// </summary>
        public static string Format(SpcfCalendar calendar, SpcfDateEnum dateFormat, SpcfTimeEnum timeFormat)
        {
            SpcfParamValidator.CheckIsNotNull(calendar, "calendar");
            return calendar.Time.ToString("D", CultureInfo.InvariantCulture) + " " +
                   calendar.Time.ToString("T", CultureInfo.InvariantCulture);
        }
    }
}
