/*
 * Formats an exception as text by running MsTextExceptionFormatter over an invariant-culture
 * StringWriter and returning everything written. If formatting throws, a simpler text is returned
 * instead. It covers the original exception and the internal failure, each with its type name and
 * message, plus StackTraceInfo for ISpcfException instances.
 */
using System.Globalization;
using System.IO;
using System.Text;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Exceptions
{
   public class SpcfExceptionTextFormatterImpl :
      SpcfExceptionTextFormatter
   {
      public SpcfExceptionTextFormatterImpl() :
         base()
      {
      }

      protected override string DoFormatException(System.Exception ex)
      {
         // This check sits outside the try, so its failure is not caught by the fallback.
         SpcfParamValidator.CheckIsNotNull(ex, "ex");

         StringWriter stringWriter = null;
         StringBuilder excpStringBuilder = null;
         try
         {
            stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            MsExceptionFormatter formatter =
               new MsTextExceptionFormatter(stringWriter, ex);

            formatter.Format();
            excpStringBuilder = stringWriter.GetStringBuilder();
         }
         catch (System.Exception internalEx)
         {
            // Covers failures during formatting, such as a property getter that throws during
            // reflection.
            return DoFallbackFormat(ex, internalEx);
         }
         finally
         {
            // The builder taken before Close still holds the text after the writer is closed.
            if (stringWriter != null)
            {
               stringWriter.Close();
            }
         }

         return excpStringBuilder.ToString();
      }

      private string DoFallbackFormat(System.Exception original,
                                      System.Exception internalEx)
      {
         StringBuilder retVal = new StringBuilder();
         retVal.Append("Original Exception: \r\n");
         retVal.Append(this.SimpleFormat(original));
         retVal.Append("\r\n");
         retVal.Append("Internal Exception: \r\n");
         retVal.Append(this.SimpleFormat(internalEx));
         return retVal.ToString();
      }

      private string SimpleFormat(System.Exception ex)
      {
         // Uses "\r\n" line breaks regardless of platform.
         string retVal = ex.GetType().Name + "\r\n" + ex.Message + "\r\n";
         if (ex is ISpcfException)
         {
            retVal += ((ISpcfException) ex).StackTraceInfo + "\r\n";
         }
         return retVal;
      }
   }
}
