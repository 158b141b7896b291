/*
 * Gives the thrower class as the full name of the type through which the exception's TargetSite
 * was reflected. Returns an empty string when the exception, its TargetSite or that type is null.
 */
using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Exceptions
{
   public class SpcfExceptionUtilityImpl : Primary.ExceptionHandling.Exceptions.SpcfExceptionUtility
   {
      public SpcfExceptionUtilityImpl()
      {
      }

      public override string GetExceptionThrowerClassName(Exception ex)
      {
         if (ex == null || ex.TargetSite == null ||
             ex.TargetSite.ReflectedType == null)
         {
            return "";
         }
         return ex.TargetSite.ReflectedType.FullName;
      }
   }
}
