using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers
{
    /// <summary>
    /// Thrown by the wrap handler when the wrapping exception cannot be built; inner holds why.
    /// </summary>
    [Serializable]
    public class SpcfWrapFailedException : SpcfExceptionHandlingModuleException
    {
        public SpcfWrapFailedException(Exception inner)
            : base("Failed to wrap the exception: " + inner.Message, inner)
        {}

        override protected SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get{ return SpcfExceptionHandlingErrorEnum.WrapFailed; }
        }
    }
}
