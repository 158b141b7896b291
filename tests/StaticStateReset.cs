using System;
using System.IO;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExceptionHandling.Tests
{
    /// <summary>
    /// Base of the test classes: captures standard error for the test, and afterwards puts back
    /// the static settings of the manager and the internal exception manager.
    /// </summary>
    public abstract class StaticStateReset : IDisposable
    {
        protected readonly StringWriter mError = new StringWriter();
        private readonly TextWriter mOriginalError = Console.Error;

        protected StaticStateReset()
        {
            Console.SetError(mError);
        }

        public void Dispose()
        {
            Console.SetError(mOriginalError);
            SpcfExceptionManager.Instance = null;
            SpcfExceptionManager.ConfigurationXml = null;
            SpcfExceptionManager.Configuration = null;
            SpcfInternalExceptionManager.ThrowInternalExceptions = false;
            SpcfInternalExceptionManager.AbortConfigurationOnError = true;
            SpcfInternalExceptionManager.InternalDebugging = true;
        }

        /// <summary>
        /// Throws ex and returns it caught, so that it carries a stack trace and a target site.
        /// </summary>
        protected static T Thrown<T>(T ex) where T : Exception
        {
            try
            {
                throw ex;
            }
            catch (T caught)
            {
                return caught;
            }
        }
    }
}
