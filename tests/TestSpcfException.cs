using System;
using Intuit.Jalrato.Foundations.Portability;

namespace ExceptionHandling.Tests
{
    /// <summary>
    /// A caller's exception that carries the ids and priority the filters match on.
    /// </summary>
    public class TestSpcfException : Exception, ISpcfException
    {
        public TestSpcfException(string message, Exception inner = null) : base(message, inner)
        {}

        public int ArchitectureId { get; set; }
        public int ErrorId { get; set; }
        public int ModuleId { get; set; }
        public string OperationalId { get; set; }
        public SpcfPriority Priority { get; set; }
        public string StackTraceInfo { get { return StackTrace; } }
    }

    /// <summary>
    /// An exception with neither a (string) nor a (string, Exception) constructor.
    /// </summary>
    public class NoMessageException : Exception
    {
    }
}
