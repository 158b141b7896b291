using System;
using System.Runtime.InteropServices;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Handlers
{
   /// <summary>
   /// This handler is a simple example meant to notify the end user
   /// when an exception occurs.
   /// </summary>
   public class SpcfBeepHandlerImpl : SpcfBeepHandler
   {
      [DllImport("kernel32.dll")]
      public static extern Boolean Beep(Int32 freq, Int32 duration);

      public SpcfBeepHandlerImpl() :
         base()
      {
      }

      /// <summary>
      /// Plays a fixed 1000 Hz tone for Duration milliseconds. The call blocks until the tone ends,
      /// and its result is ignored, so the configured PostHandlingAction is returned either way.
      /// </summary>
      protected override SpcfExceptionRecommendation DoHandleException(Exception exception)
      {
         Beep(1000, Duration);
         return
            SpcfExceptionRecommendation.CreateInstance(exception,
                                                       PostHandlingAction);
      }
   }
}
