using System.Text;

namespace Intuit.Jalrato.Foundations.Portability.Util
{
    /// <summary>
    /// Mutable text, the value the configurator gives a member of this type.
    /// </summary>
    public class SpcfStringBuilder
    {
        private StringBuilder mBuilder;

        protected SpcfStringBuilder(string value)
        {
            mBuilder = new StringBuilder(value);
        }

        public static SpcfStringBuilder CreateInstance(string value)
        {
            return new SpcfStringBuilder(value);
        }

        public override string ToString()
        {
            return mBuilder.ToString();
        }
    }
}
