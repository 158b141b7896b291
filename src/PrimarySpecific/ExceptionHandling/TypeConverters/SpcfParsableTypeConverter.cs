using System;
using System.Reflection;
using System.Globalization;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.TypeConverters
{
   public class SpcfParsableTypeConverter : ISpcfTypeConverter
   {
      public SpcfParsableTypeConverter()
      {}

      /// <summary>
      /// Only exact one-string overloads match, so int.Parse(string) is used, not the overload
      /// taking a format provider. Numbers are then read with the current culture, because the
      /// culture given to Invoke only affects argument binding. Exceptions from the method arrive
      /// wrapped in TargetInvocationException.
      /// </summary>
      public object TryConvertFrom(Type destinationType, string sourceValue)
      {
         // The converter could be either delegated to a type which
         // has a static Parse(string) method or a ValueOf(string)

         // NOTE : first try to find 'Parse' methodInfo instance corresponding to the 'destinationType'
         MethodInfo parseInfo = destinationType.GetMethod("Parse",
                                     BindingFlags.Public |
                                     BindingFlags.Static,
                                     null,
                                     new Type[] { typeof(string) },
                                     null);

         if (parseInfo == null)
         {
            // NOTE : if 'Parse' method not found, then try to find a 'ValueOf' method from the 'destinationType'
            parseInfo = destinationType.GetMethod("ValueOf",
                                     BindingFlags.Public |
                                     BindingFlags.Static,
                                     null,
                                     new Type[] { typeof(string) } ,
                                     null);
         }

         // Without a matching method this converter declines, and the next one is tried.
         if(parseInfo == null)
         {
            return null;
         }

         // NOTE : convert source to destination type by invoking the 'Parse' or 'ValueOf' method
         return parseInfo.Invoke(null,
                         BindingFlags.InvokeMethod,
                         null,
                         new object[]{ sourceValue },
                         CultureInfo.InvariantCulture);
      }
   }
}
