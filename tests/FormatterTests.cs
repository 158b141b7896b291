/*
 * Checks that SpcfExceptionManager.FormatException reports every link of an exception chain, with
 * a Type and Message block per link plus the machine and target details.
 */
using System;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;
using Xunit;

namespace ExceptionHandling.Tests
{
    public class FormatterTests : StaticStateReset
    {
        [Fact]
        public void FormatExceptionReportsTheWholeChain()
        {
            InvalidOperationException inner = new InvalidOperationException("disk is full");
            SpcfLogFailedException outer = Thrown(new SpcfLogFailedException(inner));

            string report = SpcfExceptionManager.FormatException(outer);

            // The report opens with the heading for the outermost type; the Type lines for both
            // links follow further down.
            Assert.StartsWith("An exception of type " + typeof(SpcfLogFailedException).FullName, report);
            Assert.Contains("Type: " + typeof(SpcfLogFailedException).FullName, report);
            // The outer exception's message embeds the inner one's, so "disk is full" appears on
            // both Message lines.
            Assert.Contains("Message: Failed to log the exception: disk is full", report);
            Assert.Contains("Type: System.InvalidOperationException", report);
            Assert.Contains("Message: disk is full", report);
            Assert.Contains("OperationalIdTrace: 11-W", report);
            Assert.Contains("OperationalIdTrace: W", report);
            Assert.Contains("TargetClass: " + typeof(StaticStateReset).FullName, report);
            Assert.Contains("MachineName: ", report);
        }
    }
}
