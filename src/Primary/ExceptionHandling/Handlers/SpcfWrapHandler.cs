/*
 * Holds the settings of an exception-wrapping handler: the exception type to wrap with, which is
 * checked when assigned, and a free-form message. CreateInstance returns the SpcfWrapHandlerImpl
 * subclass.
 */
using System;
using Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Handlers;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers {

	public abstract class SpcfWrapHandler : SpcfExceptionHandler {
		private SpcfClass mWrapType;

		private String mWrapMessage;



		protected SpcfWrapHandler() {
		}



		public static SpcfWrapHandler CreateInstance() {
			return new SpcfWrapHandlerImpl();
		}



		

		public virtual SpcfClass WrapType {
			get {
				return mWrapType;
			}
			set {
				SpcfParamValidator.CheckIsNotNull(value, "val");
				// Checking against the class of a plain Exception rejects a type it is not
				// assignable from; a null or rejected type throws before the field changes.
				SpcfClass exClass = SpcfFactory.Instance.CreateClassFromInstance(new Exception());
				if (!exClass.IsAssignableFrom(value)) {
					throw new SpcfArgumentOutOfRangeException("val", value.FullName);
				}
				mWrapType = value;
			}

		}


		

		public virtual String WrapMessage {
			get {
				return mWrapMessage;
			}
			set {
				mWrapMessage = value;
			}

		}



	}

}
