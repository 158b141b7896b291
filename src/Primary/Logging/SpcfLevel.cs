namespace Intuit.Jalrato.Foundations.Primary.Logging
{
    /// <summary>
    /// The level of a log entry, from the least to the most severe.
    /// </summary>
    public enum SpcfLevel
    {
        Info,
        Warn,
        Error,
        Fatal
    }
}
