/*
 * Runs an exception through the handlers in the order they were added and merges their answers
 * into one recommendation. Each handler gets the original exception plus the exception currently
 * held by the running recommendation. A later handler can therefore act on a replacement produced
 * by an earlier one.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies {

	public class SpcfPolicy : ISpcfPolicy{
		private String mPolicyName;
		protected SpcfArrayList<ISpcfExceptionHandler> mHandlers = SpcfFactory.Instance.CreateArrayList<ISpcfExceptionHandler>();


		protected SpcfPolicy(String policyName) {
			this.mPolicyName = policyName;
		}


		public static SpcfPolicy CreateInstance() {
                return new SpcfPolicy(null);
                }

                public static SpcfPolicy CreateInstance(string policyName)
                {
                        return new SpcfPolicy(policyName);
                }


		public virtual SpcfExceptionRecommendation HandleException(Exception ex) {
			SpcfParamValidator.CheckIsNotNull(ex, "ex");

			// Starting value; with no handlers, this recommendation is returned as is.
			SpcfExceptionRecommendation recommendation = SpcfExceptionRecommendation.CreateInstance(ex, SpcfPostHandlingAction.NoRecommendation);

			ISpcfIterator<ISpcfExceptionHandler> itr = mHandlers.Iterator;
			while (itr.HasNext()) {
				try {
					ISpcfExceptionHandler handler = itr.Next();
					handler.OriginalException = ex;
					
					SpcfExceptionRecommendation recommendedNow = handler.HandleException(recommendation.HandledException);
					recommendation.Update(recommendedNow);

					// Once the merged action is Suppress, the loop stops and any remaining
					// handlers are skipped.
					if (recommendation.PostHandlingAction.Equals(SpcfPostHandlingAction.Suppress)) {
						break;
					}

				}

				catch(Exception exHand) {
					// A failing handler goes to the internal exception manager and is rethrown
					// only if it returns true; otherwise the next handler runs.
					if (SpcfInternalExceptionManager.HandleInternalException(exHand)) {
						throw;
					}

				}
			}


			return recommendation;
		}


		public virtual void AddHandler(ISpcfExceptionHandler handler) {
			SpcfParamValidator.CheckIsNotNull(handler, "handler");

			mHandlers.Add(handler);	
		}


		public virtual ISpcfIterator<ISpcfExceptionHandler> Handlers {
			get {
				return mHandlers.Iterator;
			}

		}


                public virtual String PolicyName {
			get {
				return mPolicyName;
			}
			set {
				SpcfParamValidator.CheckIsNotNullOrEmptyString(value, "val");	
				mPolicyName = value;
			}

		}

	}

}
