/*
 * XmlSerializer mapping classes for a widget definition document: the root `widget` element
 * carries flag attributes, descriptive child elements, a `phonegap` element and a `properties`
 * tree. That tree is built from `PropertyContainerXml`, which holds `propertyGroup` elements and
 * `property`/`systemProperty` elements. Groups are themselves containers, and a custom property
 * can carry its own `properties` element, so the tree nests to any depth. List-like children use a
 * wrapper element holding repeated item elements, and the item text or attributes become plain
 * string fields.
 */
using System;
using Zenranix.ModelSDK.Client;
using System.Xml.Serialization;

namespace Zenranix.Shared.CustomWidgets.Xml
{
	/// <summary>
	/// The serializer rejects a document whose root element name or namespace differs from these,
	/// which surfaces as an exception from Deserialize.
	/// </summary>
	[XmlRoot("widget", Namespace = "http://www.zenranix.com/widget/1.0/")]
	public class WidgetXml

	{
		[XmlAttribute("id")]
		public string Id { get; set; }

        /// <summary>
        /// Boolean attributes left out of the document keep their default of false.
        /// </summary>
        [XmlAttribute("needsEntityContext")]
        public Boolean NeedsEntityContext { get; set; }

        [XmlAttribute("pluginWidget")]
        public Boolean PluginWidget { get; set; }

		/// <summary>
		/// The initializer supplies Web when the attribute is absent; a present attribute replaces
		/// it.
		/// </summary>
		[XmlAttribute("supportedPlatform")]
		public SupportedPlatform SupportedPlatform { get; set; } = SupportedPlatform.Web;

        [XmlAttribute("offlineCapable")]
        public Boolean OfflineCapable { get; set; }

        [XmlAttribute("allowNonPersistableEntities")]
        public Boolean AllowNonPersistableEntities { get; set; }

        [XmlElement("name")]
		public string Name { get; set; }

		[XmlElement("description")]
		public string Description { get; set; }

        [XmlElement("studioProCategory")]
        public string StudioProCategory { get; set; } 

        [XmlElement("studioCategory")]
		public string StudioCategory { get; set; }

		[XmlElement("helpUrl")]
		public string HelpUrl { get; set; }

		[XmlElement("icon")]
		public string Icon { get; set; }

		/// <summary>
		/// Because of the initializer, PhoneGap is never null after reading, even without a
		/// `phonegap` element, and Enabled then reads false.
		/// </summary>
		[XmlElement("phonegap")]
		public PhoneGapXml PhoneGap { get; set; } = new PhoneGapXml();

		/// <summary>
		/// Unlike PhoneGap, this stays null when the `properties` element is missing.
		/// </summary>
		[XmlElement("properties")]
		public PropertiesXml Properties { get; set; }

	}

	public class PhoneGapXml
	{
		[XmlAttribute("enabled")]
		public Boolean Enabled { get; set; }
	}

	/// <summary>
	/// Abstract shape shared by the top-level `properties` element and by groups; since groups
	/// derive from it, groups can contain further groups.
	/// </summary>
	public abstract class PropertyContainerXml
	{
		/// <summary>
		/// XmlElement on an array means repeated `propertyGroup` elements sit directly in the
		/// container with no wrapper; the array is null when none appear.
		/// </summary>
		[XmlElement("propertyGroup")]
        public PropertyGroupXml[] PropertyGroups { get; set; }

		/// <summary>
		/// The element name picks the subclass, so `property` and `systemProperty` elements may be
		/// interleaved and land in one array in document order.
		/// </summary>
		[XmlElement("property", typeof(CustomPropertyXml))]
		[XmlElement("systemProperty", typeof(SystemPropertyXml))]
		public PropertyXml[] Properties { get; set; }
	}

    /// <summary>
    /// Concrete, empty subclass so the serializer can instantiate `properties` elements, because
    /// the container base is abstract.
    /// </summary>
    public class PropertiesXml : PropertyContainerXml
    { }

    public class PropertyGroupXml : PropertyContainerXml
	{
		[XmlAttribute("caption")]
		public string Caption { get; set; }
	}

	/// <summary>
	/// Only instantiated through the two element names mapped on PropertyContainerXml.Properties.
	/// </summary>
	public abstract class PropertyXml
	{
		[XmlAttribute("key")]
		public string Key { get; set; }

		[XmlElement("category")]
		public string Category { get; set; }
    }

	public class CustomPropertyXml : PropertyXml
	{
		[XmlAttribute("type")]
		public string Type { get; set; }

        /// <summary>
        /// Unlike the other Boolean flags, an omitted `required` attribute means true.
        /// </summary>
        [XmlAttribute("required")]
        public Boolean Required { get; set; } = true;

        [XmlAttribute("isList")]
		public Boolean IsList { get; set; }

		[XmlAttribute("isLinked")]
		public Boolean IsLinked { get; set; }

		[XmlAttribute("isMetaData")]
		public Boolean IsMetaData { get; set; }

