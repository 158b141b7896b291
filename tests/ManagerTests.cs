/*
 * Tests the global SpcfExceptionManager end to end: configuring it from an XML string, in code, or
 * from a configuration source; routing exceptions to policies through filter mappings; running a
 * named policy; and falling back to default handling when nothing is configured or matched. It
 * also checks precedence between handler recommendations and that duplicate mapping names are
 * refused. The static helpers here are shared with the other test classes.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;
using Intuit.Jalrato.Foundations.Primary.Config;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies;
using Xunit;

namespace ExceptionHandling.Tests
{
    public class ManagerTests : StaticStateReset
    {
        /// <summary>
        /// Logged whenever the manager falls back to default handling.
        /// </summary>
        private const string DefaultWarning = "Reverting to default behavior";

        /// <summary>
        /// The manager's members: ArgumentException is replaced, a message holding "quiet" is
        /// suppressed.
        /// </summary>
        private const string Members =
            "<Policy><PolicyName Value='Replace'/>" +
            "  <Handler Type='SpcfReplaceHandler'>" +
            "    <ReplaceType Value='System.InvalidOperationException'/><ReplaceMessage Value='replaced'/>" +
            "  </Handler></Policy>" +
            "<Policy><PolicyName Value='Quiet'/><Handler Type='SpcfSuppressHandler'/></Policy>" +
            "<PolicyMapping><PolicyName Value='Replace'/>" +
            "  <Filter Type='SpcfTypeExceptionFilter'><TargetedType Value='System.ArgumentException'/>" +
            "    <OnMatch Value='Accept'/><OnNoMatch Value='Reject'/></Filter></PolicyMapping>" +
            "<PolicyMapping><PolicyName Value='Quiet'/>" +
            "  <Filter Type='SpcfMessageSubstringFilter'><MessageSubstring Value='quiet'/>" +
            "    <OnMatch Value='Accept'/><OnNoMatch Value='Reject'/></Filter></PolicyMapping>";

        /// <summary>
        /// Filters and handlers take SpcfClass, not Type, so the Type is wrapped in an instance
        /// made by the factory.
        /// </summary>
        internal static SpcfClass ClassOf(Type type)
        {
            SpcfClass clazz = SpcfFactory.Instance.CreateClass();
            clazz.EncapsulatedClassType = type;
            return clazz;
        }

        /// <summary>
        /// Accepts the type and its subclasses and rejects everything else, so only matching
        /// exceptions reach the mapped policy.
        /// </summary>
        internal static SpcfTypeExceptionFilter TypeFilter(Type type)
        {
            SpcfTypeExceptionFilter filter = SpcfTypeExceptionFilter.CreateInstance();
            filter.AddTargetedType(ClassOf(type));
            filter.OnMatch = SpcfFilterDecision.Accept;
            filter.OnNoMatch = SpcfFilterDecision.Reject;
            return filter;
        }

        internal static SpcfReplaceHandler ReplaceHandler(string message)
        {
            SpcfReplaceHandler handler = SpcfReplaceHandler.CreateInstance();
            handler.ReplaceType = ClassOf(typeof(InvalidOperationException));
            handler.ReplaceMessage = message;
            return handler;
        }

        /// <summary>
        /// A manager holding one policy of the given handlers, mapped for ArgumentException.
        /// </summary>
        internal static SpcfExceptionManager Install(params ISpcfExceptionHandler[] handlers)
        {
            // Replaces the global Instance on every call, so each Install discards the previous
            // manager and its policies.
            SpcfExceptionManager manager = SpcfExceptionManager.CreateUnconfiguredInstance();
            SpcfPolicy policy = SpcfPolicy.CreateInstance("Policy");
            foreach (ISpcfExceptionHandler handler in handlers)
            {
                policy.AddHandler(handler);
            }
            manager.AddPolicy(policy);
            // No AddPolicyMapping call comes first; the tests built on Install rely on this filter
            // putting the "Policy" mapping into effect.
            manager.AddFilterToPolicyMapping("Policy", TypeFilter(typeof(ArgumentException)));
            SpcfExceptionManager.Instance = manager;
            return manager;
        }

        [Fact]
        public void XmlConfigurationReplacesAndSuppresses()
        {
            // Setting the XML configures the manager from the ExceptionManager element inside
            // Root.
            SpcfExceptionManager.ConfigurationXml = "<Root><ExceptionManager>" + Members + "</ExceptionManager></Root>";

            InvalidOperationException replacement = Assert.Throws<InvalidOperationException>(
                () => SpcfExceptionManager.HandleException(new ArgumentException("bad")));
            Assert.Equal("replaced", replacement.Message);
            // A plain Exception is rejected by the Replace mapping's type filter, and "keep quiet"
            // is accepted by the Quiet mapping, so it is suppressed.
            Assert.False(SpcfExceptionManager.HandleException(new Exception("keep quiet")));
        }

        [Fact]
        public void ConfigurationInCodeIsUsedOnceSetAsInstance()
        {
            SpcfExceptionManager manager = SpcfExceptionManager.CreateUnconfiguredInstance();
            SpcfPolicy policy = SpcfPolicy.CreateInstance("Replace");
            policy.AddHandler(ReplaceHandler("from code"));
            manager.AddPolicy(policy);
            manager.AddPolicyMapping(SpcfPolicyMapping.CreateInstance("Replace"));
            manager.AddFilterToPolicyMapping("Replace", TypeFilter(typeof(ArgumentException)));
            // The manager built in code takes effect only once it is assigned to Instance.
            SpcfExceptionManager.Instance = manager;

            Exception replacement = Assert.Throws<InvalidOperationException>(
                () => SpcfExceptionManager.HandleException(new ArgumentNullException("name")));
            Assert.Equal("from code", replacement.Message);
            // No mapping accepts a FormatException, so default handling asks for a rethrow.
            Assert.True(SpcfExceptionManager.HandleException(new FormatException("not mapped")));
        }

        [Fact]
        public void NamedPolicyRunsWhateverTheMappingsSay()
        {
            Install(SpcfSuppressHandler.CreateInstance());

            // Naming the policy runs it even though FormatException is unmapped, and no fallback
            // warning is logged.
            Assert.False(SpcfExceptionManager.HandleException(new FormatException("unmapped"), "Policy"));
            Assert.DoesNotContain(DefaultWarning, mError.ToString());

            // An unknown policy name falls back to default handling, even though the exception is
            // mapped.
            Assert.True(SpcfExceptionManager.HandleException(new ArgumentException("mapped"), "Unknown"));
            Assert.Contains(DefaultWarning, mError.ToString());
        }

        [Fact]
        public void DefaultHandlingLogsTheReportAndAsksForRethrow()
        {
            // With nothing configured, a warning is logged and the report is logged at Error under
            // the "root" logger, and the result asks for a rethrow.
            Assert.True(SpcfExceptionManager.HandleException(new TimeoutException("no configuration")));
            Assert.Contains("[Warn] root: Failed to configure exception handling system", mError.ToString());
            Assert.Contains("[Error] root: An exception of type System.TimeoutException occurred.", mError.ToString());
            Assert.Contains("Message: no configuration", mError.ToString());

            Install(SpcfSuppressHandler.CreateInstance());
            // A configured manager with no mapping for the exception still uses default handling.
            Assert.True(SpcfExceptionManager.HandleException(new TimeoutException("no mapping")));
            Assert.Contains("Message: no mapping", mError.ToString());
        }

        [Fact]
        public void ConfigurationSourceConfiguresTheManagerAndTheInternalFlags()
        {
            Assert.False(SpcfExceptionManager.IsConfigured());
            SpcfConfigurationManager source = SpcfConfigurationManager.CreateInstance();
            // Both settings are stored as strings in one section: the policy XML, and "true" for
            // the internal-exception flag.
            source.SetValue("SpcfExceptionHandling-2", "PlatformSpecificExceptionHandlingXml", "<Config>" + Members + "</Config>");
            source.SetValue("SpcfExceptionHandling-2", "SPCFExceptionHandlingThrowInternalExceptions", "true");

            // Assigning the source both configures the manager and sets the internal flag.
            SpcfExceptionManager.ConfigurationViaManager = source;

            Assert.True(SpcfExceptionManager.IsConfigured());
            Assert.NotNull(SpcfExceptionManager.Configuration);
            Assert.False(SpcfExceptionManager.HandleException(new Exception("quiet please")));
            Assert.True(SpcfInternalExceptionManager.ThrowInternalExceptions);

            SpcfExceptionManager.Configuration = source.GetConfiguration("Other");
            // Nothing was stored under "Other" here, so handling with that configuration throws
            // SpcfNullReferenceException.
            Assert.Throws<SpcfNullReferenceException>(() => SpcfExceptionManager.HandleException(new Exception("quiet")));
        }

        [Fact]
        public void RecommendationPrecedenceAcrossHandlers()
        {
            SpcfLogHandler after = SpcfLogHandler.CreateInstance();
            after.LoggerName = "AfterSuppress";
            // Suppress comes first and ends the chain, so the replace handler never throws and the
            // later log handler never logs.
            Install(SpcfSuppressHandler.CreateInstance(), ReplaceHandler("never"), after);
            Assert.False(SpcfExceptionManager.HandleException(new ArgumentException("suppressed")));
            Assert.DoesNotContain("AfterSuppress", mError.ToString());

            Install(ReplaceHandler("swallowed"), SpcfNotifySwallowHandler.CreateInstance());
            // A NotifySwallow later in the chain outweighs the earlier replacement: nothing is
            // thrown and the result is false.
            Assert.False(SpcfExceptionManager.HandleException(new ArgumentException("swallow beats throw")));

            Install(SpcfNotifyRethrowHandler.CreateInstance(), ReplaceHandler("thrown"));
            // A replacement outweighs an earlier NotifyRethrow, so the replacement is thrown.
            Assert.Throws<InvalidOperationException>(() => SpcfExceptionManager.HandleException(new ArgumentException("throw beats rethrow")));
        }

        [Fact]
        public void DuplicateMappingNameIsRefused()
        {
            SpcfExceptionManager manager = SpcfExceptionManager.CreateUnconfiguredInstance();
            manager.AddPolicyMapping(SpcfPolicyMapping.CreateInstance("Same"));

            SpcfDuplicatePolicyMappingException ex = Assert.Throws<SpcfDuplicatePolicyMappingException>(
                () => manager.AddPolicyMapping(SpcfPolicyMapping.CreateInstance("Same")));
            Assert.Contains("Same", ex.Message);
            // The refusal names the duplicate and carries the DuplicatePolicyMapping error id.
            Assert.Equal(SpcfExceptionHandlingErrorEnum.DuplicatePolicyMapping.Id, ex.ErrorId);
        }

        [Fact]
        public void FailedConfigurationFallsBackToDefaultHandling()
        {
            // The unknown member aborts the load, so the whole configuration is dropped, and the
            // ArgumentException gets default handling instead of replacement.
            SpcfExceptionManager.ConfigurationXml = "<ExceptionManager><Unknown Value='1'/>" + Members + "</ExceptionManager>";

            Assert.True(SpcfExceptionManager.HandleException(new ArgumentException("not replaced")));
            Assert.Contains(DefaultWarning, mError.ToString());
            Assert.Contains("Failed to find a member Unknown", mError.ToString());
        }
    }
}
