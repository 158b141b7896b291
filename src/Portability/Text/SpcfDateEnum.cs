namespace Intuit.Jalrato.Foundations.Portability.Text
{
    /// <summary>
    /// How SpcfDateFormat writes the date.
    /// </summary>
    public enum SpcfDateEnum
    {
        LongFormat
    }
}
