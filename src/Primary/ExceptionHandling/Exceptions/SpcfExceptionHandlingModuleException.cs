using System;

using Intuit.Jalrato.Foundations.Portability;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions
{
    /// <summary>
    /// Base of the exceptions this module throws. Each subclass names its error in
    /// SpcfExceptionHandlingError, which gives ErrorId and OperationalId; the priority is Error.
    /// </summary>
    [Serializable]
    public abstract class SpcfExceptionHandlingModuleException : Exception, ISpcfException
    {
        protected SpcfExceptionHandlingModuleException(string message) : base(message)
        {}

        protected SpcfExceptionHandlingModuleException(string message, Exception inner) : base(message, inner)
        {}

        protected SpcfExceptionHandlingModuleException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {}

        protected abstract SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get;
        }

        public virtual int ArchitectureId
        {
            get { return 0; }
        }

        public virtual int ErrorId
        {
            get { return SpcfExceptionHandlingError.Id; }
        }

        public virtual int ModuleId
        {
            get { return 0; }
        }

        /// <summary>
        /// The error id as text.
        /// </summary>
        public virtual string OperationalId
        {
            get { return ErrorId.ToString(); }
        }

        public virtual SpcfPriority Priority
        {
            get { return SpcfPriority.Error; }
        }

        public virtual string StackTraceInfo
        {
            get { return StackTrace; }
        }
    }
}
