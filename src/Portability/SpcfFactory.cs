using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Portability.Reflect;
using Intuit.Jalrato.Foundations.Portability.Util;

namespace Intuit.Jalrato.Foundations.Portability
{
    /// <summary>
    /// Creates the portable collection, reflection and text types. Use the shared Instance.
    /// </summary>
    public class SpcfFactory
    {
        private static SpcfFactory sInstance = new SpcfFactory();

        protected SpcfFactory()
        {}

        public static SpcfFactory Instance
        {
            get { return sInstance; }
        }

        public virtual SpcfArrayList<T> CreateArrayList<T>()
        {
            return SpcfArrayList<T>.CreateInstance();
        }

        /// <summary>
        /// Returns the SpcfClass of the instance's runtime type.
        /// </summary>
        public virtual SpcfClass CreateClassFromInstance(object instance)
        {
            SpcfParamValidator.CheckIsNotNull(instance, "instance");
            SpcfClass clazz = SpcfClass.CreateInstance();
            clazz.EncapsulatedClassType = instance.GetType();
            return clazz;
        }

        /// <summary>
        /// Returns an SpcfClass that encapsulates no type yet.
        /// </summary>
        public virtual SpcfClass CreateClass()
        {
            return SpcfClass.CreateInstance();
        }

        public virtual SpcfStringBuilder CreateStringBuilder(string value)
        {
            return SpcfStringBuilder.CreateInstance(value);
        }
    }
}
