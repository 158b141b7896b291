/*
 * Keeps policy mappings in insertion order and picks a policy name for an exception. Add by name
 * puts a filter for a known name into that mapping and gives a new name a fresh mapping.
 * TryFindAppropriatePolicy then returns the first name whose filters accept the exception, or null
 * if none do.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;


namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies {
	public class SpcfPolicyMappings {
		protected SpcfArrayList<SpcfPolicyMapping> mPolicyMappings = SpcfFactory.Instance.CreateArrayList<SpcfPolicyMapping>();


		protected SpcfPolicyMappings() {

		}

		public static SpcfPolicyMappings CreateInstance() {
			return new SpcfPolicyMappings();
		}



		public virtual void Add(SpcfPolicyMapping mapping) {
			SpcfParamValidator.CheckIsNotNull(mapping, "mapping");
			
			// Names must be unique: a second mapping with an existing name throws rather than
			// being merged. A mapping whose name is still null fails the lookup's null check.
			SpcfPolicyMapping found = TryFindPolicyMapping(mapping.PolicyName);

			if (found != null) {
				throw new SpcfDuplicatePolicyMappingException(mapping.PolicyName);
			}

			else {
				mPolicyMappings.Add(mapping);
			}

		}



		protected virtual SpcfPolicyMapping TryFindPolicyMapping(String policyName) {
			SpcfParamValidator.CheckIsNotNull(policyName, "policyName");

			ISpcfIterator<SpcfPolicyMapping> itr = mPolicyMappings.Iterator;
			while (itr.HasNext()) {
				SpcfPolicyMapping mapping = itr.Next();
				if (mapping.PolicyName.Equals(policyName) ) {
					return mapping;
				}
			}

			return null;
		}



		public virtual void Add(String policyName, ISpcfExceptionFilter filter) {
			SpcfParamValidator.CheckIsNotNull(filter, "filter");
			SpcfParamValidator.CheckIsNotNullOrEmptyString(policyName, "policyName");

			SpcfPolicyMapping found = TryFindPolicyMapping(policyName);


			if (found != null) {
				found.AddFilter(filter);
			}

			else {
				SpcfPolicyMapping addingMap = SpcfPolicyMapping.CreateInstance();
				addingMap.PolicyName = policyName;
				addingMap.AddFilter(filter);

				Add(addingMap);
			}


			
			
		}


		public virtual String TryFindAppropriatePolicy(Exception ex) {
			SpcfParamValidator.CheckIsNotNull(ex, "ex");

			ISpcfIterator<SpcfPolicyMapping> itr = mPolicyMappings.Iterator;
			// First match wins, so if two policies both accept an exception, the one added earlier
			// is returned.
			while (itr.HasNext()) {
				SpcfPolicyMapping mapping = itr.Next();
				if (mapping.ShouldHandle(ex) ) {
					return mapping.PolicyName;
				}
			}

			return null;
		}

		
		public virtual ISpcfIterator<SpcfPolicyMapping> PolicyMappings {
			get {
				return mPolicyMappings.Iterator;
			}

		}

	}

}
