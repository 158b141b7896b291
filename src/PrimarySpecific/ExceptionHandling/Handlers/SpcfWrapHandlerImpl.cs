/*
 * Wraps a handled exception in a new instance of the configured WrapType. The instance is built
 * through its constructor taking a string and an Exception, given WrapMessage and the original,
 * and the handler recommends throwing it. Any exception raised on the way is rethrown as
 * SpcfWrapFailedException carrying the cause. That includes the null check, the creation and the
 * cast to Exception.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Handlers
{
   public class SpcfWrapHandlerImpl : SpcfWrapHandler
   {
      public SpcfWrapHandlerImpl()
      {}

      protected override SpcfExceptionRecommendation
                     DoHandleException(Exception exception)
      {
         try
         {
            SpcfParamValidator.CheckIsNotNull(exception, "exception");

            object[] args =
               new object[]
                  {
                     WrapMessage,
                     exception,
                  };
            Type[] argTypes =
               new Type[]
                  {
                     typeof(string),
                     typeof(Exception),
                  };

            Exception wrappedException = (Exception)
               WrapType.CreateInstanceOfEncapsulatedClass(args, argTypes);

            return SpcfExceptionRecommendation.CreateInstance(wrappedException,
                                       SpcfPostHandlingAction.ThrowNewException);
         }
         catch (System.Exception ex)
         {
            throw new SpcfWrapFailedException(ex);
         }
      }
   }
}
