using System;
using Intuit.Jalrato.Foundations.Portability;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers{
	/// <summary>
	/// The SpcfSuppressHandler class represents an implementation
	/// of ISpcfExceptionHandler that silences an exception. After
	/// determining a match on a particular exception, it is actually
	/// just left alone, like a "no-op".
	/// </summary>
	public class SpcfSuppressHandler : SpcfExceptionHandler {
        public static SpcfSuppressHandler CreateInstance() {
            return new SpcfSuppressHandler();
        }

        /// <summary>
        /// Fixes the default action to Suppress; setting PostHandlingAction still overrides it.
        /// </summary>
        protected SpcfSuppressHandler() : base(SpcfPostHandlingAction.Suppress){}

		/// <summary>
		/// Overrides SpcfExceptionHandler.doHandleException().
		/// </summary>
		/// <param name="exception">The exception to handle</param>
        /// <returns>SpcfExceptionRecommendation</returns>
		/// <exception cref="SpcfNullReferenceException" />
		protected override SpcfExceptionRecommendation DoHandleException(Exception exception){
			SpcfParamValidator.CheckIsNotNull(exception,"exception");
            return SpcfExceptionRecommendation.CreateInstance(exception, PostHandlingAction);
		}
	}
}
