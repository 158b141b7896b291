using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies
{
    /// <summary>
    /// Thrown when a policy mapping is added under a name that another mapping has.
    /// </summary>
    [Serializable]
    public class SpcfDuplicatePolicyMappingException : SpcfExceptionHandlingModuleException
    {
        public SpcfDuplicatePolicyMappingException(string policyName)
            : base("A policy mapping named " + policyName + " already exists")
        {}

        override protected SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get{ return SpcfExceptionHandlingErrorEnum.DuplicatePolicyMapping; }
        }
    }
}
