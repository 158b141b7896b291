/*
 * Carries the outcome of handling an exception: the exception to act on and the post-handling
 * action chosen for it. CreateInstance builds the concrete subclass and initializes it. Update
 * merges a later recommendation into this one. PerformAction tells the caller whether the
 * exception should continue on.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;
using Intuit.Jalrato.Foundations.Primary.Logging;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Portability.Collections;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers{
	abstract public class SpcfExceptionRecommendation {
        /// <summary>
        /// Internal, so code in the same assembly can set the action directly and skip the null
        /// check in the setter.
        /// </summary>
        internal SpcfPostHandlingAction mPostHandlingAction;
		private Exception mHandledException;
    
		protected SpcfExceptionRecommendation() {}

		/// <summary>
		/// A null handledException is accepted; only the action has to be non-null.
		/// </summary>
		protected virtual void Initialize(Exception handledException, SpcfPostHandlingAction postHandlingAction) {
			SpcfParamValidator.CheckIsNotNull(postHandlingAction, "postHandlingAction");
			this.mHandledException = handledException;
			this.mPostHandlingAction = postHandlingAction;
		}

		public static SpcfExceptionRecommendation CreateInstance(Exception handledException, SpcfPostHandlingAction postHandlingAction) {
			SpcfParamValidator.CheckIsNotNull(postHandlingAction, "postHandlingAction");
            SpcfExceptionRecommendation instance = new PrimarySpecific.ExceptionHandling.Handlers.SpcfExceptionRecommendationImpl();
            instance.Initialize(handledException, postHandlingAction);
			return instance;
		}
        
		public abstract void ThrowNewException();

        public virtual void Update(SpcfExceptionRecommendation newRecommendation) {
            SpcfParamValidator.CheckIsNotNull(newRecommendation, "newRecommendation");
            // The newer exception always replaces the current one, even when its action loses
            // precedence; the action kept is the one DeterminePriorityPrecedence ranks higher, so
            // Suppress from either side beats NotifyRethrow.
            this.HandledException = newRecommendation.HandledException;
			PostHandlingAction = SpcfPostHandlingAction.DeterminePriorityPrecedence(newRecommendation.PostHandlingAction, mPostHandlingAction);
		}
		
		/// <summary>
		/// Returns false for Suppress and NotifySwallow and true for the other actions; for
		/// ThrowNewException it first calls the subclass's ThrowNewException, and if that call
		/// throws, no value is returned.
		/// </summary>
		public virtual bool PerformAction() {
            SpcfPostHandlingAction act = PostHandlingAction;
			if (act == SpcfPostHandlingAction.Suppress){
				return false;
			}else if (act == SpcfPostHandlingAction.NotifySwallow){
				return false;
			}else if (act == SpcfPostHandlingAction.ThrowNewException){
                ThrowNewException();
                return true;
			}else if (act == SpcfPostHandlingAction.NotifyRethrow) {
                return true;
			}else if (act == SpcfPostHandlingAction.NoRecommendation) {
				return true;
			}
            throw new SpcfArgumentOutOfRangeException("PostHandlingAction",
                                                        act.ToString());
		}

		/// <summary>
		/// Specify a post handling action.
		/// </summary>
		/// <param name="action">The action</param>
		/// <returns>void</returns>
		/// <exception cref="SpcfNullReferenceException" />
        public virtual SpcfPostHandlingAction PostHandlingAction {
            get { return mPostHandlingAction; }
			set{
				SpcfParamValidator.CheckIsNotNull(value, "val");
				this.mPostHandlingAction = value;
			}
		}

		/// <summary>
		/// Access method that sets handledException
		/// </summary>
		/// <param name="ex">The exception to handle</param>
		/// <returns>void</returns>
		public virtual Exception HandledException {
            get { return mHandledException; }
		    set { mHandledException = value;	}
		}
	}
}
