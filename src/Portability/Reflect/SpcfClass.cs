using System;
using System.IO;
using System.Reflection;

namespace Intuit.Jalrato.Foundations.Portability.Reflect
{
    /// <summary>
    /// Holds a type, so that it can be handed around, compared and instantiated.
    /// </summary>
    public class SpcfClass
    {
        private Type mEncapsulatedClassType;

        protected SpcfClass()
        {}

        public static SpcfClass CreateInstance()
        {
            return new SpcfClass();
        }

        public virtual Type EncapsulatedClassType
        {
            get { return mEncapsulatedClassType; }
            set { mEncapsulatedClassType = value; }
        }

        /// <summary>
        /// The full name of the type, or null when no type is held.
        /// </summary>
        public virtual string FullName
        {
            get { return mEncapsulatedClassType == null ? null : mEncapsulatedClassType.FullName; }
        }

        /// <summary>
        /// True when an instance of other's type can be assigned to this type.
        /// </summary>
        public virtual bool IsAssignableFrom(SpcfClass other)
        {
            SpcfParamValidator.CheckIsNotNull(other, "other");
            return mEncapsulatedClassType.IsAssignableFrom(other.EncapsulatedClassType);
        }

        /// <summary>
        /// Calls the public constructor whose parameters are argTypes. Throws
        /// MissingMethodException when the type has none.
        /// </summary>
        public virtual object CreateInstanceOfEncapsulatedClass(object[] args, Type[] argTypes)
        {
            ConstructorInfo constructor = mEncapsulatedClassType.GetConstructor(argTypes);
            if (constructor == null)
            {
                throw new MissingMethodException(mEncapsulatedClassType.FullName, ".ctor");
            }
            return constructor.Invoke(args);
        }

        /// <summary>
        /// Loads the assembly by name and returns the named type in it. Throws
        /// SpcfClassNotFoundException when the assembly or the type is not found.
        /// </summary>
        public static Type GetType(string assemblyName, string typeName)
        {
            Assembly assembly;
            try
            {
                assembly = Assembly.Load(assemblyName);
            }
            catch (FileNotFoundException ex)
            {
                throw new SpcfClassNotFoundException("Assembly " + assemblyName + " was not found.", ex);
            }

            Type type = assembly.GetType(typeName);
            if (type == null)
            {
                throw new SpcfClassNotFoundException("Type " + typeName + " was not found in " + assemblyName + ".", null);
            }
            return type;
        }

        /// <summary>
        /// The full assembly name made of name and the version, culture and public key token of
        /// reference's assembly.
        /// </summary>
        public static string CreateAssemblyFullName(string name, Type reference)
        {
            AssemblyName referenceName = reference.Assembly.GetName();
            AssemblyName fullName = new AssemblyName(name);
            fullName.Version = referenceName.Version;
            fullName.CultureInfo = referenceName.CultureInfo;
            fullName.SetPublicKeyToken(referenceName.GetPublicKeyToken());
            return fullName.FullName;
        }
    }
}
