namespace Intuit.Jalrato.Foundations.Primary.Logging
{
    /// <summary>
    /// Hands out loggers by name; the root logger serves every call that names none.
    /// </summary>
    public class SpcfLogManager
    {
        private static SpcfLogger sRootLogger = SpcfLogger.CreateInstance("root");

        protected SpcfLogManager()
        {}

        /// <summary>
        /// The root logger.
        /// </summary>
        public static SpcfLogger Logger
        {
            get { return sRootLogger; }
        }

        /// <summary>
        /// The logger of that name; null or an empty name gives the root logger.
        /// </summary>
        public static SpcfLogger GetLogger(string name)
        {
            if (name == null || name.Length == 0)
            {
                return sRootLogger;
            }
            return SpcfLogger.CreateInstance(name);
        }
    }
}
