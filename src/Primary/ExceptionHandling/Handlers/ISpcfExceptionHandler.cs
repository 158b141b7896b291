using System;
namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers
{
   /// <summary>
   /// A short Type name in configuration resolves to this interface's namespace.
   /// </summary>
   public interface ISpcfExceptionHandler
   {
      SpcfExceptionRecommendation HandleException(Exception ex);

      /// <summary>
      /// Set-only: implementations receive the original exception, but the interface offers no
      /// getter.
      /// </summary>
      Exception OriginalException
      {
         set; // the inheriting class must set the property
      }
   }
}
