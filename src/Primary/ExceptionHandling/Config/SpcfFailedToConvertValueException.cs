/*
 * Defines a serializable exception whose message names a value, a property and a target type that
 * could not be converted. Its error code is FailedToConvertValue. The class also keeps the static
 * sMessage text, which is written into and read back from the serialization data alongside the
 * base class's own data.
 */
using System;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config
{
    [Serializable]
	public class SpcfFailedToConvertValueException : SpcfExceptionHandlingModuleException
    {
        internal static string sMessage = "Failed to convert {0} for property {1} in {2}";
        private const long serialVersionUID = 1L;

	    public SpcfFailedToConvertValueException(System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context) : base (info, context)
        {
            sMessage = info.GetString("sMessage");
        }


        override public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("sMessage", sMessage);
        }


	    public static string GetErrorMessage(string configValue, string propName, System.Type targetType)
        {
            // This is plain string concatenation. For example, ("abc", "Count", typeof(int)) gives
            // "Failed to convert abc for property Count in System.Int32". A null argument joins as
            // empty text instead of throwing.
            return "Failed to convert " + configValue + " for property " + propName + " in " + targetType;
        }

        public SpcfFailedToConvertValueException(string configValue, string propName, System.Type targetType) 
            : base(GetErrorMessage(configValue, propName, targetType))
        {}

        /// <summary>
        /// This supplies the code FailedToConvertValue, which has id 8 in
        /// SpcfExceptionHandlingErrorEnum.
        /// </summary>
        override protected SpcfExceptionHandlingErrorEnum SpcfExceptionHandlingError
        {
            get{ return SpcfExceptionHandlingErrorEnum.FailedToConvertValue; }
        }

	}
}
