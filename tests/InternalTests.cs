/*
 * Covers how the exception system treats a handler that itself fails: the failure is logged,
 * passed to profiling observers (this class registers itself as one), and the policy goes on to
 * its next handler. Turning InternalDebugging off silences the log, and ThrowInternalExceptions
 * lets the failure escape instead. The operational id trace test checks how ids along a chain are
 * joined.
 */
using System;
using System.Collections.Generic;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Profiling;
using Xunit;

namespace ExceptionHandling.Tests
{
    public class InternalTests : StaticStateReset, ISpcfProfilingObserver
    {
        private const string InternalMessage = "An internal exception occurred within the exception handling system.";
        /// <summary>
        /// Holds every exception passed to ObserveInternalException while this instance is
        /// registered.
        /// </summary>
        private readonly List<Exception> mObserved = new List<Exception>();

        public void ObserveInternalException(Exception exception)
        {
            mObserved.Add(exception);
        }

        /// <summary>
        /// The first handler always fails because of its NoMessageException replace type, and the
        /// second yields NotifySwallow, so a NotifySwallow result proves the chain went past the
        /// failure.
        /// </summary>
        private static SpcfPolicy FailingThenSwallowing()
        {
            SpcfReplaceHandler failing = SpcfReplaceHandler.CreateInstance();
            failing.ReplaceType = ManagerTests.ClassOf(typeof(NoMessageException));
            SpcfPolicy policy = SpcfPolicy.CreateInstance("Policy");
            policy.AddHandler(failing);
            policy.AddHandler(SpcfNotifySwallowHandler.CreateInstance());
            return policy;
        }

        [Fact]
        public void FailingHandlerIsLoggedAndObservedAndTheChainGoesOn()
        {
            SpcfInternalExceptionManager.Profiler.AddObserver(this);
            try
            {
                SpcfExceptionRecommendation rec = FailingThenSwallowing().HandleException(new ArgumentException("original"));
                Assert.Same(SpcfPostHandlingAction.NotifySwallow, rec.PostHandlingAction);
                Assert.Contains(InternalMessage, mError.ToString());
                Assert.IsType<SpcfReplaceFailedException>(Assert.Single(mObserved));
            }
            finally
            {
                // Removed in finally, so the count in mObserved stays at one for the runs that
                // follow.
                SpcfInternalExceptionManager.Profiler.RemoveObserver(this);
            }

            SpcfInternalExceptionManager.InternalDebugging = false;
            mError.GetStringBuilder().Clear();
            FailingThenSwallowing().HandleException(new ArgumentException("original"));
            Assert.Single(mObserved);
            // With InternalDebugging off, the failure is no longer written to the log.
            Assert.Equal("", mError.ToString());

            SpcfInternalExceptionManager.ThrowInternalExceptions = true;
            // The handler's own failure now escapes HandleException instead of being absorbed.
            Assert.Throws<SpcfReplaceFailedException>(() => FailingThenSwallowing().HandleException(new ArgumentException("original")));
        }

        [Fact]
        public void OperationalIdTraceFollowsTheChain()
        {
            TestSpcfException inner = new TestSpcfException("inner", new Exception("plain")) { OperationalId = "20" };
            // Ids join outermost first with '-': outer "10", then inner "20", then "W" for the
            // plain innermost exception, which has no operational id.
            Assert.Equal("10-20-W", SpcfExceptionUtility.GetOperationalIdTrace(new TestSpcfException("outer", inner) { OperationalId = "10" }));

            TestSpcfException last = new TestSpcfException("last") { OperationalId = "20" };
            // When the chain ends with an id-bearing exception, nothing is added after its id.
            Assert.Equal("10-20", SpcfExceptionUtility.GetOperationalIdTrace(new TestSpcfException("outer", last) { OperationalId = "10" }));
        }
    }
}
