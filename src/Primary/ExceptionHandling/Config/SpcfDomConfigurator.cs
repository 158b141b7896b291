using System;

using Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Config;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;
using Intuit.Jalrato.Foundations.Portability.Reflect;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Primary.Logging;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Config
{
	/// <summary>
	/// Base type for XML-driven configuration. Callers use the static LoadXml overloads, which
	/// validate arguments and delegate to the instance returned by CreateInstance.
	/// </summary>
	public abstract class SpcfDomConfigurator
	{
	    protected SpcfDomConfigurator()
        {}

	    /// <summary>
        /// A factory for the SpcfDomConfigurator. Using the return value from this method is the correct way to 
        /// instantiate an instance of SpcfDomConfigurator.
        /// </summary>
	    //@JALRATO_review
        protected static SpcfDomConfigurator CreateInstance()
        {
            // The concrete type is fixed here, so every LoadXml call builds a fresh configurator
            // and no state is shared between loads.
            return new SpcfDomConfiguratorImpl();
        }

        /// <summary>
        /// SpcfDomConfigurator is a helper class to simplify configuring user classes using values from an xml
        /// document.  The xml format is similar to the xml format used in Spring.
        /// As an example, if the xml document is:
        ///    <definitions>
        ///      <exception-formatter name="formatter">
        ///        <property name="IncludeStackTrace" value="False" targetClass="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions.SpcfExceptionTextFormatter"/>
        ///      </exception-formatter>
        ///      <abstract-filter name="abstract1">
        ///        <property name="OnReject" value="Accept" />
        ///        <property name="OnAccept" value="Reject" targetClass="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters.SpcfExceptionFilter"/>
        ///      </abstract-filter>
        ///      <abstract-filter name="abstract2">
        ///        <property name="OnReject" value ="Neutral" targetClass="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters.SpcfExceptionFilter"/>
        ///        <property name="OnAccept" value ="Neutral" />
        ///      </abstract-filter>
        ///      <mapping-filter name="filter" abstractRef="abstract2">
        ///        <property name="Class" value="DerivedTestExceptionFilter" targetClass="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.UnitTest.Filters.SpcfExceptionFilterTests"/>
        ///        <property name="Assembly" value="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.UnitTest" targetClass="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.UnitTest.Filters.SpcfExceptionFilterTests"/>
        ///      </mapping-filter>
        ///    </definitions>
        /// Then calling DoLoadXml(toConfigure, xmlDoc, "filter") will configure the <mapping-filter> element.  
        /// The toConfigure object will be reflected upon to call Set<PropertyName> on each <property> element in 
        /// <mapping-filter>, with the target type being targetClass if <property> has that attribute, or the class
        /// instance being toConfigure otherwise. In addition, since "abstract2" is specified in the "abstractRef" attribute,
        /// the properties specified in "abstract2" will also be applied.  However, the "abstractRef" must occur before any other 
        /// properties declared in the definition.  If the "class" attribute is already declared in the definition, then any abstract
        /// element's classes are ignored -  in this example, "abstract1" would not be checked for type filters.
        /// Also, the "value" attribute must always be defined.
        /// Finally, the two "mapping-filter" definitions map to different types of classes - otherwise all elements are 
        /// configured using the "factory" attribute or the "class" attribute.
        /// 
        /// The definitions tag may be ommitted, and any root level element is then searched for a child element with the
        /// given name.  This allows for some flexibility if Spring files are used, where any element is simply changed to have a
        /// name attribute so that it is included in the import.
        /// </summary>
        /// <param name="toConfigure">
        /// The object to reflect upon to call Set<PropertyName> on - the class type will be either declared or
        /// derived from the "name attribute in the xml.
        /// </param>
        /// <param name="xml">
        /// The xml to configure the object - should comply to the following xml schema description.  All unknown tags
        /// will be ignored.
        /// <xs:element name="definitions">
        ///     <xs:complexType>
        ///     <xs:sequence>
        ///         <xs:choice maxOccurs="unbounded">
        ///         <xs:element minOccurs="0" name="mapping-filter">
        ///             <xs:complexType>
        ///             <xs:sequence>
        ///                 <xs:element minOccurs="0" maxOccurs="unbounded" name="property">
        ///                 <xs:complexType>
        ///                     <xs:attribute name="name" type="xs:string" use="required" />
        ///                     <xs:attribute name="value" type="xs:string" use="required" />
        ///                     <xs:attribute name="targetClass" type="xs:string" use="optional" />
        ///                 </xs:complexType>
        ///                 </xs:element>
        ///             </xs:sequence>
        ///             <xs:attribute name="name" type="xs:string" use="required" />
        ///             <xs:attribute name="abstractRef" type="xs:string" use="optional" />
        ///             <xs:attribute name="class" type="xs:string" use="optional" />
        ///             <xs:attribute name="assembly" type="xs:string" use="optional" />
        ///             <xs:attribute name="factory" type="xs:string" use="optional" />
        ///             </xs:complexType>
        ///         </xs:element>
        ///         <xs:element name="notification-filter">
        ///             <xs:complexType>
        ///             <xs:sequence>
        ///                 <xs:element minOccurs="0" maxOccurs="unbounded" name="property">
        ///                 <xs:complexType>
        ///                     <xs:attribute name="name" type="xs:string" use="required" />
        ///                     <xs:attribute name="value" type="xs:string" use="required" />
        ///                     <xs:attribute name="targetClass" type="xs:string" use="optional" />
        ///                 </xs:complexType>
        ///                 </xs:element>
        ///             </xs:sequence>
        ///             <xs:attribute name="name" type="xs:string" use="required" />
        ///             <xs:attribute name="abstractRef" type="xs:string" use="optional" />
        ///             <xs:attribute name="class" type="xs:string" use="optional" />
        ///             <xs:attribute name="assembly" type="xs:string" use="optional" />
        ///             <xs:attribute name="factory" type="xs:string" use="optional" />
        ///             </xs:complexType>
        ///         </xs:element>
        ///         <xs:element name="abstract-filter">
        ///             <xs:complexType>
        ///             <xs:sequence>
        ///                 <xs:element minOccurs="0" maxOccurs="unbounded" name="property">
        ///                 <xs:complexType>
        ///                     <xs:attribute name="name" type="xs:string" use="required" />
        ///                     <xs:attribute name="value" type="xs:string" use="required" />
        ///                     <xs:attribute name="targetClass" type="xs:string" use="optional" />
        ///                 </xs:complexType>
        ///                 </xs:element>
        ///             </xs:sequence>
        ///             <xs:attribute name="name" type="xs:string" use="required" />
        ///             <xs:attribute name="abstractRef" type="xs:string" use="optional" />
        ///             <xs:attribute name="class" type="xs:string" use="optional" />
        ///             <xs:attribute name="assembly" type="xs:string" use="optional" />
        ///             <xs:attribute name="factory" type="xs:string" use="optional" />
        ///             </xs:complexType>
        ///         </xs:element>
        ///         <xs:element name="exception-formatter">
        ///             <xs:complexType>
        ///             <xs:sequence>
        ///                 <xs:element minOccurs="0" maxOccurs="unbounded" name="property">
        ///                 <xs:complexType>
        ///                     <xs:attribute name="name" type="xs:string" use="required" />
        ///                     <xs:attribute name="value" type="xs:string" use="required" />
        ///                     <xs:attribute name="targetClass" type="xs:string" use="optional" />
        ///                 </xs:complexType>
        ///                 </xs:element>
        ///             </xs:sequence>
        ///             <xs:attribute name="name" type="xs:string" use="required" />
        ///             <xs:attribute name="abstractRef" type="xs:string" use="optional" />
        ///             <xs:attribute name="class" type="xs:string" use="optional" />
        ///             <xs:attribute name="assembly" type="xs:string" use="optional" />
        ///             <xs:attribute name="factory" type="xs:string" use="optional" />
        ///             </xs:complexType>
        ///         </xs:element>
        ///         <xs:element name="context-filter">
        ///             <xs:complexType>
        ///             <xs:sequence>
        ///                 <xs:element minOccurs="0" maxOccurs="unbounded" name="property">
        ///                 <xs:complexType>
        ///                     <xs:attribute name="name" type="xs:string" use="required" />
        ///                     <xs:attribute name="value" type="xs:string" use="required" />
        ///                     <xs:attribute name="targetClass" type="xs:string" use="optional" />
        ///                 </xs:complexType>
        ///                 </xs:element>
        ///             </xs:sequence>
        ///             <xs:attribute name="name" type="xs:string" use="required" />
        ///             <xs:attribute name="abstractRef" type="xs:string" use="optional" />
        ///             <xs:attribute name="class" type="xs:string" use="optional" />
        ///             <xs:attribute name="assembly" type="xs:string" use="optional" />
        ///             <xs:attribute name="factory" type="xs:string" use="optional" />
        ///             </xs:complexType>
        ///         </xs:element>
        ///         </xs:choice>
        ///     </xs:sequence>
        ///     </xs:complexType>
        ///     <xs:attribute name="name" type="xs:string" use="optional">
        ///         <xs:annotation>
        ///         <xs:documentation>
        ///             The name is used to find the element whose configuration should
        ///             be applied to the existing class instance.
        ///         </xs:documentation>
        ///         </xs:annotation>
        ///     </xs:attribute>
        /// </xs:element>
        /// </param>
        //@JALRATO_review
        public static void LoadXml(Object toConfigure, string xml)
        {
            // Both arguments are checked before any configurator is created, so bad input fails
            // fast without touching the XML.
            SpcfParamValidator.CheckIsNotNull(toConfigure, "toConfigure");
            // The reported parameter name is "fileName" although the argument holds XML text, so
            // validation messages will name "fileName".
            SpcfParamValidator.CheckIsNotNullOrEmptyString(xml, "fileName");

            // A null element name asks DoLoadXml to configure every element rather than one named
            // element.
            CreateInstance().DoLoadXml(toConfigure, xml, null);
        }

        /// <summary>
        /// SpcfDomConfigurator is a helper class to simplify configuring user classes using values from an xml
        /// document.  The xml format is similar to the xml format used in Spring.
        /// As an example, if the xml document is:
        ///    <definitions>
        ///      <exception-formatter name="formatter">
        ///        <property name="IncludeStackTrace" value="False" targetClass="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions.SpcfExceptionTextFormatter"/>
        ///      </exception-formatter>
        ///      <abstract-filter name="abstract1">
        ///        <property name="OnReject" value="Accept" />
        ///        <property name="OnAccept" value="Reject" targetClass="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters.SpcfExceptionFilter"/>
        ///      </abstract-filter>
        ///      <abstract-filter name="abstract2">
        ///        <property name="OnReject" value ="Neutral" targetClass="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters.SpcfExceptionFilter"/>
        ///        <property name="OnAccept" value ="Neutral" />
        ///      </abstract-filter>
        ///      <mapping-filter name="filter" abstractRef="abstract2">
        ///        <property name="Class" value="DerivedTestExceptionFilter" targetClass="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.UnitTest.Filters.SpcfExceptionFilterTests"/>
        ///        <property name="Assembly" value="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.UnitTest" targetClass="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.UnitTest.Filters.SpcfExceptionFilterTests"/>
        ///      </mapping-filter>
        ///    </definitions>
        /// Then calling DoLoadXml(toConfigure, xmlDoc, "filter") will configure the <mapping-filter> element.  
        /// The toConfigure object will be reflected upon to call Set<PropertyName> on each <property> element in 
        /// <mapping-filter>, with the target type being targetClass if <property> has that attribute, or the class
        /// instance being toConfigure otherwise. In addition, since "abstract2" is specified in the "abstractRef" attribute,
        /// the properties specified in "abstract2" will also be applied.  However, the "abstractRef" must occur before any other 
        /// properties declared in the definition.  If the "class" attribute is already declared in the definition, then any abstract
        /// element's classes are ignored -  in this example, "abstract1" would not be checked for type filters.
        /// Also, the "value" attribute must always be defined.
        /// Finally, the two "mapping-filter" definitions map to different types of classes - otherwise all elements are 
        /// configured using the "factory" attribute or the "class" attribute.
        /// 
        /// The definitions tag may be ommitted, and any root level element is then searched for a child element with the
        /// given name.  This allows for some flexibility if Spring files are used, where any element is simply changed to have a
        /// name attribute so that it is included in the import.
        /// </summary>
        /// <param name="toConfigure">
        /// The object to reflect upon to call Set<PropertyName> on - the class type will be either declared or
        /// derived from the "name attribute in the xml.
        /// </param>
        /// <param name="xml">
        /// The xml to configure the object - should comply to the following xml schema description.  All unknown tags
        /// will be ignored.
        /// <xs:element name="definitions">
        ///     <xs:complexType>
        ///     <xs:sequence>
        ///         <xs:choice maxOccurs="unbounded">
        ///         <xs:element minOccurs="0" name="mapping-filter">
        ///             <xs:complexType>
        ///             <xs:sequence>
        ///                 <xs:element minOccurs="0" maxOccurs="unbounded" name="property">
        ///                 <xs:complexType>
        ///                     <xs:attribute name="name" type="xs:string" use="required" />
        ///                     <xs:attribute name="value" type="xs:string" use="required" />
        ///                     <xs:attribute name="targetClass" type="xs:string" use="optional" />
        ///                 </xs:complexType>
        ///                 </xs:element>
        ///             </xs:sequence>
        ///             <xs:attribute name="name" type="xs:string" use="required" />
        ///             <xs:attribute name="abstractRef" type="xs:string" use="optional" />
        ///             <xs:attribute name="class" type="xs:string" use="optional" />
        ///             <xs:attribute name="assembly" type="xs:string" use="optional" />
        ///             <xs:attribute name="factory" type="xs:string" use="optional" />
        ///             </xs:complexType>
        ///         </xs:element>
        ///         <xs:element name="notification-filter">
        ///             <xs:complexType>
        ///             <xs:sequence>
        ///                 <xs:element minOccurs="0" maxOccurs="unbounded" name="property">
        ///                 <xs:complexType>
        ///                     <xs:attribute name="name" type="xs:string" use="required" />
        ///                     <xs:attribute name="value" type="xs:string" use="required" />
        ///                     <xs:attribute name="targetClass" type="xs:string" use="optional" />
        ///                 </xs:complexType>
        ///                 </xs:element>
        ///             </xs:sequence>
        ///             <xs:attribute name="name" type="xs:string" use="required" />
        ///             <xs:attribute name="abstractRef" type="xs:string" use="optional" />
        ///             <xs:attribute name="class" type="xs:string" use="optional" />
        ///             <xs:attribute name="assembly" type="xs:string" use="optional" />
        ///             <xs:attribute name="factory" type="xs:string" use="optional" />
        ///             </xs:complexType>
        ///         </xs:element>
        ///         <xs:element name="abstract-filter">
        ///             <xs:complexType>
        ///             <xs:sequence>
        ///                 <xs:element minOccurs="0" maxOccurs="unbounded" name="property">
        ///                 <xs:complexType>
        ///                     <xs:attribute name="name" type="xs:string" use="required" />
        ///                     <xs:attribute name="value" type="xs:string" use="required" />
        ///                     <xs:attribute name="targetClass" type="xs:string" use="optional" />
        ///                 </xs:complexType>
        ///                 </xs:element>
        ///             </xs:sequence>
        ///             <xs:attribute name="name" type="xs:string" use="required" />
        ///             <xs:attribute name="abstractRef" type="xs:string" use="optional" />
        ///             <xs:attribute name="class" type="xs:string" use="optional" />
        ///             <xs:attribute name="assembly" type="xs:string" use="optional" />
        ///             <xs:attribute name="factory" type="xs:string" use="optional" />
        ///             </xs:complexType>
        ///         </xs:element>
        ///         <xs:element name="exception-formatter">
        ///             <xs:complexType>
        ///             <xs:sequence>
        ///                 <xs:element minOccurs="0" maxOccurs="unbounded" name="property">
        ///                 <xs:complexType>
        ///                     <xs:attribute name="name" type="xs:string" use="required" />
        ///                     <xs:attribute name="value" type="xs:string" use="required" />
        ///                     <xs:attribute name="targetClass" type="xs:string" use="optional" />
        ///                 </xs:complexType>
        ///                 </xs:element>
        ///             </xs:sequence>
        ///             <xs:attribute name="name" type="xs:string" use="required" />
        ///             <xs:attribute name="abstractRef" type="xs:string" use="optional" />
        ///             <xs:attribute name="class" type="xs:string" use="optional" />
        ///             <xs:attribute name="assembly" type="xs:string" use="optional" />
        ///             <xs:attribute name="factory" type="xs:string" use="optional" />
        ///             </xs:complexType>
        ///         </xs:element>
        ///         <xs:element name="context-filter">
        ///             <xs:complexType>
        ///             <xs:sequence>
        ///                 <xs:element minOccurs="0" maxOccurs="unbounded" name="property">
        ///                 <xs:complexType>
        ///                     <xs:attribute name="name" type="xs:string" use="required" />
        ///                     <xs:attribute name="value" type="xs:string" use="required" />
        ///                     <xs:attribute name="targetClass" type="xs:string" use="optional" />
        ///                 </xs:complexType>
        ///                 </xs:element>
        ///             </xs:sequence>
        ///             <xs:attribute name="name" type="xs:string" use="required" />
        ///             <xs:attribute name="abstractRef" type="xs:string" use="optional" />
        ///             <xs:attribute name="class" type="xs:string" use="optional" />
        ///             <xs:attribute name="assembly" type="xs:string" use="optional" />
        ///             <xs:attribute name="factory" type="xs:string" use="optional" />
        ///             </xs:complexType>
        ///         </xs:element>
        ///         </xs:choice>
        ///     </xs:sequence>
        ///     </xs:complexType>
        ///     <xs:attribute name="name" type="xs:string" use="optional">
        ///         <xs:annotation>
        ///         <xs:documentation>
        ///             The name is used to find the element whose configuration should
        ///             be applied to the existing class instance.
        ///         </xs:documentation>
        ///         </xs:annotation>
        ///     </xs:attribute>
        /// </xs:element>
        /// </param>
        /// <param name="elementName">
        /// The "name" to search for in the given xml.  Specifically, it will look for any element that has a name 
        /// attribute value of elementName, and configure that element only. If null, then all elements will be 
        /// configured.
        /// </param>
        //@JALRATO_review
        public static void LoadXml(Object toConfigure, string xml, string elementName)
        {
            // Same validation as the two-argument overload; elementName itself is not checked and
            // may be null.
            SpcfParamValidator.CheckIsNotNull(toConfigure, "toConfigure");
            SpcfParamValidator.CheckIsNotNullOrEmptyString(xml, "fileName");

            // Passing elementName narrows configuration to the element whose name attribute
            // matches it.
            CreateInstance().DoLoadXml(toConfigure, xml, elementName);
        }

        /// <summary> 
        /// Configures a class instance with values from the given file. 
        /// The "toConfigure" instance will be configured with the property elements in the xml that
        /// have its "name" attribute set to the type name of the "toConfigure" instance.
        /// A sample configuration file follows:
        /// 
        /// <definitions>
        ///      <exception-formatter name="Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions.SpcfExceptionTextFormatter">
        ///       <property name="IncludeStackTrace" value="False"/>
        ///     </exception-formatter>
        ///   </definitions>
        /// </summary>
        /// <param name="toConfigure">The class instance to configure using values from the file</param>
        /// <param name="xml">The xml that contains the configuration data</param>
        public abstract void DoLoadXml(Object toConfigure, string xml, string elementName);

        /// <summary>
        /// This method should be called when an internal exception is thrown from the DoLoadXml.  If
        /// SpcfInternalExceptionManager.AbortConfigurationOnError is set, the configurator aborts.  Otherwise
        /// the exception is handed to SpcfInternalExceptionManager, which logs it and decides whether to abort.
        /// A subclass may override this method if another special behaviour is desired.
        /// </summary>
        /// <param name="ex">The thrown exception</param>
        /// <returns>True if the configurator should abort processing, or false if not</returns>
        protected virtual bool InternalHandleException(System.Exception ex)
        {
            // When aborting on error, the exception is neither logged nor profiled here; the
            // caller simply stops processing.
            if (SpcfInternalExceptionManager.AbortConfigurationOnError)
            {   // Aborting configuration on any error, and no exception once we hit this
                // Returning true tells DoLoadXml to stop processing.
                return true;
            }
            // Otherwise the manager logs and profiles the exception. The result is
            // ThrowInternalExceptions, so configuration continues unless throwing is enabled.
            return SpcfInternalExceptionManager.HandleInternalException(
                        "A problem occurred while configuring the exception handling system.", ex);
        }

	}
}
