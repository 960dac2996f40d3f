/*
 * Defines an abstract node of a mapping tree that ties a schema element to an entity, an optional
 * association and a rule for getting the object: Create, Parameter or Custom, where Custom calls a
 * microflow. Persisted settings live in undo-aware fields. The public object-handling setters go
 * through the undo manager, so the custom microflow call is created or dropped in the same step.
 * Lookup, validation, printing, usage collection and Select recurse depth-first through Children,
 * so a root answers for its whole subtree. Subclasses decide which associations, arguments and
 * handlings are allowed, and add their own checks for choice and inheritance options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Subclasses must supply the Can* flags, the allowed-value lists, CanSetReference and
    /// CheckChoiceInheritanceOptionInternal; all other behaviour is shared here.
    /// </summary>
    [ModelClass("Mappings", "ObjectMappingElementImpl", SdkName = "Mappings$ObjectMappingElement")]
    public abstract class ObjectMappingElement : MappingElement, IObjectMappingElement
    {
        /// <summary>
        /// Seeds the object-handling field in the constructor and is also the value
        /// SetDefaultObjectHandlings restores.
        /// </summary>
        public const ObjectHandlingEnum DEFAULT_OBJECT_HANDLING = ObjectHandlingEnum.Create;

        public const ObjectHandlingBackupEnum DEFAULT_OBJECT_HANDLING_BACKUP =
            ObjectHandlingBackupEnum.Create;

        public const bool DEFAULT_OBJECT_HANDLING_BACKUP_ALLOW_OVERRIDE = false;

        public const bool DEFAULT_IS_DEFAULT_TYPE = false;

        /// <summary>
        /// Holds the custom handler call; when handling is changed through SetObjectHandling it is
        /// non-null exactly while handling is Custom.
        /// </summary>
        private readonly UndoAware<IMappingMicroflowCall> _mappingMicroflowCall;

        /// <summary>
        /// Ordered children that mix object and value elements; ObjectChildren and ValueChildren
        /// split them by interface.
        /// </summary>
        private readonly UndoAwareList<IMappingElement> children;

        private readonly UndoAware<EntityIdentifier> _entityId;

        private readonly UndoAware<AssociationIdentifier> _associationId;

        private readonly UndoAware<ObjectHandlingEnum> _objectHandling;

        private readonly UndoAware<ObjectHandlingBackupEnum> _objectHandlingBackup;

        private readonly UndoAware<bool> _objectHandlingBackupAllowOverride;

        private readonly UndoAware<bool> _isDefaultType;

        /// <summary>
        /// Initialize tests CanSetParameter before this flag, so when both are true the parameter
        /// option wins and no association is picked.
        /// </summary>
        public abstract bool CanSetAssociation { get; }

        public abstract bool CanSetParameter { get; }

        public abstract bool CanSetObjectHandling { get; }

        public abstract IList<IMappingArgumentItem> GetAllowedArguments();

        public abstract IEnumerable<ObjectHandlingEnum> GetAllowedObjectHandlingEnums();

        public abstract IEnumerable<ObjectHandlingBackupEnum>
            GetAllowedObjectHandlingBackupEnums();

        /// <summary>
        /// Last filter in GetAllowedAssociations, applied after the ancestor-entity test.
        /// </summary>
        protected abstract bool CanSetReference(IAssociation association);

        [UINameProperty]
        public override string DisplayName
        {
            get
            {
                // For JSON it is only the exposed name
                if (MappingType == MappingType.Json)
                {
                    return ExposedName;
                }
                else
                {
                    // For non-JSON types the name comes from the last path step, and becomes an
                    // empty string when the path or its last step is null.
                    return Path?.LastStep?.GetElementName() ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// Null when the path has no last step, in which case DisplayNameAndType shows the bare
        /// name.
        /// </summary>
        public override string DisplayType => Path.LastStep?.GetTypeName();

        public override string DisplayNameAndType
        {
            get
            {
                if (string.IsNullOrEmpty(DisplayType))
                {
                    return DisplayName;
                }
                else
                {
                    // For example, name "Order" and type "OrderType" give "Order [OrderType]".
                    return DisplayName + " [" + DisplayType + "]";
                }
            }
        }

        public IEntity Entity
        {
            get => EntityId.Resolve(this);
            // Only the identifier is stored; the getter resolves it against this element on every
            // read.
            set => EntityId = value.Apply(v => v.Identifier);
        }

        protected abstract bool CheckChoiceInheritanceOptionInternal(IProblems problems);

        public IAssociation Association
        {
            get => AssociationId.Resolve(this);
            set => AssociationId = value.Apply(v => v.Identifier);
        }

        /// <summary>
        /// Choice and inheritance types get no attribute mapping.
        /// </summary>
        public bool CanSetAttributeMapping => !IsChoiceOrInheritanceType;

        [ModelProperty("Children", RetentionType.Project, SdkName = "children")]
        public IList<IMappingElement> Children => children;

        [ModelProperty("Entity", RetentionType.Project, SdkName = "entity", Optional = true)]
        public EntityIdentifier EntityId
        {
            get => _entityId.Value;
            set => _entityId.Value = value;
        }

        [ModelProperty("Association", RetentionType.Project, SdkName = "association", Optional = true)]
        public AssociationIdentifier AssociationId
        {
            get => _associationId.Value;
            set => _associationId.Value = value;
        }

        /// <summary>
        /// Raw persisted value; the public ObjectHandling property wraps it with undo and keeps the
        /// microflow call in step with it.
        /// </summary>
        [ModelProperty("ObjectHandling", RetentionType.Project, SdkName = "objectHandling")]
        private ObjectHandlingEnum ObjectHandlingStorage
        {
            get => _objectHandling.Value;
            set => _objectHandling.Value = value;
        }

        public ObjectHandlingEnum ObjectHandling
        {
            get => ObjectHandlingStorage;
            set
            {
                // The handling change and any creation or removal of the microflow call form a
                // single undo step labelled "object handling".
                UndoManager.PropDo(this, "object handling", () =>
                                                               {
                                                                   SetObjectHandling(value);
                                                               });
            }
        }

        public DataType DataType
        {
            get
            {
                if (EntityId != null)
                {
                    // A list of the entity when GetIsMany is true, otherwise a single object of
                    // it; with no entity the type is Unknown.
                    return GetIsMany() ? DataType.List(EntityId) : DataType.Object(EntityId);
                }

                return DataType.Unknown;
            }
        }

        /// <summary>
        /// Switching to Custom creates a call only if none exists, so an existing call survives;
        /// switching to any other handling drops the call.
        /// </summary>
        private void SetObjectHandling(ObjectHandlingEnum value)
        {
            ObjectHandlingStorage = value;

            // custom handler initialization
            if (value == ObjectHandlingEnum.Custom && MappingMicroflowCall == null)
            {
                MappingMicroflowCall = new MappingMicroflowCall(this);
            }
            else if (value != ObjectHandlingEnum.Custom && MappingMicroflowCall != null)
            {
                MappingMicroflowCall = null;
            }
        }

        [ModelProperty("CustomHandlerCall", RetentionType.Project, SdkName = "mappingMicroflowCall", Optional = true)]
        public IMappingMicroflowCall MappingMicroflowCall
        {
            get => _mappingMicroflowCall.Value;
            set
            {
                _mappingMicroflowCall.Value = value;
                if (value != null)
                {
                    // Sets the back-reference so the call knows which element owns it.
                    value.Container = this;
                }
            }
        }

        [ModelProperty("ObjectHandlingBackup", RetentionType.Project, SdkName = "objectHandlingBackup")]
        private ObjectHandlingBackupEnum ObjectHandlingBackupStorage
        {
            get => _objectHandlingBackup.Value;
            set => _objectHandlingBackup.Value = value;
        }

        /// <summary>
        /// Unlike the other settings this one is kept at Profile retention, not Project.
        /// </summary>
        [ModelProperty("ObjectHandlingBackupAllowOverride", RetentionType.Profile, SdkName = "objectHandlingBackupAllowOverride")]
        public bool ObjectHandlingBackupAllowOverride
        {
            get => _objectHandlingBackupAllowOverride.Value;
            set => _objectHandlingBackupAllowOverride.Value = value;
        }

        /// <summary>
        /// Computed and never set directly; it is true only for a root element whose handling is
        /// not Create and whose override flag is on.
        /// </summary>
        [ModelProperty("ObjectHandlingBackupOverride", RetentionType.Id, SdkName = "objectHandlingBackupOverride")]
        private bool ObjectHandlingBackupOverride => GetObjectHandlingBackupOverride();

        public ObjectHandlingBackupEnum ObjectHandlingBackup
        {
            // While handling is Create the backup always reads as Create, but the stored value is
            // kept and shows again once handling changes.
            get => ObjectHandling == ObjectHandlingEnum.Create ? ObjectHandlingBackupEnum.Create : ObjectHandlingBackupStorage;
            set
            {
                UndoManager.PropDo(this, "object handling backup", () =>
                                                                   {
                                                                       ObjectHandlingBackupStorage = value;
                                                                   });
            }
        }

        private bool GetObjectHandlingBackupOverride()
        {
            return IsRoot && ObjectHandling != ObjectHandlingEnum.Create &&
                   ObjectHandlingBackupAllowOverride;
        }

        public bool IsRoot => DirectParent == null;

        [ModelProperty("IsDefaultType", RetentionType.Project, SdkName = "isDefaultType")]
        public bool IsDefaultType
        {
            get => _isDefaultType.Value;
            set => _isDefaultType.Value = value;
        }

        /// <summary>
        /// True if this entity is persistable or any child reports itself persistable, so one
        /// persistable descendant anywhere makes the whole branch persistable.
        /// </summary>
        public override bool Persistable => (Entity?.Persistable ?? false) || Children.Any(child => child.Persistable);

        /// <summary>
        /// All fields start from the declared defaults; the entity, the association and the
        /// microflow call start as null.
        /// </summary>
        protected ObjectMappingElement(IDocumentObject container) : base(container)
        {
            _mappingMicroflowCall = new UndoAware<IMappingMicroflowCall>(this, null, false);
            children = new UndoAwareList<IMappingElement>(this);
            _entityId = new UndoAware<EntityIdentifier>(this, null, false);
            _associationId = new UndoAware<AssociationIdentifier>(this, null, false);
            _objectHandling = new UndoAware<ObjectHandlingEnum>(this, DEFAULT_OBJECT_HANDLING, false);
            _objectHandlingBackup = new UndoAware<ObjectHandlingBackupEnum>(this,DEFAULT_OBJECT_HANDLING_BACKUP, false);
            _objectHandlingBackupAllowOverride = new UndoAware<bool>(this, DEFAULT_OBJECT_HANDLING_BACKUP_ALLOW_OVERRIDE, false);
            _isDefaultType = new UndoAware<bool>(this, DEFAULT_IS_DEFAULT_TYPE, false);
        }

        /// <summary>
        /// Builds a new list on every access, so changes to the returned list do not touch the real
        /// children.
        /// </summary>
        public IList<IObjectMappingElement> ObjectChildren => children.OfType<IObjectMappingElement>().ToList();

        public IList<IValueMappingElement> ValueChildren => children.OfType<IValueMappingElement>().ToList();

        /// <summary>
        /// True when at least one direct value child is marked as a key.
        /// </summary>
        protected bool HasKeyChildren => ValueChildren.Any(valueElement => valueElement.IsKey);

        /// <summary>
        /// An exact path match returns this element. A path outside this subtree returns null
        /// without visiting children. Otherwise the first child that finds it wins, in child order.
        /// </summary>
        public override IMappingElement FindMappingElement(IElementPath path)
        {
            if (Path.Equals(path))
            {
                return this;
            }

            if (!path.StartsWith(Path))
            {
                return null;
            }

            foreach (var child in children)
            {
                var childResult = child.FindMappingElement(path);
                if (childResult != null)
                {
                    return childResult;
                }
            }

            return null;
        }

        public void AddChild(IMappingElement child)
        {
            // Goes through the undo manager so the change can be undone; InsertChild and
            // RemoveChild do the same.
            UndoManager.Do(this, "add mapping element", () => { children.Add(child); });
        }

        public void InsertChild(int index, IMappingElement child)
        {
            UndoManager.Do(this, "insert mapping element", () => { children.Insert(index, child); });
        }

        public void RemoveChild(IMappingElement child)
        {
            UndoManager.Do(this, "remove mapping element", () => { children.Remove(child); });
        }

        /// <summary>
        /// Unlike FindMappingElement, this element itself is never matched; only its children's
        /// subtrees are searched.
        /// </summary>
        public IMappingElement FindChild(IElementPath elementPath)
        {
            foreach (var child in GetChildren())
            {
                var result = child.FindMappingElement(elementPath);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Empty when there is no entity or no ancestor entity. Otherwise each association of the
        /// entity, in either direction, is kept when the ancestor entity is a specialization of its
        /// other side and the subclass accepts it as a reference.
        /// </summary>
        public IList<IAssociation> GetAllowedAssociations()
        {
            var allowedAssociations = new List<IAssociation>();

            if (Entity == null)
            {
                return allowedAssociations;
            }

            var context = this.GetAncestorEntity(false, false, true);
            if (context == null)
            {
                return allowedAssociations;
            }

            foreach (var association in Entity.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, false, false))
            {
                var other = association.OtherSide(Entity);
                if (context.IsSpecializationOf(other) && CanSetReference(association))
                {
                    allowedAssociations.Add(association);
                }
            }

            return allowedAssociations;
        }

        /// <summary>
        /// Requires Entity to be set; the third argument switches on whether the mapping is an
        /// import.
        /// </summary>
        public virtual IList<IAttr> GetAllowedAttributes()
        {
            return Entity.GetAttributes(true, true, !IsImport);
        }

        /// <summary>
        /// An element with no entity counts as mapped only if it is optional, and even then every
        /// child must be mapped too.
        /// </summary>
        public override bool IsMapped()
        {
            if (EntityId == null && !IsOptional)
            {
                return false;
            }

            foreach (var child in children)
            {
                if (!child.IsMapped())
                {
                    return false;
                }
            }

            return true;
        }

        public IList<IMappingElement> GetChildren()
        {
            return children;
        }

        public override bool CheckAgainstSchema(IProblems problems, IElement rootElement)
        {
            if (!base.CheckAgainstSchema(problems, rootElement))
            {
                return false;
            }

            // Only schema elements that are options of a choice or inheritance need the extra
            // parent checks below.
            var element = rootElement.FindElement(Path);
            if (!element.IsChoiceOrInheritanceOptionType)
            {
                return true;
            }

            return CheckChoiceInheritanceOption(element, problems);
        }

        private bool CheckChoiceInheritanceOption(IElement element, IProblems problems)
        {
            // An option must sit directly under a choice or inheritance element; the message names
            // which of the two it is.
            if (DirectParent == null || !DirectParent.IsChoiceOrInheritanceType)
            {
                string message = element.IsChoiceOptionType
                    ? "The mapping element is an option of a choice. Please include the choice element."
                    : "The mapping element is a child of an inheritance element. Please include the inheritance element.";

                return AddReselectElementsError(problems, message);
            }

            // Skipped when either side has no entity; otherwise this entity must be the parent's
            // entity or a specialization of it.
            if (Entity != null && DirectParent.Entity != null && !Entity.IsSpecializationOf(DirectParent.Entity))
            {
                var typeLabel = IsChoiceType ? $"The selected entity '{Entity.Identifier}' is not the choice entity '{DirectParent.Entity.Identifier}' or a specialization." : $"The selected entity '{Entity.Identifier}' is not entity '{DirectParent.Entity.Identifier}' or one of its specializations.";
                problems.AddError(ProblemDescriptions.CE9437__ENTITY_NOT_ENTITY_OR_SPECIALIZATION(typeLabel)).At(this);
                return false;
            }

            // Subclass checks run only after both shared checks have passed.
            return CheckChoiceInheritanceOptionInternal(problems);
        }

        protected override bool CheckInternal(IProblems problems)
        {
            if (!base.CheckInternal(problems))
            {
                return false;
            }

            // Checks run in order and stop at the first error, so one call reports at most one of
            // these problems.
            if (Entity == null && !IsOptional)
            {
                problems.AddError(ProblemDescriptions.CE0061__NO_ENTITY_SELECTED).At(this);
                return false;
            }

            // Only for non-import mappings: an object cannot both come from the parent association
            // and be obtained by a microflow.
            if (!IsImport && ObjectHandling == ObjectHandlingEnum.Custom && AssociationId != null)
            {
                problems.AddError(ProblemDescriptions.CE0294__YOU_CANNOT_HAVE_BOTH_ASSOCIATION_TO_PARENT_AND_CALL_MICROFLOW_TO_OBTAIN_OBJECT).At(this);
                return false;
            }

            return true;
        }

        protected bool CheckCustomObjectHandling(IProblems problems)
        {
            // Precondition: callers may only use this when handling is Custom, which creates the
            // call; otherwise it throws.
            if (MappingMicroflowCall == null)
            {
                throw new Exception("MappingMicroflowCall is null");
            }

            if (!MappingMicroflowCall.CheckInternal(problems))
            {
                return false;
            }

            var datatype = DataType.Unknown;
            if (Entity != null)
            {
                datatype = DataType.Object(Entity);
                // Imports always expect a single object. Non-import many-valued elements expect a
                // list: for example an export of many Customer elements expects a Customer list,
                // and the microflow's return type must be usable as that.
                if (!IsImport && this.GetIsMany())
                {
                    datatype = DataType.List(Entity);
                }
            }

            var microflow = MappingMicroflowCall.Microflow;
            if (!microflow.ReturnType.CanBeUsedAs(this, datatype))
            {
                problems.AddError(
                        ProblemDescriptions.CE0297__RETURN_TYPE_OF_MICROFLOW_FOR_OBTAINING_OBJECTS_SHOULD_BE(datatype.ToString()))
                    .At(this).At(microflow);
                return false;
            }

            return true;
        }

        protected virtual bool CheckAssociation(IProblems problems)
        {
            // An association that was valid earlier can become invalid after the entity or the
            // ancestor changes; this recheck catches that.
            if (Association != null && !GetAllowedAssociations().Contains(Association))
            {
                problems.AddError(ProblemDescriptions.CE0295__ASSOCIATION_NOT_ALLOWED(AssociationId.ToString()))
                    .At(this);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Resets the settings of the element and sets the given entity
        /// </summary>
        /// <param name="entity"></param>
        public void Initialize(IEntity entity)
        {
            // Reselecting the current entity keeps every setting; a null entity always goes on to
            // reset.
            if (entity != null && entity.Identifier == EntityId)
            {
                //do nothing when selecting the already selected element
                return;
            }

            // Non-recursive clear: value children are reset, but nested object elements keep their
            // own mappings.
            Clear(false);

            Entity = entity;
            // An association is filled in automatically only when exactly one is allowed; with
            // zero or several the choice is left to the user.
            if (CanSetParameter)
            {
                ObjectHandling = ObjectHandlingEnum.Parameter;
            }
            else if (CanSetAssociation)
            {
                var associations = GetAllowedAssociations();
                if (associations.Count == 1)
                {
                    Association = associations[0];
                }
            }

            // Hook for subclasses, run after the entity and the default handling are set.
            InitializeInternal();
        }

        protected virtual void InitializeInternal()
        {
        }

        public override void Clear(bool recurse)
        {
            Entity = null;
            Association = null;
            SetDefaultObjectHandlings();

            // Value children always receive the recurse flag; object children are cleared only on
            // a recursive clear.
            foreach (var attributeNode in ValueChildren)
            {
                attributeNode.Clear(recurse);
            }

            // only clear child nodes if recurse is true
            if (recurse)
            {
                foreach (var child in ObjectChildren)
                {
                    child.Clear(true);
                }
            }
        }

        /// <summary>
        /// Resets the object handlings to their defaults
        /// </summary>
        public virtual void SetDefaultObjectHandlings()
        {
            // Uses the undoable setters, so any custom microflow call is removed along with the
            // handling reset.
            ObjectHandling = ObjectHandlingEnum.Create;
            ObjectHandlingBackup = ObjectHandlingBackupEnum.Create;
        }

        public IPropertyCollection GetCustomProperties()
        {
            var viewParameters = new ViewParameters();
            viewParameters.AddParameter("ObjectMappingElement", this);
            return (IPropertyCollection)ViewFactory.CreateView(ViewType.ObjectMappingElementProperties,
                viewParameters);
        }

        public override void SetElement(IElement element)
        {
            base.SetElement(element);

            // The base update runs first, then the default-type flag is copied from the schema
            // element.
            IsDefaultType = element.IsDefaultType;
        }

        public override string DebuggerDisplay
        {
            get
            {
                String text = base.DebuggerDisplay;
                text += $" Entity={EntityId} Association={AssociationId} ObjectHandling={ObjectHandling}/{ObjectHandlingBackup}";
                if (MappingMicroflowCall != null)
                {
                    text += $" Converter={MappingMicroflowCall.MicroflowId}";
                }

                return text;
            }
        }

        public override string DebuggerPrint
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Printing starts at level 0; each child is printed one level deeper, down the
                // whole subtree.
                Print(sb, 0);
                return sb.ToString();
            }
        }

        public override void Print(StringBuilder sb, int level)
        {
            base.Print(sb, level);
            foreach (var child in Children)
            {
                child.Print(sb, level + 1);
            }
        }

        
        
        /// <summary>
        /// Checks if the entity has a value and so can be deleted
        /// </summary>
        /// <returns></returns>
        public bool CanBeDeleted()
        {
            // An element with an entity selected counts as deletable.
            return EntityId != null;
        }

        /// <summary>
        /// Delete just calls Clear here, so it will reset the element
        /// </summary>
        public void Delete()
        {
            // Deleting only resets this element and its value children; the node stays in the
            // tree.
            this.Clear(false);
        }
        
        public virtual void CollectUsages(AddUsageCallback addUsage)
        {
            // Entity and association identifiers are passed even when null; microflow usages are
            // added only when a call exists.
            addUsage(this, EntityId, "Entity");
            addUsage(this, AssociationId, "Association");

            if (this.MappingMicroflowCall != null)
            {
                MappingMicroflowCall.CollectUsages(addUsage, this, "Mapping microflow call");
            }
        }

        public IObjectMappingElement ParameterMappingElement
        {
            get
            {
                // This element is returned when it has an entity and uses Parameter handling;
                // otherwise the first match in depth-first child order, or null.
                if (EntityId != null && ObjectHandling == ObjectHandlingEnum.Parameter)
                {
                    return this;
                }

                return ObjectChildren.Select(child => child.ParameterMappingElement)
                    .FirstOrDefault(result => result != null);
            }
        }

        public override IEnumerable<T> Select<T>(Func<IMappingElement, T> selector)
        {
            // Lazy pre-order walk that yields this element first and then each child's subtree in
            // order.
            yield return selector(this);

            foreach (var child in this.Children)
            foreach (var childResult in child.Select(selector))
            {
                yield return childResult;
            }
        }
    }
}
