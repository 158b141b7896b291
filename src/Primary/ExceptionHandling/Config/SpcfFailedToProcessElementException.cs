using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config
{
    /// <summary>
    /// Thrown when an element gives neither a value nor a type to build its member from.
    /// </summary>
    [Serializable]
    public class SpcfFailedToProcessElementException : SpcfExceptionHandlingModuleException
    {
        public SpcfFailedToProcessElementException(string elementName)
            : base("Failed to process element " + elementName)
        {}

        override protected SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get{ return SpcfExceptionHandlingErrorEnum.FailedToProcessElement; }
        }
    }
}
