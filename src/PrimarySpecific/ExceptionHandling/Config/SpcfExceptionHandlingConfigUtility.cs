/*
 * Resolves type names read from configuration XML and converts attribute strings into typed
 * values. GetFullTypeName reads a Type attribute, under its exact name or in lower case. A short
 * name without a dot is expanded into the namespace of the expected interface, and a name starting
 * with "com." is rewritten; an element named policy or policymapping with no Type attribute falls
 * back to a default class. The type lookup helpers first load an assembly by path and then fall
 * back to a relative lookup through SpcfClass. ConvertStringTo returns strings directly and
 * otherwise tries each ISpcfTypeConverter class in the executing assembly in turn.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Text;
using System.IO;

using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;
using Intuit.Jalrato.Foundations.Portability.Util;
using Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.TypeConverters;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Config
{
   public abstract class SpcfExceptionHandlingConfigUtility
   {
      /// <summary>
      /// Protected so that this class, whose members are all static, can only be constructed
      /// through a subclass.
      /// </summary>
      protected SpcfExceptionHandlingConfigUtility()
      {
      }

      /// <summary>
      /// Tries the path-based load first and falls back to the relative lookup only when that gives
      /// null, either because the file is missing or because the assembly lacks the type.
      /// Exceptions the two helpers do not catch propagate to the caller.
      /// </summary>
      public static Type GetTypeFromAssemblyFile(string typeName, string assemblyFile)
      {
         Type abs = GetTypeFromAssemblyFileAbsolute(typeName, assemblyFile);
         if (abs == null)
         {
            abs = GetTypeFromAssemblyFileRelative(typeName, assemblyFile);
         }
         return abs;
      }

      public static Type GetTypeFromAssemblyFileAbsolute(string typeName,
                                                         string assemblyFile)
      {
         try
         {
            // LoadFrom treats assemblyFile as a path. A missing file becomes null below, but other
            // load failures, such as a malformed image, still throw.
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            return assembly.GetType(typeName);
         }
         catch (FileNotFoundException)
         {
            return null;
         }
      }

      public static Type GetTypeFromAssemblyFileRelative(string typeName,
                                                         string assemblyFile)
      {
         try
         {
            // Only SpcfClassNotFoundException is turned into null; anything else SpcfClass.GetType
            // throws propagates.
            return SpcfClass.GetType(assemblyFile, typeName);
         }
         catch (SpcfClassNotFoundException)
         {
            return null;
         }
      }

      /// <summary>
      /// Scans the public static fields of SpcfRuntimeAssembly whose own type is
      /// SpcfRuntimeAssembly, treating each one as a known assembly, and returns the first match. A
      /// failure for one assembly is swallowed so the scan moves on; null means no listed assembly
      /// held the type.
      /// </summary>
      public static Type GetSpcfType(string typeName)
      {
         Type type = typeof(SpcfRuntimeAssembly);
         FieldInfo[] fields =
            type.GetFields(BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.Public);
         foreach (FieldInfo field in fields)
         {
            if (field.FieldType == type)
            {
               SpcfRuntimeAssembly runtimeAssembly =
                  (SpcfRuntimeAssembly) field.GetValue(null);
               try
               {
                  Type foundType = GetTypeFromAssemblyFile(typeName,
                                                          runtimeAssembly.AssemblyName);
                  if (foundType != null)
                  {
                     return foundType;
                  }
               }
               catch
               {
               }
            }
         }
         return null;
      }


      /// <summary>
      /// Assembly.Load resolves by name, so a missing assembly throws here instead of returning
      /// null; a type absent from a loaded assembly gives null.
      /// </summary>
      public static Type GetTypeFromPartialAssemblyName(string typeName,
                                                        string partialAssemblyName)
      {
         Assembly assembly = Assembly.Load(partialAssemblyName);
         return assembly.GetType(typeName);
      }

      /// <summary>
      /// Same load-by-name behavior as the partial-name variant above, including throwing for a
      /// missing assembly.
      /// </summary>
      public static Type GetTypeFromAssemblyName(string typeName, string assemblyName)
      {
         Assembly assembly = Assembly.Load(assemblyName);
         return assembly.GetType(typeName);
      }

      /// <summary>
      /// IsAssignableFrom(typeof(string)) is true for object as well, so a target of object gets
      /// the raw string back. An SpcfStringBuilder target, or a base of it, gets a new builder.
      /// Otherwise the first non-null converter result wins, and null means no converter matched.
      /// </summary>
      public static object ConvertStringTo(Type target, string value)
      {
         if (target.IsAssignableFrom(typeof(string)))
         {
            return value;
         }
         if (target.IsAssignableFrom(typeof(SpcfStringBuilder)))
         {
            return SpcfFactory.Instance.CreateStringBuilder(value);
         }

         // Converters are found by reflection on every call, so any concrete converter class in
         // this assembly takes part without registration. Each one is created through
         // Activator.CreateInstance and needs a public parameterless constructor. A converter that
         // throws ends the search with that exception.
         Assembly assembly = Assembly.GetExecutingAssembly();
         Type[] types = assembly.GetTypes();
         foreach (Type type in types)
         {
            if (type.IsClass && typeof(ISpcfTypeConverter).IsAssignableFrom(type))
            {
               ISpcfTypeConverter converter =
                  (ISpcfTypeConverter) Activator.CreateInstance(type);
               object converted = converter.TryConvertFrom(target, value);
               if (converted != null)
               {
                  return converted;
               }
            }
         }

         return null;
      }

      /// <summary>
      /// Returns null when the element has no Type attribute and is named neither policy nor
      /// policymapping; the element name is compared after ToLower. An empty Type value is passed
      /// to the parameter check instead of being used.
      /// </summary>
      public static string GetFullTypeName(XmlElement element, Type memberType)
      {
         string typeName = null;
         if (HasAttribute(element, "Type"))
         {
            typeName = GetAttribute(element, "Type");
            SpcfParamValidator.CheckIsNotNullOrEmptyString(typeName, "typeName");

            // A name without a dot is a short class name in the namespace of the expected
            // interface, e.g. Type="MyPolicy" for ISpcfPolicy becomes
            // "Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies.MyPolicy".
            if (typeName.IndexOf(".") == -1)
            {
               // GetKnownTypeFullName leaves the short name unqualified when memberType is not one
               // of its four recognised types.
               typeName = GetKnownTypeFullName(memberType, typeName);
            }
            else
            {
               // Dotted names go through ConvertTypeNameForPlatform, which rewrites only those
               // starting with "com.".
               typeName = ConvertTypeNameForPlatform(typeName);
            }
         }
         else if (element.Name.ToLower() == "policy")
         {
            typeName = typeof(SpcfPolicy).FullName;
         }
         else if (element.Name.ToLower() == "policymapping")
         {
            typeName = typeof(SpcfPolicyMapping).FullName;
         }

         return typeName;
      }

      /// <summary>
      /// Only handlers, filters, policies and policy mappings are expanded; any other destination
      /// type returns the name exactly as given.
      /// </summary>
      private static string GetKnownTypeFullName(Type destinationType, string name)
      {
         string typeName = name;
         if (destinationType == typeof(ISpcfExceptionHandler))
         {
            typeName = SubstituteClassName(typeof(ISpcfExceptionHandler), name);
         }
         else if (destinationType == typeof(ISpcfExceptionFilter))
         {
            typeName = SubstituteClassName(typeof(ISpcfExceptionFilter), name);
         }
         else if (destinationType == typeof(ISpcfPolicy))
         {
            typeName = SubstituteClassName(typeof(ISpcfPolicy), name);
         }
         else if (destinationType == typeof(SpcfPolicyMapping))
         {
            typeName = SubstituteClassName(typeof(SpcfPolicyMapping), name);
         }

         return typeName;
      }

      /// <summary>
      /// Replaces the last dotted segment of the type's full name with name, e.g. ISpcfPolicy with
      /// "MyPolicy" gives ISpcfPolicy's namespace followed by ".MyPolicy".
      /// </summary>
      private static string SubstituteClassName(Type type, string name)
      {
         string fullTypeName = type.FullName;
         int index = fullTypeName.LastIndexOf(".");
         fullTypeName = fullTypeName.Substring(0, index);
         return fullTypeName + "." + name;
      }

      /// <summary>
      /// Names starting with "com." lose those four characters. In every segment but the last,
      /// each underscore-separated part gets an upper-case first letter, e.g.
      /// "com.foo.bar_baz.Widget" becomes "Foo.Bar_Baz.Widget". Other names come back untrimmed.
      /// </summary>
      public static string ConvertTypeNameForPlatform(string name)
      {
         if (name == null)
         {
            return null;
         }
         string trimmedName = name.Trim();

         if (!trimmedName.StartsWith("com.", StringComparison.Ordinal))
         {
            return name;
         }

         StringBuilder typeName = new StringBuilder();
         // "com." on its own leaves an empty string here, which splits into one empty last segment
         // and comes back as the result.
         trimmedName = trimmedName.Substring(4, trimmedName.Length - 4);
         string[] typeNameParts = trimmedName.Split('.');
         for (int j = 0; j < typeNameParts.Length; j++)
         {
            if (j != 0)
            {
               typeName.Append('.');
            }
            if (j == typeNameParts.Length - 1)
            {
               typeName.Append(typeNameParts[j]);
            }
            else
            {
               string[] parts = typeNameParts[j].Split('_');
               for (int i = 0; i < parts.Length; i++)
               {
                  if (i != 0)
                  {
                     typeName.Append('_');
                  }
                  string part = parts[i];
                  // Every underscore part of a non-final segment must be non-empty. A doubled
                  // underscore, or an empty segment as in "com..X", makes part[0] throw
                  // IndexOutOfRangeException.
                  typeName.Append(char.ToUpper(part[0]) + part.Substring(1, part.Length - 1));
               }
            }
         }
         return typeName.ToString();
      }

      /// <summary>
      /// Checks the exact name, then its all-lower-case form, so "Type" also matches an attribute
      /// written type, but not one written TYPE.
      /// </summary>
      public static bool HasAttribute(XmlElement element, string name)
      {
         bool retVal = element.HasAttribute(name);
         if (!retVal)
         {
            retVal = element.HasAttribute(name.ToLower());
         }
         return retVal;
      }

      /// <summary>
      /// XmlElement.GetAttribute returns an empty string for a missing attribute, so an attribute
      /// that is present but empty under the exact name also falls through to the lower-case
      /// lookup.
      /// </summary>
      public static string GetAttribute(XmlElement element, string name)
      {
         string retVal = element.GetAttribute(name);
         if (retVal == string.Empty)
         {
            retVal = element.GetAttribute(name.ToLower());
         }
         return retVal;
      }

   }
}