		[XmlAttribute("entityProperty")]
		public string EntityProperty { get; set; }

        [XmlAttribute("allowNonPersistableEntities")]
        public Boolean AllowNonPersistableEntities { get; set; }

        /// <summary>
        /// Read as the attribute's raw text rather than as a Boolean.
        /// </summary>
        [XmlAttribute("isPath")]
		public string IsPath { get; set; }

		[XmlAttribute("pathType")]
		public string PathType { get; set; }
        
		[XmlAttribute("parameterIsList")]
		public Boolean ParameterIsList { get; set; }

		[XmlAttribute("multiline")]
		public Boolean Multiline { get; set; }

		[XmlAttribute("defaultValue")]
		public String DefaultValue { get; set; }

		[XmlAttribute("isDefault")]
		public Boolean IsDefault { get; set; }

		[XmlAttribute("onChange")]
		public String OnChange { get; set; }

        [XmlAttribute("dataSource")]
        public String DataSource { get; set; }

        [XmlAttribute("selectableObjects")]
        public String SelectableObjects { get; set; }

        [XmlElement("caption")]
		public string Caption { get; set; }

		[XmlElement("description")]
		public string Description { get; set; }

		[XmlElement("attributeTypes")]
		public AttributeTypesXml AttributeTypes { get; set; }

        [XmlElement("associationTypes")]
        public AssociationTypesXml AssociationTypes { get; set; }

        [XmlElement("selectionTypes")]
        public SelectionTypesXml SelectionTypes { get; set; }
        

        [XmlElement("actionVariables")]
		public ActionVariablesXml ActionVariables { get; set; }

		[XmlElement("enumerationValues")]
		public EnumerationValuesXml EnumerationValues { get; set; }

		/// <summary>
		/// Lets a property hold its own nested properties and groups, recursing through
		/// PropertyContainerXml.
		/// </summary>
		[XmlElement("properties")]
		public PropertiesXml Properties { get; set; }

		[XmlElement("returnType")]
		public ReturnTypeXml ReturnType { get; set; }

        [XmlElement("translations")]
        public TranslationsXml Translations { get; set; }
        
        [XmlAttribute("setLabel")]
        public Boolean SetLabel { get; set; }

        [XmlAttribute("defaultType")]
        public String DefaultType { get; set; }
	}

	/// <summary>
	/// Carries only the key and category from the base class.
	/// </summary>
	public class SystemPropertyXml : PropertyXml
	{

	}

	/// <summary>
	/// Wrapper element holding repeated `attributeType` children; the association, selection,
	/// enumeration, action variable and translation types below follow the same wrapper-plus-items
	/// pattern.
	/// </summary>
	public class AttributeTypesXml
	{
		[XmlElement("attributeType")]
		public AttributeTypeXml[] AttributeTypes { get; set; }
	}

	public class AttributeTypeXml
	{
		[XmlAttribute("name")]
		public string Name { get; set; }
	}

    public class AssociationTypesXml
    {
        [XmlElement("associationType")]
        public AssociationTypeXml[] AssociationTypes { get; set; }
    }

    public class AssociationTypeXml
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
    }

    public class SelectionTypesXml
    {
        [XmlElement("selectionType")]
        public SelectionTypeXml[] SelectionTypes { get; set; }
    }

    public class SelectionTypeXml
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
    }

    public class EnumerationValuesXml
	{
		[XmlElement("enumerationValue")]
		public EnumerationValueXml[] EnumerationValues { get; set; }
	}

	public class EnumerationValueXml
	{
		[XmlAttribute("key")]
		public string Key { get; set; }

		/// <summary>
		/// The element's text content becomes the caption, while the key comes from the attribute.
		/// </summary>
		[XmlText]
		public string Caption { get; set; }
	}

	public class ActionVariablesXml
	{
		[XmlElement("actionVariable")]
		public ActionVariableXml[] ActionVariables { get; set; }
	}

	public class ActionVariableXml
	{
		[XmlAttribute("key")]
		public string Key { get; set; }

		[XmlAttribute("type")]
		public string Type { get; set; }

		[XmlAttribute("caption")]
		public string Caption { get; set; }
	}

	public class ReturnTypeXml
	{
		[XmlAttribute("type")]
		public string Type { get; set; }

		[XmlAttribute("isList")]
		public Boolean IsList { get; set; }

		[XmlAttribute("entityProperty")]
		public string EntityProperty { get; set; }

		[XmlAttribute("assignableTo")]
		public string AssignableTo { get; set; }
	}

    public class TranslationsXml
    {
        [XmlElement("translation")]
        public TranslationXml[] Translations { get; set; }
    }

    public class TranslationXml
    {
        [XmlAttribute("lang")]
        public string Lang { get; set; }

        /// <summary>
        /// The text content of each `translation` element, paired with its `lang` attribute.
        /// </summary>
        [XmlText]
        public string Content { get; set; }
    }


}
