using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;
using Intuit.Jalrato.Foundations.Primary.Logging;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;


namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers{
	/// <summary>
	/// The SpcfLogHandler class represents an implementation of SpcfExceptionHandler
	/// that logs the handled exception.
	/// </summary>
	public class SpcfLogHandler : SpcfExceptionHandler {
		private bool mUseSourceClassNameForLoggerName;
		private string mLoggerName = "";

		protected SpcfLogHandler() { }
        public static SpcfLogHandler CreateInstance() {
            return new SpcfLogHandler();
        }

        /// <summary>
        /// Overrides SpcfExceptionHandler
        /// </summary>
        /// <param name="exception">The exception to handle</param>
        /// <returns>SpcfExceptionRecommendation</returns>
        /// <exception cref="SpcfLogFailedException" />
        protected override SpcfExceptionRecommendation DoHandleException(Exception exception){
			// Any failure, including a failed argument check, is wrapped in
			// SpcfLogFailedException.
			try {
				SpcfParamValidator.CheckIsNotNull(exception,"exception");
				SpcfLevel level = GetSpcfLevel(exception);
				// The logger is chosen from OriginalException, not from the exception being
				// logged; the two can differ when a chain is handled.
				SpcfLogger logger = GetSpcfLogger(OriginalException);
				string message = SpcfExceptionManager.FormatException(exception);
				
				logger.Log(level,message); 			
				return SpcfExceptionRecommendation.CreateInstance(exception,PostHandlingAction);
			}
			catch (Exception ex) { throw new SpcfLogFailedException(ex); }
		}
		
		/// <summary>
		/// Get the defined logger instance
		/// </summary>
		private SpcfLogger GetSpcfLogger(Exception ex) {
			string name;
			if (UseSourceClassNameForLoggerName) {
				SpcfExceptionUtility tool = SpcfExceptionUtility.CreateInstance();
				// Without an OriginalException the logger name is null when source-class naming is
				// on.
				if (ex != null) {
					name = tool.GetExceptionThrowerClassName(ex);					
				} else {
					name = null;
				}
			} else {
				name = LoggerName;
			}
			return SpcfLogManager.GetLogger(name);
		}

		/// <summary>
		/// Get SpcfLevel appropriate for the given exception type
		/// </summary>
		public static SpcfLevel GetSpcfLevel(Exception ex) {
			SpcfParamValidator.CheckIsNotNull(ex, "ex");
			// Non-Spcf exceptions and priorities outside the four listed are logged at Error.
			SpcfLevel level = SpcfLevel.Error;
			if (!(ex is ISpcfException)) {
				return level;
			} else {
				ISpcfException spex = (ISpcfException)ex;
				if (spex.Priority == SpcfPriority.Error) {
					return SpcfLevel.Error;
				} else if (spex.Priority == SpcfPriority.Fatal) {
					return SpcfLevel.Fatal;
				} else if (spex.Priority == SpcfPriority.Info) {
					return SpcfLevel.Info;
				} else if (spex.Priority == SpcfPriority.Warn) {
					return SpcfLevel.Warn;
				}
			}
			return level;
		}

		/// <summary>
		/// Set this property if you wish to turn on/off the use of the Logger class 
		/// name being the name of the Spcf source class name
		/// </summary>
		/// <param name="val">A bool.</param>
		/// <returns>void</returns>
		public virtual bool UseSourceClassNameForLoggerName {
			get { return mUseSourceClassNameForLoggerName; }
			set {mUseSourceClassNameForLoggerName = value; }
		}

		/// <summary>
		/// Update this SpcfExceptionHandler to use the specified logger name.
		/// </summary>
		/// <param name="val">A string.</param>
		/// <returns>void</returns>
		public virtual string LoggerName {
			get { return mLoggerName; }
			set {mLoggerName = value; }
		}
	}
}
