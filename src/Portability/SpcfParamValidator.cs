namespace Intuit.Jalrato.Foundations.Portability
{
    /// <summary>
    /// Argument checks shared by the library. Each check throws at the first fault and returns
    /// quietly otherwise.
    /// </summary>
    public class SpcfParamValidator
    {
        protected SpcfParamValidator()
        {}

        /// <summary>
        /// Throws SpcfNullReferenceException naming the parameter when value is null.
        /// </summary>
        public static void CheckIsNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new SpcfNullReferenceException(name);
            }
        }

        /// <summary>
        /// Throws SpcfNullReferenceException when value is null and SpcfInvalidParameterException
        /// when it is empty.
        /// </summary>
        public static void CheckIsNotNullOrEmptyString(string value, string name)
        {
            CheckIsNotNull(value, name);
            if (value.Length == 0)
            {
                throw new SpcfInvalidParameterException(name);
            }
        }
    }
}
