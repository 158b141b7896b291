using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Primary.Logging;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers{
	/// <summary>
	/// The SpcfBeepHandler class represents an implementation of SpcfExceptionHandler
	/// that will create a "Beep! I found something!" in your ear.
	/// </summary>
    public abstract class SpcfBeepHandler : SpcfExceptionHandler {
		/// <summary>
		/// Duration in the unit the concrete beep implementation uses; 100 by default.
		/// </summary>
		private int mDuration = 100;

		protected SpcfBeepHandler() {}

        public static SpcfBeepHandler CreateInstance() {
            // The concrete type lives in the platform-specific assembly, so callers obtain it only
            // through this factory.
            return new PrimarySpecific.ExceptionHandling.Handlers.SpcfBeepHandlerImpl();
        }

		/// <summary>
		/// Access method that sets Duration
		/// </summary>
		/// <param name="int">The duration to set</param>
		/// <returns>void</returns>
		public virtual int Duration {
			get { return mDuration; }
			set {mDuration = value; }
		}
	}
}
