using System;
using Intuit.Jalrato.Foundations.Portability;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers{
	/// <summary>
	/// This class represents an implementation of ISpcfExceptionHandler that is more of a
	/// notification handler rather than one that will take any action around the existing exception
	/// that is passed.
	/// </summary>
	public class SpcfNotifySwallowHandler : SpcfExceptionHandler {
        public static SpcfNotifySwallowHandler CreateInstance() {
            return new SpcfNotifySwallowHandler();
        }

        /// <summary>
        /// Fixes the default action to NotifySwallow; setting PostHandlingAction still overrides
        /// it.
        /// </summary>
        protected SpcfNotifySwallowHandler() : base(SpcfPostHandlingAction.NotifySwallow){}

		/// <summary>
		/// Overrides SpcfExceptionHandler.doHandleException()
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
