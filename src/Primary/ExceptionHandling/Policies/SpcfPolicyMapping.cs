/*
 * Ties a policy name to a filter collection and answers whether an exception matches, leaving the
 * decision to that collection. The parameterless factory leaves the name null, but the setter
 * refuses null or empty names.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;


namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies {

	public class SpcfPolicyMapping {
		private String mPolicyName;
		protected SpcfExceptionFilters mFilters = SpcfExceptionFilters.CreateInstance();


		protected SpcfPolicyMapping(String policyName) {
			this.mPolicyName = policyName;
		}


		public static SpcfPolicyMapping CreateInstance() {
                        return new SpcfPolicyMapping(null);
                }

                public static SpcfPolicyMapping CreateInstance(string policyName)
                {
                        return new SpcfPolicyMapping(policyName);
                }


		public virtual void AddFilter(ISpcfExceptionFilter filter) {
			SpcfParamValidator.CheckIsNotNull(filter, "filter");

			mFilters.Add(filter);
		}


		public virtual bool ShouldHandle(Exception ex) {
			SpcfParamValidator.CheckIsNotNull(ex, "ex");

			// How several filters combine, and what an empty collection answers, is decided by
			// SpcfExceptionFilters alone.
			return mFilters.ShouldHandle(ex);
		}


		public virtual String PolicyName{
			get {
				return mPolicyName;
			}
			set {
				SpcfParamValidator.CheckIsNotNullOrEmptyString(value, "val");
				mPolicyName = value;
			}
		}
				
		
		public virtual ISpcfIterator<ISpcfExceptionFilter> Filters{
			get {
				return mFilters.Filters;
			}

		}


	}

}
