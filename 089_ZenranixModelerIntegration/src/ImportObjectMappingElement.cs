/*
 * Handles the import side of an object mapping element: it decides which settings may be edited,
 * lists the arguments a mapping microflow can receive, sets defaults when the element is
 * initialized, and validates it against the schema and the domain model.
 * GetAllowedObjectHandlingEnums and GetAllowedObjectHandlingBackupEnums serve two purposes: they
 * supply the editor's choices, and CheckInternal uses them to test the stored values.
 * InitializeInternal copies association ids between a choice or inheritance element and its object
 * children, which is the condition CheckChoiceInheritanceOptionInternal later enforces. Each check
 * method stops at the first error, so one call reports at most one problem of its own.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Integration
{
    [UINameAttribute("Object mapping element")]
    [ModelClass("ImportMappings", "ObjectMappingElement", SdkName = "ImportMappings$ImportObjectMappingElement")]
    public sealed class ImportObjectMappingElement : ObjectMappingElement
    {
        public override bool IsImport => true;

        public override bool CanSetParameter => false;

        /// <summary>
        /// A top-level element (no DirectParent) can take an association only when the import
        /// mapping has a parameter entity to associate with, while nested elements always can.
        /// </summary>
        public override bool CanSetAssociation => DirectParent == null ? ImportMapping?.ParameterEntity != null : true;

        public override bool CanSetObjectHandling => !IsChoiceOrInheritanceType;

        /// <summary>
        /// Null when the owning document is not an import mapping, and in that case
        /// GetAllowedArguments returns an empty list.
        /// </summary>
        private IImportMapping ImportMapping => GetDocument() as IImportMapping;

        /// <summary>
        /// An association that cannot be written from this entity's side is always rejected. A
        /// single-valued element accepts any writable association. A many-valued element needs
        /// either a reference set or a default-owned association that this entity owns.
        /// </summary>
        protected override bool CanSetReference(IAssociation association)
        {
            if (association.Capabilities.CanWriteFromTheSideOf(Entity).Failed)
                return false;
            if (!GetIsMany())
                return true;
            if (association.Type == AssociationType.ReferenceSet)
                return true;
            if (association.Owner == AssociationOwner.Default && Entity.IsOwnerOf(association, true))
                return true;
            return false;
        }

        /// <summary>
        /// Builds the argument list in a fixed order: the parent object at level 0 (only when an
        /// ancestor entity exists), then eligible value children at levels 1, 2 and so on, and
        /// finally the mapping parameter. For example, two eligible children named "Name" and
        /// "name" get levels 1 and 2 and names that are distinct when compared ignoring case, and
        /// the parameter then gets level 3.
        /// </summary>
        public override IList<IMappingArgumentItem> GetAllowedArguments()
        {
            var items = new List<IMappingArgumentItem>();
            IImportMapping importMapping = ImportMapping;
            if (importMapping == null)
                return new List<IMappingArgumentItem>();
            var ancestorEntity = MappingElementUtil.GetAncestorEntity(this, false, false, false);
            if (ancestorEntity != null)
            {
                var item = new MappingArgumentItem(KnownMappingArgumentName.Parent, 0, ElementPath.MappingParentPath, ElementPath.MappingParentPath, DataType.Object(ancestorEntity));
                items.Add(item);
            }
            // A child is skipped when its effective type is not primitive or is not a kind that a
            // microflow parameter may have. The effective type is the converter's return type if
            // there is a converter, and otherwise the schema type.
            var supportedArgumentTypes = new HashSet<DataTypeKind>(MicroflowBase.GetAllowedParameterTypes());
            var level = 1;
            var names = new List<string>();
            foreach (var child in ValueChildren)
            {
                // Parameter-path children are left out here because the parameter is added once,
                // separately, at the end.
                if (child.Path.IsParameterPath)
                {
                    continue;
                }
                var type = child.DataType;
                if (child.Converter != null)
                {
                    type = child.Converter.ReturnType;
                }
                if (!type.IsPrimitive || !supportedArgumentTypes.Contains(type.Kind))
                {
                    continue;
                }
                var name = StringUtil.GetUniqueNameIgnoreCase(child.DisplayName, names);
                var item = new MappingArgumentItem(name, level++, child.JsonPath, child.XmlPath, type);
                items.Add(item);
                names.Add(name);
            }
            if (importMapping.HasParameter)
            {
                // The level is not incremented here, so the parameter always comes last and shares
                // the next free level.
                var item = new MappingArgumentItem(KnownMappingArgumentName.Parameter, level, ElementPath.MappingParameterPath, ElementPath.MappingParameterPath, importMapping.ParameterDataType);
                items.Add(item);
            }
            return items;
        }

        public override System.Collections.Generic.IEnumerable<ObjectHandlingEnum> GetAllowedObjectHandlingEnums()
        {
            // Create is offered only when there is no entity or the entity can be created. Find
            // and Custom are always offered.
            if (Entity == null || Entity.Capabilities.CanCreate.Successful)
                yield return ObjectHandlingEnum.Create;
            yield return ObjectHandlingEnum.Find;
            yield return ObjectHandlingEnum.Custom;
        }

        public override System.Collections.Generic.IEnumerable<ObjectHandlingBackupEnum> GetAllowedObjectHandlingBackupEnums()
        {
            // The backup choices follow the same rule: Create only when creation is possible,
            // while Ignore and Error are always available.
            if (Entity == null || Entity.Capabilities.CanCreate.Successful)
                yield return ObjectHandlingBackupEnum.Create;
            yield return ObjectHandlingBackupEnum.Ignore;
            yield return ObjectHandlingBackupEnum.Error;
        }

        public override bool CheckAgainstSchema(IProblems problems, IElement rootElement)
        {
            if (!base.CheckAgainstSchema(problems, rootElement))
                return false;
            var element = ElementUtil.FindElement(rootElement, Path);
            // An object element with a parent fails with CE0248 when GetMultipleAncestorElement
            // finds an ancestor relative to the parent's name, and the error reports that
            // ancestor's Occurrence.
            if (ElementType == ElementType.Object && DirectParent != null)
            {
                var ancestorElement = ElementUtil.GetMultipleAncestorElement(element, DirectParent.Name);
                if (ancestorElement != null)
                {
                    problems.AddError(ProblemDescriptions.CE0248__BETWEEN_VALUE_MAPPING_AND_PARENT_MAPPING_SCHEMA_ELEMENT_WITH_OCCURRENCE(Name, DirectParent.Name, ancestorElement.Occurrence)).At(this);
                    return false;
                }
            }
            // Children are checked in order, and the first failing child stops the check.
            foreach (var child in Children)
            {
                if (!child.CheckAgainstSchema(problems, rootElement))
                    return false;
            }
            return true;
        }

        protected override void InitializeInternal()
        {
            // An option of a choice or inheritance parent takes the parent's association, and the
            // block below passes this element's own association on to its object children. This
            // keeps the ids equal, as CheckChoiceInheritanceOptionInternal requires.
            if (DirectParent != null && DirectParent.IsChoiceOrInheritanceType)
            {
                AssociationId = DirectParent.AssociationId;
            }

            if (IsChoiceOrInheritanceType)
            {
                foreach (var child in ObjectChildren)
                {
                    child.AssociationId = AssociationId;
                }
            }

            // Because of the comparison with true, a null Entity leaves the handling untouched. A
            // non-creatable entity is forced to Find with Error as its backup, since Create would
            // not appear in the allowed lists.
            if (Entity?.Capabilities.CanCreate.Failed == true)
            {
                ObjectHandling = ObjectHandlingEnum.Find;
                ObjectHandlingBackup = ObjectHandlingBackupEnum.Error;
            }
        }

        protected override bool CheckInternal(IProblems problems)
        {
            if (!base.CheckInternal(problems))
                return false;
            // When there is no association, the result counts as success and the check continues.
            Result canWriteResult = Association?.Capabilities.CanWriteFromTheSideOf(Entity) ?? Result.Success();
            if (!canWriteResult.Successful)
            {
                problems.AddError(ProblemDescriptions.CE6503__CANNOT_MAP_TO_BECAUSE_IT(Description.TypeAndName(Association, true, true), canWriteResult.ErrorMessage)).At(this);
                return false;
            }
            if (!CheckAssociation(problems))
                return false;
            // Choice elements skip all object-handling and attribute checks.
            if (ElementType == ElementType.Choice)
                return true;

            if (!GetAllowedObjectHandlingEnums().Contains(ObjectHandling))
            {
                problems.AddError(ProblemDescriptions.CE6702__OBJECT_HANDLING_IS_NOT_SET).At(this);
                return false;
            }
            // Keys are forbidden with Create and with Custom. Find requires keys and a persistable
            // entity.
            if (ObjectHandling == ObjectHandlingEnum.Create && HasKeyChildren)
            {
                problems.AddError(ProblemDescriptions.CE0249__OBJECT_ELEMENT_CANNOT_HAVE_KEY_DEFINED_IF_OBJECT_HANDLING_SET_TO(ObjectHandling.GetCaption())).At(this);
                return false;
            }
            if (ObjectHandling == ObjectHandlingEnum.Custom)
            {
                if (!CheckCustomObjectHandling(problems))
                    return false;
                if (HasKeyChildren)
                {
                    problems.AddError(ProblemDescriptions.CE0249__OBJECT_ELEMENT_CANNOT_HAVE_KEY_DEFINED_IF_OBJECT_HANDLING_SET_TO(ObjectHandling.GetCaption())).At(this);
                    return false;
                }
            }
            if (ObjectHandling == ObjectHandlingEnum.Find)
            {
                if (!HasKeyChildren)
                {
                    problems.AddError(ProblemDescriptions.CE0250__OBJECT_ELEMENT_MUST_HAVE_KEY_DEFINED_IF_OBJECT_HANDLING_SET_TO_SEARCH_FOR_OBJECT).At(this);
                    return false;
                }
                if (!Entity.Persistable)
                {
                    problems.AddError(ProblemDescriptions.CE0251__SEARCHING_FOR_OBJECT_NOT_ALLOWED_FOR_BECAUSE_IT_NOT_PERSISTABLE(Description.TypeAndName(Entity, true, true))).At(this);
                    return false;
                }
            }
            if (!GetAllowedObjectHandlingBackupEnums().Contains(ObjectHandlingBackup))
            {
                problems.AddError(ProblemDescriptions.CE6701__OBJECT_BACKUP_HANDLING_IS_NOT_SET).At(this);
                return false;
            }
            // Only non-key children are added, so a key child never triggers this error. For
            // example, two non-key children that both map attribute Name make the second Add
            // return false, which reports CE0252.
            var mappedAttrs = new HashSet<IAttr>();
            foreach (var child in ValueChildren)
            {
                if (child.Attribute != null && !child.IsKey && !mappedAttrs.Add(child.Attribute))
                {
                    problems.AddError(ProblemDescriptions.CE0252__ATTRIBUTE_MAPPED_MORE_THAN_ONCE(child.Attribute.Name)).At(this);
                    return false;
                }
            }
            return true;
        }

        protected override bool CheckChoiceInheritanceOptionInternal(IProblems problems)
        {
            // The element must carry its parent's AssociationId. The error text depends on whether
            // the parent has no association at all or has a different one.
            if (DirectParent != null && DirectParent.AssociationId != AssociationId)
            {
                string fullElementName = IsChoiceType ? "option of a choice element" : "child of an inheritance element";
                if (DirectParent.AssociationId == null)
                {
                    problems.AddError(ProblemDescriptions.CE0253__SHOULD_NOT_HAVE_ASSOCIATION_BECAUSE_ITS_PARENT_ELEMENT_DOES_NOT_HAVE_ONE(fullElementName)).At(this);
                }
                else
                {
                    problems.AddError(ProblemDescriptions.CE0254__SHOULD_HAVE_SAME_ASSOCIATION_AS_ITS_PARENT_ELEMENT(fullElementName, DirectParent.AssociationId.ToString())).At(this);
                }
                return false;
            }
            return true;
        }

        public ImportObjectMappingElement(IDocumentObject container)
            : base(container)
        {
        }

        public override string GetHelpPageName() => "import-mappings";
    }
}
