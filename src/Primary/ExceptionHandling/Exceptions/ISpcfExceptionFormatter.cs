using System;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions
{
   /// <summary>
   /// Formats an exception into a string.
   /// </summary>
   public interface ISpcfExceptionFormatter
   {
      string FormatException(Exception ex);
   }
}
