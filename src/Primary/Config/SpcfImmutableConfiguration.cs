/*
 * Answers settings lookups from its own copy of one module's dictionary.
 */
using System.Collections.Generic;

namespace Intuit.Jalrato.Foundations.Primary.Config
{
    /// <summary>
    /// A copy of one module's settings, taken when SpcfConfigurationManager hands it out.
    /// </summary>
    internal class SpcfImmutableConfiguration : ISpcfImmutableConfiguration
    {
        private Dictionary<string, string> mValues;

        private SpcfImmutableConfiguration(Dictionary<string, string> values)
        {
            // Copying here keeps later SetValue calls on the manager from changing a configuration
            // that was already handed out.
            mValues = new Dictionary<string, string>(values);
        }

        internal static SpcfImmutableConfiguration CreateInstance(Dictionary<string, string> values)
        {
            return new SpcfImmutableConfiguration(values);
        }

        public string GetString(string key)
        {
            string value;
            mValues.TryGetValue(key, out value);
            return value;
        }

        public bool ContainsKey(string key)
        {
            return mValues.ContainsKey(key);
        }

        public bool GetBoolean(string key)
        {
            // A missing key gives null, which bool.Parse rejects with ArgumentNullException; text
            // other than true or false throws FormatException.
            return bool.Parse(GetString(key));
        }
    }
}
