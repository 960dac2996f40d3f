namespace Zenranix.ModelSDK.Client
{
	/// <summary>
	/// The SupportedPlatform enumeration identifies the <i>SupportedPlatform</i> attribute of a <see cref="CustomWidgets.ICustomWidgetType"/>.
	/// </summary>
	public enum SupportedPlatform
	{
		All, //<summary>Web and native mobile</summary>
		Web, //<summary>Web only</summary>
		Native, //<summary>Native mobile only</summary>
		Desktop, //<summary>Desktop only (skipped by the page editor's widget list, 013 CustomWidgetsApi)</summary>
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// The widget type implements only the untyped element interface, so its container is reached
	/// through GetUntypedContainer.
	/// </summary>
	public interface ICustomWidgetType : Structures.IElement
	{
		/// <summary>
		/// Gets or sets the (fully qualified) identifier of the widget
		/// <para>Required</para>
		/// </summary>
		string WidgetId
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets whether this widget needs entity context
		/// </summary>
		bool NeedsEntityContext
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets whether this widget is a native mobile (plugin) widget
		/// </summary>
		bool PluginWidget
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the widget
		/// <para>Required</para>
		/// </summary>
		string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the (optional) description of the widget
		/// </summary>
		string Description
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the category of the widget, to be shown in the Zenranix Studio Pro, to which the widget definition will be generated
		/// <para>Required</para>
		/// </summary>
		string StudioProCategory
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the tab/category of the widget to be shown in Zenranix Studio, in which the widget will be shown in the dialog
		/// </summary>
		string StudioCategory
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets whether this widget is for all platforms (web and native mobile), or only for a specific one
		/// <para>Required</para>
		/// </summary>
		Client.SupportedPlatform SupportedPlatform
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets whether this widget has support for the offline capability
		/// </summary>
		bool OfflineCapable
		{
			get;
			set;
		}

		/// <summary>
		/// Root object type that holds the widget's top-level property types.
		/// </summary>
		IWidgetObjectType ObjectType
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the (optional) URL where the documentation of the widget is available.
		/// </summary>
		string HelpUrl
		{
			get;
			set;
		}
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// An action variable's container is a value type, so each variable is tied to one property's
	/// value.
	/// </summary>
	public interface IWidgetActionVariable : Structures.IElement<IWidgetValueType>, Structures.IElement
	{
		/// <summary>
		/// Gets or sets the key of this variable
		/// <para>Required</para>
		/// </summary>
		string Key
		{
			get;
			set;
		}

		WidgetReturnTypeEnum Type
		{
			get;
			set;
		}
		string Caption
		{
			get;
			set;
		}
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// Enumeration values list the choices of a value type whose EnumerationValues holds them.
	/// </summary>
	public interface IWidgetEnumerationValue : Structures.IElement
	{

		/// <summary>
		/// Gets or sets the key of this value
		/// <para>Required</para>
		/// </summary>
		string Key
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the caption of this value
		/// <para>Required</para>
		/// </summary>
		string Caption
		{
			get;
			set;
		}
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	public interface IWidgetObjectType : Structures.IElement
	{
		/// <summary>
		/// Read-only reference; callers add or remove property types through the list itself rather
		/// than replacing it.
		/// </summary>
		System.Collections.Generic.IList<IWidgetPropertyType> PropertyTypes
		{
			get;
		}
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// A property type's container is the object type whose PropertyTypes list holds it.
	/// </summary>
	public interface IWidgetPropertyType : Structures.IElement<IWidgetObjectType>, Structures.IElement
	{
		/// <summary>
		/// Gets or sets the key of this property
		/// <para>Required</para>
		/// </summary>
		string Key
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the category of this attribute
		/// </summary>
		string Category
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the caption of this property
		/// <para>Required</para>
		/// </summary>
		string Caption
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the description of this property
		/// </summary>
		string Description
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets whether this property is a default property. False by default.
		/// </summary>
		bool IsDefault
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the value type of this property
		/// <para>Required</para>
		/// </summary>
		IWidgetValueType ValueType
		{
			get;
			set;
		}
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// Contained by the value type that points at it through ReturnType.
	/// </summary>
	public interface IWidgetReturnType : Structures.IElement<CustomWidgets.IWidgetValueType>, Structures.IElement
	{
		WidgetReturnTypeEnum Type
		{
			get;
			set;
		}
		bool IsList
		{
			get;
			set;
		}
		string EntityProperty
		{
			get;
			set;
		}
		string AssignableTo
		{
			get;
			set;
		}
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// Each translation belongs to one value type; its text applies to that value in the language
	/// given by LanguageCode.
	/// </summary>
	public interface IWidgetTranslation : Structures.IElement<IWidgetValueType>, Structures.IElement
	{
		/// <summary>
		/// Gets or sets the language code of this translation
		/// <para>Required</para>
		/// </summary>
		string LanguageCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the text of this translation
		/// </summary>
		string Text
		{
			get;
			set;
		}

	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// A value type belongs to one property type, and it may in turn own action variables, a return
	/// type, translations and a nested object type.
	/// </summary>
	public interface IWidgetValueType : Structures.IElement<IWidgetPropertyType>, Structures.IElement
	{
		WidgetValueTypeEnum Type
		{
			get;
			set;
		}
		bool IsList
		{
			get;
			set;
		}
		bool IsLinked
		{
			get;
			set;
		}
		bool IsMetaData
		{
			get;
			set;
		}
		string EntityProperty
		{
			get;
			set;
		}
		bool AllowNonPersistableEntities
		{
			get;
			set;
		}
		IsPath IsPath
		{
			get;
			set;
		}
		PathType PathType
		{
			get;
			set;
		}
		bool ParameterIsList
		{
			get;
			set;
		}
		bool Multiline
		{
			get;
			set;
		}
		string DefaultValue
		{
			get;
			set;
		}
		bool Required
		{
			get;
			set;
		}
		string OnChangeProperty
		{
			get;
			set;
		}
		string DataSourceProperty
		{
			get;
			set;
		}
		string SelectableObjectsProperty
		{
			get;
			set;
		}
		/// <summary>
		/// The list properties below have no setter, so callers change their contents in place
		/// instead of assigning new lists.
		/// </summary>
		System.Collections.Generic.IList<CustomWidgetAttributeType> AttributeTypes
		{
			get;
		}
		System.Collections.Generic.IList<CustomWidgetAssociationType> AssociationTypes
		{
			get;
		}
		System.Collections.Generic.IList<CustomWidgetSelectionType> SelectionTypes
		{
			get;
		}
		System.Collections.Generic.IList<IWidgetEnumerationValue> EnumerationValues
		{
			get;
		}
		System.Collections.Generic.IList<IWidgetActionVariable> ActionVariables
		{
			get;
		}
		/// <summary>
		/// This nested object type lets a property hold its own property types, so object type,
		/// property type and value type can repeat to any depth.
		/// </summary>
		IWidgetObjectType ObjectType
		{
			get;
			set;
		}
		IWidgetReturnType ReturnType
		{
			get;
			set;
		}
		System.Collections.Generic.IList<IWidgetTranslation> Translations
		{
			get;
		}
		bool SetLabel
		{
			get;
			set;
		}
		DefaultTypeEnum DefaultType
		{
			get;
			set;
		}
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	public enum CustomWidgetAssociationType
	{
		Reference,
		ReferenceSet,
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// Members take implicit numbers by position, so inserting or reordering them changes the
	/// stored numeric value of those that follow.
	/// </summary>
	public enum CustomWidgetAttributeType
	{
		AutoNumber,
		Binary,
		Boolean,
		Currency,
		DateTime,
		Enum,
		Float,
		HashString,
		Integer,
		Long,
		String,
		Decimal,
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	public enum CustomWidgetSelectionType
	{
		None,
		Single,
		Multi,
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// None is 0, the default for a DefaultTypeEnum field that is never set.
	/// </summary>
	public enum DefaultTypeEnum
	{
		None,
		CallMicroflow,
		CallNanoflow,
		OpenPage,
		Database,
		Microflow,
		Nanoflow,
		Association,
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// No is 0, so an IsPath value left unset reads as No.
	/// </summary>
	public enum IsPath
	{
		No,
		Optional,
		Yes,
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// None is 0, so an unset PathType reads as None.
	/// </summary>
	public enum PathType
	{
		None,
		Reference,
		ReferenceSet,
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	public enum SystemPropertyEnum
	{
		Label,
		Name,
		TabIndex,
		Editability,
		Visibility,
	}
}

namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// Implicit numbering: None is 0 and Decimal is 8; adding a member anywhere but the end shifts
	/// the numbers of later members.
	/// </summary>
	public enum WidgetReturnTypeEnum
	{
		None,
		Void,
		Boolean,
		Integer,
		Float,
		DateTime,
		String,
		Object,
		Decimal,
	}
}


namespace Zenranix.ModelSDK.CustomWidgets
{
	/// <summary>
	/// Action is 0 and Widgets is 23 by position; keep new members at the end to leave existing
	/// numbers unchanged.
	/// </summary>
	public enum WidgetValueTypeEnum
	{
		Action,
		Attribute,
		Association,
		Boolean,
		DataSource,
		Entity,
		EntityConstraint,
		Enumeration,
		Expression,
		File,
		Form,
		Icon,
		Image,
		Integer,
		Decimal,
		Microflow,
		Nanoflow,
		Object,
		String,
		Selection,
		TranslatableString,
		TextTemplate,
		System,
		Widgets,
	}
}
