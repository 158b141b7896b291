/*
 * Parses enum names case-insensitively, so "warning" matches a member named Warning; Enum.Parse
 * throws on unknown names.
 */
using System;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.TypeConverters
{
   public class SpcfEnumTypeConverter : ISpcfTypeConverter
   {
      public SpcfEnumTypeConverter()
      {}

      public object TryConvertFrom(Type destinationType, string sourceValue)
      {
         if (destinationType.IsEnum == false)
         {
            return null;
         }

         return Enum.Parse(destinationType, sourceValue, true);
      }
   }
}
