/*
 * Matches only ISpcfException instances whose ErrorId appears in a list filled through AddErrorId;
 * all other exceptions fail to match. The inherited ShouldHandle then picks OnMatch or OnNoMatch
 * from that result.
 */
using System;

using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters
{
	public class SpcfErrorIdFilter : SpcfExceptionFilter 
    {
        //@open 
        private SpcfArrayList<int> mTargetedValues = SpcfFactory.Instance.CreateArrayList<int>();

		protected SpcfErrorIdFilter()
        {}

        /// <summary>
        /// Factory method.
        /// </summary>
        /// <returns>a new instance of the default SpcfErrorIdFilter</returns>
        public static SpcfErrorIdFilter CreateInstance()
        {
            return new SpcfErrorIdFilter();
        }

        public virtual void AddErrorId(int val)
        {
            // Ids are stored in insertion order without checking for duplicates or range.
            mTargetedValues.Add(val);
        }

        /// <summary>
        /// The search walks the list until it finds the first equal id. An empty list yields false,
        /// so the filter then matches nothing.
        /// </summary>
        public virtual bool HasErrorId(int val)
        {
            Boolean bFoundErrorId = false;
            for(ISpcfIterator<int> i = mTargetedValues.Iterator ; 
                i.HasNext() ; )
            {
                if (i.Next().Equals(val))
                {
                    bFoundErrorId = true;
                    break;
                }
            }
            return bFoundErrorId;
        }

        protected override bool DoIsMatch(System.Exception ex)
        {
            SpcfParamValidator.CheckIsNotNull(ex, "ex");
            
            if (ex is ISpcfException)
            {
                ISpcfException sierraEx = (ISpcfException)(ex);
                // For example, with ids {100, 200} added, an ErrorId of 200 matches, while an
                // ErrorId of 300 falls through to OnNoMatch.
                return (HasErrorId(sierraEx.ErrorId));
            }
            
            return false;
        }
	}
}
