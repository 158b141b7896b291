/*
 * Acts as the base for exception formatters. The public FormatException rejects a null exception
 * through SpcfParamValidator and then returns whatever string the subclass's DoFormatException
 * produces. Subclasses therefore receive only non-null exceptions, unless they override
 * FormatException itself.
 */
using System;

using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;
using Intuit.Jalrato.Foundations.Portability.Util;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions
{
	public abstract class SpcfExceptionFormatter : ISpcfExceptionFormatter
	{

	    protected SpcfExceptionFormatter()
        {}


        public virtual string FormatException(System.Exception ex)
        {
            SpcfParamValidator.CheckIsNotNull(ex, "ex");

            return DoFormatException(ex);
        }

        protected abstract string DoFormatException(System.Exception ex);


	}
}
