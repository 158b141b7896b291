using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Portability.Reflect;


namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters{
	/// <summary>
	/// The SpcfTypeExceptionFilter class represents an SpcfExceptionFilter that filters based on the type of exception. If
	/// the exception is of type (or inherits from type) that is being filtered on, a Match is identified. It is a good idea to
	/// be particular about this kind of filter, since it is easily possible to identify two similar exception types within a
	/// stack that is being handled.
	/// </summary>
	public class SpcfTypeExceptionFilter : SpcfExceptionFilter {
		private SpcfArrayList<SpcfClass> mTargetedTypes = SpcfFactory.Instance.CreateArrayList<SpcfClass>();

        /// <summary>
        /// Add a targeted type for the .Net SpcfException object being filtered 
        /// </summary>
        /// <param name="targetedType">The targeted type</param>
        /// <returns>void</returns>
        /// <exception cref="SpcfNullReferenceException" />
        /// <exception cref="SpcfArgumentOutOfRangeException" />
        public virtual void AddTargetedType(SpcfClass targetedType){
			SpcfParamValidator.CheckIsNotNull(targetedType,"targetedType");
            // Only System.Exception and its subclasses may be targeted; other types throw
            // SpcfArgumentOutOfRangeException.
            SpcfClass expected = SpcfFactory.Instance.CreateClassFromInstance(new System.Exception());
            if (!expected.IsAssignableFrom(targetedType)) {
                throw new SpcfArgumentOutOfRangeException("targetedType",
                                                        targetedType.FullName);
            }

            mTargetedTypes.Add(targetedType);
        }

        protected SpcfTypeExceptionFilter() {}

        public static SpcfTypeExceptionFilter CreateInstance() {
            return new SpcfTypeExceptionFilter();
        }

        /// <summary>
        /// Overrides SpcfExceptionFilter
        /// </summary>
        /// <param name="ex">The exception to be tested</param>
        /// <returns>true if the exception is of a targeted type</returns>
        /// <exception cref="SpcfNullReferenceException" />
        protected override bool DoIsMatch(Exception ex){
			SpcfParamValidator.CheckIsNotNull(ex,"ex");

			SpcfClass clazz = SpcfFactory.Instance.CreateClassFromInstance(ex);
			ISpcfIterator<SpcfClass> iterator = mTargetedTypes.Iterator;
			while (iterator.HasNext()) {
				SpcfClass targetedType = iterator.Next();
				// Subclasses match too, so targeting a base type catches every derived exception;
				// the first targeted type that fits ends the search.
				if (targetedType.IsAssignableFrom(clazz)){
					return true;
				}
			} 
			
			return false;
		}

	}
}
