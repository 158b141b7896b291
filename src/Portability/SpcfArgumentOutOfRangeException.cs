using System;

namespace Intuit.Jalrato.Foundations.Portability
{
    /// <summary>
    /// Thrown when a parameter holds a value outside the ones it accepts.
    /// </summary>
    [Serializable]
    public class SpcfArgumentOutOfRangeException : ArgumentOutOfRangeException
    {
        public SpcfArgumentOutOfRangeException(string paramName, string value)
            : base(paramName, value, "The value " + value + " is not accepted for " + paramName + ".")
        {}
    }
}
