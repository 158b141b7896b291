using System;

namespace Intuit.Jalrato.Foundations.Portability
{
    /// <summary>
    /// Facts about the platform the library runs on, and a last-resort error output.
    /// </summary>
    public class SpcfSystem
    {
        protected SpcfSystem()
        {}

        /// <summary>
        /// Always false: this build runs on .NET.
        /// </summary>
        public static bool IsJavaPlatform()
        {
            return false;
        }

        /// <summary>
        /// Writes the text as one line on standard error.
        /// </summary>
        public static void SystemWriteError(string text)
        {
            Console.Error.WriteLine(text);
        }
    }
}
