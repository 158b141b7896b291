/*
 * Holds six shared instances, each of which wraps an assembly full name built from a simple
 * assembly name. The name is built by SpcfClass.CreateAssemblyFullName, which is also handed this
 * class's own type. The static constructor creates all six once. AssemblyName then returns the
 * stored string, and nothing in this class changes it afterwards.
 */
using Intuit.Jalrato.Foundations.Portability.Reflect;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config
{
	public class SpcfRuntimeAssembly 
    {
        public static readonly SpcfRuntimeAssembly ExceptionHandling;
        public static readonly SpcfRuntimeAssembly Portability;
        public static readonly SpcfRuntimeAssembly Primary;
        public static readonly SpcfRuntimeAssembly Config;
        public static readonly SpcfRuntimeAssembly Component;
        public static readonly SpcfRuntimeAssembly Xml;

        internal string mAssemblyName;
        
        public SpcfRuntimeAssembly(string assemblyName)
        {
            // The result depends on CreateAssemblyFullName, which receives both the simple name
            // and typeof(SpcfRuntimeAssembly). The stored name is therefore derived rather than
            // copied from assemblyName.
            mAssemblyName = SpcfClass.CreateAssemblyFullName(assemblyName, typeof(SpcfRuntimeAssembly));

	    }

        /// <summary>
        /// The runtime runs this constructor once, before the first use of any static member.
        /// Because of that, none of the readonly fields can be read while still null.
        /// </summary>
        static SpcfRuntimeAssembly()
        {
            ExceptionHandling = new SpcfRuntimeAssembly(
                "Intuit.Jalrato.Foundations.Primary.ExceptionHandling");
            Portability = new SpcfRuntimeAssembly(
                "Intuit.Jalrato.Foundations.Portability");
            Primary = new SpcfRuntimeAssembly(
                "Intuit.Jalrato.Foundations.Primary");  
            Config = new SpcfRuntimeAssembly(
                "Intuit.Jalrato.Foundations.Primary.Config");
            Component = new SpcfRuntimeAssembly(
                "Intuit.Jalrato.Foundations.Component");
            Xml = new SpcfRuntimeAssembly(
                "Intuit.Jalrato.Foundations.Primary.Xml");
        }

        public virtual string AssemblyName
        {
            get{ return mAssemblyName; }
        }

    }
}
