using System;
using Intuit.Jalrato.Foundations.Portability;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters{
	/// <summary>
	/// The SpcfPriorityRangeFilter class represents an SpcfExceptionFilter that filters SpcfExceptions based on its
	/// priority falling into a particular priority range.
	/// </summary>
	public class SpcfPriorityRangeFilter : SpcfExceptionFilter {
		/// <summary>
		/// Defaults cover the whole range, so an unconfigured filter matches every ISpcfException
		/// with a priority.
		/// </summary>
		private SpcfPriority mPriorityMax = SpcfPriority.MaxValue;
		private SpcfPriority mPriorityMin = SpcfPriority.MinValue;
		
		protected SpcfPriorityRangeFilter(){}

        public static SpcfPriorityRangeFilter CreateInstance() {
            return new SpcfPriorityRangeFilter();
        }

        /// <summary>
        /// Overrides SpcfExceptionFilter
        /// </summary>
        /// <param name="ex">The exception to be tested</param>
        /// <returns>true if the exception's priority lies within the range</returns>
        /// <exception cref="SpcfNullReferenceException" />
        protected override bool DoIsMatch(Exception ex){
			SpcfParamValidator.CheckIsNotNull(ex,"ex");
			if (!(ex is ISpcfException)) {
				return false;
			}
			else {
				ISpcfException spcfEx = (ISpcfException)ex; 
				// An exception without a priority is outside every range.
				if (spcfEx.Priority == null){
					return false;
				}
				// Both bounds are inclusive: with min Warn and max Error, a Warn or an Error
				// priority matches. If min exceeds max nothing matches.
				bool atLeastMin = spcfEx.Priority.CompareTo(mPriorityMin) >= 0;
				bool atMostMax = spcfEx.Priority.CompareTo(mPriorityMax) <= 0;
				if (atLeastMin){
					return atMostMax;
				}
				else {
					return false;
				}
			}
		}

        /// <summary>
        /// The SpcfExceptionPriority specifying the max of the range
        /// </summary>
        /// <param name="val">The priority</param>
        /// <returns>void</returns>
        /// <exception cref="SpcfNullReferenceException" />
        public virtual SpcfPriority PriorityMax{
            get{ return mPriorityMax; }
            set {
                SpcfParamValidator.CheckIsNotNull(value, "val");
                mPriorityMax = value;
            }
        }

        /// <summary>
        /// The SpcfExceptionPriority specifying the min of the range
        /// </summary>
        /// <param name="val">The priority</param>
        /// <returns>void</returns>
        /// <exception cref="SpcfNullReferenceException" />
        public virtual SpcfPriority PriorityMin{
            get{ return mPriorityMin; }
            set {
                SpcfParamValidator.CheckIsNotNull(value, "val");
                mPriorityMin = value;
            }
        }
	}
}
