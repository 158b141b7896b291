using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Util;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Profiling;
using Intuit.Jalrato.Foundations.Primary.Config;
using Intuit.Jalrato.Foundations.Primary.Logging;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions
{
    /// <summary>
    /// This class should be called to handle internal JALRATO exceptions.  Use the static methods to 
    /// handle exception appropriately.  In general, calling:
    /// catch (Exception ex)
    /// {
    ///   if (SpcfInternalExceptionManager.HandleInternalException(ex))
    ///   {
    ///     throw;   // or do something else if you want
    ///   }
    ///   else
    ///   {
    ///     // HandleInternalException should never be used to keep processing 
    ///     // in the middle of the catch block. Ideally, the program logic should be changed to put the execution
    ///     // out of the catch block and the suppressed exception should be collected by the user-controlled logger.
    ///   }
    /// }
    /// Will be sufficient for almost any case.  Further, by setting SPCFExceptionHandlingThrowInternalExceptions
    /// to true in code or configuration, HandleInternalException will return true for every call.
    /// Please see the code in SpcfExceptionManager for another example of how to use this externally.
    /// 
    /// This class is thread-safe.
    /// </summary>
    public class SpcfInternalExceptionManager
    {
        //@Obsolete
        private static string sPlatformSpecificInternalConfigStr = "PlatformSpecificInternalExceptionHandlingXml";
        /// <summary>
        /// These keys are read from configuration in Initialize.
        /// </summary>
        private static string sInternalDebugConfigStr = "SPCFExceptionHandlingInternalDebugging";
        private static string sThrowInternalExceptionsConfigStr = "SPCFExceptionHandlingThrowInternalExceptions";
        private static string sAbortConfigurationOnErrorConfigStr = "SPCFExceptionHandlingAbortConfigurationOnError";
        /// <summary>
        /// Defaults: internal exceptions are swallowed, configuration aborts on error, and internal
        /// debug logging is on.
        /// </summary>
        private static bool sThrowInternalExceptions = false;
        private static bool sAbortConfigurationOnError = true;
        private static bool sInternalDebugging = true;
        /// <summary>
        /// One profiler shared by the process; every internal exception is reported to it.
        /// </summary>
        private static SpcfProfiler sProfiler = new SpcfProfiler();

        public SpcfInternalExceptionManager()
        {}

        /// <summary>
        /// Only keys that are present override the current values, so a missing key keeps the
        /// current or default setting. A null config fails inside the try block and is routed to
        /// HandleInternalException.
        /// </summary>
        public static void Initialize(ISpcfImmutableConfiguration config)
        {
            try
            {
                if (config.ContainsKey(InternalDebugConfigStr))
                {
                    sInternalDebugging = config.GetBoolean(InternalDebugConfigStr);
                }

                if (config.ContainsKey(ThrowInternalExceptionsConfigStr))
                {
                    sThrowInternalExceptions = config.GetBoolean(ThrowInternalExceptionsConfigStr);
                }

                if (config.ContainsKey(AbortConfigurationOnErrorConfigStr))
                {
                    sAbortConfigurationOnError = config.GetBoolean(AbortConfigurationOnErrorConfigStr);
                }

                
            }
            catch (System.Exception ex)
            {
                if (HandleInternalException(ex))
                {
                    // Rethrows only when ThrowInternalExceptions is enabled; otherwise a bad
                    // config value is logged and the remaining settings stay unchanged.
                    throw;
                }
            }
        }

        #region Static routine that throws or logs exception based on config settings.
        public static bool HandleInternalException(System.Exception internalEx)
        {
            return HandleInternalException("An internal exception occurred within the exception handling system.", 
                                internalEx);
        }

        /// <summary>
        /// Returns true when the caller should rethrow. Profiling runs first and its failure is
        /// only logged, so it cannot hide the original exception.
        /// </summary>
        public static bool HandleInternalException(string message, System.Exception internalEx)
        {
            try
            {
                Profiler.ExceptionOccurred(internalEx);
            }
            catch(System.Exception ex)
            {
                LogError("Attached profiling threw an exception.", ex);
            }

            LogError(message, internalEx);
            // The decision depends only on configuration, not on the exception, so the same
            // setting applies to every caller.
            return SpcfInternalExceptionManager.ThrowInternalExceptions;
        }
        #endregion

        #region Various ways to log internal exceptions.  Methods should never throw an exception
        public static void LogError(Object toLog, System.Exception internalEx)
        {
            Log(SpcfLevel.Error, toLog, internalEx);
        }

        public static void LogWarn(Object toLog, System.Exception internalEx)
        {
            Log(SpcfLevel.Warn, toLog, internalEx);
        }

        /// <summary>
        /// This API does not depend on any dynamic configurator.
        /// </summary>
        /// <param name="level">The log level</param>
        /// <param name="toLog">The message to log</param>
        /// <param name="internalEx">The exception or null if no exception involved</param>
        public static void Log(SpcfLevel level, Object toLog, System.Exception internalEx)
        {
            try
            {
                if (!InternalDebugging)
                {
                    return;
                }
                SpcfLogger logger = SpcfLogManager.Logger;
                logger.Log(level, toLog, internalEx);
            }
            catch (System.Exception ex)
            {
                // Very unlikely
                try
                {
                    // Fallback when the logger itself fails: the logger's error, the message and
                    // the original exception are each written to the error stream.
                    SpcfSystem.SystemWriteError("SpcfExceptionHandling: " + ex.ToString());
                    if (toLog != null)
                    {
                        SpcfSystem.SystemWriteError("SpcfExceptionHandling: " + toLog.ToString());
                    }
                    if (internalEx != null)
                    {
                        SpcfSystem.SystemWriteError( "SpcfExceptionHandling: " + internalEx.ToString());
                    }
                }
                catch (System.Exception)
                {
                    // If we can't do anything, just ignore
                }
            }
        }

        public static void DefaultLogError(Object toLog)
        {
            Defaultlog(SpcfLevel.Error, toLog);
        }

        public static void DefaultlogWarn(Object toLog)
        {
            Defaultlog(SpcfLevel.Warn, toLog);
        }

        /// <summary>
        /// This API uses the currently configured logger.
        /// If there are no configurations, a default logger will be used.
        /// </summary>
        /// <param name="level">The log level</param>
        /// <param name="toLog">The message to log</param>
        public static void Defaultlog(SpcfLevel level, Object toLog)
        {
            try
            {
                SpcfLogger logger = SpcfLogManager.Logger;
                logger.Log(level, toLog);
            }
            catch (System.Exception ex)
            {
                Log(level, toLog, ex);
            }
        }

        #endregion

        #region "Properties"

        public static string PlatformSpecificInternalConfigStr
        {
            get{ return sPlatformSpecificInternalConfigStr; }
        }

        public static string InternalDebugConfigStr
        {
            get{ return sInternalDebugConfigStr; }
        }

        public static string ThrowInternalExceptionsConfigStr
        {
            get{ return sThrowInternalExceptionsConfigStr; }
        }

        public static string AbortConfigurationOnErrorConfigStr
        {
            get { return sAbortConfigurationOnErrorConfigStr; }
        }
        #endregion


        /// <summary>
        /// Changeable at runtime. When true, every HandleInternalException call returns true.
        /// </summary>
        public static bool ThrowInternalExceptions
        {
            get{ return sThrowInternalExceptions; }
            set{ sThrowInternalExceptions = value; }
        }

        /// <summary>
        /// Read by the configurator before the exception manager is consulted; when true,
        /// configuration stops at the first error.
        /// </summary>
        public static bool AbortConfigurationOnError
        {
            get { return sAbortConfigurationOnError; }
            set { sAbortConfigurationOnError = value; }
        }

        public static bool InternalDebugging
        {
            get{ return sInternalDebugging; }
            set{ sInternalDebugging = value; }
        }

        public static SpcfProfiler Profiler
        {
            get{ return sProfiler; }
        }

    }
}
