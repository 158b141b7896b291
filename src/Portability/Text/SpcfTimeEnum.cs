namespace Intuit.Jalrato.Foundations.Portability.Text
{
    /// <summary>
    /// How SpcfDateFormat writes the time of day.
    /// </summary>
    public enum SpcfTimeEnum
    {
        LongFormat
    }
}
