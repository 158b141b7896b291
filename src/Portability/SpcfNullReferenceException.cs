using System;

namespace Intuit.Jalrato.Foundations.Portability
{
    /// <summary>
    /// Thrown when a parameter that must not be null is null.
    /// </summary>
    [Serializable]
    public class SpcfNullReferenceException : ArgumentNullException
    {
        public SpcfNullReferenceException(string paramName)
            : base(paramName, "The parameter " + paramName + " must not be null.")
        {}
    }
}
