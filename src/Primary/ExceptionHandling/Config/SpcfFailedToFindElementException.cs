using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config
{
    /// <summary>
    /// Thrown when the configuration XML does not hold exactly one element of the name asked for.
    /// </summary>
    [Serializable]
    public class SpcfFailedToFindElementException : SpcfExceptionHandlingModuleException
    {
        public SpcfFailedToFindElementException(string elementName)
            : base("Failed to find exactly one element named " + elementName)
        {}

        override protected SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get{ return SpcfExceptionHandlingErrorEnum.FailedToFindElement; }
        }
    }
}
