using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers
{
    /// <summary>
    /// Thrown by SpcfReplaceHandler when the replacement cannot be built; inner holds why.
    /// </summary>
    [Serializable]
    public class SpcfReplaceFailedException : SpcfExceptionHandlingModuleException
    {
        public SpcfReplaceFailedException(Exception inner)
            : base("Failed to replace the exception: " + inner.Message, inner)
        {}

        override protected SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get{ return SpcfExceptionHandlingErrorEnum.ReplaceFailed; }
        }
    }
}
