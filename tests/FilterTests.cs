/*
 * Checks each exception filter's matching rule by hanging the filter on a NotifySwallow handler in
 * a one-handler policy; a NotifySwallow result means the filter accepted. The last test moves up a
 * level to filter chains on a manager's policy mapping, where the first filter that decides wins
 * and a chain with no decision lets the policy run.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies;
using Xunit;

namespace ExceptionHandling.Tests
{
    public class FilterTests : StaticStateReset
    {
        /// <summary>
        /// Whether a handler guarded by the filter (Accept on a match, Reject otherwise) acts on ex
        /// inside a policy.
        /// </summary>
        private static bool Handles(SpcfExceptionFilter filter, Exception ex)
        {
            // Both decisions are reset on every call, so a filter reused across calls always
            // accepts on a match and rejects otherwise, whatever the test set before.
            filter.OnMatch = SpcfFilterDecision.Accept;
            filter.OnNoMatch = SpcfFilterDecision.Reject;
            SpcfNotifySwallowHandler handler = SpcfNotifySwallowHandler.CreateInstance();
            handler.AddFilter(filter);
            return HandlerTests.RunPolicy(handler, ex).PostHandlingAction == SpcfPostHandlingAction.NotifySwallow;
        }

        [Fact]
        public void TypeFilterMatchesTheTypeAndItsSubclasses()
        {
            SpcfTypeExceptionFilter filter = SpcfTypeExceptionFilter.CreateInstance();
            // ClassOf wraps the Type in an SpcfClass, the form the filter takes.
            filter.AddTargetedType(ManagerTests.ClassOf(typeof(ArgumentException)));
            Assert.True(Handles(filter, new ArgumentException()));
            // ArgumentNullException derives from ArgumentException, so subclasses match too.
            Assert.True(Handles(filter, new ArgumentNullException()));
            Assert.False(Handles(filter, new FormatException()));
            // string is not an exception type, so the filter refuses it.
            Assert.Throws<SpcfArgumentOutOfRangeException>(() => filter.AddTargetedType(ManagerTests.ClassOf(typeof(string))));
        }

        [Fact]
        public void MessageSubstringFilterSearchesWhereItIsTold()
        {
            // Three links: "Outer text" outermost, "middle", and "Inner text" innermost.
            Exception chain = new Exception("Outer text", new Exception("middle", new Exception("Inner text")));
            SpcfMessageSubstringFilter filter = SpcfMessageSubstringFilter.CreateInstance();
            filter.MessageSubstring = "Inner";
            // With the default SearchIn, the innermost message is not searched, so "Inner" is
            // missed.
            Assert.False(Handles(filter, chain));
            filter.SearchIn = SpcfSubStringFilterSearchOption.InnerMost;
            Assert.True(Handles(filter, chain));

            filter.MessageSubstring = "middle";
            // InnerMost looks only at "Inner text", so "middle" is missed until All searches every
            // link.
            Assert.False(Handles(filter, chain));
            filter.SearchIn = SpcfSubStringFilterSearchOption.All;
            Assert.True(Handles(filter, chain));

            filter.MessageSubstring = "OUTER";
            // Matching is case-sensitive by default: "OUTER" does not match "Outer text" until
            // CaseSensitive is turned off.
            Assert.False(Handles(filter, chain));
            filter.CaseSensitive = false;
            Assert.True(Handles(filter, chain));
        }

        [Fact]
        public void IdFiltersMatchTheIdsOfAnSpcfException()
        {
            TestSpcfException ex = new TestSpcfException("ids") { ErrorId = 7, ModuleId = 8, OperationalId = "op-9", ArchitectureId = 10 };
            SpcfErrorIdFilter error = SpcfErrorIdFilter.CreateInstance();
            SpcfModuleIdFilter module = SpcfModuleIdFilter.CreateInstance();
            SpcfOperationalIdFilter operational = SpcfOperationalIdFilter.CreateInstance();
            SpcfArchitectureIdFilter architecture = SpcfArchitectureIdFilter.CreateInstance();
            // Each filter first holds only an id the exception lacks, so none of them match.
            error.AddErrorId(1);
            module.AddModuleId(1);
            operational.AddOperationalId("op-1");
            architecture.AddArchitectureId(1);
            SpcfExceptionFilter[] filters = { error, module, operational, architecture };
            foreach (SpcfExceptionFilter filter in filters)
            {
                Assert.False(Handles(filter, ex));
            }

            // The earlier non-matching ids stay in place, so a filter matches when any of its
            // listed ids equals the exception's.
            error.AddErrorId(7);
            module.AddModuleId(8);
            operational.AddOperationalId("op-9");
            architecture.AddArchitectureId(10);
            foreach (SpcfExceptionFilter filter in filters)
            {
                Assert.True(Handles(filter, ex));
                // An exception that is not an SPCF exception carries no ids and never matches.
                Assert.False(Handles(filter, new Exception("no ids")));
            }
        }

        [Fact]
        public void PriorityFiltersMatchOnePriorityOrAnInclusiveRange()
        {
            SpcfPriorityMatchFilter match = SpcfPriorityMatchFilter.CreateInstance();
            // A match filter with no Priority set does not match anything.
            Assert.False(Handles(match, new TestSpcfException("unset") { Priority = SpcfPriority.Warn }));
            // "WARN" parses to the same Warn value, so Parse ignores case.
            match.Priority = SpcfPriority.Parse("WARN");
            Assert.True(Handles(match, new TestSpcfException("warn") { Priority = SpcfPriority.Warn }));
            Assert.False(Handles(match, new TestSpcfException("error") { Priority = SpcfPriority.Error }));

            SpcfPriorityRangeFilter range = SpcfPriorityRangeFilter.CreateInstance();
            // Both bounds are inclusive: Warn and Error match, while Info below and Fatal above do
            // not, as does an exception with no priority.
            range.PriorityMin = SpcfPriority.Warn;
            range.PriorityMax = SpcfPriority.Error;
            Assert.False(Handles(range, new TestSpcfException("info") { Priority = SpcfPriority.Info }));
            Assert.True(Handles(range, new TestSpcfException("warn") { Priority = SpcfPriority.Warn }));
            Assert.True(Handles(range, new TestSpcfException("error") { Priority = SpcfPriority.Error }));
            Assert.False(Handles(range, new TestSpcfException("fatal") { Priority = SpcfPriority.Fatal }));
            Assert.False(Handles(range, new Exception("no priority")));
        }

        [Fact]
        public void MappingFilterChainFirstDecisionWinsAndNoDecisionAccepts()
        {
            // The manager's HandleException returns true when the caller should rethrow; the
            // Suppress handler makes it return false.
            SpcfExceptionManager manager = SpcfExceptionManager.CreateUnconfiguredInstance();
            SpcfPolicy policy = SpcfPolicy.CreateInstance("Quiet");
            policy.AddHandler(SpcfSuppressHandler.CreateInstance());
            manager.AddPolicy(policy);
            SpcfTypeExceptionFilter rejectArgument = SpcfTypeExceptionFilter.CreateInstance();
            rejectArgument.AddTargetedType(ManagerTests.ClassOf(typeof(ArgumentException)));
            rejectArgument.OnMatch = SpcfFilterDecision.Reject;
            SpcfMessageSubstringFilter acceptQuiet = SpcfMessageSubstringFilter.CreateInstance();
            acceptQuiet.MessageSubstring = "quiet";
            acceptQuiet.OnMatch = SpcfFilterDecision.Accept;
            acceptQuiet.OnNoMatch = SpcfFilterDecision.Parse("Neutral");
            // Filters on one mapping run in the order added.
            manager.AddFilterToPolicyMapping("Quiet", rejectArgument);
            manager.AddFilterToPolicyMapping("Quiet", acceptQuiet);
            SpcfExceptionManager.Instance = manager;

            // The ArgumentException matches rejectArgument, whose Reject decides first, so the
            // policy never runs and default handling asks for a rethrow.
            Assert.True(SpcfExceptionManager.HandleException(new ArgumentException("quiet")));
            // rejectArgument does not match and makes no decision; acceptQuiet then matches
            // "quiet", so Suppress runs and the result is false.
            Assert.False(SpcfExceptionManager.HandleException(new Exception("quiet")));
            // Neither filter decides: rejectArgument has no match and acceptQuiet answers Neutral.
            // With no decision the mapping accepts, so Suppress still runs and the result is
            // false.
            Assert.False(SpcfExceptionManager.HandleException(new Exception("loud")));
        }
    }
}
