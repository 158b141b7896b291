using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;


namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers{
	/// <summary>
	/// This class represents an example exception handler that will take one exception
	/// and turn it into another exception. E.g. a database throw's a SQLException, which is
	/// a Spcf parent to OracleEx and MySqlEx. On it's way up through the Spcf Exception
	/// Handling Architecture, we will notice that SQLException exists and replace it with an application
	/// wide IOException.
	/// </summary>
	public class SpcfReplaceHandler : SpcfExceptionHandler {
		private SpcfClass mReplaceType;
		private string mReplaceMessage;

		protected SpcfReplaceHandler(){}

        public static SpcfReplaceHandler CreateInstance() {
            return new SpcfReplaceHandler();
        }

		/// <summary>
		/// Overrides SpcfExceptionHandler
		/// </summary>
		/// <param name="exception">The exception to handle</param>
		/// <returns>SpcfExceptionRecommendation</returns>
		/// <exception cref="SpcfReplaceFailedException" />
		protected override SpcfExceptionRecommendation DoHandleException(Exception exception){
			try {
				SpcfParamValidator.CheckIsNotNull(exception,"exception");
				
				// The replacement type must have a public constructor taking one string; the
				// message is passed to it, null included.
                Object[] parameters = { ReplaceMessage };
                Type[] paramTypes = { typeof(string) };
				Exception repEx = 
					(Exception)ReplaceType.CreateInstanceOfEncapsulatedClass(parameters, paramTypes);
				// The recommendation always asks for the new exception to be thrown, whatever
				// PostHandlingAction is set.
				return SpcfExceptionRecommendation.CreateInstance(repEx,SpcfPostHandlingAction.ThrowNewException);
			}
			catch (Exception ex) { throw new SpcfReplaceFailedException(ex); }
		}

		/// <summary>
		/// Access method that sets the type
		/// </summary>
		/// <param name="val">The SpcfClass</param>
		/// <returns>void</returns>
		/// <exception cref="SpcfNullReferenceException" />
		/// <exception cref="SpcfArgumentOutOfRangeException" />
		public virtual SpcfClass ReplaceType{
			get { return mReplaceType; }
			set {
				SpcfParamValidator.CheckIsNotNull(value,"val");
				// Only System.Exception and its subclasses are accepted, so the cast after
				// construction holds.
				SpcfClass expected = SpcfFactory.Instance.CreateClassFromInstance(new System.Exception());
				if (!expected.IsAssignableFrom(value)) {
					throw new SpcfArgumentOutOfRangeException("val",value.FullName);
				}
				mReplaceType = value;
			}
		}

        public virtual string ReplaceMessage{
			get { return mReplaceMessage; }
			set {mReplaceMessage = value; }
		}
	}
}
