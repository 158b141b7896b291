/*
 * Matches only ISpcfException instances whose ArchitectureId is in a list filled through
 * AddArchitectureId; any other exception never matches. The match result is turned into a decision
 * by the inherited ShouldHandle, which returns OnMatch or OnNoMatch.
 */
using System;

using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters
{
	public class SpcfArchitectureIdFilter : SpcfExceptionFilter
    {
        //@open
        private SpcfArrayList<int> mTargetedValues = SpcfFactory.Instance.CreateArrayList<int>();

		protected SpcfArchitectureIdFilter()
        {}


        /// <summary>
        /// Factory method.
        /// </summary>
        /// <returns>a new instance of the default SpcfArchitectureIdFilter</returns>
        public static SpcfArchitectureIdFilter CreateInstance()
        {
            return new SpcfArchitectureIdFilter();
        }

        public virtual void AddArchitectureId(int val)
        {
            // No checks are made here, so duplicate ids are stored again. This does no harm,
            // because lookup stops at the first hit.
            mTargetedValues.Add(val);
        }

        /// <summary>
        /// This is a linear scan that stops at the first equal id. With an empty list it returns
        /// false, so a filter with no ids added never matches.
        /// </summary>
        public virtual bool HasArchitectureId(int val)
        {
            Boolean bFoundArchitectureId = false;
            for(ISpcfIterator<int> i = mTargetedValues.Iterator ; 
                i.HasNext() ; )
            {
                if (i.Next().Equals(val))
                {
                    bFoundArchitectureId = true;
                    break;
                }
            }
            return bFoundArchitectureId;
        }

        protected override bool DoIsMatch(System.Exception ex)
        {
            SpcfParamValidator.CheckIsNotNull(ex, "ex");
            
            if (ex is ISpcfException)
            {
                ISpcfException sierraEx = (ISpcfException)(ex);
                // For example, with ids {3, 7} added, an exception whose ArchitectureId is 7
                // matches and one with 5 does not.
                return (HasArchitectureId(sierraEx.ArchitectureId));
            }
            
            return false;
        }

	}
}
