using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config
{
    /// <summary>
    /// Thrown when an element names no settable property or one-parameter Add method of its parent.
    /// </summary>
    [Serializable]
    public class SpcfFailedToFindMemberException : SpcfExceptionHandlingModuleException
    {
        public SpcfFailedToFindMemberException(string memberName, string typeName)
            : base("Failed to find a member " + memberName + " in " + typeName)
        {}

        override protected SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get{ return SpcfExceptionHandlingErrorEnum.FailedToFindMember; }
        }
    }
}
