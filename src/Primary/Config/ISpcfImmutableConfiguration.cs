namespace Intuit.Jalrato.Foundations.Primary.Config
{
    /// <summary>
    /// Read-only settings of one module, by key.
    /// </summary>
    public interface ISpcfImmutableConfiguration
    {
        /// <summary>
        /// The value of the key, or null when it is not set.
        /// </summary>
        string GetString(string key);

        bool ContainsKey(string key);

        /// <summary>
        /// The value of the key read as "true" or "false" in any case; throws for any other text.
        /// </summary>
        bool GetBoolean(string key);
    }
}
