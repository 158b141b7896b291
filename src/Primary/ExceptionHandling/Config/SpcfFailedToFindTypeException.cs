using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config
{
    /// <summary>
    /// Thrown when a type named in the configuration cannot be loaded.
    /// </summary>
    [Serializable]
    public class SpcfFailedToFindTypeException : SpcfExceptionHandlingModuleException
    {
        public SpcfFailedToFindTypeException(string typeName)
            : base("Failed to find type " + typeName)
        {}

        override protected SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get{ return SpcfExceptionHandlingErrorEnum.FailedToFindType; }
        }
    }
}
