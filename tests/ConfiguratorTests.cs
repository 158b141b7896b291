/*
 * Exercises SpcfDomConfigurator.LoadXml, which sets an object's members from the child elements of
 * an XML element. A Value attribute is converted to the member's type, a Type attribute builds a
 * new object that is configured from its own children, and an optional element name picks which
 * element supplies the settings. Faults either abort the load or, when
 * SpcfInternalExceptionManager.AbortConfigurationOnError is off, are logged to mError while the
 * remaining siblings are still applied.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;
using Xunit;

namespace ExceptionHandling.Tests
{
    public class ConfiguratorTests : StaticStateReset
    {
        [Fact]
        public void ValueAttributesAreConvertedToTheMemberType()
        {
            Settings target = new Settings();
            // Each child element names a member of Settings. "friday" becomes DayOfWeek.Friday,
            // which shows the enum parse ignores case; "accept", "NotifySwallow", "InnerMost" and
            // "warn" map onto the library's own value classes.
            SpcfDomConfigurator.LoadXml(target,
                "<Settings><Name Value='orders'/><Enabled Value='True'/><Count Value='42'/><Day Value='friday'/>" +
                "<Decision Value='accept'/><Action Value='NotifySwallow'/><SearchIn Value='InnerMost'/>" +
                "<Priority Value='warn'/><Kind Value='System.FormatException'/><Clazz Value='System.ArgumentException'/></Settings>");

            Assert.Equal("orders", target.Name);
            Assert.True(target.Enabled);
            Assert.Equal(42, target.Count);
            Assert.Equal(DayOfWeek.Friday, target.Day);
            // Assert.Same is used because the converter returns the shared static value object
            // itself, not an equal copy.
            Assert.Same(SpcfFilterDecision.Accept, target.Decision);
            Assert.Same(SpcfPostHandlingAction.NotifySwallow, target.Action);
            Assert.Same(SpcfSubStringFilterSearchOption.InnerMost, target.SearchIn);
            Assert.Same(SpcfPriority.Warn, target.Priority);
            Assert.Equal(typeof(FormatException), target.Kind);
            // Clazz is an SpcfClass, so the type name is wrapped and the Type is read back through
            // EncapsulatedClassType.
            Assert.Equal(typeof(ArgumentException), target.Clazz.EncapsulatedClassType);
        }

        [Fact]
        public void NamedElementConfiguresALibraryHandler()
        {
            SpcfLogHandler handler = SpcfLogHandler.CreateInstance();
            // The last argument picks the element named "Wanted", so the LoggerName under "Other"
            // is never applied. The short name SpcfErrorIdFilter resolves to the library's filter
            // class.
            SpcfDomConfigurator.LoadXml(handler,
                "<Root><Other><LoggerName Value='wrong'/></Other>" +
                "<Wanted><LoggerName Value='Audit'/><PostHandlingAction Value='Suppress'/>" +
                "<Filter Type='SpcfErrorIdFilter'><ErrorId Value='5'/><OnMatch Value='Reject'/></Filter></Wanted></Root>",
                "Wanted");

            Assert.Equal("Audit", handler.LoggerName);
            Assert.Same(SpcfPostHandlingAction.Suppress, handler.PostHandlingAction);
            // The filter matches ErrorId 5 and its OnMatch is Reject, so the handler does not act
            // and gives NoRecommendation instead of its configured Suppress.
            Assert.Same(SpcfPostHandlingAction.NoRecommendation,
                        handler.HandleException(new TestSpcfException("five") { ErrorId = 5 }).PostHandlingAction);
        }

        [Fact]
        public void TypeAttributeBuildsTheMemberWhereverItIsFound()
        {
            // Full name and file location feed the AssemblyName and AssemblyFileName ways of
            // locating the type below; PartialAssemblyName uses a short name instead.
            string assembly = typeof(Settings).Assembly.FullName;
            string file = typeof(Settings).Assembly.Location;
            Settings target = new Settings();
            // Repeated Handler and Child elements are each built and appended, not overwritten.
            // The last Child uses a differently cased, dotted name that still resolves to
            // Settings, as its "java" entry shows.
            SpcfDomConfigurator.LoadXml(target,
                "<Settings>" +
                "<Handler Type='SpcfLogHandler'><LoggerName Value='short'/></Handler>" +
                "<Handler Type='" + typeof(SpcfSuppressHandler).FullName + "'/>" +
                "<Clazz Type='System.TimeoutException'/>" +
                "<Child Type='ExceptionHandling.Tests.Settings' AssemblyName='" + assembly + "'><Name Value='full'/></Child>" +
                "<Child Type='ExceptionHandling.Tests.Settings' PartialAssemblyName='Tests'><Name Value='partial'/></Child>" +
                "<Child Type='ExceptionHandling.Tests.Settings' AssemblyFileName='" + file + "'><Name Value='file'/></Child>" +
                "<Child Type='com.exceptionHandling.tests.Settings' PartialAssemblyName='Tests'><Name Value='java'/></Child>" +
                "</Settings>");

            Assert.Equal("short", Assert.IsType<SpcfLogHandler>(target.Handlers[0]).LoggerName);
            Assert.IsType<SpcfSuppressHandler>(target.Handlers[1]);
            Assert.Equal(typeof(TimeoutException), target.Clazz.EncapsulatedClassType);
            // Children keeps document order: full, partial, file, java.
            Assert.Equal(new[] { "full", "partial", "file", "java" }, target.Children.ConvertAll(c => c.Name));
        }

        [Fact]
        public void FaultsAbortTheLoadByDefault()
        {
            Settings target = new Settings();
            // The unknown member aborts the load before the later Name element is reached, which
            // is why Name is still null at the end.
            Assert.Throws<SpcfFailedToFindMemberException>(
                () => SpcfDomConfigurator.LoadXml(target, "<S><Missing Value='1'/><Name Value='late'/></S>"));
            // Two elements named S are ambiguous and fail the same way as no element named T at
            // all.
            Assert.Throws<SpcfFailedToFindElementException>(
                () => SpcfDomConfigurator.LoadXml(target, "<R><S><Name Value='a'/></S><S><Name Value='b'/></S></R>", "S"));
            Assert.Throws<SpcfFailedToFindElementException>(
                () => SpcfDomConfigurator.LoadXml(target, "<R><S><Name Value='a'/></S></R>", "T"));
            Assert.Null(target.Name);
        }

        [Fact]
        public void WithoutAbortFaultsAreLoggedAndSiblingsApplied()
        {
            // With aborting off, each fault below is logged and skipped, and Name is still set.
            SpcfInternalExceptionManager.AbortConfigurationOnError = false;
            Settings target = new Settings();
            SpcfDomConfigurator.LoadXml(target,
                "<S><Missing Value='1'/><Priority Value='Urgent'/><Child Type='No.Such.Type'/><Name Value='kept'/></S>");

            Assert.Equal("kept", target.Name);
            // "Urgent" is not a priority, so the conversion fails and the member keeps its null.
            Assert.Null(target.Priority);
            Assert.Contains("Failed to find a member Missing", mError.ToString());
            Assert.Contains("Failed to convert Urgent for property Priority", mError.ToString());
            Assert.Contains("Failed to find type No.Such.Type", mError.ToString());

            // ThrowInternalExceptions makes the same fault throw even though
            // AbortConfigurationOnError is still false.
            SpcfInternalExceptionManager.ThrowInternalExceptions = true;
            Assert.Throws<SpcfFailedToFindMemberException>(
                () => SpcfDomConfigurator.LoadXml(target, "<S><Missing Value='1'/></S>"));
        }
    }
}
