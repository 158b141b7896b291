/*
 * Acts on a recommendation by throwing HandledException unchanged; a null HandledException makes
 * the throw raise NullReferenceException.
 */
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Handlers
{
   public class SpcfExceptionRecommendationImpl :
      SpcfExceptionRecommendation
   {
      public SpcfExceptionRecommendationImpl() :
         base()
      {
      }

      public override void ThrowNewException()
      {
         throw HandledException;
      }
   }
}
