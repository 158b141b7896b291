using System;

using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;
using Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions
{
	/// <summary>
	/// Helpers for exception inspection; CreateInstance provides the default implementation.
	/// </summary>
	public abstract class SpcfExceptionUtility
	{

	    protected SpcfExceptionUtility()
        {}


        /// <summary>
        /// Factory method.
        /// </summary>
        /// <returns>a new instance of the default SpcfExceptionUtility</returns>
        public static SpcfExceptionUtility CreateInstance()
        {
            return new SpcfExceptionUtilityImpl();
        }

        public abstract string GetExceptionThrowerClassName(System.Exception ex);

        /// <summary>
        /// Builds the trace of operational ids of the exception and its inner exceptions, joined by "-".
        /// An exception that is not an ISpcfException ends the trace with "J" on the Java platform
        /// or "W" otherwise.
        /// </summary>
        /// <param name="ex">an exception</param>
        /// <returns>the operational id trace of the exception</returns>
        public static string GetOperationalIdTrace(System.Exception ex)
        {
            // Recursion stops at the first exception in the chain that is not an ISpcfException.
            if (!(ex is ISpcfException))
            {
                // A non-sierra exception carries no operational id,
                // so it is marked with the current platform.
                if (SpcfSystem.IsJavaPlatform())
                {
                    return "J"; // java
                }
                
                return "W";
            }
           
            ISpcfException sierraException = (ISpcfException)(ex);
            string innerTrace = null;
            // Example: A(id "10") wrapping B(id "20") wrapping a plain exception on .NET gives
            // "10-20-W".
            if (ex.InnerException != null)
            {
                innerTrace = GetOperationalIdTrace(ex.InnerException);
            }

            // The inner trace is null only when there is no inner exception. Since the
            // non-ISpcfException branch always returns a marker, the chain always ends in one of
            // "J" or "W" unless the innermost exception implements ISpcfException.
            if (innerTrace == null)
            {
                return sierraException.OperationalId;
            }
            
            return sierraException.OperationalId + "-" + innerTrace;
        }
	}
}
