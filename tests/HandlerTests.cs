/*
 * Tests single handlers in three ways: directly, inside a fresh one-handler policy (RunPolicy),
 * and through the global manager via ManagerTests.Install, which maps ArgumentException to the
 * handlers. Results are read from the recommendation, the exception that escapes, or the log text
 * captured in mError.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies;
using Xunit;

namespace ExceptionHandling.Tests
{
    public class HandlerTests : StaticStateReset
    {
        /// <summary>
        /// Builds a new policy on each call, so one handler can be run repeatedly and only the
        /// recommendation of that single run comes back.
        /// </summary>
        internal static SpcfExceptionRecommendation RunPolicy(ISpcfExceptionHandler handler, Exception ex)
        {
            SpcfPolicy policy = SpcfPolicy.CreateInstance("Policy");
            policy.AddHandler(handler);
            return policy.HandleException(ex);
        }

        [Fact]
        public void LogHandlerLogsTheReportAtThePriorityLevelToTheNamedLogger()
        {
            SpcfLogHandler handler = SpcfLogHandler.CreateInstance();
            handler.LoggerName = "Orders";
            RunPolicy(handler, new TestSpcfException("stock low") { Priority = SpcfPriority.Warn });
            // Each log line has the form "[priority] logger: report", with the priority taken from
            // the exception.
            Assert.Contains("[Warn] Orders: An exception of type " + typeof(TestSpcfException).FullName, mError.ToString());
            Assert.Contains("Message: stock low", mError.ToString());

            RunPolicy(handler, new TestSpcfException("gone") { Priority = SpcfPriority.Fatal });
            Assert.Contains("[Fatal] Orders:", mError.ToString());

            // With this flag on, the logger name becomes the report's target class. The
            // FormatException carries no priority, so Error is used.
            handler.UseSourceClassNameForLoggerName = true;
            SpcfExceptionRecommendation rec = RunPolicy(handler, Thrown(new FormatException("plain")));
            Assert.Contains("[Error] " + typeof(StaticStateReset).FullName + ": An exception of type System.FormatException", mError.ToString());
            // Logging alone makes no recommendation.
            Assert.Equal(SpcfPostHandlingAction.NoRecommendation, rec.PostHandlingAction);
        }

        [Fact]
        public void ReplaceHandlerThrowsTheReplacementAndRefusesBadTypes()
        {
            // The replace handler makes HandleException throw the replacement instead of returning
            // a result.
            ManagerTests.Install(ManagerTests.ReplaceHandler("replacement"));
            Exception thrown = Assert.Throws<InvalidOperationException>(
                () => SpcfExceptionManager.HandleException(new ArgumentException("original")));
            Assert.Equal("replacement", thrown.Message);

            SpcfReplaceHandler handler = SpcfReplaceHandler.CreateInstance();
            // Setting the replace type to a non-exception type is refused at once.
            Assert.Throws<SpcfArgumentOutOfRangeException>(() => handler.ReplaceType = ManagerTests.ClassOf(typeof(string)));

            handler.ReplaceType = ManagerTests.ClassOf(typeof(NoMessageException));
            // With NoMessageException as the replace type, the handler fails with
            // SpcfReplaceFailedException instead of throwing a replacement.
            Assert.Throws<SpcfReplaceFailedException>(() => handler.HandleException(new ArgumentException("original")));
        }

        [Fact]
        public void WrapHandlerThrowsAWrapperAroundTheOriginal()
        {
            SpcfWrapHandler handler = SpcfWrapHandler.CreateInstance();
            handler.WrapType = ManagerTests.ClassOf(typeof(InvalidOperationException));
            handler.WrapMessage = "wrapped";
            ManagerTests.Install(handler);
            ArgumentException original = new ArgumentException("original");

            Exception thrown = Assert.Throws<InvalidOperationException>(() => SpcfExceptionManager.HandleException(original));
            Assert.Equal("wrapped", thrown.Message);
            // The wrapper keeps the original exception as its InnerException.
            Assert.Same(original, thrown.InnerException);

            handler.WrapType = ManagerTests.ClassOf(typeof(NoMessageException));
            Assert.Throws<SpcfWrapFailedException>(() => handler.HandleException(original));
        }

        [Fact]
        public void SuppressAndNotifyHandlersAnswerRethrowOrNot()
        {
            ArgumentException ex = new ArgumentException("mapped");
            ManagerTests.Install(SpcfSuppressHandler.CreateInstance());
            // A false result means "don't rethrow": Suppress and NotifySwallow give false, while
            // NotifyRethrow gives true.
            Assert.False(SpcfExceptionManager.HandleException(ex));
            ManagerTests.Install(SpcfNotifySwallowHandler.CreateInstance());
            Assert.False(SpcfExceptionManager.HandleException(ex));
            ManagerTests.Install(SpcfNotifyRethrowHandler.CreateInstance());
            Assert.True(SpcfExceptionManager.HandleException(ex));

            SpcfSuppressHandler changed = SpcfSuppressHandler.CreateInstance();
            // A handler's PostHandlingAction can be changed, and the changed value decides the
            // result.
            changed.PostHandlingAction = SpcfPostHandlingAction.NotifyRethrow;
            ManagerTests.Install(changed);
            Assert.True(SpcfExceptionManager.HandleException(ex));
        }

        [Fact]
        public void BeepHandlerBeepsThroughTheStandInAndKeepsItsAction()
        {
            SpcfBeepHandler handler = SpcfBeepHandler.CreateInstance();
            handler.Duration = 5;
            // Setting NotifySwallow makes the false result below show that beeping leaves the
            // handler's action intact.
            handler.PostHandlingAction = SpcfPostHandlingAction.NotifySwallow;
            ManagerTests.Install(handler);

            Assert.False(SpcfExceptionManager.HandleException(new ArgumentException("beep")));
        }
    }
}
