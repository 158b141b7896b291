using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters{
	/// <summary>
	/// The SpcfModuleIdFilter class represents an SpcfExceptionFilter that matches on module-ids.
	/// </summary>
	public class SpcfModuleIdFilter : SpcfExceptionFilter {
        /// <summary>
        /// Duplicates are allowed; adding an id twice has no effect on matching.
        /// </summary>
        private SpcfArrayList<int> mTargetedValues = SpcfFactory.Instance.CreateArrayList<int>();

        /// <summary>
        /// Adding a module-id that we wish to Filter.
        /// </summary>
        /// <param name="val">The processed item.</param>
        /// <returns>void</returns>
        public virtual void AddModuleId(int val){
            mTargetedValues.Add(val);
        }

        /// <summary>
        /// Checks if a number has been identified as a module-id.
        /// </summary>
        /// <param name="val">The processed item.</param>
        /// <returns>true if the module-id was added</returns>
        public virtual bool HasModuleId(int val){
            // Linear scan of the added ids, ending at the first equal value.
            bool hasIt = false;
            ISpcfIterator<int> iterator = mTargetedValues.Iterator;
            while (iterator.HasNext()){
                if (iterator.Next().Equals(val)){
                    hasIt = true;
                    break;
                }
            }
            return hasIt;
        }

        protected SpcfModuleIdFilter(){
        }
        public static SpcfModuleIdFilter CreateInstance(){
            return new SpcfModuleIdFilter();
        }
		
		/// <summary>
		/// Overrides SpcfExceptionFilter
		/// </summary>
		/// <param name="ex">The exception to be tested</param>
		/// <returns>true if the exception's module-id is targeted</returns>
		/// <exception cref="SpcfNullReferenceException" />
		protected override bool DoIsMatch(Exception ex) {
			SpcfParamValidator.CheckIsNotNull(ex,"ex");
			// Exceptions that do not implement ISpcfException carry no module id and never match.
			if (ex is ISpcfException) {
				ISpcfException spcfEx = (ISpcfException)ex;
				return HasModuleId(spcfEx.ModuleId);
			}
			return false;
		}
	}
}
