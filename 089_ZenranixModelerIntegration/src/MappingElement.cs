/*
 * Holds the shared state and checks of one node in a mapping tree that ties a schema element to
 * the model. The schema-derived values are kept in UndoAware holders, which the constructor seeds
 * with the defaults, and SetElement overwrites them together from an IElement. Path, Name,
 * TypeName and the display properties all derive from XmlPath or JsonPath. CheckAgainstSchema
 * compares the stored values with the element found at the same path under a schema root.
 * CheckInternal turns the warning or error text of the document's element into problems.
 * Subclasses supply the display texts, the import/export direction, the mapped state and the tree
 * search.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;


namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Abstract base for the import and export mapping elements; subclasses must provide the
    /// display texts, Persistable, IsImport, IsMapped, Clear and FindMappingElement.
    /// </summary>
    [SelectableElement]
    [ModelClass("Mappings", "MappingElementImpl", SdkName = "Mappings$MappingElement")]
    public abstract class MappingElement : DocumentObject<IDocumentObject>, IMappingElement
    {
        public const string DEFAULT_DOCUMENTATION = "";
        /// <summary>
        /// A new element is Undefined until SetElement copies the schema element's type.
        /// </summary>
        public const Integration.ElementType DEFAULT_ELEMENT_TYPE = Integration.ElementType.Undefined;
        public const int DEFAULT_MIN_OCCURS = 0;
        /// <summary>
        /// Occurrence bounds use -1 for an unbounded maximum, so both defaults of 0 mean nothing
        /// has been copied from a schema element yet.
        /// </summary>
        public const int DEFAULT_MAX_OCCURS = 0;
        public const bool DEFAULT_NILLABLE = false;
        public const string DEFAULT_EXPOSED_NAME = "";

        /// <summary>
        /// Every stored property reads and writes through one of these holders, each created in the
        /// constructor and owned by this object.
        /// </summary>
        private readonly UndoAware<string> _documentation;
        private readonly UndoAware<Integration.ElementType> _elementType;
        private readonly UndoAware<IElementPath> _jsonPath;
        private readonly UndoAware<IElementPath> _xmlPath;
        private readonly UndoAware<int> _minOccurs;
        private readonly UndoAware<int> _maxOccurs;
        private readonly UndoAware<bool> _nillable;
        private readonly UndoAware<string> _exposedName;


        public abstract string DisplayName { get; }
        public abstract string DisplayType { get; }
        public abstract string DisplayNameAndType { get; }

        /// <summary>
        /// Returns null when Path has no steps; otherwise the namespace is read from the last step.
        /// </summary>
        public string DisplayNamespace
        {
            get
            {
                var lastStep = Path.LastStep;
                return lastStep == null ? null : XmlElementPathStepUtil.GetElementNamespace(lastStep);
            }
        }

        public string DisplayTypeNamespace
        {
            get
            {
                var lastStep = Path.LastStep;
                return lastStep == null ? null : XmlElementPathStepUtil.GetTypeNamespace(lastStep);
            }
        }

        public string DisplayPath => Path.ToDisplayString();

        /// <summary>
        /// -1 is the unbounded marker, so MinOccurs -1 is shown as "unbounded" and any other value
        /// as its number.
        /// </summary>
        public string DisplayMinOccurs => (MinOccurs == -1) ? "unbounded" : MinOccurs.ToString();

        public string DisplayMaxOccurs => (MaxOccurs == -1) ? "unbounded" : MaxOccurs.ToString();

        /// <summary>
        /// Children of an inheritance element show no occurrence. Otherwise equal bounds collapse
        /// to one number, so 1/1 gives "1", 0/3 gives "0..3" and 0/-1 gives "0..*".
        /// </summary>
        public string DisplayOccurrence => 
            DirectParent?.IsInheritanceType == true 
            ? string.Empty
            : MinOccurs == MaxOccurs
                ? MinOccurs.ToString()
                : $"{MinOccurs}..{(MaxOccurs == -1 ? "*" : MaxOccurs.ToString())}";

        public string DisplayMapAutomaticallyName => ExposedName.ReplaceInvalidChars(true).UpperCaseFirst();

        public bool IsChoiceType => ElementType == ElementType.Choice;

        public bool IsInheritanceType => ElementType == ElementType.Inheritance;

        public bool IsChoiceOrInheritanceType => IsChoiceType || IsInheritanceType;

        /// <summary>
        /// True for an unbounded maximum (-1) or any maximum above one; MaxOccurs 0 or 1 gives
        /// false.
        /// </summary>
        public bool GetIsMany()
        {
            return MaxOccurs == -1 || MaxOccurs > 1;
        }

        /// <summary>
        /// The XML path wins unless it is null or equal to ElementPath.Empty; only then is JsonPath
        /// used, and that may itself be empty.
        /// </summary>
        public IElementPath Path =>
            XmlPath != null && !ElementPath.Empty.Equals(XmlPath)
                ? XmlPath
                : JsonPath;

        IElementPath GetRuntimeJsonPath()
        {
            return JsonPath?.RuntimePath;
        }

        IElementPath GetRuntimeXmlPath()
        {
            return XmlPath?.RuntimePath;
        }

        /// <summary>
        /// Name and TypeName are read from the last step of whichever path Path selected.
        /// </summary>
        public string Name => Path.LastStep.GetElementName();

        public string TypeName => Path.LastStep.GetTypeName();

        public virtual bool IsOptional => false;

        public abstract bool Persistable { get; }

        public abstract bool IsImport { get; }

        /// <summary>
        /// An element that is not inside a mapping document is treated as an XML mapping.
        /// </summary>
        public MappingType MappingType => MappingDocument?.MappingType ?? Integration.MappingType.Xml;

        /// <summary>
        /// Null when the container is not an object mapping element, which ends the ancestor walks
        /// in MappingElementUtil.
        /// </summary>
        public IObjectMappingElement DirectParent => Container as IObjectMappingElement;

        // finders
        public abstract bool IsMapped();

        /// <summary>
        /// Copies every schema-derived value at once, taking the JSON and XML paths separately from
        /// the same element; MappingElementFactory calls this right after construction.
        /// </summary>
        public virtual void SetElement(IElement element)
        {
            ElementType = element.ElementType;
            JsonPath = element.GetPath(ContentType.Json);
            XmlPath = element.GetPath(ContentType.Xml);
            MinOccurs = element.MinOccurs;
            MaxOccurs = element.MaxOccurs;
            Nillable = element.Nillable;
            ExposedName = element.ExposedName;
        }

        // interfaces
        public abstract void Clear(bool recurse);

        public abstract IMappingElement FindMappingElement(IElementPath path);

        public IMappingDocument MappingDocument => GetDocument() as IMappingDocument;

        /// <summary>
        /// Formats the detail, files the schema-mismatch error at this element with a task that
        /// registers the reselect action, and always returns false so callers can return it or fold
        /// it in with &amp;=.
        /// </summary>
        protected bool AddReselectElementsError(IProblems problems, string detailFormat, params object[] args)
        {
            var details = string.Format(detailFormat, args);
            problems.AddError(ProblemDescriptions.CE5015__MAPPING_DOES_NOT_ALIGN_WITH_UNDERLYING_SCHEMA_ANYMORE(details))
                .At(this)
                .AddTasks((registry, updater) => ReselectElementAction.RegisterAction(registry, updater, MappingDocument));
            return false;
        }

        /// <summary>
        /// Looks up the schema element at this element's Path. A missing element or a different
        /// ElementType ends the check with one error. After that, each of the four attribute
        /// comparisons adds its own error, and &amp;= keeps going so every mismatch is reported.
        /// </summary>
        public virtual bool CheckAgainstSchema(IProblems problems, IElement rootElement)
        {
            var match = ElementUtil.FindElement(rootElement, Path);
            if (match == null)
                return AddReselectElementsError(problems, "Could not find element with path '{0}'.", Path.ToDisplayString());

            if (match.ElementType != ElementType)
                return AddReselectElementsError(problems, "Element '{0}' is not a {1} element.", match.Path.ToDisplayString(), ElementType);

            var success = true;
            if (match.MinOccurs != MinOccurs)
                success &= AddReselectElementsError(problems, "Attribute 'MinOccurs' does not match schema element '{0}'.", match.Path.ToDisplayString());

            if (match.MaxOccurs != MaxOccurs)
                success &= AddReselectElementsError(problems, "Attribute 'MaxOccurs' does not match schema element '{0}'.", match.Path.ToDisplayString());

            if (match.Nillable != Nillable)
                success &= AddReselectElementsError(problems, "Attribute 'Nillable' does not match schema element '{0}'.", match.Path.ToDisplayString());

            if (match.ExposedName != ExposedName)
                success &= AddReselectElementsError(problems, "Attribute 'Custom name' does not match schema element '{0}'.", match.Path.ToDisplayString());

            return success;
        }

        /// <summary>
        /// The result of CheckInternal is dropped; only the problems it adds matter to callers of
        /// Check.
        /// </summary>
        public void Check(IProblems problems)
        {
            CheckInternal(problems);
        }

        /// <summary>
        /// Returns true without checking when the document has no element at Path.
        /// </summary>
        protected virtual bool CheckInternal(IProblems problems)
        {
            var element = MappingDocument?.GetElement(Path);

            if (element is null)
                return true;

            // if schema has a warning
            if (!string.IsNullOrEmpty(element.WarningMessage))
            {
                // A schema warning stays a warning for imports and for non-XML mappings. For an
                // XML export it becomes a legacy error and returns at once, so the error message
                // is then never looked at.
                if(IsImport || MappingType != Integration.MappingType.Xml)
                    problems.AddWarning(ProblemDescriptions.CW0261__ELEMENT_WARNING_MESSAGE__MAPPING_ELEMENT(element.WarningMessage)).At(this);
                else
                {
                    problems.LegacyAddError(element.WarningMessage).At(this);
                    return false;
                }

            }
            // if schema has an error
            if (!string.IsNullOrEmpty(element.ErrorMessage))
            {
                problems.AddError(ProblemDescriptions.CE3169__MAPPING_ELEMENT_INTERNAL_ERROR(element.ErrorMessage)).At(this);
                return false;
            }

            return true;
        }

        // debugging
        public override string DebuggerDisplay => (IsImport ? "Import" : "Export") + ElementType + " Path=" + Path.DebuggerDisplay;

        public virtual string DebuggerPrint => DebuggerDisplay;

        /// <summary>
        /// Writes one line indented by level tabs; subclasses can override it to add more output.
        /// </summary>
        public virtual void Print(StringBuilder sb, int level)
        {
            sb.AppendTabs(level).AppendLine(DebuggerDisplay);
        }

        /// <summary>
        /// The base yields only this element, lazily, so the selector runs only when the result is
        /// enumerated.
        /// </summary>
        public virtual IEnumerable<T> Select<T>(Func<IMappingElement, T> selector)
        {
            yield return selector(this);
        }

        /// <summary>
        /// Both paths start as ElementPath.Empty, so until SetElement runs Path falls back to the
        /// equally empty JsonPath.
        /// </summary>
        protected MappingElement(IDocumentObject container) : base(container)
        {
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
            _elementType = new UndoAware<Integration.ElementType>(this, DEFAULT_ELEMENT_TYPE);
            _jsonPath = new UndoAware<IElementPath>(this, ElementPath.Empty);
            _xmlPath = new UndoAware<IElementPath>(this, ElementPath.Empty);
            _minOccurs = new UndoAware<int>(this, DEFAULT_MIN_OCCURS);
            _maxOccurs = new UndoAware<int>(this, DEFAULT_MAX_OCCURS);
            _nillable = new UndoAware<bool>(this, DEFAULT_NILLABLE);
            _exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
        }

        [ModelProperty("Documentation", RetentionType.Always, SdkName = "documentation")]
        public string Documentation
        {
            get { return _documentation.Value; }
            set { _documentation.Value = value; }
        }

        [ModelProperty("ElementType", RetentionType.Write, SdkName = "elementType")]
        public Integration.ElementType ElementType
        {
            get { return _elementType.Value; }
            set { _elementType.Value = value; }
        }

        [ModelProperty("JsonPath", RetentionType.Always, SdkName = "jsonPath", Optional = true)]
        public IElementPath JsonPath
        {
            get { return _jsonPath.Value; }
            set { _jsonPath.Value = value; }
        }

        [ModelProperty("XmlPath", RetentionType.Always, SdkName = "xmlPath", Optional = true)]
        public IElementPath XmlPath
        {
            get { return _xmlPath.Value; }
            set { _xmlPath.Value = value; }
        }

        /// <summary>
        /// The single path of models stored before the XML and JSON paths were split; only the
        /// conversions read it, and they copy it into XmlPath or JsonPath.
        /// </summary>
        [ModelProperty("Path", RetentionType.AlwaysDefault)]
        public IElementPath OldPath { get; set; }

        /// <summary>
        /// Stored under the same "JsonPath" name as JsonPath but with Import retention; it is null
        /// when JsonPath is null.
        /// </summary>
        [ModelProperty("JsonPath", RetentionType.Import, SdkName = "jsonPathRuntime")]
        IElementPath RuntimeJsonPath => GetRuntimeJsonPath();

        /// <summary>
        /// Counterpart of RuntimeJsonPath for the XML path.
        /// </summary>
        [ModelProperty("XmlPath", RetentionType.Import, SdkName = "xmlPathRuntime")]
        IElementPath RuntimeXmlPath => GetRuntimeXmlPath();

        [ModelProperty("MinOccurs", RetentionType.Write, SdkName = "minOccurs")]
        public int MinOccurs
        {
            get { return _minOccurs.Value; }
            set { _minOccurs.Value = value; }
        }

        [ModelProperty("MaxOccurs", RetentionType.Write, SdkName = "maxOccurs")]
        public int MaxOccurs
        {
            get { return _maxOccurs.Value; }
            set { _maxOccurs.Value = value; }
        }

        [ModelProperty("Nillable", RetentionType.Write, SdkName = "nillable")]
        public bool Nillable
        {
            get { return _nillable.Value; }
            set { _nillable.Value = value; }
        }

        /// <summary>
        /// Exposes GetIsMany as a stored property, so it follows MaxOccurs and has no state of its
        /// own.
        /// </summary>
        [ModelProperty("OccursMoreThanOnce", RetentionType.Import, SdkName = "isMany")]
        bool IsMany => GetIsMany();

        [ModelProperty("ExposedName", RetentionType.Always, SdkName = "exposedName")]
        public string ExposedName
        {
            get { return _exposedName.Value; }
            set { _exposedName.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "mapping-documents";
        }

    }
}
