/*
 * Walks an exception and its chain of inner exceptions, passing each value to abstract Write hooks
 * that a subclass renders. Format writes a description and then calls WriteException, which writes
 * one level and recurses into InnerException. Only the call made with no outer exception, which is
 * Format's first call, also writes the AdditionalInfo block. Other public readable properties are
 * found by reflection, skipping a fixed list of names. AdditionalInfo is built lazily once per
 * formatter, while the machine name is cached in a static field shared by all instances.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;
using Intuit.Jalrato.Foundations.Portability.Text;
using Intuit.Jalrato.Foundations.Portability.Util;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Exceptions
{
   /// <summary>
   /// Formats exceptions using the MS naming conventions, e.g. AdditionalInfo.
   /// </summary>
   public abstract class MsExceptionFormatter
   {
      #region Construction
      /// <summary>
      /// Only stores the exception; nothing is written until Format runs.
      /// </summary>
      protected MsExceptionFormatter(Exception exception)
      {
         mException = exception;
      }

      #endregion

      #region Protected Methods

      /// <summary>
      /// Rendering hooks invoked by the base class in an order it fixes; a subclass decides only
      /// how each value appears.
      /// </summary>
      protected abstract void WriteDescription();
      protected abstract void WriteDateTime(SpcfCalendar utcNow);
      protected abstract void WriteExceptionType(Type exceptionType);
      protected abstract void WriteMessage(string message);
      protected abstract void WriteSource(string source);
      protected abstract void WriteTargetMethod(string targetMethod);
      protected abstract void WriteTargetClass(string targetClass);
      protected abstract void WriteOperationalIdTrace(string operationalIdTrace);
      protected abstract void WriteLineNumber(string lineNumber);
      protected abstract void WriteHelpLink(string helpLink);
      protected abstract void WriteStackTrace(string stackTrace);
      protected abstract void WritePropertyInfo(PropertyInfo propertyInfo, object value);
      protected abstract void WriteFieldInfo(FieldInfo field, object value);
      protected abstract void WriteAdditionalInfo(NameValueCollection additionalInfo);
      /// <summary>
      /// Receives one item of a collection-valued property at a time, under that property's name.
      /// </summary>
      protected abstract void Write(string name, object value);

      #endregion

      #region Public API

      public Exception Exception
      {
         get
         {
            return mException;
         }
      }

      /// <summary>
      /// Built on first read and then reused, so TimeStamp records the first access rather than
      /// each read. The Get helpers turn failures into text such as PermissionDenied or "&lt;Error:
      /// message&gt;" instead of throwing.
      /// </summary>
      public NameValueCollection AdditionalInfo
      {
         get
         {
            if (mAdditionalInfo == null)
            {
               mAdditionalInfo = new System.Collections.Specialized.NameValueCollection();
               mAdditionalInfo.Add("MachineName", GetMachineName());

               // time stamp
               SpcfCalendar utcNow = SpcfCalendar.Now;
               String timeStamp = SpcfDateFormat.Format(utcNow,
                                                     SpcfDateEnum.LongFormat,
                                                     SpcfTimeEnum.LongFormat);
               mAdditionalInfo.Add("TimeStamp", timeStamp);

               // The "FullName" entry holds the entry assembly's full name, not the exception's
               // type name.
               mAdditionalInfo.Add("FullName", GetEntryAssembly());
               mAdditionalInfo.Add("AppDomainName", AppDomain.CurrentDomain.FriendlyName);
               mAdditionalInfo.Add("ThreadId", GetThreadIdentity());
               mAdditionalInfo.Add("ThreadName", GetThreadName());

               mAdditionalInfo.Add("WindowsIdentity", GetWindowsIdentity());
            }
            return mAdditionalInfo;
         }
      }

      /// <summary>
      /// Passing null as the outer exception is what makes the first level of the chain also write
      /// AdditionalInfo.
      /// </summary>
      public virtual void Format()
      {
         WriteDescription();
         WriteException(mException, null);
      }

      #endregion

      #region Protected Non-Abstract Methods

      /// <summary>
      /// Example: for A wrapping B, A's fields are written, then AdditionalInfo, then B's fields
      /// without it. Each level adds one recursion. A null TargetSite is written as "&lt;null&gt;",
      /// and the line number is always the not-obtained text.
      /// </summary>
      protected virtual void WriteException(Exception e, Exception outerException)
      {
         SpcfExceptionUtility utility = SpcfExceptionUtility.CreateInstance();

         WriteExceptionType(e.GetType());
         WriteMessage(e.Message);
         WriteSource(e.Source);
         WriteTargetClass(utility.GetExceptionThrowerClassName(e));
         WriteTargetMethod(e.TargetSite == null ? "<null>" : e.TargetSite.ToString());
         WriteLineNumber(mNotObtainedMessage);
         WriteHelpLink(e.HelpLink);
         WriteReflectionInfo(e);
         WriteOperationalIdTrace(SpcfExceptionUtility.GetOperationalIdTrace(e));
         WriteStackTrace(e.StackTrace);

         if (outerException == null)
         {
            WriteAdditionalInfo(AdditionalInfo);
         }

         Exception innerException = e.InnerException;

         if (innerException != null)
         {
            WriteException(innerException, e);
         }
      }

      /// <summary>
      /// Wraps a probe failure as "&lt;Error: message&gt;" so it can stand in for the missing
      /// value.
      /// </summary>
      protected string ExtractExceptionMessage(Exception ex)
      {
         return "<Error: " + ex.Message + ">";
      }

      /// <summary>
      /// Writes out the exception's properties based on introspection.
      /// </summary>
      protected void WriteReflectionInfo(object e)
      {
         Type eType = e.GetType();

         PropertyInfo[] properties
            = eType.GetProperties(BindingFlags.Public | BindingFlags.Instance);

         foreach (PropertyInfo property in properties)
         {
            // Check if this property must be ignored
            bool ignoreProperty = (IgnoredProperties.IndexOf(property.Name) != -1);

            // Check if the property can be read
            if (property.CanRead && (!ignoreProperty))
            {
               // A throwing getter is not caught here, so it stops the whole format.
               object value = property.GetValue(e, null);
               // Strings are not ICollection, so they go to WritePropertyInfo. Exception.Data is
               // an IDictionary, so each of its DictionaryEntry items goes to Write under "Data",
               // and an empty collection writes nothing.
               ICollection c = value as ICollection;
               if (c != null)
               {
                  foreach (object o in c)
                  {
                     Write(property.Name, o);
                  }
               }
               else
               {
                  WritePropertyInfo(property, value);
               }
            }
         }
      } // WriteReflectionInfo()

      #endregion

      #region Private Methods

      /// <summary>
      /// The first result, even a failure text, is stored in the static field, so later formatters
      /// reuse it without retrying.
      /// </summary>
      private string GetMachineName()
      {
         if (sMachineName != null)
         {
            return sMachineName;
         }

         string machineName = string.Empty;

         try
         {
            machineName = Environment.MachineName;
         }
         catch (System.InvalidOperationException)
         {
            machineName = "PermissionDenied";
         }
         catch (Exception e)
         {
            machineName = ExtractExceptionMessage(e);
         }

         sMachineName = machineName;
         return machineName;
      }

      /// <summary>
      /// Like the other probe helpers, this maps SecurityException to PermissionDenied and any
      /// other failure to an "&lt;Error: message&gt;" text.
      /// </summary>
      private string GetThreadIdentity()
      {
         string retVal = string.Empty;
         try
         {
            retVal =
               System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
         }
         catch (System.Security.SecurityException)
         {
            retVal = "PermissionDenied";
         }
         catch (Exception e)
         {
            retVal = ExtractExceptionMessage(e);
         }
         return retVal;
      }

      /// <summary>
      /// Thread.Name is null for an unnamed thread, so ThreadName may be added as null.
      /// </summary>
      private string GetThreadName()
      {
         string retVal = string.Empty;
         try
         {
            retVal = System.Threading.Thread.CurrentThread.Name;
         }
         catch(System.Security.SecurityException)
         {
            retVal = "PermissionDenied";
         }
         catch (Exception e)
         {
            retVal = ExtractExceptionMessage(e);
         }
         return retVal;
      }

      private string GetWindowsIdentity()
      {
         string retVal = string.Empty;
         try
         {
            retVal = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
         }
         catch(System.Security.SecurityException)
         {
            retVal = "PermissionDenied";
         }
         catch (Exception e)
         {
            retVal = ExtractExceptionMessage(e);
         }
         return retVal;
      }

      private string GetEntryAssembly()
      {
         string retVal = string.Empty;
         try
         {
            // GetEntryAssembly can return null, for example when called from unmanaged code. The
            // resulting NullReferenceException becomes an "<Error: message>" text.
            retVal = Assembly.GetEntryAssembly().FullName;
         }
         catch (System.Security.SecurityException)
         {
            retVal = "PermissionDenied";
         }
         catch (Exception e)
         {
            retVal = ExtractExceptionMessage(e);
         }
         return retVal;
      }

      #endregion

      #region Static

      /// <summary>
      /// Names already written by the explicit hooks or walked by the inner-exception recursion,
      /// plus a few more; ArrayList.IndexOf matches them exactly and case-sensitively.
      /// </summary>
      static MsExceptionFormatter()
      {
         IgnoredProperties =
            new ArrayList(new string[] { "Source",
                                         "Message",
                                         "HelpLink",
                                         "InnerException",
                                         "StackTrace",
                                         "TargetSite",
                                         "InnerCause",
                                         "Exception",
                                         "StackTraceInfo"});
         sMachineName = null;
      }


      #endregion
      /// <summary>
      /// Written in place of a line number for every level of the chain.
      /// </summary>
      private string mNotObtainedMessage = "Not obtained on this platform";
      private readonly static ArrayList IgnoredProperties;
      private Exception mException;
      private NameValueCollection mAdditionalInfo;
      private static string sMachineName;
   }
}
