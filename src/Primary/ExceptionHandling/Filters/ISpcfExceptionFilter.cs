/*
 * Declares a filter that decides, per exception, whether to handle it.
 */
using System;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters
{
   public interface ISpcfExceptionFilter
   {
      SpcfFilterDecision ShouldHandle(Exception ex);
   }
}
