using System;

namespace Intuit.Jalrato.Foundations.Portability.Util
{
    /// <summary>
    /// A point in time, in UTC.
    /// </summary>
    public class SpcfCalendar
    {
        private DateTime mTime;

        protected SpcfCalendar(DateTime time)
        {
            mTime = time;
        }

        /// <summary>
        /// The current UTC time.
        /// </summary>
        public static SpcfCalendar Now
        {
            get { return new SpcfCalendar(DateTime.UtcNow); }
        }

        public virtual DateTime Time
        {
            get { return mTime; }
        }
    }
}
