/*
 * Stores the settings of a mapping element that links one schema element, XML or JSON, to a
 * domain-model attribute and an optional converter microflow. Each setting sits in an UndoAware
 * wrapper owned by the element, and the public properties read and write its Value. SetElement
 * copies the primitive type, length, digit, XML flag and JSON original-value facts from a schema
 * element. CheckAgainstSchema later compares the stored type and XML attribute flag with the
 * schema element found at Path. Clear drops only the attribute and converter links, the same two
 * identifiers that CollectUsages reports.
 */
using System;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// An element that is mapped to a Zenranix element from the domain model.
    /// </summary>
    [ModelClass("Mappings", "ValueMappingElementImpl", SdkName = "Mappings$ValueMappingElement")]
    public abstract class ValueMappingElement : MappingElement, IValueMappingElement
    {
        /// <summary>
        /// The constructor repeats these defaults as literals rather than using the constants, so a
        /// changed default must be edited in both places.
        /// </summary>
        public const bool DEFAULT_IS_KEY = false;
        public const bool DEFAULT_IS_XML_ATTRIBUTE = false;
        public const PrimitiveType DEFAULT_XML_PRIMITIVE_TYPE = PrimitiveType.Unknown;
        public const bool DEFAULT_IS_CONTENT = false;
        public const int DEFAULT_MAX_LENGTH = -1;
        public const int DEFAULT_FRACTION_DIGITS = -1;
        public const int DEFAULT_TOTAL_DIGITS = -1;
        public const string DEFAULT_ORIGINAL_VALUE = "";

        /// <summary>
        /// Every backing field is an UndoAware owned by this element. Properties never hold values
        /// directly.
        /// </summary>
        private readonly UndoAware<DataTypeStorage> _type;
        private readonly UndoAware<bool> _isKey;
        private readonly UndoAware<bool> _isXmlAttribute;
        private readonly UndoAware<PrimitiveType> _primitiveType;
        private readonly UndoAware<bool> _isContent;
        private readonly UndoAware<AttributeIdentifier> _attributeId;
        private readonly UndoAware<MicroflowIdentifier> _converterId;
        private readonly UndoAware<int> _maxLength;
        private readonly UndoAware<int> _fractionDigits;
        private readonly UndoAware<int> _totalDigits;
        private readonly UndoAware<string> _originalValue;

        protected ValueMappingElement(IObjectMappingElement container)
            : base(container)
        {
            // The type starts as an UnknownType whose owner is this element, so TypeStorage is
            // non-null from construction on.
            _type = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
            _isKey = new UndoAware<bool>(this, false);
            _isXmlAttribute = new UndoAware<bool>(this, false);
            _primitiveType = new UndoAware<PrimitiveType>(this, PrimitiveType.Unknown);
            _isContent = new UndoAware<bool>(this, false);
            _attributeId = new UndoAware<AttributeIdentifier>(this, null);
            _converterId = new UndoAware<MicroflowIdentifier>(this, null);
            _maxLength = new UndoAware<int>(this, -1);
            _fractionDigits = new UndoAware<int>(this, -1);
            _totalDigits = new UndoAware<int>(this, -1);
            _originalValue = new UndoAware<string>(this, "");
        }

        [ModelProperty("Type", RetentionType.Default, SdkName = "type")]
        private DataTypeStorage TypeStorage
        {
            get
            {
                return _type.Value;
            }
            set
            {
                // A null storage is rejected, which keeps DataType and GetTypeRuntime free to
                // dereference TypeStorage.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _type.Value = value;
                // The container is set only after the value is stored, so the new storage points
                // back to this element.
                value.Container = this;
            }
        }

        /// <summary>
        /// Read-only and computed on each access from the current TypeStorage, so it can never
        /// disagree with DataType.
        /// </summary>
        [ModelProperty("XmlType", RetentionType.ExportForCommunityEdition, SdkName = "typeRuntime")]
        private string TypeRuntime { get { return GetTypeRuntime(); } }

        [ModelProperty("IsKey", RetentionType.Storage, SdkName = "isKey")]
        public bool IsKey
        {
            get { return _isKey.Value; }
            set { _isKey.Value = value; }
        }

        [ModelProperty("IsXmlAttribute", RetentionType.Storage, SdkName = "isXmlAttribute")]
        public bool IsXmlAttribute
        {
            get { return _isXmlAttribute.Value; }
            set { _isXmlAttribute.Value = value; }
        }

        [ModelProperty("XmlPrimitiveType", RetentionType.Storage, SdkName = "xmlPrimitiveType")]
        public PrimitiveType PrimitiveType
        {
            get { return _primitiveType.Value; }
            set { _primitiveType.Value = value; }
        }

        [ModelProperty("IsContent", RetentionType.Storage, SdkName = "isContent")]
        public bool IsContent
        {
            get { return _isContent.Value; }
            set { _isContent.Value = value; }
        }

        [ModelProperty("Attribute", RetentionType.Storage, SdkName = "attribute", Optional = true)]
        public AttributeIdentifier AttributeId
        {
            get { return _attributeId.Value; }
            set { _attributeId.Value = value; }
        }

        [ModelProperty("Converter", RetentionType.Storage, SdkName = "converter", Optional = true)]
        public MicroflowIdentifier ConverterId
        {
            get { return _converterId.Value; }
            set { _converterId.Value = value; }
        }

        [ModelProperty("MaxLength", RetentionType.Storage, SdkName = "maxLength")]
        public int MaxLength
        {
            get { return _maxLength.Value; }
            set { _maxLength.Value = value; }
        }

        [ModelProperty("FractionDigits", RetentionType.Storage, SdkName = "fractionDigits")]
        public int FractionDigits
        {
            get { return _fractionDigits.Value; }
            set { _fractionDigits.Value = value; }
        }

        [ModelProperty("TotalDigits", RetentionType.Storage, SdkName = "totalDigits")]
        public int TotalDigits
        {
            get { return _totalDigits.Value; }
            set { _totalDigits.Value = value; }
        }

        [ModelProperty("OriginalValue", RetentionType.Storage, SdkName = "originalValue")]
        public string OriginalValue
        {
            get { return _originalValue.Value; }
            set { _originalValue.Value = value; }
        }

        /// <summary>
        /// Always false for value mapping elements.
        /// </summary>
        public override bool Persistable { get { return false; } }

        public DataType DataType
        {
            get { return TypeStorage.ToDataType(); }
            // FromDataType receives the current storage along with the new type. Its result then
            // passes through the TypeStorage setter, so a null result throws and the container
            // link is set.
            set { TypeStorage = DataTypeStorageUtil.FromDataType(TypeStorage, value); }
        }

        private string GetTypeRuntime()
        {
            return TypeStorage.ToDataType().ToStorage();
        }

        [UINameProperty]
        public override string DisplayName
        {
            get
            {
                // REST message templates use ExposedName. Otherwise the name is the last path
                // step's element name, or an empty string when Path or its last step is null.
                string elementName = MappingType == MappingType.RestMessageTemplate ? ExposedName : Path?.LastStep?.GetElementName() ?? string.Empty;

                if (IsXmlAttribute)
                {
                    // An XML attribute is shown with its owning element in front, taken from the
                    // second-to-last path step. For steps ending in Order and id this gives
                    // "Order.id". This needs at least two path steps.
                    elementName = Path?.Steps[Path.Steps.Count - 2].GetElementName() + "." + elementName;
                }

                return elementName;
            }
        }

        /// <summary>
        /// A fresh element has an Unknown primitive type, so the result looks like "id (Unknown)".
        /// </summary>
        public override string DisplayNameAndType { get { return DisplayName + " (" + DisplayType + ")"; } }

        public override string DisplayType
        {
            get { return PrimitiveType.ToString(); }
        }

        /// <summary>
        /// The getter resolves the stored AttributeId against this element on every read. The
        /// setter stores only the identifier of the given attribute.
        /// </summary>
        public IAttr Attribute { get { return IdentifierUtil.Resolve(AttributeId, this); } set { AttributeId = value.Apply(v => v.Identifier); } }

        public IMicroflow Converter { get { return IdentifierUtil.Resolve(ConverterId, this); } set { ConverterId = value.Apply(v => v.Identifier); } }

        public override IMappingElement FindMappingElement(IElementPath path)
        {
            // Returns a match only when this element's own Path equals the requested one, and null
            // otherwise.
            return Path.Equals(path) ? this : null;
        }

        public override bool IsMapped()
        {
            // A parameter path or a linked attribute is enough to count as mapped. The converter
            // alone does not count.
            if (Path.IsParameterPath || AttributeId != null)
            {
                return true;
            }

            // Subclasses can override IsMicroflowArgument to count as mapped. In this class it
            // returns false.
            return IsMicroflowArgument;
        }

        public virtual bool IsMicroflowArgument { get { return false; } }

        public override void SetElement(IElement element)
        {
            // The base class handles the path and name first, and the typed fields are filled
            // afterwards.
            base.SetElement(element);

            // The stored data type comes from the schema element's primitive type, so DataType and
            // PrimitiveType agree right after this call.
            DataType = element.PrimitiveType.ToDataType();
            PrimitiveType = element.PrimitiveType;
            MaxLength = element.MaxLength;
            FractionDigits = element.FractionDigits;
            TotalDigits = element.TotalDigits;

            // The XML flags are updated only for XML elements. For other elements they keep their
            // earlier values.
            IXmlElement xmlElement = element as IXmlElement;
            if (xmlElement != null)
            {
                IsXmlAttribute = xmlElement.IsXmlAttribute;
                IsContent = xmlElement.IsContent;
            }

            // OriginalValue is copied only from a JsonElement and left unchanged for any other
            // kind.
            JsonElement jsonElement = element as JsonElement;
            if (jsonElement != null)
            {
                OriginalValue = jsonElement.OriginalValue;
            }

        }

        public override void Clear(bool recurse)
        {
            // The recurse flag is not used. Type, length and XML settings stay as they are.
            Attribute = null;
            Converter = null;
        }

        public override bool CheckAgainstSchema(IProblems problems, IElement rootElement)
        {
            // A failed base check stops the method before the path lookup below is tried.
            if (!base.CheckAgainstSchema(problems, rootElement))
            {
                return false;
            }

            IElement element = rootElement.FindElement(Path);
            // An Unknown schema type is reported before the type comparison, so it yields its own
            // message rather than a mismatch.
            if (element.PrimitiveType == PrimitiveType.Unknown)
            {
                return AddReselectElementsError(problems, "Cannot map '" + element.Path.ToDisplayString() + "', because its type is 'Unknown'.");
            }
            // The comparison uses only PrimitiveType, so any difference, even between types that
            // could convert, is reported as a mismatch.
            if (PrimitiveType != element.PrimitiveType)
            {
                // We could check based on Zenranix datatypes, but that is complicated due to the many-to-one mapping of runtime datatypes to SDK Microflow datatypes. 
                // We need to map them to our specific datatypes, and then the mapping returns either the SDK types or the Generic java types. Then we still need to instantiate the java runtime datatypes, 
                // and then get the SDK Microflow datatypes and finally move on to the Zenranix datatypes... We _could_ get the runtime java datatypes via the parameter's java type and get the SDK microflow type that way.
                // We could check for compatibility that way but probably just using the primitive types is the quickest way to that goal. 
                // Best case scenario in which the user is still able to work with the mapping is when the runtime indicates the same datatype.

                string message = $"Attribute type '{PrimitiveType}' does not match schema type '{element.PrimitiveType}' of element '{element.Path.ToDisplayString()}'.";
                return AddReselectElementsError(problems, message);

            }
            // The XML attribute flag is checked only when the schema element is an IXmlElement.
            // JSON elements skip this check.
            if (element is IXmlElement xmlElement && IsXmlAttribute != xmlElement.IsXmlAttribute)
            {
                // The message is a format string, and the element's display path fills the {0}
                // placeholder.
                return AddReselectElementsError(problems, IsXmlAttribute ? "Element '{0}' is not an xml attribute." : "Element '{0}' is an xml attribute.", element.Path.ToDisplayString());
            }

            // Reached only when the type and XML attribute checks all pass.
            return true;
        }

        public IPropertyCollection GetCustomProperties()
        {
            // The view receives this element under the key "ValueMappingElement".
            ViewParameters viewParameters = new ViewParameters();
            viewParameters.AddParameter("ValueMappingElement", this);
            // The cast throws InvalidCastException if the created view does not implement
            // IPropertyCollection.
            return (IPropertyCollection)ViewFactory.CreateView(ViewType.ValueMappingElementProperties, viewParameters);
        }

        public override string DebuggerDisplay
        {
            get
            {
                string result = base.DebuggerDisplay;

                // Attribute is appended even when AttributeId is null, which leaves "Attribute="
                // with nothing after it.
                result += $" Attribute={AttributeId}";

                // Converter and IsKey are added only when set, so a keyed element with a converter
                // ends in "Converter=… IsKey".
                if (ConverterId != null)
                {
                    result += $" Converter={ConverterId}";
                }

                if (IsKey)
                {
                    result += " IsKey";
                }
                return result;
            }
        }

        public virtual void CollectUsages(AddUsageCallback addUsage)
        {
            // Both identifiers are passed with their property labels, including when they are
            // null.
            addUsage(this, AttributeId, "Attribute");
            addUsage(this, ConverterId, "Converter");
        }
    }
}
