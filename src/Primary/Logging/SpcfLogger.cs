using System;

namespace Intuit.Jalrato.Foundations.Primary.Logging
{
    /// <summary>
    /// A named logger. Each call writes one entry to standard error: the level, the logger's name,
    /// the message and, when given, the exception's text.
    /// </summary>
    public class SpcfLogger
    {
        private string mName;

        protected SpcfLogger(string name)
        {
            mName = name;
        }

        public static SpcfLogger CreateInstance(string name)
        {
            return new SpcfLogger(name);
        }

        public virtual void Log(SpcfLevel level, object message)
        {
            Log(level, message, null);
        }

        public virtual void Log(SpcfLevel level, object message, Exception ex)
        {
            string entry = "[" + level + "] " + mName + ": " + message;
            if (ex != null)
            {
                entry += Environment.NewLine + ex;
            }
            Console.Error.WriteLine(entry);
        }
    }
}
