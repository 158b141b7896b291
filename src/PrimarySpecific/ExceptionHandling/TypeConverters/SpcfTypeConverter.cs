/*
 * Resolves a Type by name for destinations that accept Type. Type.GetType returns null for unknown
 * names, which ConvertStringTo treats as no conversion.
 */
using System;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.TypeConverters
{
   public class SpcfTypeConverter : ISpcfTypeConverter
   {
      public SpcfTypeConverter()
      {}

      public object TryConvertFrom(Type destinationType, string sourceValue)
      {
         if (typeof(Type).IsAssignableFrom(destinationType) == false)
         {
            return null;
         }

         return Type.GetType(sourceValue);
      }
   }
}
