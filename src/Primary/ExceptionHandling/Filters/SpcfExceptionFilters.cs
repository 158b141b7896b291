/*
 * Holds filters in the order they were added, and ShouldHandle asks each one in turn. The first
 * Reject returns false and the first Accept returns true, while Neutral moves on to the next
 * filter. If no filter decides, the exception is accepted. A filter that throws is passed to
 * SpcfInternalExceptionManager.
 */
using System;

using Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling;
using Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters
{
	public class SpcfExceptionFilters 
    {
        protected SpcfArrayList<ISpcfExceptionFilter> mFilters = SpcfFactory.Instance.CreateArrayList<ISpcfExceptionFilter>();

        protected SpcfExceptionFilters()
        {}



        public static SpcfExceptionFilters CreateInstance()
        {
            return new SpcfExceptionFilters();
        }


        public virtual void Add(ISpcfExceptionFilter filter)
        {
            SpcfParamValidator.CheckIsNotNull(filter, "filter");

            mFilters.Add(filter);
        }

        public virtual bool ShouldHandle(System.Exception ex)
        {
            SpcfParamValidator.CheckIsNotNull(ex, "ex");

            // For example, with filters that return Neutral, Reject and Accept, the loop stops at
            // the second filter and returns false. The third filter is never asked.
            for(ISpcfIterator<ISpcfExceptionFilter> i = mFilters.Iterator ; 
                i.HasNext() ; )
            {
                try
                {
                    ISpcfExceptionFilter filter = i.Next();
                    SpcfFilterDecision decision = filter.ShouldHandle(ex);
                    if (decision == SpcfFilterDecision.Reject)
                    {
                        return false;
                    }
                    else if (decision == SpcfFilterDecision.Accept)
                    {
                        return true;
                    }
                }
                catch (System.Exception xcp)
                {
                    // An error in the user code - e.g. No Configured handler or policy Not found
                    // might bubble up here.
                    if (SpcfInternalExceptionManager.HandleInternalException(xcp))
                    {
                        // Rethrows the filter's own exception, keeping its stack, only when
                        // HandleInternalException returns true. Otherwise the failing filter is
                        // treated like Neutral and the loop continues.
                        throw;
                    }
                }
            }

            // if no accept is encountered - default is to accept the exception.
            return true;
        }

        public virtual ISpcfIterator<ISpcfExceptionFilter> Filters
        {
            // Gives callers an iterator over the filters in the order they were added, so they can
            // walk the chain that ShouldHandle uses.
            get{ return mFilters.Iterator; }
        }
	}
}
