/*
 * Declares an abstract text formatter whose only public entry point of its own is the
 * CreateInstance factory, which returns an SpcfExceptionTextFormatterImpl. Formatting comes from
 * the inherited FormatException, which validates the exception and then calls that
 * implementation's DoFormatException.
 */
using Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;
using Intuit.Jalrato.Foundations.Portability.Util;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions
{
	public abstract class SpcfExceptionTextFormatter : SpcfExceptionFormatter
	{

        protected SpcfExceptionTextFormatter()
        {}


        /// <summary>
        /// Creates a new instance of the SpcfExceptionTextFormatter class.
        /// </summary>
        /// <returns>Returns an SpcfExceptionTextFormatter object.</returns>
        //@JALRATO_review
        public static SpcfExceptionTextFormatter CreateInstance()
        {
            // Each call builds a new object; no instance is cached or shared between callers.
            return new SpcfExceptionTextFormatterImpl();
        }


       
	}
}
