using System;
using System.Globalization;
using System.Reflection;
using System.Xml;

using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;

using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config;

using Intuit.Jalrato.Foundations.Primary.Logging;

namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Config
{
  /// <summary>
  /// Utility class that takes an xml document and stuffs it into an object.
  /// </summary>
  public class SpcfDomConfiguratorImpl : SpcfDomConfigurator
  {
    /// <summary>
    /// This is a no-op constructor that exists so that it can be overriden.
    /// </summary>
    public SpcfDomConfiguratorImpl()
    {
      
    }

    /// <summary>
    /// Loads the given xml string and if elementName is supplied uses that to find
    /// the node to parse.  If elementName is null then the children of the
    /// root node are parsed.
    /// 
    /// Example Xml:
    /// 
    /// 	<Conf>
    ///			<myObjName
    ///				AssemblyName="Intuit.Jalrato.Foundations.Portability, Version=2.0.0.0,
    ///					Culture=neutral, PublicKeyToken=2151c562a1cf681e"
    ///				ForceFileTarget="false">
    ///				<Layout type="Intuit.Foundations.Logging.SpcfSimpleLayout" />
    ///				<SubLogger type="Intuit.Foundations.Logging.SpcfSimpleSubLogger">
    ///					<FilterList type="Intuit.Foundations.ExceptionHandling.Filters.SpcfExceptionFilterSequence"
    ///								EvalAllFilters="true">
    ///						<FilterList type="Intuit.Foundations.ExceptionHandling.Filters.SpcfExceptionFilterAlways"/>
    ///					</FilterList>
    ///					<FilterList type="Intuit.Foundations.ExceptionHandling.Filters.SpcfExceptionFilterAlways"/>
    ///				</SubLogger>
    ///				<blgTestProperty type="Intuit.Foundations.Portability.SpcfString">
    ///					TTT Test to string
    ///				</blgTestProperty>
    ///			</myObjName>
    ///	</Conf>	
    /// </summary>
    /// <param name="toDeserialize"></param>
    /// <param name="xml">string in the above form.
    /// Will throw exception if not in the correct form.
    /// </param>
    /// <param name="elementName"></param>
    public override void  DoLoadXml(Object toDeserialize, string xml, String elementName)
		{
			try
			{
				// Load from xml.
				// Find the first node and assume that its the object to deserialize

				XmlDocument xmlDoc = new XmlDocument();
				// A null resolver stops the parser from fetching external DTDs or entities named
				// in the configuration XML.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xml);

				// Added this for more multiple component support
				if (elementName != null)
				{
					XmlNodeList elementNodes = xmlDoc.GetElementsByTagName(elementName);

					// Zero or several matches are both treated as failures, so an ambiguous
					// configuration is not partly applied.
					if (elementNodes.Count != 1)
					{
						throw new SpcfFailedToFindElementException(elementName);
					}
					ParseChildren(toDeserialize, (XmlElement) elementNodes.Item(0));
				}
				else
				{
					ParseChildren(toDeserialize, xmlDoc.DocumentElement);
				}

			}
			catch (System.Exception ex)
			{
        // If the internal handler swallows the failure, the target object keeps whatever members
        // were set before the error.
        if (InternalHandleException(ex))
        {
          throw;
        }
			}
		}

		/// <summary>
		/// For the given element tag names find their member info.
		/// Constructs objects for the member.
		/// Sets member info values on objects.
		/// </summary>
		/// <param name="toDeserialize"></param>
		/// <param name="childElements"></param>
		protected void ParseChildren(object toDeserialize, XmlElement childElements)
		{
			foreach (XmlNode childElementNode in childElements.ChildNodes)
			{
				// try to find members of toDeserialize object that have the same name
				// as the child elements.  Create the child element objects.
				// Set the member values to the child element objects.

				XmlElement memberElement = childElementNode as XmlElement;
				// Each child is guarded on its own, so when failures are swallowed, one bad
				// element does not stop its siblings from being applied.
				try
				{
					// Text, comment and whitespace nodes are skipped; only elements name members.
					if (memberElement != null) 
						ParseElement(toDeserialize, memberElement);
				}
				catch (System.Exception ex)
				{
          if (InternalHandleException(ex))
          {
            throw;
          }
				}
			}
		}

  
		/// <summary>
    /// Parses what should be a member element.  A member element can either be a method call or
    /// a property of the parent member.
		/// </summary>
		/// <param name="parentOfMember"></param>
		/// <param name="memberElement"></param>
		private void ParseElement(object parentOfMember, XmlElement memberElement)
		{
			MethodInfo methInfo;
			PropertyInfo propInfo;
			Type memberType;

			// get the member by name
      GetMemberInfo(parentOfMember, memberElement.Name, out memberType, out propInfo, out methInfo);

      if (memberType == null)
      {
        throw new SpcfFailedToFindMemberException(memberElement.Name, parentOfMember.GetType().ToString());
      }

			// deserialize member
      object member = DeserializeMember(memberElement, memberType);

      if (member == null)
      {
        throw new SpcfFailedToProcessElementException(memberElement.Name);
      }

			// set member, may involve invoking method
      if (methInfo != null)
      {
        InvokeMethod(methInfo, parentOfMember, member);
      }
      else
      {
        SetValueOnProperty(propInfo, parentOfMember, member);
      }
		}

		/// <summary>
    /// Tries to find a method or property on the parentOfMember.  Returns information for whichever
    /// one is found.  Returns a null if no member is found.
		/// </summary>
		/// <param name="parentOfMember"></param>
		/// <param name="memberName"></param>
    /// <param name="memberType"></param>
    /// <param name="propInfo"></param>
		/// <param name="methInfo"></param>
		private static void GetMemberInfo(object parentOfMember, string memberName, out Type memberType, out PropertyInfo propInfo, out MethodInfo methInfo)
		{
			memberType = null;
      propInfo = null;
      methInfo = null;

			// look for single parameter method
			methInfo = TryFindAppropriatelyNamedMethodWithOneParam(parentOfMember, memberName);

			if (methInfo != null)
			{
				ParameterInfo[] methParams = methInfo.GetParameters();
				memberType = methParams[0].ParameterType;
			}

			// if no single param method, look for property
			if (methInfo == null)
			{
				propInfo = TryFindProperty(parentOfMember, memberName);

				if (propInfo != null)
				{
          memberType = propInfo.PropertyType;
				}
			}
		}

		/// <summary>
		/// Tries to find a method with the same name as memberName and that has one parameter.  The check is prefixed with
		/// add as the convention for one parameter methods in the business objects is to use "Add" as the prefix.  Also the
		/// check is case insensitive for all uppercase/lowercase combinations of the names as in some cases we use all lower case.
		/// </summary>
		private static MethodInfo TryFindAppropriatelyNamedMethodWithOneParam(object target, string name)
		{
			Type targetType = target.GetType();

			// Element "Policy" looks for a method named "AddPolicy" in any letter case; element
			// names are matched without their "Add" prefix.
			string methNameToFind = "add" + name.ToLowerInvariant();

			MethodInfo[] methods = targetType.GetMethods();

			foreach (MethodInfo meth in methods)
			{
				if (meth.IsPublic &&
					(meth.Name.ToLowerInvariant() == methNameToFind))
				{
					// Overloads with other parameter counts are skipped; the first one-parameter
					// match in reflection order is used.
					if (meth.GetParameters().Length == 1)
					{
						return meth;
					}
				}
			}
			return null;
		}

    /// <summary>
    /// Tries to find a property on the target that is writeable and with the same name as
    /// name.  Check is case insensitive for all combinations of cases.
    /// </summary>
    /// <param name="target"></param>
    /// <param name="name"></param>
    private static PropertyInfo TryFindProperty(object target, string name)
		{
			Type targetType = target.GetType();

			PropertyInfo[] props = targetType.GetProperties();
			string nameToFind = name.ToLowerInvariant();

			foreach (PropertyInfo prop in props)
			{
				// only return properties that are settable
				if (prop.CanWrite)
				{
          if (prop.Name.ToLowerInvariant() == nameToFind)
					{
						return prop;
					}
				}
			}
			return null;
		}

		/// <summary>
    /// Deserializes the given element.  If the element has a Value attribute then
    /// the item is constructed by converting that string to the member type.  Otherwise
    /// type names are extracted, types are loaded, constructed, and thier 
    /// children are deserialized.
		/// </summary>
		/// <param name="memberElement"></param>
		/// <param name="memberType"></param>
    private object DeserializeMember(XmlElement memberElement, Type memberType)
		{
      object retValObj = null;
      // A Value attribute takes precedence over any type attributes on the same element.
      if (SpcfExceptionHandlingConfigUtility.HasAttribute(memberElement, "Value"))
      {
        retValObj = ParseElementWithValueAttribute(memberElement, memberType);
      }
      else
      {
        string typeName = SpcfExceptionHandlingConfigUtility.GetFullTypeName(memberElement, memberType);

        if ((typeName == null) || (typeName.Length == 0))
        {
          throw new SpcfFailedToProcessElementException(memberElement.Name);
        }
        retValObj = ParseType(memberType, memberElement, typeName);
      }
      return retValObj;
		}
        
		private object ParseElementWithValueAttribute(XmlElement element, Type destinationType)
		{
      string val = SpcfExceptionHandlingConfigUtility.GetAttribute(element, "Value");
      SpcfParamValidator.CheckIsNotNull(val, "Value");
      object converted = SpcfExceptionHandlingConfigUtility.ConvertStringTo(destinationType, val);

      // Null marks a failed conversion here, so a value that converts to null is reported as an
      // error.
      if (converted == null)
      {
        throw new SpcfFailedToConvertValueException(val, element.Name, destinationType);
      }

      return converted;
		}

    private object ParseType(Type destinationType, XmlElement element, string typeName)
    {
      object retVal = null;
      // Members typed as Type or SpcfClass receive the named type itself, not an instance of it,
      // so no object is built and no children are parsed.
      if (typeof(Type).IsAssignableFrom(destinationType) ||
          typeof(SpcfClass).IsAssignableFrom(destinationType))
      {
        Type type = GetType(element, typeName);
        if (type == null)
        {
          throw new SpcfFailedToFindTypeException(typeName);
        }
        retVal = SpcfExceptionHandlingConfigUtility.ConvertStringTo(destinationType, type.AssemblyQualifiedName);
        if (retVal == null)
        {
          throw new SpcfFailedToConvertValueException(typeName, element.Name, destinationType);   
        }
      }
      else
      {
        retVal = CreateObject(element, typeName);

        // Children are applied after construction, so nested elements configure the newly built
        // object before it is attached to its parent.
        ParseChildren(retVal, element);
      }
      return retVal;
    }

		/// <summary>
		/// Invokes a single parameter method on the target.
		/// </summary>
		/// <param name="methInfo"></param>
		/// <param name="target"></param>
		/// <param name="member"></param>
		private static void InvokeMethod(MethodInfo methInfo, object target, object member)
		{
				try
				{
					// The value is passed as a one-element array because the method was chosen for
					// having exactly one parameter.
					methInfo.Invoke(target, BindingFlags.InvokeMethod, null, new object[]{member}, CultureInfo.InvariantCulture);
				}
				catch (System.Exception ex)
				{
					throw new SpcfFailedToCallMethodException(methInfo.Name, target.GetType().ToString(), ex);
				}
		}

    private static void SetValueOnProperty(PropertyInfo propInfo, object target, object convertedValue)
		{
				try
				{
          propInfo.SetValue(target, 
            convertedValue, 
            BindingFlags.SetProperty, 
            null, 
            null,
            CultureInfo.InvariantCulture);
				}
				catch (System.Exception ex)
				{
					throw new SpcfFailedToCallMethodException(propInfo.Name, propInfo.PropertyType.ToString(), ex);
				}
		}

		/// <summary>
    /// This calls the given type's static CreateInstance if one exists or else its default
    /// constructor.  If neither can be called an exception will be thrown.
		/// </summary>
    /// <param name="element"></param>
    /// <param name="typeName"></param>
    private static object CreateObject(XmlElement element, string typeName)
		{
      Type memberType = GetType(element, typeName);

			if (memberType == null)
			{
				throw new SpcfFailedToFindTypeException(typeName);
			}

			// look for CreateInstance (used by most business objects for construction)
      MethodInfo createInstanceMethodInfo = memberType.GetMethod(
        "CreateInstance",
        BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public, 
        null, 
        new Type[0], 
        new ParameterModifier[0]);

			object member;
			// A public static, parameterless CreateInstance is preferred over the default
			// constructor; the lookup ignores letter case.
			if ((createInstanceMethodInfo != null) && (createInstanceMethodInfo.IsPublic) && (createInstanceMethodInfo.IsStatic))
			{
				try
				{
          member = createInstanceMethodInfo.Invoke(memberType, BindingFlags.InvokeMethod, null, null, CultureInfo.InvariantCulture);
				}
				catch (System.Exception ex)
				{
            throw new SpcfFailedToCallMethodException("CreateInstance", typeName, ex);
				}
			}
			else // if no CreateInstance try to use constructor
			{
				try
				{
					member = System.Activator.CreateInstance(memberType);
				}
				catch (System.Exception ex)
				{
          throw new SpcfFailedToCallMethodException("default constructor", typeName, ex);
				}	
			}
			return member;
		}

		/// <summary>
		/// This attempts to find the type using any of the given attribute specifications
		/// if they exist and then the GetType function.  Returns null if a type cannot be found.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="fullTypeName"></param>
		private static Type GetType(XmlElement element, string fullTypeName)
		{
			Type ret = null;

			// try full assembly name
			if (ret == null)
			{
        string assemblyName = SpcfExceptionHandlingConfigUtility.GetAttribute(element, "AssemblyName");
        if ((assemblyName != null) && (assemblyName.Length > 0))
				{
          ret = SpcfExceptionHandlingConfigUtility.GetTypeFromAssemblyName(fullTypeName, assemblyName);
				}
			}

			// try partial assembly name
			if (ret == null)
			{
                string partialAssemblyName = SpcfExceptionHandlingConfigUtility.GetAttribute(element, "PartialAssemblyName");
				if ((partialAssemblyName != null) && (partialAssemblyName.Length > 0))
				{
          ret = SpcfExceptionHandlingConfigUtility.GetTypeFromPartialAssemblyName(fullTypeName, partialAssemblyName);
				}
			}

			// try assembly file name
			if (ret == null)
			{
                string assemblyFileName = SpcfExceptionHandlingConfigUtility.GetAttribute(element, "AssemblyFileName");
				if ((assemblyFileName != null) && (assemblyFileName.Length > 0))
				{
          ret = SpcfExceptionHandlingConfigUtility.GetTypeFromAssemblyFile(fullTypeName, assemblyFileName);
				}
			}

      // try to load type from all of the currently available assemblies in this
      // app domain
      if (ret == null)
      {
        // Without an assembly qualified name, Type.GetType only searches the calling assembly and
        // mscorlib.
        ret = System.Type.GetType(fullTypeName);
      }

      if (ret == null)
      {
        ret = SpcfExceptionHandlingConfigUtility.GetSpcfType(fullTypeName);
      }

      return ret;
    }




      }
}
