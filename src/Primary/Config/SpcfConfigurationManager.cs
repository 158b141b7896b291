using System.Collections.Generic;
using Intuit.Jalrato.Foundations.Portability;

namespace Intuit.Jalrato.Foundations.Primary.Config
{
    /// <summary>
    /// Holds settings by module id and key, and hands out a module's settings as an
    /// ISpcfImmutableConfiguration.
    /// </summary>
    public class SpcfConfigurationManager
    {
        private Dictionary<string, Dictionary<string, string>> mModules =
            new Dictionary<string, Dictionary<string, string>>();

        protected SpcfConfigurationManager()
        {}

        public static SpcfConfigurationManager CreateInstance()
        {
            return new SpcfConfigurationManager();
        }

        public virtual void SetValue(string moduleId, string key, string value)
        {
            SpcfParamValidator.CheckIsNotNull(moduleId, "moduleId");
            SpcfParamValidator.CheckIsNotNull(key, "key");
            Dictionary<string, string> module;
            if (!mModules.TryGetValue(moduleId, out module))
            {
                module = new Dictionary<string, string>();
                mModules[moduleId] = module;
            }
            module[key] = value;
        }

        /// <summary>
        /// A copy of the module's settings as they are now; empty for a module with none.
        /// </summary>
        public virtual ISpcfImmutableConfiguration GetConfiguration(string moduleId)
        {
            SpcfParamValidator.CheckIsNotNull(moduleId, "moduleId");
            Dictionary<string, string> module;
            if (!mModules.TryGetValue(moduleId, out module))
            {
                module = new Dictionary<string, string>();
            }
            return SpcfImmutableConfiguration.CreateInstance(module);
        }
    }
}
