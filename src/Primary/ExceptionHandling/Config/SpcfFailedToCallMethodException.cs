using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config
{
    /// <summary>
    /// Thrown when a method, property or constructor called while configuring fails; inner holds why.
    /// </summary>
    [Serializable]
    public class SpcfFailedToCallMethodException : SpcfExceptionHandlingModuleException
    {
        public SpcfFailedToCallMethodException(string methodName, string typeName, Exception inner)
            : base("Failed to call " + methodName + " on " + typeName, inner)
        {}

        override protected SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get{ return SpcfExceptionHandlingErrorEnum.FailedToCallMethod; }
        }
    }
}
