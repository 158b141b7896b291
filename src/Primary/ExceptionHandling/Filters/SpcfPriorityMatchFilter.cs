using System;
using Intuit.Jalrato.Foundations.Portability;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters{
    /// <summary>
    /// The SpcfPriorityMatchFilter class represents an SpcfExceptionFilter used to determine an exception's match by its priority.
    /// </summary>
    public class SpcfPriorityMatchFilter : SpcfExceptionFilter {
        private SpcfPriority mPriority;

        protected SpcfPriorityMatchFilter() {}

        public static SpcfPriorityMatchFilter CreateInstance() {
            return new SpcfPriorityMatchFilter();
        }

        /// <summary>
        /// Overrides SpcfExceptionFilter
        /// </summary>
        /// <param name="ex">The exception to be tested</param>
        /// <returns>true if the exception has the priority to match</returns>
        /// <exception cref="SpcfNullReferenceException" />
        protected override bool DoIsMatch(Exception ex) {
            SpcfParamValidator.CheckIsNotNull(ex, "ex");

            // Until Priority is set the filter matches nothing.
            if ( mPriority == null) {
                return false;
            }

            if (!(ex is ISpcfException)) {
                return false;
            }
            else {
                ISpcfException spcfEx = (ISpcfException)ex;
                // Reference comparison, so a match needs the very same priority instance as the
                // one configured.
                return spcfEx.Priority == mPriority;
            }
        }

        /// <summary>
        /// The Exception priority to match
        /// </summary>
        /// <param name="val">The Exception priority to match</param>
        /// <returns>void</returns>
        /// <exception cref="SpcfNullReferenceException" />
        public virtual SpcfPriority Priority{
            get{ return mPriority; }
            set {
                SpcfParamValidator.CheckIsNotNull(value, "val");
                mPriority = value;
            }
        }
    }
}
