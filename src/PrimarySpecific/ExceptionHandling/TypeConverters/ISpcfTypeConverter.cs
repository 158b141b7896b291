using System;
namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.TypeConverters
{
   /// <summary>
   /// Converts a string type value into a suitable destination type value.
   /// </summary>
   public interface ISpcfTypeConverter
   {
      /// <summary>
      /// Return null to decline so ConvertStringTo asks the next converter; implementations need a
      /// public parameterless constructor.
      /// </summary>
      object TryConvertFrom(Type destinationType, string sourceValue);
   }
}
