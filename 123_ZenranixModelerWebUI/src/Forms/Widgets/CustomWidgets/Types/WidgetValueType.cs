/*
 * WidgetValueType describes what kind of value a custom widget property holds, such as its type,
 * list flag, default text, allowed attribute, association and selection kinds, enumeration values,
 * action variables, nested object and return types, and translations. It presents that data two
 * ways: through its own typed properties and through the explicit IWidgetValueType members used by
 * the SDK. Helper methods turn the stored data into other forms: System.Type lists, association
 * flags, a default selection, default action values or an entity path parsed from DefaultValue.
 * IsEqualTo compares every stored property, while ValueTypeEquals compares only Type and IsList.
 * IsLinked, IsMetaData and ActionVariables go through UndoAware wrappers built in the constructor;
 * the other properties read and write plain fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK;
using Zenranix.ModelSDK.CustomWidgets;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
    using Common = Zenranix.Modeler.Common;

    /// <summary>
    /// Its container is a WidgetPropertyType, which the explicit IElement member below also exposes
    /// as IWidgetPropertyType.
    /// </summary>
    [ModelClass("CustomWidgets", "WidgetValueType", SdkName = "CustomWidgets$WidgetValueType")]
    public sealed class WidgetValueType : DocumentObject<WidgetPropertyType>, IWidgetValueType
    {
        /// <summary>
        /// Each DEFAULT_ constant matches the initial value of its field below, and setLabel and
        /// the IsLinked/IsMetaData wrappers are set up from these constants. Keep both sides in
        /// step when a default changes.
        /// </summary>
        public const WidgetValueTypeEnum DEFAULT_TYPE = WidgetValueTypeEnum.String;
        public const bool DEFAULT_IS_LIST = false;
        public const bool DEFAULT_IS_LINKED = false;
        public const bool DEFAULT_IS_META_DATA = false;
        public const string DEFAULT_ENTITY_PROPERTY = "";
        public const bool DEFAULT_ALLOW_NON_PERSISTABLE_ENTITIES = false;
        public const IsPath DEFAULT_IS_PATH = ModelSDK.CustomWidgets.IsPath.No;
        public const PathType DEFAULT_PATH_TYPE = ModelSDK.CustomWidgets.PathType.None;
        public const bool DEFAULT_PARAMETER_IS_LIST = false;
        public const bool DEFAULT_MULTILINE = false;
        public const string DEFAULT_DEFAULT_VALUE = "";
        public const bool DEFAULT_REQUIRED = false;
        public const string DEFAULT_ON_CHANGE_PROPERTY = "";
        public const string DEFAULT_DATA_SOURCE_PROPERTY = "";
        public const string DEFAULT_SELECTABLE_OBJECTS_PROPERTY = "";
        public const bool DEFAULT_SET_LABEL = false;
        public const DefaultTypeEnum DEFAULT_DEFAULT_TYPE = DefaultTypeEnum.None;

        private WidgetValueTypeEnum type = WidgetValueTypeEnum.String;
        private bool isList = false;
        /// <summary>
        /// These wrappers take this object as owner. A field initializer cannot refer to this, so
        /// they are created in the constructor.
        /// </summary>
        private readonly UndoAware<bool> _isLinked;
        private readonly UndoAware<bool> _isMetaData;
        private string entityProperty = "";
        private bool allowNonPersistableEntities = false;
        private IsPath isPath = ModelSDK.CustomWidgets.IsPath.No;
        private PathType pathType = ModelSDK.CustomWidgets.PathType.None;
        private bool parameterIsList = false;
        private bool multiline = false;
        private string defaultValue = "";
        private bool required = false;
        private string onChangeProperty = "";
        private string dataSourceProperty = "";
        private string selectableObjectsProperty = "";
        /// <summary>
        /// The collections are readonly and are handed out directly by the list properties, so
        /// callers change their contents in place while the list reference stays fixed.
        /// </summary>
        private readonly IList<CustomWidgetAttributeType> attributeTypes = new List<CustomWidgetAttributeType>();
        private readonly IList<CustomWidgetAssociationType> associationTypes = new List<CustomWidgetAssociationType>();
        private readonly IList<CustomWidgetSelectionType> selectionTypes = new List<CustomWidgetSelectionType>();
        private readonly IList<WidgetEnumerationValue> enumerationValues = new List<WidgetEnumerationValue>();
        /// <summary>
        /// Like _isLinked, this list needs this object as owner and is therefore built in the
        /// constructor.
        /// </summary>
        private readonly UndoAwareList<WidgetActionVariable> actionVariables;
        /// <summary>
        /// The nested object and return types are optional and start as null.
        /// </summary>
        private WidgetObjectType objectType = null;
        private WidgetReturnType returnType = null;
        private readonly IList<WidgetTranslation> translations = new List<WidgetTranslation>();
        private bool setLabel = DEFAULT_SET_LABEL;
        private DefaultTypeEnum defaultType = DefaultTypeEnum.None;

        /// <summary>
        /// Converts each entry of AttributeTypes in order and keeps duplicates. For example,
        /// [Float, Decimal, String] gives [DecimalAttributeType, DecimalAttributeType,
        /// StringAttributeType], and an empty list gives an empty result.
        /// </summary>
        public IList<System.Type> GetAllowedAttributeTypes()
        {
            return AttributeTypes.Select(ConvertAttributeType).ToList();
        }

        /// <summary>
        /// Any enum value without a case throws ArgumentOutOfRangeException, so a new
        /// CustomWidgetAttributeType needs a case here before GetAllowedAttributeTypes can handle
        /// it.
        /// </summary>
        private static System.Type ConvertAttributeType(CustomWidgetAttributeType type)
        {
            switch (type)
            {
                case CustomWidgetAttributeType.AutoNumber:
                    return typeof(AutoNumberAttributeType);
                case CustomWidgetAttributeType.Binary:
                    return typeof(BinaryAttributeType);
                case CustomWidgetAttributeType.Boolean:
                    return typeof(BooleanAttributeType);
                // Currency, Float and Decimal all collapse to the same model attribute type.
                case CustomWidgetAttributeType.Currency:
                case CustomWidgetAttributeType.Float:
                case CustomWidgetAttributeType.Decimal:
                    return typeof(DecimalAttributeType);
                case CustomWidgetAttributeType.DateTime:
                    return typeof(DateTimeAttributeType);
                case CustomWidgetAttributeType.Enum:
                    return typeof(EnumerationAttributeType);
                case CustomWidgetAttributeType.HashString:
                    return typeof(HashedStringAttributeType);
                case CustomWidgetAttributeType.Integer:
                    return typeof(IntegerAttributeType);
                case CustomWidgetAttributeType.Long:
                    return typeof(LongAttributeType);
                case CustomWidgetAttributeType.String:
                    return typeof(StringAttributeType);
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        public AllowedAssociationType GetAllowedAssociationType()
        {
            // The kinds are merged with bitwise OR, so [Reference, ReferenceSet] gives Reference |
            // ReferenceSet. Aggregate has no seed, so it throws InvalidOperationException when
            // AssociationTypes is empty.
            return AssociationTypes.Select(ConvertAssociationType).Aggregate((t1, t2) => t1 | t2);
        }

        /// <summary>
        /// Maps one SDK association kind to its flag value and throws for any kind not listed.
        /// </summary>
        private static AllowedAssociationType ConvertAssociationType(CustomWidgetAssociationType type)
        {
            switch (type)
            {
                case CustomWidgetAssociationType.Reference:
                    return AllowedAssociationType.Reference;
                case CustomWidgetAssociationType.ReferenceSet:
                    return AllowedAssociationType.ReferenceSet;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>
        /// Scalars are compared with ==, and the enum lists use SequenceEqual. Element lists and
        /// the nested object and return types are compared through WidgetTypeComparers. All list
        /// checks respect order, so the same entries in a different order count as different. The
        /// other value must not be null because its members are read directly.
        /// </summary>
        internal bool IsEqualTo(WidgetValueType that)
        {
            return Type == that.Type &&
                   IsList == that.IsList &&
                   IsLinked == that.IsLinked &&
                   IsMetaData == that.IsMetaData &&
                   EntityProperty == that.EntityProperty &&
                   AllowNonPersistableEntities == that.AllowNonPersistableEntities &&
                   IsPath == that.IsPath &&
                   PathType == that.PathType &&
                   ParameterIsList == that.ParameterIsList &&
                   Multiline == that.Multiline &&
                   DefaultValue == that.DefaultValue &&
                   Required == that.Required &&
                   OnChangeProperty == that.OnChangeProperty &&
                   DataSourceProperty == that.DataSourceProperty &&
                   SelectableObjectsProperty == that.SelectableObjectsProperty &&
                   AttributeTypes.SequenceEqual(that.AttributeTypes) &&
                   AssociationTypes.SequenceEqual(that.AssociationTypes) &&
                   SelectionTypes.SequenceEqual(that.SelectionTypes) &&
                   ActionVariables.SequenceEqual(that.ActionVariables, WidgetTypeComparers.actionVariable) &&
                   EnumerationValues.SequenceEqual(that.EnumerationValues, WidgetTypeComparers.enumerationValue) &&
                   Translations.SequenceEqual(that.Translations, WidgetTypeComparers.translation) &&
                   WidgetTypeComparers.returnType.Equals(ReturnType, that.ReturnType) &&
                   WidgetTypeComparers.objectType.Equals(ObjectType, that.ObjectType) &&
                   SetLabel == that.SetLabel &&
                   DefaultType == that.DefaultType;
        }

        /// <summary>
        /// This is a much narrower check than IsEqualTo: two value types match when Type and IsList
        /// agree, whatever their defaults, allowed kinds or nested types are.
        /// </summary>
        internal bool ValueTypeEquals(WidgetValueType that)
        {
            return Type == that.Type &&
                   IsList == that.IsList;
        }

        /// <summary>
        /// The explicit interface members below give the SDK a view of the same data, typed as SDK
        /// interfaces.
        /// </summary>
        IWidgetPropertyType IElement<IWidgetPropertyType>.Container => Container;

        /// <summary>
        /// Each access builds a new ModelSdkList over the live EnumerationValues with this object
        /// as owner.
        /// </summary>
        IList<IWidgetEnumerationValue> IWidgetValueType.EnumerationValues => new Common.ModelSdkList<IWidgetEnumerationValue, WidgetEnumerationValue, WidgetValueType>(EnumerationValues, this);

        /// <summary>
        /// The SDK's enum names the same kinds as the page model's (by name; the page model's
        /// has the kinds the SDK does not list at its end).
        /// </summary>
        ModelSDK.CustomWidgets.WidgetValueTypeEnum IWidgetValueType.Type
        {
            // Conversion goes by name through ToString and Enum.Parse in both directions. A kind
            // whose name is missing from the target enum throws ArgumentException.
            get => (ModelSDK.CustomWidgets.WidgetValueTypeEnum)Enum.Parse(typeof(ModelSDK.CustomWidgets.WidgetValueTypeEnum), Type.ToString());
            set => Type = (WidgetValueTypeEnum)Enum.Parse(typeof(WidgetValueTypeEnum), value.ToString());
        }

        IWidgetObjectType IWidgetValueType.ObjectType
        {
            get => ObjectType;
            // A value that is not a WidgetObjectType throws InvalidCastException, while null
            // passes the cast and clears the property.
            set => ObjectType = (WidgetObjectType)value;
        }

        IWidgetReturnType IWidgetValueType.ReturnType
        {
            get => ReturnType;
            // The same cast rule as ObjectType applies to return types.
            set => ReturnType = (WidgetReturnType)value;
        }

        /// <summary>
        /// Like EnumerationValues, each access wraps the live Translations list in a new
        /// ModelSdkList.
        /// </summary>
        IList<IWidgetTranslation> IWidgetValueType.Translations => new Common.ModelSdkList<IWidgetTranslation, WidgetTranslation, WidgetValueType>(Translations, this);

        IList<IWidgetActionVariable> IWidgetValueType.ActionVariables => new Common.ModelSdkList<IWidgetActionVariable, WidgetActionVariable, WidgetValueType>(ActionVariables, this);

        public CustomWidgetSelectionType GetDefaultSelectionType()
        {
            // DefaultValue is used only when it parses as a selection kind and that kind is also
            // allowed in SelectionTypes. A null or unparsable DefaultValue falls through.
            if (Enum.TryParse(DefaultValue, out CustomWidgetSelectionType customWidgetSelectionType) && SelectionTypes.Contains(customWidgetSelectionType))
            {
                return customWidgetSelectionType;
            }

            // Otherwise the first allowed kind is returned, or the enum's default value when
            // SelectionTypes is empty.
            return SelectionTypes.FirstOrDefault();
        }

        public (DefaultTypeEnum? DefaultType, string DefaultValue) GetDefaultActionValues()
        {
            // With DefaultType None, both parts of the tuple come back null.
            if(DefaultType == DefaultTypeEnum.None)
            {
                return (default, null);
            }

            // The stored text is kept only if splitting it on '.' gives exactly two parts. For
            // example, "A.B" is kept, while "A" or "A.B.C" becomes an empty string. This reads the
            // field directly and calls Split on it, so a null defaultValue throws
            // NullReferenceException here.
            var values = defaultValue.Split('.').Length != 2 ?
                (DefaultType, string.Empty) : (DefaultType, defaultValue);

            return (values.DefaultType, values.Item2);
        }

        public EntityPath GetDefaultEntityPath()
        {
            // Without a '.' anywhere in the text, no path is built and null is returned.
            if (string.IsNullOrEmpty(DefaultValue) || !DefaultValue.Contains('.'))
            {
                return null;
            }

            // When a '/' is present, only the text after the first '/' is parsed. For example,
            // "X/A.B" parses "A.B". The dot check above looks at the whole string, so "A.B/C"
            // passes it and parses just "C".
            var assoc = DefaultValue.IndexOf('/');

            if (assoc < 0)
            {
                return EntityPath.FromString(DefaultValue);
            }

            var str = DefaultValue;
            var startIndex = assoc + 1;
            return EntityPath.FromString(str.Substring(startIndex, str.Length - startIndex));
        }

        /// <summary>
        /// The switch result is negated, so this is false for Attribute, Selection and Expression
        /// and true for every other Type.
        /// </summary>
        public bool HasHiddenDefault => !(Type switch
        {
            WidgetValueTypeEnum.Attribute or WidgetValueTypeEnum.Selection or WidgetValueTypeEnum.Expression => true,
            _ => false
        });

        /// <summary>
        /// The container passed in goes to the base DocumentObject, and the undo-aware members are
        /// created here with this object as their owner.
        /// </summary>
        public WidgetValueType(WidgetPropertyType container) : base(container)
        {
            _isLinked = new UndoAware<bool>(this, DEFAULT_IS_LINKED, false);
            _isMetaData = new UndoAware<bool>(this, DEFAULT_IS_META_DATA, false);
            actionVariables = new UndoAwareList<WidgetActionVariable>(this);
        }

        /// <summary>
        /// Type of widget value.
        /// </summary>
        [ModelProperty("Type", RetentionType.Core, SdkName = "type")]
        public WidgetValueTypeEnum Type
        {
            get => type;
            set => type = value;
        }

        /// <summary>
        /// Whether the value is a list or a single value
        /// </summary>
        [ModelProperty("IsList", RetentionType.Core, SdkName = "isList")]
        public bool IsList
        {
            get => isList;
            set => isList = value;
        }

        [ModelProperty("IsLinked", RetentionType.Core, SdkName = "isLinked")]
        public bool IsLinked
        {
            // Unlike most neighbouring properties, IsLinked and IsMetaData read and write through
            // their UndoAware wrappers rather than plain fields.
            get => _isLinked.Value;
            set => _isLinked.Value = value;
        }

        [ModelProperty("IsMetaData", RetentionType.Core, SdkName = "isMetaData")]
        public bool IsMetaData
        {
            get => _isMetaData.Value;
            set => _isMetaData.Value = value;
        }

        [ModelProperty("EntityProperty", RetentionType.Core, SdkName = "entityProperty")]
        public string EntityProperty
        {
            get => entityProperty;
            set => entityProperty = value;
        }

        [ModelProperty("AllowNonPersistableEntities", RetentionType.Core, SdkName = "allowNonPersistableEntities")]
        public bool AllowNonPersistableEntities
        {
            get => allowNonPersistableEntities;
            set => allowNonPersistableEntities = value;
        }

        [ModelProperty("IsPath", RetentionType.Core, SdkName = "isPath")]
        public IsPath IsPath
        {
            get => isPath;
            set => isPath = value;
        }

        [ModelProperty("PathType", RetentionType.Core, SdkName = "pathType")]
        public PathType PathType
        {
            get => pathType;
            set => pathType = value;
        }

        [ModelProperty("ParameterIsList", RetentionType.Core, SdkName = "parameterIsList")]
        public bool ParameterIsList
        {
            get => parameterIsList;
            set => parameterIsList = value;
        }
        
        /// <summary>
        /// Controls whether a string property is multi line.
        /// </summary>
        [ModelProperty("Multiline", RetentionType.Core, SdkName = "multiline")]
        public bool Multiline
        {
            get => multiline;
            set => multiline = value;
        }

        /// <summary>
        /// Default value for the property.
        /// </summary>
        [ModelProperty("DefaultValue", RetentionType.Core, SdkName = "defaultValue")]
        public string DefaultValue
        {
            // The three Get-default methods read this text differently: as a selection kind name,
            // as a two-part dotted action value, or as an entity path after an optional '/'.
            get => defaultValue;
            set => defaultValue = value;
        }

        /// <summary>
        /// Whether the property is required or not.
        /// </summary>
        [ModelProperty("Required", RetentionType.Core, SdkName = "required")]
        public bool Required
        {
            get => required;
            set => required = value;
        }

        [ModelProperty("OnChangeProperty", RetentionType.Core, SdkName = "onChangeProperty")]
        public string OnChangeProperty
        {
            get => onChangeProperty;
            set => onChangeProperty = value;
        }

        [ModelProperty("DataSourceProperty", RetentionType.Core, SdkName = "dataSourceProperty")]
        public string DataSourceProperty
        {
            get => dataSourceProperty;
            set => dataSourceProperty = value;
        }

        [ModelProperty("SelectableObjectsProperty", RetentionType.Core, SdkName = "selectableObjectsProperty")]
        public string SelectableObjectsProperty
        {
            get => selectableObjectsProperty;
            set => selectableObjectsProperty = value;
        }

        /// <summary>
        /// The model name "AllowedTypes" differs from both the property name and the SDK name
        /// "attributeTypes". GetAllowedAttributeTypes converts these entries.
        /// </summary>
        [ModelProperty("AllowedTypes", RetentionType.Core, SdkName = "attributeTypes")]
        public IList<CustomWidgetAttributeType> AttributeTypes => attributeTypes;

        /// <summary>
        /// GetAllowedAssociationType ORs these entries together and throws if the list is empty.
        /// </summary>
        [ModelProperty("AssociationTypes", RetentionType.Core, SdkName = "associationTypes")]
        public IList<CustomWidgetAssociationType> AssociationTypes => associationTypes;

        /// <summary>
        /// GetDefaultSelectionType picks its result from this list.
        /// </summary>
        [ModelProperty("SelectionTypes", RetentionType.Core, SdkName = "selectionTypes")]
        public IList<CustomWidgetSelectionType> SelectionTypes => selectionTypes;

        [ModelProperty("EnumerationValues", RetentionType.Core, SdkName = "enumerationValues")]
        public IList<WidgetEnumerationValue> EnumerationValues => enumerationValues;

        /// <summary>
        /// List of action variables.
        /// </summary>
        [ModelProperty("ActionVariables", RetentionType.Core, SdkName = "actionVariables")]
        public IList<WidgetActionVariable> ActionVariables => actionVariables;

        [ModelProperty("ObjectType", RetentionType.Core, SdkName = "objectType", Optional = true)]
        public WidgetObjectType ObjectType
        {
            get => objectType;
            // A non-null value has its Container set to this object, so the nested type points
            // back to its owner. Null just clears the reference.
            set
            {
                objectType = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        [ModelProperty("ReturnType", RetentionType.Core, SdkName = "returnType", Optional = true)]
        public WidgetReturnType ReturnType
        {
            get => returnType;
            // The same rule as ObjectType applies: an assigned return type is re-parented to this
            // object.
            set 
            {
                returnType = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        [ModelProperty("Translations", RetentionType.Core, SdkName = "translations")]
        public IList<WidgetTranslation> Translations => translations;

        [ModelProperty("SetLabel", RetentionType.Core, SdkName = "setLabel")]
        public bool SetLabel
        {
            get => setLabel;
            set => setLabel = value;
        }

        /// <summary>
        /// When this is None, GetDefaultActionValues ignores DefaultValue and returns no values.
        /// </summary>
        [ModelProperty("DefaultType", RetentionType.Core, SdkName = "defaultType")]
        public DefaultTypeEnum DefaultType
        {
            get => defaultType;
            set => defaultType = value;
        }
    }
}
