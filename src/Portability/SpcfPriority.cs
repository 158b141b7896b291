namespace Intuit.Jalrato.Foundations.Portability
{
    /// <summary>
    /// The priority of an exception. Only the four shared instances exist, ordered
    /// Info &lt; Warn &lt; Error &lt; Fatal, so they may be compared by reference.
    /// </summary>
    public sealed class SpcfPriority
    {
        public static readonly SpcfPriority Info = new SpcfPriority(1, "Info");
        public static readonly SpcfPriority Warn = new SpcfPriority(2, "Warn");
        public static readonly SpcfPriority Error = new SpcfPriority(3, "Error");
        public static readonly SpcfPriority Fatal = new SpcfPriority(4, "Fatal");

        public static readonly SpcfPriority MinValue = Info;
        public static readonly SpcfPriority MaxValue = Fatal;

        private int mLevel;
        private string mName;

        private SpcfPriority(int level, string name)
        {
            mLevel = level;
            mName = name;
        }

        /// <summary>
        /// Ignores case and returns the shared instance, or null for null or an unknown name.
        /// </summary>
        public static SpcfPriority Parse(string source)
        {
            SpcfPriority[] all = { Info, Warn, Error, Fatal };
            foreach (SpcfPriority priority in all)
            {
                if (string.Equals(priority.mName, source, System.StringComparison.OrdinalIgnoreCase))
                {
                    return priority;
                }
            }
            return null;
        }

        /// <summary>
        /// Negative when this priority is lower than other, zero when equal, positive when higher.
        /// </summary>
        public int CompareTo(SpcfPriority other)
        {
            return mLevel.CompareTo(other.mLevel);
        }

        public override string ToString()
        {
            return mName;
        }
    }
}
