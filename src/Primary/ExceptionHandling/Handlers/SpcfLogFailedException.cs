/*
 * Reports a failed log write, with the cause as its inner exception and LogFailed as its error.
 */
using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers
{
    /// <summary>
    /// Thrown by SpcfLogHandler when logging fails; inner holds why.
    /// </summary>
    [Serializable]
    public class SpcfLogFailedException : SpcfExceptionHandlingModuleException
    {
        /// <summary>
        /// inner must not be null, because its Message is read while building this message.
        /// </summary>
        public SpcfLogFailedException(Exception inner)
            : base("Failed to log the exception: " + inner.Message, inner)
        {}

        override protected SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get{ return SpcfExceptionHandlingErrorEnum.LogFailed; }
        }
    }
}
