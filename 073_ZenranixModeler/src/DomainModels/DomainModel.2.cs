/*
 * Holds one module's domain model: entities, annotations, local associations and cross-module
 * associations, each in an undo-aware list owned by this document. Most entity and association
 * changes run inside UndoManager.Do and then call RaiseApiChanged(true), which refreshes every
 * entity's access rules before notifying ApiChanged subscribers. The Unsafe methods change only
 * the lists. Names are judged over entities, associations, cross associations and the module's
 * enumerations together, both when generating unique names and in Check, which reports
 * case-insensitive duplicates and stale access rules.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Computations;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Modules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "DomainModel", SdkName = "DomainModels$DomainModel")]
    public sealed class DomainModel : ModuleDocument, ICheckable, IDomainModel
    {
        /// <summary>
        /// Raised by RaiseApiChanged after entities or associations are added or removed.
        /// </summary>
        internal event Action ApiChanged;

        /// <summary>
        /// Chains to the container constructor with null, so every undo-aware field is still
        /// created even though no module is set.
        /// </summary>
        [UsedImplicitly]
        DomainModel()
            : this(null)
        {

        }

        /// <summary>
        /// With updateSecurity set, access rules are refreshed first, so subscribers see the
        /// updated rules; with no subscribers only that refresh happens.
        /// </summary>
        public void RaiseApiChanged(bool updateSecurity = false)
        {
            if (updateSecurity)
            {
                UpdateSecurity();
            }
            if (ApiChanged != null)
            {
                ApiChanged();
            }
        }

        /// <summary>
        /// Initial value of Documentation for a new domain model.
        /// </summary>
        public const string DEFAULT_DOCUMENTATION = "";

        UndoAware<string> _documentation;
        /// <summary>
        /// Entities are stored by interface, while annotations and associations are stored as their
        /// concrete types.
        /// </summary>
        UndoAwareList<IEntity> entities;
        UndoAwareList<Annotation> annotations;
        UndoAwareList<Association> associations;
        UndoAwareList<CrossAssociation> crossAssociations;

        public bool Editable
        {
            get { return Container.IsEditable; }
        }

        public IEnumerable<IEntity> Entities => entities;
        public IEnumerable<IAnnotation> Annotations => annotations;
        public IEnumerable<IAssociation> Associations => associations;
        /// <summary>
        /// Cross-module associations are exposed through the same IAssociation interface as local
        /// ones.
        /// </summary>
        public IEnumerable<IAssociation> CrossAssociations => crossAssociations;

        [UIContainer]
        public IModule Container { get => (IModule)StorageContainer; set => StorageContainer = value; }

        /// <summary>
        /// Exact, case-sensitive match, whereas Check compares names ignoring case: with an entity
        /// "Order", the name "order" is reported free here but would be flagged later as a
        /// duplicate.
        /// </summary>
        public bool IsNameInUse(string name)
        {
            return GetExistingNames().Contains(name);
        }

        /// <summary>
        /// Collects local matches first, then cross-module ones. Names are compared exactly. The
        /// result can hold several associations, because duplicate names are only reported by
        /// Check; it is empty when nothing matches.
        /// </summary>
        public List<IAssociation> AssociationsByName(string assocName)
        {
            var result = new List<IAssociation>();
            foreach (var association in associations)
            {
                if (association.Name.Equals(assocName))
                {
                    result.Add(association);
                }
            }
            foreach (var crossAssociation in crossAssociations)
            {
                if (crossAssociation.Name.Equals(assocName))
                {

                    result.Add(crossAssociation);
                }
            }
            return result;
        }

        public string UniqueEntityName(string prefix = "Entity", bool allowNameCapture = false)
        {
            // Unless allowNameCapture is set, GetUniqueName also receives a function that maps
            // each candidate name to an EntityIdentifier in this module; otherwise it receives
            // null.
            return GetProject().CollectUsages().GetUniqueName(prefix, GetExistingNames(), allowNameCapture ? (Func<string, Identifier>)null : (n => new EntityIdentifier(Container.Identifier, n)));
        }

        public string UniqueAssociationName(string parentName, string childName, bool allowNameCapture = false, string namePattern = "{0}_{1}")
        {
            // With the default pattern, parent "Order" and child "Customer" give the suggestion
            // "Order_Customer", which is then made unique.
            return UniqueAssociationName(string.Format(namePattern, parentName, childName), allowNameCapture);
        }

        public string UniqueAssociationName(string suggestedName, bool allowNameCapture = false)
        {
            return GetProject().CollectUsages().GetUniqueName(suggestedName, GetExistingNames(), allowNameCapture ? (Func<string, Identifier>)null : (n => new AssociationIdentifier(Container.Identifier, n)));
        }

        IEntity IDomainModel.AddEntity(string entityName)
        {
            // Returns the concrete Entity created by the public overload.
            return AddEntity(entityName);
        }

        public Entity AddEntity(string entityName)
        {
            var entity = new Entity(this, entityName);
            AddEntity(entity);
            return entity;
        }

        public void AddEntity(IEntity entity)
        {
            // The container is set before the entity joins the list, and the access-rule update
            // runs within the same recorded step.
            UndoManager.Do(this, "add entity '" + entity.Name + "'", () =>
            {
                entity.Container = this;
                entities.Add(entity);
                RaiseApiChanged(true);
            });
        }

        public void DeleteEntity(IEntity entity)
        {
            // Removes the entity together with any association that touches it, then refreshes
            // access rules and notifies subscribers.
            DeleteEntityAndItsAssociations(entity);
            RaiseApiChanged(true);
        }

        void DeleteEntityAndItsAssociations(IEntity entity)
        {
            this.entities.Remove(entity);
            // Local associations go if the entity is either their parent or their child. After
            // RemoveAt, i-- revisits the same index: with [A, B] both matching, removing A shifts
            // B to index 0, and i-- keeps B from being skipped.
            for (int i = 0; i < associations.Count; i++)
            {
                if (associations[i].Child == entity || associations[i].Parent == entity)
                {
                    associations.RemoveAt(i);
                    i--;
                }
            }
            // Cross-module associations are removed only when this entity is their Parent.
            for (int i = 0; i < crossAssociations.Count; i++)
            {
                if (crossAssociations[i].Parent == entity)
                {
                    crossAssociations.RemoveAt(i);
                    i--;
                }
            }
        }

        public void AddAnnotation(IAnnotation _annotation)
        {
            // The cast throws for any IAnnotation that is not an Annotation. No undo step or
            // ApiChanged event is produced here.
            var annotation = (Annotation)_annotation;
            annotation.Container = this;
            annotations.Add(annotation);
        }

        public void DeleteAnnotation(IAnnotation annotation)
        {
            this.annotations.Remove((Annotation)annotation);
        }

        public void AddAssociation(Association association)
        {
            UndoManager.Do(this, "add association '" + association.Name + "'", () =>
            {
                UnsafeAddAssociation(association);
                RaiseApiChanged(true);
            });
        }

        public void DeleteAssociation(IAssociation association)
        {
            // Dispatches on the runtime type; an IAssociation that is neither a CrossAssociation
            // nor an Association makes the cast throw.
            if (association is CrossAssociation)
            {
                DeleteCrossAssociation((CrossAssociation)association);
            }
            else
            {
                DeleteLocalAssociation((Association)association);
            }
        }

        void DeleteLocalAssociation(Association association)
        {
            // This undo step is recorded against the association itself rather than the domain
            // model.
            UndoManager.Do(association, "delete " + Description.TypeAndName(association), () =>
            {
                UnsafeDeleteAssociation(association);
                RaiseApiChanged(true);
            });
        }

        public void AddCrossAssociation(CrossAssociation crossAssociation)
        {
            UndoManager.Do(this, "add cross-module association", () =>
            {
                UnsafeAddCrossAssociation(crossAssociation);
                RaiseApiChanged(true);
            });
        }

        void DeleteCrossAssociation(CrossAssociation crossAssociation)
        {                        
            // Returns silently, with no undo step or event, when the association's parent entity
            // belongs to another domain model.
            if (crossAssociation.Parent.Container != this) return;            
            UndoManager.Do(crossAssociation, "delete " + Description.TypeAndName(crossAssociation), () =>
            {
                UnsafeDeleteCrossAssociation(crossAssociation);
                RaiseApiChanged(true);
            });            
        }

        // Unsafe modification methods only change the model's data structure.
        // Unlike the Add and Delete methods above, they won't fire any events
        // or manipulate the Undo stack, so use with care.

        internal void UnsafeDeleteEntity(IEntity entity)
        {
            // Unlike DeleteEntity, this leaves any associations that refer to the entity in place.
            this.entities.Remove(entity);
        }

        internal void UnsafeDeleteAssociation(Association association)
        {
            this.associations.Remove(association);
        }

        internal void UnsafeDeleteCrossAssociation(CrossAssociation crossAssociation)
        {
            this.crossAssociations.Remove(crossAssociation);
        }

        internal void UnsafeAddAssociation(Association association)
        {
            // Sets Container before adding, as the recorded add methods do.
            association.Container = this;
            associations.Add(association);
        }

        internal void UnsafeAddCrossAssociation(CrossAssociation crossAssociation)
        {
            crossAssociation.Container = this;
            crossAssociations.Add(crossAssociation);
        }

        internal void UnsafeAddEntity(IEntity entity)
        {
            entity.Container = this;
            this.entities.Add(entity);
        }

        internal void UnsafeAddAnnotation(Annotation annotation)
        {
            annotation.Container = this;
            annotations.Add(annotation);
        }

        internal void UpdateSecurity()
        {
            // All entities are refreshed in one undo step.
            UndoManager.Do(this, "update object access", () =>
            {
                foreach (var entity in entities)
                {
                    entity.UpdateAccessRules();
                }
            });
        }

        public void Check(IProblems problems)
        {
            // Name groups are compared ignoring case, so an entity "Order" and an enumeration
            // "ORDER" form one group.
            var duplicates = GetDomainElements().DuplicatesAsDictionary(o => o.Name, StringComparer.InvariantCultureIgnoreCase);
            foreach (var (name, elements) in duplicates)
            {
                // One error per duplicated name, attached to every element that carries it.
                problems.AddError(ProblemDescriptions.CE0065__DUPLICATE_NAME_IN_MODULE(name, Container.Name)).AtMany(elements);
            }
            // A single error on the document covers all entities whose access rules are stale.
            if (entities.Any(m => !m.AreAccessRulesUpToDate()))
            {
                problems.AddError(ProblemDescriptions.CE0066__ENTITY_ACCESS_OUT_OF_DATE).At(this);
            }
        }

        /// <summary>
        /// Rebuilt on every call in the order entities, associations, cross associations, then the
        /// Enumeration documents of the container. This needs Container to be set.
        /// </summary>
        List<IDomainElement> GetDomainElements()
        {
            var result = new List<IDomainElement>();
            foreach (var entity in entities)
            {
                result.Add(entity);
            }
            foreach (var association in associations)
            {
                result.Add(association);
            }
            foreach (var crossAssociation in crossAssociations)
            {
                result.Add(crossAssociation);
            }
            foreach (var enumeration in Container.GetDocuments<Enumeration>(false))
            {
                result.Add(enumeration);
            }
            return result;
        }

        public IEnumerable<string> GetExistingNames()
        {
            // Each call builds a fresh element list, so names added since the last call are
            // included.
            return GetDomainElements().Select(o => o.Name);
        }

        public override IModule GetModule()
        {
            return Container;
        }

        /// <summary>
        /// Builds a temporary domain model in the same module and returns a copy of it made by
        /// Replicator.MakeCopy. An association is kept only when both its Parent and its
        /// ChildEntity are selected: with A and B selected, A to B survives but A to C is dropped.
        /// Cross associations are left out. Annotations are taken exactly as selected.
        /// </summary>
        public DomainModel Crop(IEnumerable<IEntity> _selectedEntities, IEnumerable<Annotation> _selectedAnnotations)
        {
            var selectedEntities = _selectedEntities.ToSet();
            var selectedAnnotations = _selectedAnnotations.ToSet();
            var selectedAssociations = Associations.OfType<Association>().Where(a => selectedEntities.Contains(a.Parent) && selectedEntities.Contains(a.ChildEntity));
            var folder = new DomainModel(this.Container);
            // Items go straight into the temporary lists, without undo steps and without
            // reassigning their Container.
            foreach (var i in selectedEntities) folder.entities.Add(i);
            foreach (var i in selectedAssociations) folder.associations.Add(i);
            foreach (var i in selectedAnnotations) folder.annotations.Add(i);
            return Replicator.MakeCopy(folder, folder.Container, typeof(Module));
        }

        public DomainModel(IModule container)
            : base(container)
        {
            // Every list and the documentation value are bound to this document for undo tracking.
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
            entities = new UndoAwareList<IEntity>(this);
            annotations = new UndoAwareList<Annotation>(this);
            associations = new UndoAwareList<Association>(this);
            crossAssociations = new UndoAwareList<CrossAssociation>(this);
        }

        #region Model properties
        [ModelProperty("Documentation", RetentionType.Always, SdkName = "documentation")]
        public string Documentation
        {
            get { return _documentation.Value; }
            set { _documentation.Value = value; }
        }

        /// <summary>
        /// Each storage property hands the live list to the model layer under the name given in its
        /// attribute.
        /// </summary>
        [ModelProperty("Entities", RetentionType.Layout, SdkName = "entities", IsPublic = true, Mergeable = true)]
        IList<IEntity> EntitiesStorage
        {
            get { return entities; }
        }
        [ModelProperty("Annotations", RetentionType.Always, SdkName = "annotations", Mergeable = true)]
        IList<Annotation> AnnotationsStorage
        {
            get { return annotations; }
        }
        [ModelProperty("Associations", RetentionType.Layout, SdkName = "associations", IsPublic = true, Mergeable = true)]
        IList<Association> AssociationsStorage
        {
            get { return associations; }
        }
        [ModelProperty("CrossAssociations", RetentionType.Layout, SdkName = "crossAssociations", IsPublic = true, Mergeable = true)]
        IList<CrossAssociation> CrossAssociationsStorage
        {
            get { return crossAssociations; }
        }
        #endregion // Model properties

        public override string GetHelpPageName()
        {
            return "domain-model";
        }
    }
}
