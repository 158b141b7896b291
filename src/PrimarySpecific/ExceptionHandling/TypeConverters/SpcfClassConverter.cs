/*
 * Turns a type name into an SpcfClass wrapping the resolved Type, or returns null for other
 * destinations. An unresolvable name still yields an SpcfClass, since Type.GetType returns null.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.TypeConverters
{
   public class SpcfClassConverter : ISpcfTypeConverter
   {
      public SpcfClassConverter()
      {}

      public object TryConvertFrom(Type destinationType, string sourceValue)
      {
         if (typeof(SpcfClass).IsAssignableFrom(destinationType) == false)
         {
            return null;
         }

         SpcfClass clz = SpcfFactory.Instance.CreateClass();
         clz.EncapsulatedClassType = Type.GetType(sourceValue);
         return clz;
      }
   }
}
