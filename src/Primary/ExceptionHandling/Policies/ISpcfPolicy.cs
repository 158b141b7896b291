/*
 * Declares a named policy that handles an exception and returns a recommendation for what follows.
 */
using System;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies
{
   public interface ISpcfPolicy
   {
      string PolicyName
      {
         get;
         set;
      }
      SpcfExceptionRecommendation HandleException(Exception ex);
   }
}
