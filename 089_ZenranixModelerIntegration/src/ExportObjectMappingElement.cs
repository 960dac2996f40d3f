/*
 * Implements the export side of an object mapping element. It decides when the element is optional
 * and what it may bind to: a parameter, an association or object handling. It also decides which
 * arguments and object-handling options the editor may offer, and it validates the element.
 * CheckAgainstSchema finds the schema element at this element's Path and uses
 * CheckMappingChildrenAgainstSchema to collect the mapped children in schema order. It then checks
 * their order and recurses into every child. CheckInternal, CheckAssociation and
 * CheckChoiceInheritanceOptionInternal extend the base class checks and add errors to the
 * IProblems sink, using state held by the base class such as DirectParent, Children, Entity and
 * ObjectHandling.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    [UIName("Object mapping element")]
    [ModelClass("ExportMappings", "ObjectMappingElement", SdkName = "ExportMappings$ExportObjectMappingElement")]
    public class ExportObjectMappingElement : ObjectMappingElement
    {
        /// <summary>
        /// Returns false when this element or its direct parent is a choice or inheritance type,
        /// when the element is a list (GetIsMany), or when it has any value children. Only a single
        /// object with no value children, outside a choice or inheritance, counts as optional.
        /// </summary>
        public override bool IsOptional
        {
            get
            {
                if (IsChoiceOrInheritanceType)
                {
                    return false;
                }
                if (DirectParent != null && DirectParent.IsChoiceOrInheritanceType)
                {
                    return false;
                }
                if (GetIsMany())
                {
                    return false;
                }
                if (ValueChildren.Any())
                {
                    return false;
                }

                return true;
            }
        }

        public override bool IsImport => false;

        /// <summary>
        /// A root element (no parent) can always use a parameter. A nested element can only do so
        /// if its parent is optional, has no entity and can itself use a parameter. Because of that
        /// last condition the rule applies all the way up the chain. Example: in root → A
        /// (optional, no entity) → B, B qualifies because A's parent is the root.
        /// </summary>
        public override bool CanSetParameter => DirectParent == null || (DirectParent.IsOptional && DirectParent.EntityId == null && DirectParent.CanSetParameter);
        /// <summary>
        /// Associations and object handling need a parent, and that parent must not be a choice or
        /// inheritance type, so a root element never gets either.
        /// </summary>
        public override bool CanSetAssociation => DirectParent != null && !DirectParent.IsChoiceOrInheritanceType;
        public override bool CanSetObjectHandling => DirectParent != null && !DirectParent.IsChoiceOrInheritanceType;

        /// <summary>
        /// A list element accepts any association. A single element accepts a Reference association
        /// when its owner is Default, or when this element's Entity is not its owner as reported by
        /// IsOwnerOf. Every other case, including non-Reference types, is rejected.
        /// </summary>
        protected override bool CanSetReference(IAssociation association)
        {
            if (GetIsMany())
            {
                return true;
            }

            if (association.Type == AssociationType.Reference && association.Owner == AssociationOwner.Default)
            {
                return true;
            }

            if (association.Type == AssociationType.Reference && !Entity.IsOwnerOf(association, true))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks up the ancestors and builds one object argument per ancestor that has an entity,
        /// numbered by its distance from this element, starting at 1.
        /// </summary>
        public override System.Collections.Generic.IList<IMappingArgumentItem> GetAllowedArguments()
        {
            System.Collections.Generic.List<IMappingArgumentItem> allowedArguments = new System.Collections.Generic.List<IMappingArgumentItem>();
            IObjectMappingElement ancestor = MappingElementUtil.GetAncestor(this, true, false, false);
            int level = 1;
            while (ancestor != null)
            {
                if (ancestor.Entity != null)
                {
                    MappingArgumentItem argumentItem = new MappingArgumentItem(level, DataType.Object(ancestor.Entity));
                    allowedArguments.Add(argumentItem);
                }
                // The level increases even for ancestors without an entity, so the numbers keep
                // the true distance. Example: if the parent has no entity and the grandparent has
                // entity E, the result is a single argument with level 2.
                level++;
                ancestor = MappingElementUtil.GetAncestor(ancestor, true, false, false);
            }
            return allowedArguments;
        }

        public override System.Collections.Generic.IEnumerable<ObjectHandlingEnum> GetAllowedObjectHandlingEnums()
        {
            // Create is not offered for export. CheckInternal throws if it is set anyway.
            yield return ObjectHandlingEnum.Parameter;
            yield return ObjectHandlingEnum.Find;
            yield return ObjectHandlingEnum.Custom;
        }

        public override System.Collections.Generic.IEnumerable<ObjectHandlingBackupEnum> GetAllowedObjectHandlingBackupEnums()
        {
            yield return ObjectHandlingBackupEnum.Error;
            // Ignore is offered only when the element may be absent (MinOccurs is 0). Error is
            // always offered.
            if (MinOccurs == 0)
            {
                yield return ObjectHandlingBackupEnum.Ignore;
            }
        }

        /// <summary>
        /// Returns false at the first failure, whether from the base check, the child collection,
        /// the order check or any child's own recursive check.
        /// </summary>
        public override bool CheckAgainstSchema(IProblems problems, IElement rootElement)
        {
            if (!base.CheckAgainstSchema(problems, rootElement))
            {
                return false;
            }
            IElement element = rootElement.FindElement(Path);
            if (ElementType == ElementType.Object)
            {
                System.Collections.Generic.List<IMappingElement> validChildren = this.CheckMappingChildrenAgainstSchema(problems, element);
                if (validChildren == null)
                {
                    return false;
                }
                // Starting at -1 lets the first child sit at any schema index. Example: if the
                // valid children in schema order are [a, b, c] and the mapping has [a, c, b], then
                // b's index 1 is less than c's index 2, so the order error is reported.
                int prevIndex = -1;

                foreach (IMappingElement child in Children)
                {
                    if (!validChildren.Contains(child))
                    {
                        // This mapping child matched no schema child.
                        return AddReselectElementsError(problems, "There is no child mapping matching schema element '{0}'.", element.Path.ToDisplayString());
                    }
                    else if (MappingType != MappingType.Json)
                    {
                        int currentIndex = validChildren.IndexOf(child);
                        if (currentIndex < prevIndex)
                        {
                            return AddReselectElementsError(problems, "The order of the schema elements under '{0}' does not match the schema.", element.Path.ToDisplayString());
                        }
                        prevIndex = currentIndex;
                    }
                }
            }
            foreach (IMappingElement child in Children)
            {
                if (!child.CheckAgainstSchema(problems, rootElement))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Goes through the schema children in schema order and returns the matching mapping
        /// children in that same order. It returns null as soon as it has recorded the first error,
        /// and CheckAgainstSchema treats that null as failure.
        /// </summary>
        private System.Collections.Generic.List<IMappingElement> CheckMappingChildrenAgainstSchema(IProblems problems, IElement element)
        {
            System.Collections.Generic.List<IMappingElement> validChildren = new System.Collections.Generic.List<IMappingElement>();
            foreach (IElement schemaChild in element.CachedChildren)
            {
                IElementPath childPath = schemaChild.Path;
                // Check if child element is mapped
                IMappingElement childMapping = Children.FirstOrDefault((IMappingElement mappingElement) => childPath.Equals(mappingElement.Path));
                IElementPath expectedParentElementPath = schemaChild.Path.RemoveLastStep();
                // Element is not mapped and required (MinOccurs != 0)
                if (childMapping == null && schemaChild.MinOccurs > 0 && Path.Equals(expectedParentElementPath))
                {
                    AddReselectElementsError(problems, "There is no child mapping matching schema element '{0}'.", childPath.ToDisplayString());
                    return null;
                }
                IXmlElement schemaChildXmlElement = schemaChild as IXmlElement;
                if (schemaChildXmlElement != null)
                {
                    // A mapped XML attribute whose parent path differs from this element's path is
                    // accepted only if some child mapping sits at that parent path.
                    if (childMapping != null && schemaChildXmlElement.IsXmlAttribute && !Path.Equals(expectedParentElementPath))
                    {
                        // Tree structure of mapping does not currently match to selected schema element.
                        // This situation may happen when user applies import mapping to an invalid (selected) scheme element.
                        if (Children.FirstOrDefault((IMappingElement m) => m.Path.Equals(expectedParentElementPath)) == null)
                        {
                            AddReselectElementsError(problems, "There is no child mapping matching schema element '{0}'.", expectedParentElementPath.ToDisplayString());
                            return null;
                        }
                    }
                    // When a non-attribute XML element is mapped, each of its required sibling
                    // attributes (MinOccurs > 0) must also have a mapping among this element's
                    // Children.
                    if (childMapping != null && !schemaChildXmlElement.IsXmlAttribute)
                    {
                        foreach (IElementPath currentRequiredPath in schemaChildXmlElement.GetSiblingAttributeElements().Where((IElement e) => e.MinOccurs > 0).Select((IElement e) => e.Path))
                        {
                            if (!Children.Any((IMappingElement c) => c.Path.Equals(currentRequiredPath)))
                            {
                                AddReselectElementsError(problems, "There is no child mapping matching schema element '{0}'.", currentRequiredPath.ToDisplayString());
                                return null;
                            }
                        }
                    }
                }
                if (childMapping != null)
                {
                    validChildren.Add(childMapping);
                }
            }
            return validChildren;
        }

        /// <summary>
        /// The object-handling checks run only when CanSetObjectHandling is true, so a root
        /// element, or one under a choice or inheritance parent, passes once the base checks
        /// succeed.
        /// </summary>
        protected override bool CheckInternal(IProblems problems)
        {
            if (!base.CheckInternal(problems))
            {
                return false;
            }
            if (!this.CanSetObjectHandling)
            {
                return true;
            }
            if (ObjectHandling == ObjectHandlingEnum.Create)
            {
                // An invalid Create value throws instead of being reported as a problem.
                throw new System.Exception("Export Object Mappings cannot have ObjectHandling set to 'Create'");
            }
            if (ObjectHandling == ObjectHandlingEnum.Custom && !CheckCustomObjectHandling(problems))
            {
                return false;
            }
            if (ObjectHandling == ObjectHandlingEnum.Find && !CheckAssociation(problems))
            {
                return false;
            }
            // Ignore is rejected for an element that must be present and cannot be nil. Example:
            // MinOccurs 1, Nillable false and backup Ignore give CE0223.
            if (MinOccurs > 0 && !Nillable && ObjectHandlingBackup == ObjectHandlingBackupEnum.Ignore)
            {
                problems.AddError(ProblemDescriptions.CE0223__IF_NO_OBJECTS_ARE_FOUND_CAN_ONLY_BE_SET_TO_IGNORE_IF_MINOCCURS__).At(this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Optional elements skip the association check entirely. Otherwise an association must be
        /// selected before the base check runs.
        /// </summary>
        protected override bool CheckAssociation(IProblems problems)
        {
            if (IsOptional)
            {
                return true;
            }
            if (Association == null)
            {
                problems.AddError(ProblemDescriptions.CE0224__NO_ASSOCIATION_SELECTED_FOR_OBTAINING_OBJECTS).At(this);
                return false;
            }
            return base.CheckAssociation(problems);
        }

        protected override bool CheckChoiceInheritanceOptionInternal(IProblems problems)
        {
            // Preceding siblings are found by their position in the parent's ObjectChildren. As a
            // result only the later of two siblings that share an entity is reported. Example: for
            // [X(E), Y(E)], Y gets CE0225 and X does not.
            var preceedingChildren = DirectParent.ObjectChildren.Where((IObjectMappingElement m) => DirectParent.ObjectChildren.IndexOf(m) < DirectParent.ObjectChildren.IndexOf(this));
            if (Entity != null && DirectParent.Entity != null
                && preceedingChildren.Any((m) => m.Entity != null && m.EntityId == EntityId))
            {
                problems.AddError(ProblemDescriptions.CE0225__SELECTED_ENTITY_ALREADY_USED_IN_ONE_OF_OTHER_SPECIALIZATIONS_OF(Entity.Identifier.ToString(), DirectParent.Entity.Identifier.ToString())).At(this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// New elements default to Find with Error as the backup, which is allowed for any
        /// MinOccurs.
        /// </summary>
        public override void SetDefaultObjectHandlings()
        {
            ObjectHandling = ObjectHandlingEnum.Find;
            ObjectHandlingBackup = ObjectHandlingBackupEnum.Error;
        }

        /// <summary>
        /// The entity source of models stored before entity, association and microflow moved onto
        /// the element itself; only the conversions read it.
        /// </summary>
        [ModelProperty("EntitySource", RetentionType.AlwaysDefault)]
        public OldExportEntitySource OldExportEntitySource { get; set; }

        /// <summary>
        /// The container passed in is handed unchanged to the base constructor.
        /// </summary>
        public ExportObjectMappingElement(IDocumentObject container)
            : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "export-mappings";
        }
    }
}
