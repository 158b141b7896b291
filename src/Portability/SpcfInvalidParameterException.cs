using System;

namespace Intuit.Jalrato.Foundations.Portability
{
    /// <summary>
    /// Thrown when a string parameter that must hold text is empty.
    /// </summary>
    [Serializable]
    public class SpcfInvalidParameterException : ArgumentException
    {
        public SpcfInvalidParameterException(string paramName)
            : base("The parameter " + paramName + " must not be empty.", paramName)
        {}
    }
}
