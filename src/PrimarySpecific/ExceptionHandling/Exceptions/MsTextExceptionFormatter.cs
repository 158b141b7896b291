/*
 * Renders an exception report as plain text on a caller-supplied TextWriter, one override per
 * report item. Apart from the heading written by WriteDescription and the blank line
 * WriteExceptionType puts before its Type line, every override ends in Write, which emits a single
 * "name: value" line. The writer is the only state the overrides share, so the text comes out in
 * whatever order the overrides are called.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Text;
using Intuit.Jalrato.Foundations.Portability.Util;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Exceptions
{
   /// <summary>
   /// Writes the report as plain text: a heading that names the exception's type, then a
   /// "Name: value" line for each item, with a blank line before each exception of the chain.
   /// </summary>
   public class MsTextExceptionFormatter : MsExceptionFormatter
   {
      /// <summary>
      /// Set once in the constructor and written to by every override; this class neither flushes
      /// nor closes it, so the caller owns its lifetime.
      /// </summary>
      private TextWriter mWriter;

      public MsTextExceptionFormatter(TextWriter writer, Exception exception) :
         base(exception)
      {
         // Checked before it is stored, so a null writer fails here rather than partway through a
         // report.
         SpcfParamValidator.CheckIsNotNull(writer, "writer");
         mWriter = writer;
      }

      protected override void WriteDescription()
      {
         // Names the type of the exception the formatter was built for, not the per-link type
         // given to WriteExceptionType, so the heading stays the same for a whole chain.
         mWriter.WriteLine("An exception of type " + Exception.GetType().FullName + " occurred.");
      }

      protected override void WriteDateTime(SpcfCalendar utcNow)
      {
         // Uses both the long date and the long time format, so the line carries the full date as
         // well as the time.
         Write("DateTime", SpcfDateFormat.Format(utcNow, SpcfDateEnum.LongFormat, SpcfTimeEnum.LongFormat));
      }

      protected override void WriteExceptionType(Type exceptionType)
      {
         // The blank line comes first because the Type line opens each exception's block; without
         // it, consecutive links of a chain would run together.
         mWriter.WriteLine();
         Write("Type", exceptionType.FullName);
      }

      protected override void WriteMessage(string message)
      {
         Write("Message", message);
      }

      protected override void WriteSource(string source)
      {
         Write("Source", source);
      }

      protected override void WriteTargetMethod(string targetMethod)
      {
         Write("TargetMethod", targetMethod);
      }

      protected override void WriteTargetClass(string targetClass)
      {
         Write("TargetClass", targetClass);
      }

      protected override void WriteOperationalIdTrace(string operationalIdTrace)
      {
         Write("OperationalIdTrace", operationalIdTrace);
      }

      protected override void WriteLineNumber(string lineNumber)
      {
         Write("LineNumber", lineNumber);
      }

      protected override void WriteHelpLink(string helpLink)
      {
         Write("HelpLink", helpLink);
      }

      protected override void WriteStackTrace(string stackTrace)
      {
         Write("StackTrace", stackTrace);
      }

      protected override void WritePropertyInfo(PropertyInfo propertyInfo, object value)
      {
         // The property's own name becomes the label, so each public property of an exception type
         // shows up under its declared name.
         Write(propertyInfo.Name, value);
      }

      protected override void WriteFieldInfo(FieldInfo field, object value)
      {
         Write(field.Name, value);
      }

      protected override void WriteAdditionalInfo(NameValueCollection additionalInfo)
      {
         // Keys come out in AllKeys order; a key stored with several values prints once, with the
         // values comma-joined by the NameValueCollection indexer.
         foreach (string name in additionalInfo.AllKeys)
         {
            Write(name, additionalInfo[name]);
         }
      }

      protected override void Write(string name, object value)
      {
         // String concatenation turns a null value into an empty string, giving "Name: ". A
         // multi-line value such as a stack trace continues on the following lines without a
         // label.
         mWriter.WriteLine(name + ": " + value);
      }
   }
}
