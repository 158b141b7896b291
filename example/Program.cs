/*
 * Builds a configuration of two policies and two mappings and installs it. It then passes three
 * exceptions through Handle, which prints either the flag HandleException returns or the exception
 * it throws. One mapping picks an exception by type and the other by message text, and the inputs
 * are chosen so that each of the first two hits one mapping and the third hits neither.
 */
using System;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling;

namespace ExceptionHandling.Example
{
    /// <summary>
    /// Configures the exception manager from XML and hands it three exceptions: one it replaces,
    /// one it suppresses and one that no mapping takes.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Each PolicyMapping names its policy through the PolicyName value, so the names in both
        /// sections must agree; both filters turn a match into Accept and no match into Reject.
        /// </summary>
        private const string sConfigurationXml =
            "<ExceptionManager>" +
            "  <Policy>" +
            "    <PolicyName Value='LogAndReplace'/>" +
            "    <Handler Type='SpcfLogHandler'><LoggerName Value='Example'/></Handler>" +
            "    <Handler Type='SpcfReplaceHandler'>" +
            "      <ReplaceType Value='System.InvalidOperationException'/>" +
            "      <ReplaceMessage Value='The request could not be completed.'/>" +
            "    </Handler>" +
            "  </Policy>" +
            "  <Policy>" +
            "    <PolicyName Value='Ignore'/>" +
            "    <Handler Type='SpcfSuppressHandler'/>" +
            "  </Policy>" +
            "  <PolicyMapping>" +
            "    <PolicyName Value='LogAndReplace'/>" +
            "    <Filter Type='SpcfTypeExceptionFilter'>" +
            "      <TargetedType Value='System.ArgumentException'/>" +
            "      <OnMatch Value='Accept'/><OnNoMatch Value='Reject'/>" +
            "    </Filter>" +
            "  </PolicyMapping>" +
            "  <PolicyMapping>" +
            "    <PolicyName Value='Ignore'/>" +
            "    <Filter Type='SpcfMessageSubstringFilter'>" +
            "      <MessageSubstring Value='ignore'/><CaseSensitive Value='false'/>" +
            "      <OnMatch Value='Accept'/><OnNoMatch Value='Reject'/>" +
            "    </Filter>" +
            "  </PolicyMapping>" +
            "</ExceptionManager>";

        public static void Main()
        {
            SpcfExceptionManager.ConfigurationXml = sConfigurationXml;

            Handle(new ArgumentException("The customer name is missing."));
            // FormatException is not an ArgumentException, but its message holds "Ignore", which
            // matches the substring "ignore" because CaseSensitive is false.
            Handle(new FormatException("Ignore this malformed line."));
            // Neither the type filter nor the substring filter matches this exception.
            Handle(new TimeoutException("The server did not answer."));
        }

        private static void Handle(Exception ex)
        {
            try
            {
                bool rethrow = SpcfExceptionManager.HandleException(ex);
                Console.WriteLine(ex.GetType().Name + ": rethrow " + rethrow);
            }
            catch (Exception replacement)
            {
                // Any exception from the try block lands here and is printed as a replacement,
                // including faults in the configuration itself.
                Console.WriteLine(ex.GetType().Name + ": replaced by " + replacement.GetType().Name +
                                  " (" + replacement.Message + ")");
            }
        }
    }
}
