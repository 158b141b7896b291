/*
 * Declares an observer that is told about internally raised exceptions.
 */
using System;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Profiling
{
   public interface ISpcfProfilingObserver
   {
      void ObserveInternalException(Exception exception);
   }
}
