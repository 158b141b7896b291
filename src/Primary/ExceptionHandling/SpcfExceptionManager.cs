using System;
using System.Reflection;
using System.Text;

using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Primary.Config;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies;
using Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Config;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling
{
	/// <summary>
	/// The exception manager is used to log, throw, and replace exceptions.  It is configurable.
	/// </summary>
    public class SpcfExceptionManager
    {
      /// <summary>
      /// Unique id for this module.
      /// </summary>
      public static string ModuleId
      {
        get
        {
          return sModuleId;
        }
      }

      /// <summary>
      /// Name of platform specific xml element.
      /// </summary>
      public static string PlatformSpecificConfigStr
      {
        get
        {
          return sPlatformSpecificConfigStr;
        }
      }

      /// <summary>
      /// Returns ISpcfImmutableConfiguration passed into the exception manager.
      /// Returns null if no configuration is passed into this the exception manager.
      /// </summary>
      public static ISpcfImmutableConfiguration Configuration
      {
        get
        {
          ISpcfImmutableConfiguration retVal;

          lock (sLockObject)
          {
            retVal = sSpcfConfiguration;
          }

          return retVal;
        }
        set
        {
          lock (sLockObject)
          {
            sSpcfConfiguration = value;
          }
        }
      }

      /// <summary>
      /// Sets ISpcfImmutableConfiguration with what is passed in SpcfConfigurationManager.
      /// </summary>
      public static SpcfConfigurationManager ConfigurationViaManager
      {
        set
        {
          lock (sLockObject)
          {
            sSpcfConfiguration = value.GetConfiguration(ModuleId);
          }
        }
      }

      /// <summary>
      /// This can be used in place of a configuration file.  If this string is non-null
      /// then this xml string will be used to configure the exception manager.  The string
      /// and its elements should look just like the &lt;Target&gt; node in the configuration/info
      /// file.
      /// </summary>
      public static string ConfigurationXml
      {
        get
        {
          string retVal;

          lock (sLockObject)
          {
            retVal = sConfigurationXml;
          }

          return retVal;
        }
        set
        {
          lock (sLockObject)
          {
            sConfigurationXml = value;
          }
        }
      }

      /// <summary>
      /// The ExceptionFormatter is used to convert an exception to a textual representation of
      /// that exception so that it can be logged and/or displayed.  
      /// </summary>
      public virtual ISpcfExceptionFormatter ExceptionFormatter
      {
        get 
        {
          ISpcfExceptionFormatter retVal;

          lock (sLockObject)
          {
            retVal = mExceptionFormatter;
          }
          
          return retVal;
        }
        set
        {
          SpcfParamValidator.CheckIsNotNull(value, "val");

          lock (sLockObject)
          {
            mExceptionFormatter = value;
          }
        }
      }

      /// <summary>
      /// Enumerates all policies contained within the manager.
      /// </summary>
      public virtual ISpcfIterator<ISpcfPolicy> PolicyIterator
      {
        get
        {
          ISpcfIterator<ISpcfPolicy> iterator;

          lock (sLockObject)
          {
            iterator = mPolicies.Iterator;
          }

          return iterator;
        }
      }

      /// <summary>
      /// Enumerates all policy mappings contained within the manager.
      /// </summary>
      public virtual ISpcfIterator<SpcfPolicyMapping> PolicyMappingIterator
      {
        get
        {
          ISpcfIterator<SpcfPolicyMapping> iterator;

          lock (sLockObject)
          {
            iterator = mPolicyMappings.PolicyMappings;
          }

          return iterator;
        }
      }

      /// <summary>
      /// This allows the SpcfExceptionManager to be replaced by another one.
      /// </summary>
      public static SpcfExceptionManager Instance
      {
        set
        {
          lock (sLockObject)
          {
            sInstance = value;
          }
        }
      }

      /// <summary>
      /// Determines if internal exceptions are thrown by this class.  This is primarly used
      /// for testing purposes.  The default is false, which means internal exceptions are swallowed
      /// and logged.  This should only be true for testing.
      /// </summary>
      public static bool ThrowInternalExceptions
      {
        set
        {
          SpcfInternalExceptionManager.ThrowInternalExceptions = value;
        }
      }

      /// <summary>
      /// Determines if should abort configuration if error happens.
      /// The default is false, just log, not abort.
      /// </summary>
      public static bool AbortConfigurationOnError
      {
        set
        {
          SpcfInternalExceptionManager.AbortConfigurationOnError = value;
        }
      }

      /// <summary>
      /// Determines if internal debugging is on and will log a stack trace everywhere an
      /// internal exception is swallowed.
      /// </summary>
      public static bool InternalDebugging
      {
        set
        {
          SpcfInternalExceptionManager.InternalDebugging = value;
        }
      }

      /// <summary>
      /// Adds a policy directly to the exception manager.  
      /// Throws:
      ///   SpcfInvalidParameterException: if the policy is null or if the policyName is null.
      /// </summary>
      /// <param name="policy">Must not be null.</param>
      public virtual void AddPolicy(ISpcfPolicy policy)
      {
        SpcfParamValidator.CheckIsNotNull(policy, "policy");
        SpcfParamValidator.CheckIsNotNull(policy.PolicyName, "policy.PolicyName");
        lock (sLockObject)
        {
          mPolicies.Add(policy);
        }
      }

      /// <summary>
      /// Adds a policy mapping directly to the exception manager.  
      /// Throws:
      ///   SpcfInvalidParameterException: Throws if the mapping or policyName within the mapping is null.
      /// </summary>
      /// <param name="mapping">Must not be null.</param>
      public virtual void AddPolicyMapping(SpcfPolicyMapping mapping)
      {
        SpcfParamValidator.CheckIsNotNull(mapping, "mapping");
        SpcfParamValidator.CheckIsNotNull(mapping.PolicyName, "mapping.policyName");
        lock (sLockObject)
        {
          mPolicyMappings.Add(mapping);
        }
      }

      /// <summary>
      /// Adds a filter to a policy mapping directly to the exception manager.
      /// </summary>
      /// <param name="policyName">Must not be null or empty.</param>
      /// <param name="filter">Must not be null.</param>
      public virtual void AddFilterToPolicyMapping(string policyName, ISpcfExceptionFilter filter)
      {
        SpcfParamValidator.CheckIsNotNullOrEmptyString(policyName, "policyName");
        SpcfParamValidator.CheckIsNotNull(filter, "filter");
        lock (sLockObject)
        {
          mPolicyMappings.Add(policyName, filter);
        }
      }

     

      /// <summary>
      /// Tries to find the exception manager singleton.  If the exception manager has not
      /// been configured and it has not been explicitly set then no manager will be available
      /// and null is returned.
      /// </summary>
      public static SpcfExceptionManager TryGetInstance()
      {
        // The first check runs outside the lock; sInstance is only read again under the lock
        // before building a new manager.
        if (sInstance == null)
        {
          lock (sLockObject)
          {
            if (sInstance != null)
            {
              return sInstance;
            }
          }

          // Each call with no set instance builds and configures a fresh manager; the result is
          // not stored in sInstance, so the lookup repeats on every call until Instance is
          // assigned.
          SpcfExceptionManager retVal = CreateUnconfiguredInstance();
          // A false result means configuration threw and the internal handler chose to swallow it;
          // callers then fall back to default handling.
          if (retVal.Initialize())
          {
            return retVal;
          }
          else
          {
            return null;
          }
        }

        return sInstance;
      }

      /// <summary>
      /// Creates an instance using the default configuration style.
      /// </summary>
      public static SpcfExceptionManager CreateInstance()
      {
        SpcfExceptionManager retVal = CreateUnconfiguredInstance();
        // The return value of Initialize is ignored, so a manager whose configuration failed is
        // still returned, holding whatever policies were added before the failure.
        retVal.Initialize();
        return retVal;
      }

      /// <summary>
      /// Creates an instance that is not yet configured.  This allows post creation configuration.
      /// </summary>
      public static SpcfExceptionManager CreateUnconfiguredInstance()
      {
        return new SpcfExceptionManager();
      }

      /// <summary>
      /// Returns true if the exception manager is configured.  This does not assume that the
      /// sInstance is the only exception manager in the system.  It allows the use of per app instances
      /// to make the exception manager available.
      /// </summary>
      public static bool IsConfigured()
      {
        bool retVal = false;

        lock(sLockObject)
        {
          // The lock is re-entered by the property getters; this is allowed because C# locks are
          // reentrant on the same thread.
          if (ConfigurationXml != null)
          {
            retVal = true;
          }
          else if (Configuration != null)
          {
            retVal = true;
          }
        }

        return retVal;
      }
      
 
      /// <summary>
      /// Initializes this manager based on configured information.  Returns false on failure.
      /// Mostly used internally as it applies configuration information to an instance.  Returns
      /// true if configuration was successful.
      /// </summary>
      protected virtual bool Initialize()
      {
        try
        {
          lock(sLockObject)
          {
            // first try config through configuration manager
            if (Configuration != null)
            {
              ISpcfImmutableConfiguration config = Configuration;

              // The platform specific entry is expected to hold a whole XML document, and its
              // root's children are parsed directly as members of this manager.
              string jalratoSpecificXml = config.GetString(PlatformSpecificConfigStr);

              SpcfInternalExceptionManager.Initialize(config);
              SpcfDomConfigurator.LoadXml(this, jalratoSpecificXml);
            }
            // if not config by config manager, try to load config xml
            else if (ConfigurationXml != null)
            {
              String xml = ConfigurationXml;

              // Only the single "ExceptionManager" element is parsed here; the load fails when the
              // XML holds none or more than one.
              SpcfDomConfigurator.LoadXml(this, xml, "ExceptionManager");

            }
          }
        }
        catch (Exception exc)
        {
          // Returning true from the internal handler means internal exceptions are set to be
          // thrown, so the original exception is rethrown unchanged.
          if (SpcfInternalExceptionManager.HandleInternalException("A problem occurred while configuring the exception handling system.", exc))
          {
            throw;
          }
          else
          {
            return false;
          }
        }

        return true;
      }

      /// <summary>
      /// Handles the given exception.
      /// 
      /// Essentially this routine looks for an appropriate mapping to determine what 
      /// policy should be handling the given exception.  If such a mapping cannot be
      /// found then default exception handling occurs.  Exception handling cannot fail.
      /// The returned boolean is true when the exception should be rethrown and false
      /// when it should not.  
      /// </summary>
      /// <param name="ex">exception to handle, must not be null</param>
      /// <returns>true if should rethrow, false if should swallow.</returns>
      public static bool HandleException(System.Exception ex)
      {
        // The whole lookup and handling run under the static lock, so exceptions are handled one
        // at a time across all threads.
        lock (sLockObject)
        {
          SpcfExceptionManager mgr = TryGetInstance();
          if (mgr != null)
          {
            return mgr.DoHandleException(ex);
          }
          else
          {
            return DefaultHandleException(ex);
          }
        }
      }

      /// <summary>
      /// Implements exception handling based on finding the policy using the mapping tables.
      /// </summary>
      protected virtual bool DoHandleException(System.Exception ex)
      {
        string policyName = null;
        try
        {
          SpcfParamValidator.CheckIsNotNull(ex, "exception");

          lock (sLockObject)
          {
            // A null result means no mapping matched, and the exception then gets the default log
            // and rethrow.
            policyName = mPolicyMappings.TryFindAppropriatePolicy(ex);
          }
          if (policyName == null)
          {
            return DefaultHandleException(ex);
          }
        }
        catch (Exception exc)
        {
          if (SpcfInternalExceptionManager.HandleInternalException(exc))
          {
            throw;
          }
          else
          {
            // When an internal failure is swallowed, the caller is told to rethrow, so the
            // exception is never lost silently.
            return true;
          }
        }

        // This call sits outside the try, but the overload it calls catches its own failures.
        return DoHandleException(ex, policyName);
      }

      /// <summary>
      /// Handles the given exception but explicitly declares what policy is to be used.
      /// 
      /// Exception handling cannot fail.
      /// The policy must exist or default exception handling is utilized.
      /// The returned boolean is true when the exception should be rethrown and false
      /// when it should not.  
      /// </summary>
      /// <param name="ex">exception to handle, must not be null</param>
      /// <param name="policyName">the name of the policy to use, may not be null</param>
      /// <returns>true if should rethrow, false if should swallow.</returns>
      public static bool HandleException(System.Exception ex, string policyName)
      {
        lock (sLockObject)
        {
          SpcfExceptionManager mgr = TryGetInstance();
          if (mgr != null)
          {
            return mgr.DoHandleException(ex, policyName);
          }
          else
          {
            return DefaultHandleException(ex);
          }
        }
      }

      /// <summary>
      /// Handles the exception when the platform hasn't been configured.  Simply logs and rethrows.
      /// </summary>
      private static bool DefaultHandleException(System.Exception ex)
      {
        try
        {
          // try logging info to external log file just for warning that can't find policy and will use default policy
          SpcfInternalExceptionManager.DefaultlogWarn("Failed to configure exception handling system or failed to find policy for exception. Reverting to default behavior (log and rethrow).");
          
          // this could be called without earlier configuration so an unconfigured instance is used.
          SpcfExceptionManager mgr = CreateUnconfiguredInstance();
          string report = mgr.DoFormatException(ex);

          // log to external log file instead of suite trace just for default policy
          SpcfInternalExceptionManager.DefaultLogError(report);
        }
        catch (System.Exception exc)
        {
          SpcfInternalExceptionManager.HandleInternalException(exc);
        }
        // Default handling always asks for a rethrow, even when logging itself failed.
        return true;
      }

      /// <summary>
      /// Implements exception handling by either finding the policy by name or if it is not found
      /// provides a default policy.  Executes policy on found exception.
      /// </summary>
      protected virtual bool DoHandleException(System.Exception ex, string policyName)
      {
        SpcfExceptionRecommendation rec = null;
        try
        {
          SpcfParamValidator.CheckIsNotNull(ex, "ex");
          SpcfParamValidator.CheckIsNotNullOrEmptyString(policyName, "policyName");
           
          // The recommendation starts at NoRecommendation and is updated with the policy's result,
          // so a policy that gives no advice leaves the starting action in place.
          rec = SpcfExceptionRecommendation.CreateInstance(ex, SpcfPostHandlingAction.NoRecommendation);

          ISpcfPolicy policy = TryFindPolicyByName(policyName);
          if (policy == null)
          {
            // An unknown policy name falls back to default handling instead of raising an error.
            return DefaultHandleException(ex);
          }

          SpcfExceptionRecommendation handlerRec = policy.HandleException(ex);
          rec.Update(handlerRec);
        }
        catch (Exception exc)
        {
          if (SpcfInternalExceptionManager.HandleInternalException(exc))
          {
            throw;
          }
          else
          {
            return true;
          }
        }

        if (rec != null)
          return rec.PerformAction();
        return true;
      }

      /// <summary>
      /// Given a policy name, tries to find a policy object with the same policy name.
      /// </summary>
      protected virtual ISpcfPolicy TryFindPolicyByName(string policyName)
      {
        SpcfParamValidator.CheckIsNotNullOrEmptyString(policyName, "policyName");

        lock (sLockObject)
        {
          ISpcfIterator<ISpcfPolicy> iter = mPolicies.Iterator;
          while (iter.HasNext())
          {
            ISpcfPolicy policy = iter.Next();
            // Names are compared with exact, case sensitive matching, and the first policy added
            // with a name wins over later duplicates.
            if (policy.PolicyName.Equals(policyName))
            {
              return policy;
            }
          }
        }
        return null;
      }

      /// <summary>
      /// Formats the given exception using the ExceptionFormatter.
      /// </summary>
      public static string FormatException(System.Exception ex)
      {
        lock (sLockObject)
        {
          SpcfExceptionManager mgr = TryGetInstance();
          if (mgr == null)
          {
            // log warning to external log file just for useful info
            SpcfInternalExceptionManager.LogWarn("Failed to configure exception handling system. Attempting to format anyway using default formatter.", null);
            // An unconfigured instance carries the default text formatter, so formatting still
            // succeeds without configuration.
            mgr = CreateUnconfiguredInstance();
          }

          return mgr.DoFormatException(ex);
        }
      }

      /// <summary>
      /// Formats the given exception.
      /// </summary>
      protected virtual string DoFormatException(System.Exception ex)
      {
        SpcfParamValidator.CheckIsNotNull(ex, "ex");
        lock (sLockObject)
        {
          // The formatter is read through the virtual property, so a subclass can supply another
          // formatter.
          return ExceptionFormatter.FormatException(ex);
        }
      }

      // SpcfExceptionManager singleton
      private static SpcfExceptionManager sInstance = null;
      // static object used for locking all static state.
      protected static object sLockObject = new Object();

      // Text formatter - used to convert exceptions to strings for logging
      private ISpcfExceptionFormatter mExceptionFormatter = SpcfExceptionTextFormatter.CreateInstance();

      // Array list of ISpcfPolicy
      protected SpcfArrayList<ISpcfPolicy> mPolicies = SpcfFactory.Instance.CreateArrayList<ISpcfPolicy>();

      // Policy mappings lookup table
      protected SpcfPolicyMappings mPolicyMappings = SpcfPolicyMappings.CreateInstance();

      
     
      // Module id for configuration manager
      private static string sModuleId = "SpcfExceptionHandling-2";
      // platform specific xml 
      private static string sPlatformSpecificConfigStr = "PlatformSpecificExceptionHandlingXml";

      // holder for SpcfConfiguration interface
      private static ISpcfImmutableConfiguration sSpcfConfiguration;
    

      /// <summary>
      /// Used when no instance is available to instantiate with default policy.
      /// </summary>
      protected SpcfExceptionManager()
      {
      }

      // string that holds xml that could be used for configuration
      internal static string sConfigurationXml = null;
    }
}
