/*
 * Abstract base for the nodes of a mapping element tree. Each node holds its kind (value, object,
 * choice, inheritance), its primitive type, path, occurrence bounds and facets in undo-aware
 * wrappers, and owns its child elements in an undo-aware list. Names and the type name are read
 * from the last step of Path. The parent is the container holding the node, but only when that
 * container is itself an element. Subclasses supply the display name, legacy node creation and a
 * path per content type. The ElementUtil helpers walk the tree through ParentElement and
 * CachedChildren.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Integration
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    [ModelClass("Mappings", "ElementImpl", SdkName = "Mappings$Element")]
    public abstract class Element : DocumentObject<IDocumentObject>, IElement
    {
        #region Constants

        /// <summary>
        /// Marker value for MinOccurs or MaxOccurs meaning no bound. Occurrence prints -1 as "*",
        /// and IsMany treats an unbounded maximum as many.
        /// </summary>
        public const int OCCURS_UNBOUNDED = -1;
        /// <summary>
        /// Starting values set by the container-only constructor. An element built that way is a
        /// single, required, non-nillable value element with an empty path.
        /// </summary>
        public const ElementType DEFAULT_ELEMENT_TYPE = ElementType.Value;
        public const PrimitiveType DEFAULT_PRIMITIVE_TYPE = PrimitiveType.Unknown;
        public const bool DEFAULT_IS_DEFAULT_TYPE = false;
        public const int DEFAULT_MIN_OCCURS = 1;
        public const int DEFAULT_MAX_OCCURS = 1;
        public const bool DEFAULT_NILLABLE = false;
        public const string DEFAULT_EXPOSED_NAME = "";
        public const string DEFAULT_EXPOSED_ITEM_NAME = "";
        public const int DEFAULT_MAX_LENGTH = -1;
        public const int DEFAULT_FRACTION_DIGITS = -1;
        public const int DEFAULT_TOTAL_DIGITS = -1;
        public const string DEFAULT_ERROR_MESSAGE = "";
        public const string DEFAULT_WARNING_MESSAGE = "";

        #endregion Constants

        #region Instance variables

        /// <summary>
        /// Each property lives in an UndoAware wrapper owned by this element, and the public
        /// setters write through the wrapper's Value rather than through a plain field.
        /// </summary>
        private readonly UndoAware<ElementType> _elementType;
        private readonly UndoAware<PrimitiveType> _primitiveType;
        private readonly UndoAware<IElementPath> _path;
        private readonly UndoAware<bool> _isDefaultType;
        private readonly UndoAware<int> _minOccurs;
        private readonly UndoAware<int> _maxOccurs;
        private readonly UndoAware<bool> _nillable;
        private readonly UndoAware<string> _exposedName;
        private readonly UndoAware<string> _exposedItemName;
        private readonly UndoAware<int> _maxLength;
        private readonly UndoAware<int> _fractionDigits;
        private readonly UndoAware<int> _totalDigits;
        private readonly UndoAware<string> _errorMessage;
        private readonly UndoAware<string> _warningMessage;

        #endregion Instance variables

        #region Sdk variables

        /// <summary>
        /// Child elements owned by this element. They are exposed unwrapped through Children and,
        /// by default, through CachedChildren.
        /// </summary>
        private readonly UndoAwareList<IElement> children;

        #endregion Sdk variables

        [UINameProperty]
        public abstract string DisplayName { get; }

        public abstract LegacyElementNode LegacyCreateElementNode(bool isImport);
        public abstract IElementPath GetPath(ContentType contentType);

        /// <summary>
        /// Null when the container is not itself an element, as at the top of a tree. The
        /// option-type checks below rely on this to return false.
        /// </summary>
        public IElement ParentElement { get { return Container as IElement; } }

        /// <summary>
        /// Each name accessor reads the last step of Path. It falls back to an empty string when
        /// Path is null or has no steps, because LastStep is null for an empty path.
        /// </summary>
        public string QualifiedName { get { return Path?.LastStep?.QualifiedElementName.ToString() ?? string.Empty; } }

        public string QualifiedTypeName { get { return Path?.LastStep?.QualifiedTypeName.ToString() ?? string.Empty; } }

        public string LocalName => Path?.LastStep?.GetElementName() ?? string.Empty;

        public string NamespaceName => Path?.LastStep?.GetElementNamespace() ?? string.Empty;

        /// <summary>
        /// Only value elements report a type, namely the name of their primitive type. Every other
        /// kind yields an empty string.
        /// </summary>
        public virtual string Type => IsValueType ? PrimitiveType.ToString() : string.Empty;

        public string TypeName => Path?.LastStep != null ? Path.LastStep.GetTypeName() : string.Empty;

        /// <summary>
        /// An unbounded maximum (-1) or any bound above one counts as many. MaxOccurs 1 gives
        /// false, while 5 or -1 gives true.
        /// </summary>
        public bool IsMany => MaxOccurs == OCCURS_UNBOUNDED || MaxOccurs > 1;
        public bool IsOptional => MinOccurs == 0;

        /// <summary>
        /// Formats the bounds as min..max, with -1 shown as "*". When both bounds match it shows a
        /// single value. For example, 0 and -1 give "0..*", and 1 and 1 give "1".
        /// </summary>
        public string Occurrence
        {
            get
            {
                // There is no occurrence defined for generalisers since the instance can be of any defining subelement or partial.
                if (Path != null && IsInheritanceOptionType)
                    return string.Empty;

                var min = MinOccurs == -1 ? "*" : MinOccurs.ToString();
                var max = MaxOccurs == -1 ? "*" : MaxOccurs.ToString();

                return MinOccurs == MaxOccurs
                    ? min
                    : min + ".." + max;
            }
        }

        /// <summary>
        /// Returns the live Children list here. FindElement and HasNillableAndOptional in
        /// ElementUtil traverse through this property, so an override changes what those walks
        /// visit.
        /// </summary>
        public virtual System.Collections.Generic.IList<IElement> CachedChildren
        {
            get { return Children; }
        }

        #region Complex types: value, object, choice, inheritance

        public bool IsValueType { get { return ElementType == ElementType.Value; } }

        public bool IsObjectType { get { return ElementType == ElementType.Object; } }

        public bool IsObjectOrValueType { get { return IsObjectType || IsValueType; } }

        public bool IsChoiceType { get { return ElementType == ElementType.Choice; } }

        public bool IsInheritanceType { get { return ElementType == ElementType.Inheritance; } }

        public bool IsChoiceOrInheritanceType { get { return IsChoiceType || IsInheritanceType; } }

        /// <summary>
        /// Option types depend on the parent's kind, not on this element's own kind. A child of a
        /// choice or inheritance element is one of its alternatives.
        /// </summary>
        public bool IsChoiceOptionType { get { return ParentElement != null && ParentElement.IsChoiceType; } }

        public bool IsInheritanceOptionType { get { return ParentElement != null && ParentElement.IsInheritanceType; } }

        public bool IsChoiceOrInheritanceOptionType { get { return ParentElement != null && (ParentElement.IsChoiceType || ParentElement.IsInheritanceType); } }

        /// <summary>
        /// Only object and inheritance elements qualify as roots. Value and choice elements do not.
        /// </summary>
        public bool CanBeRootElement { get { return IsObjectType || IsInheritanceType; } }

        #endregion Complex types: value, object, choice, inheritance

        public override string DebuggerDisplay
        {
            get
            {
                var result = $"Element ({ElementType}) Path={Path.DebuggerDisplay}";
                return result;
            }
        }

        #region Constructors / Destructors

        #region Initialize

        /// <summary>
        /// Chains to the container-only constructor, which gives every wrapper its default and
        /// creates the children list. It then replaces the eight wrappers passed as parameters. The
        /// other six (default type, max length, fraction and total digits, error and warning
        /// messages) keep their defaults.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        protected Element(IDocumentObject container, ElementType elementType, PrimitiveType primitiveType, IElementPath path,
            int minOccurs, int maxOccurs, bool nillable, string exposedName, string exposedItemName) :
            this(container)
        {
            _elementType = new UndoAware<ElementType>(this, elementType, false);
            _primitiveType = new UndoAware<PrimitiveType>(this, primitiveType, false);
            _path = new UndoAware<IElementPath>(this, path, false);
            _minOccurs = new UndoAware<int>(this, minOccurs, false);
            _maxOccurs = new UndoAware<int>(this, maxOccurs, false);
            _nillable = new UndoAware<bool>(this, nillable, false);
            _exposedName = new UndoAware<string>(this, exposedName, false);
            _exposedItemName = new UndoAware<string>(this, exposedItemName, false);
        }

        #endregion Initialize

        #region Comparison

        public virtual bool CanWrite { get { return true; } }

        /// <summary>
        /// Two elements match only when the other is also an Element and their paths are equal. For
        /// ElementPath instances, equality compares the full stored path text, so different element
        /// objects with the same path also match.
        /// </summary>
        public virtual bool Compare(IElement otherDataMember)
        {
            var d = otherDataMember as Element;
            return d != null && d.Path.Equals(Path);
        }

        /// <summary>
        /// The base class never reports a shared source; subclasses can override this virtual
        /// method.
        /// </summary>
        public virtual bool RefersToSameSource(IElement otherElement)
        {
            return false;
        }

        /// <summary>
        /// Copies all fourteen scalar properties through the setters, so each value passes through
        /// this element's undo-aware wrappers. The Path object is shared rather than cloned, and
        /// children and container are left unchanged.
        /// </summary>
        public void Initialize(Element otherElement)
        {
            ElementType = otherElement.ElementType;
            PrimitiveType = otherElement.PrimitiveType;
            Path = otherElement.Path;
            IsDefaultType = otherElement.IsDefaultType;
            MinOccurs = otherElement.MinOccurs;
            MaxOccurs = otherElement.MaxOccurs;
            Nillable = otherElement.Nillable;
            ExposedName = otherElement.ExposedName;
            ExposedItemName = otherElement.ExposedItemName;
            MaxLength = otherElement.MaxLength;
            FractionDigits = otherElement.FractionDigits;
            TotalDigits = otherElement.TotalDigits;
            ErrorMessage = otherElement.ErrorMessage;
            WarningMessage = otherElement.WarningMessage;
        }

        #endregion Comparison

        /// <summary>
        /// Gives every wrapper its default and creates the owned children list. The parameterized
        /// constructor runs this first and then overwrites some wrappers.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        protected Element(IDocumentObject container)
            : base(container)
        {
            _elementType = new UndoAware<ElementType>(this, DEFAULT_ELEMENT_TYPE, false);
            _primitiveType = new UndoAware<PrimitiveType>(this, DEFAULT_PRIMITIVE_TYPE, false);
            // Starts from the shared empty path rather than null. This makes the name accessors
            // return empty strings and lets Compare call Path.Equals.
            _path = new UndoAware<IElementPath>(this, ElementPath.Empty, false);
            _isDefaultType = new UndoAware<bool>(this, DEFAULT_IS_DEFAULT_TYPE, false);
            _minOccurs = new UndoAware<int>(this, DEFAULT_MIN_OCCURS, false);
            _maxOccurs = new UndoAware<int>(this, DEFAULT_MAX_OCCURS, false);
            _nillable = new UndoAware<bool>(this, DEFAULT_NILLABLE, false);
            _exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME, false);
            _exposedItemName = new UndoAware<string>(this, DEFAULT_EXPOSED_ITEM_NAME, false);
            _maxLength = new UndoAware<int>(this, DEFAULT_MAX_LENGTH, false);
            _fractionDigits = new UndoAware<int>(this, DEFAULT_FRACTION_DIGITS, false);
            _totalDigits = new UndoAware<int>(this, DEFAULT_TOTAL_DIGITS, false);
            _errorMessage = new UndoAware<string>(this, DEFAULT_ERROR_MESSAGE, false);
            _warningMessage = new UndoAware<string>(this, DEFAULT_WARNING_MESSAGE, false);
            children = new UndoAwareList<IElement>(this);
        }

        #endregion Constructors / Destructors

        #region Sdk properties

        /// <summary>
        /// The properties below are pass-throughs: each getter and setter reads or writes the
        /// matching wrapper's Value. The ModelProperty attribute maps each one to its stored name
        /// and SDK name.
        /// </summary>
        [ModelProperty("ElementType", RetentionType.Micro, SdkName = "elementType")]
        public ElementType ElementType
        {
            get { return _elementType.Value; }
            set { _elementType.Value = value; }
        }

        [ModelProperty("PrimitiveType", RetentionType.Micro, SdkName = "primitiveType")]
        public PrimitiveType PrimitiveType
        {
            get { return _primitiveType.Value; }
            set { _primitiveType.Value = value; }
        }

        /// <summary>
        /// The only property marked Optional. The name accessors and Occurrence guard against a
        /// null Path.
        /// </summary>
        [ModelProperty("Path", RetentionType.Micro, SdkName = "path", Optional = true)]
        public IElementPath Path
        {
            get { return _path.Value; }
            set { _path.Value = value; }
        }

        [ModelProperty("IsDefaultType", RetentionType.Micro, SdkName = "isDefaultType")]
        public bool IsDefaultType
        {
            get { return _isDefaultType.Value; }
            set { _isDefaultType.Value = value; }
        }

        [ModelProperty("MinOccurs", RetentionType.Micro, SdkName = "minOccurs")]
        public int MinOccurs
        {
            get { return _minOccurs.Value; }
            set { _minOccurs.Value = value; }
        }

        [ModelProperty("MaxOccurs", RetentionType.Micro, SdkName = "maxOccurs")]
        public int MaxOccurs
        {
            get { return _maxOccurs.Value; }
            set { _maxOccurs.Value = value; }
        }

        [ModelProperty("Nillable", RetentionType.Micro, SdkName = "nillable")]
        public bool Nillable
        {
            get { return _nillable.Value; }
            set { _nillable.Value = value; }
        }

        [ModelProperty("ExposedName", RetentionType.Micro, SdkName = "exposedName")]
        public string ExposedName
        {
            get { return _exposedName.Value; }
            set { _exposedName.Value = value; }
        }

        [ModelProperty("ExposedItemName", RetentionType.Micro, SdkName = "exposedItemName")]
        public string ExposedItemName
        {
            get { return _exposedItemName.Value; }
            set { _exposedItemName.Value = value; }
        }

        [ModelProperty("MaxLength", RetentionType.Micro, SdkName = "maxLength")]
        public int MaxLength
        {
            get { return _maxLength.Value; }
            set { _maxLength.Value = value; }
        }

        [ModelProperty("FractionDigits", RetentionType.Micro, SdkName = "fractionDigits")]
        public int FractionDigits
        {
            get { return _fractionDigits.Value; }
            set { _fractionDigits.Value = value; }
        }

        [ModelProperty("TotalDigits", RetentionType.Micro, SdkName = "totalDigits")]
        public int TotalDigits
        {
            get { return _totalDigits.Value; }
            set { _totalDigits.Value = value; }
        }

        [ModelProperty("ErrorMessage", RetentionType.Micro, SdkName = "errorMessage")]
        public string ErrorMessage
        {
            get { return _errorMessage.Value; }
            set { _errorMessage.Value = value; }
        }

        [ModelProperty("WarningMessage", RetentionType.Micro, SdkName = "warningMessage")]
        public string WarningMessage
        {
            get { return _warningMessage.Value; }
            set { _warningMessage.Value = value; }
        }

        #endregion Sdk properties

        #region Containments

        /// <summary>
        /// Exposes the owned list itself, so adding or removing through Children edits this
        /// element's contents directly.
        /// </summary>
        [ModelProperty("Children", RetentionType.Micro, SdkName = "children")]
        public System.Collections.Generic.IList<IElement> Children
        {
            get { return children; }
        }

        #endregion Containments
    }
}
