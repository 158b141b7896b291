/*
 * Provides the base filter, whose ShouldHandle checks for null and then asks IsMatch, which calls
 * the subclass's DoIsMatch. ShouldHandle then returns the OnMatch decision for a match or the
 * OnNoMatch decision otherwise.
 */
using System;

using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters
{
	public abstract class SpcfExceptionFilter : ISpcfExceptionFilter 
    {
        /// <summary>
        /// Both decisions start as Neutral. Until OnMatch or OnNoMatch is set, the filter returns
        /// Neutral either way, and SpcfExceptionFilters moves on to the next filter.
        /// </summary>
        internal SpcfFilterDecision mOnMatch = SpcfFilterDecision.Neutral;
        internal SpcfFilterDecision mOnNoMatch = SpcfFilterDecision.Neutral;

        protected SpcfExceptionFilter()
        {}

        /// <summary>
        /// Being virtual, this lets a subclass change how a match is decided without touching
        /// ShouldHandle.
        /// </summary>
        protected virtual bool IsMatch(System.Exception ex)
        {
            SpcfParamValidator.CheckIsNotNull(ex, "ex");
                        
            return DoIsMatch(ex);
        }   


        /// <inheritDoc/>
        public virtual SpcfFilterDecision ShouldHandle(System.Exception ex)
        {
            SpcfParamValidator.CheckIsNotNull(ex, "ex");
            
            bool matched = IsMatch(ex);
            if (matched)
            {
                return mOnMatch;
            }
            else
            {
                return mOnNoMatch;
            }
        }


        protected abstract bool DoIsMatch(System.Exception ex);

        public virtual SpcfFilterDecision OnMatch
        {
            get {return mOnMatch; }
            set { mOnMatch = value; }
        }

        public virtual SpcfFilterDecision OnNoMatch
        {
            get { return mOnNoMatch; }
            set{ mOnNoMatch = value; }
        }

	} 
}
