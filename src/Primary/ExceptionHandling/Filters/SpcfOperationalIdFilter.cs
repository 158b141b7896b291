using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters{
	/// <summary>
	/// The SpcfOperationalIdFilter class represents an SpcfExceptionFilter that matches on operational-ids.
	/// </summary>
	public class SpcfOperationalIdFilter : SpcfExceptionFilter {
		private SpcfArrayList<string> mTargetedValues = SpcfFactory.Instance.CreateArrayList<string>();

        /// <summary>
        /// Adding an operationalid that we wish to Filter.
        /// </summary>
        /// <param name="val">The processed item.</param>
        /// <returns>void</returns>
        /// <exception cref="SpcfNullReferenceException" />
        public virtual void AddOperationalId(string val){
			// Null is rejected here so that the Equals call in HasOperationalId never runs on a
			// null element.
			SpcfParamValidator.CheckIsNotNull(val,"val");
            mTargetedValues.Add(val);
        }


        /// <summary>
        /// Checks if a value has been identified as an operational-id.
        /// </summary>
        /// <param name="val">The processed item.</param>
        /// <returns>true if the operational-id was added</returns>
        public virtual bool HasOperationalId(string val){
            bool hasIt = false;
            ISpcfIterator<string> iterator = mTargetedValues.Iterator;
            while (iterator.HasNext()){
                // Comparison is ordinal and case-sensitive; a null argument matches nothing.
                if (iterator.Next().Equals(val)){
                    hasIt = true;
                    break;
                }
            }
            return hasIt;
        }

        protected SpcfOperationalIdFilter(){
        }
        public static SpcfOperationalIdFilter CreateInstance(){
            return new SpcfOperationalIdFilter();
        }
		
		/// <summary>
		/// Overrides SpcfExceptionFilter
		/// </summary>
		/// <param name="ex">The exception to be tested</param>
		/// <returns>true if the exception's operational-id is targeted</returns>
		/// <exception cref="SpcfNullReferenceException" />
		protected override bool DoIsMatch(Exception ex) {
			SpcfParamValidator.CheckIsNotNull(ex,"ex");
			// Exceptions that do not implement ISpcfException carry no operational id and never
			// match.
			if (ex is ISpcfException) {
				ISpcfException spcfEx = (ISpcfException)ex;
				return HasOperationalId(spcfEx.OperationalId);
			}
			return false;
		}
	}
}
