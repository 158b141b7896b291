using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers{
	/// <summary>
    /// The SpcfExceptionHandler interface provides the blue print for all JALRATO Exception Handling
    /// implementations that will handle a .Net SpcfException or a ManagedException.
	/// </summary>
	public abstract class SpcfExceptionHandler : ISpcfExceptionHandler{
		/// <summary>
		/// Public field, so callers can change the filter set without going through AddFilter.
		/// </summary>
		public SpcfExceptionFilters mFilters =  SpcfExceptionFilters.CreateInstance();
		private Exception mOriginalException;
		private SpcfPostHandlingAction mPostHandlingAction = SpcfPostHandlingAction.NoRecommendation;
		
		protected SpcfExceptionHandler() {}

		/// <summary>
		/// The default postHandlingAction is going to be NoRecommendation
		/// </summary>
        protected SpcfExceptionHandler(SpcfPostHandlingAction postHandlingAction){
			SpcfParamValidator.CheckIsNotNull(postHandlingAction,"postHandlingAction");
			mPostHandlingAction = postHandlingAction;
		}

		/// <summary>
		/// This method registers an SpcfExceptionFilter
		/// </summary>
		/// <param name="filter">The filter</param>
		/// <returns>void</returns>
		/// <exception cref="SpcfNullReferenceException" />
        public virtual void AddFilter(ISpcfExceptionFilter filter){
			SpcfParamValidator.CheckIsNotNull(filter,"filter");
			mFilters.Add(filter);
		}

		/// <summary>
		/// This method actually handles the exception in its own custom way and
		/// determines whether an exception should be rethrown or swallowed.
		/// </summary>
		/// <param name="ex">The exception</param>
        /// <returns>SpcfExceptionRecommendation</returns>
		/// <exception cref="SpcfNullReferenceException" />
        public virtual SpcfExceptionRecommendation HandleException(Exception ex){
			SpcfParamValidator.CheckIsNotNull(ex,"ex");
			// Filtered-out exceptions come back unchanged with NoRecommendation, so they do not
			// override actions set by other handlers.
			if (mFilters.ShouldHandle(ex)){
				return DoHandleException(ex);
			}
            return SpcfExceptionRecommendation.CreateInstance(ex, SpcfPostHandlingAction.NoRecommendation);
		}

		/// <summary>
		/// Returns a list of the SpcfExceptionFilters that are on this handler.
		/// </summary>
		/// <returns>The list of registered filters</returns>
		public virtual ISpcfIterator<ISpcfExceptionFilter> Filters{
			get { return mFilters.Filters; }
		}

		/// <summary>
		/// Specify a post handling action.
		/// </summary>
		/// <param name="action">The action</param>
		/// <returns>void</returns>
		/// <exception cref="SpcfNullReferenceException" />
        public virtual SpcfPostHandlingAction PostHandlingAction{
            get { return mPostHandlingAction; }
			set {
		        SpcfParamValidator.CheckIsNotNull(value,"val");
				mPostHandlingAction = value;
		    }
		}
		
		/// <summary>
		/// Access method that sets originalException
		/// </summary>
		/// <param name="ex">The exception to handle</param>
		/// <returns>void</returns>
		/// <exception cref="SpcfNullReferenceException" />
		public virtual Exception OriginalException{
            // Only subclasses can read it; it is never set by HandleException itself.
            protected get { return mOriginalException; }
			set{
				SpcfParamValidator.CheckIsNotNull(value,"ex");
				mOriginalException = value;
			}
		}
		
		/// <summary>
		/// This method is defined by each implementation in a protected scope.
		/// </summary>
        /// <returns>SpcfExceptionRecommendation</returns>
        protected abstract SpcfExceptionRecommendation DoHandleException(Exception ex);
	}
}
