/*
 * Holds one module's domain model: its entities, annotations, associations and cross associations,
 * each in an undo-aware list. The public Add and Delete methods mostly wrap their change in an
 * UndoManager step with a localized description and then call RaiseApiChanged, which first
 * rebuilds every entity's access rules in its own undo step and then fires ApiChanged. The Unsafe
 * methods change the lists directly, with no undo step of their own and no event. Check reports
 * names used twice among the model's elements and the module's enumerations, and reports access
 * rules that are out of date. Crop builds a copy holding only a chosen part of the model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Wintellect.PowerCollections;
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "DomainModel", SdkName = "DomainModels$DomainModel")]
	public sealed class DomainModel : ModuleDocument, ICheckable, IDomainModel
	{
		/// <summary>
		/// Both services are resolved on first use and shared by every instance, as the fields are
		/// static.
		/// </summary>
		private static readonly Lazy<IUsagesProvider> usagesProvider = new Lazy<IUsagesProvider>(ServiceLocator.ObsoleteResolve<IUsagesProvider>);
		private static readonly Lazy<IAnalyticsEventManager> analyticsEventManager =
			new Lazy<IAnalyticsEventManager>(ServiceLocator.ObsoleteResolve<IAnalyticsEventManager>);

		public const string DEFAULT_DOCUMENTATION = "";

		#region Model Properties
		private readonly UndoAware<string> _documentation;
		[ModelProperty("Documentation", RetentionType.Full, SdkName = "documentation", IsPublic = true)]
		public string Documentation
		{
			get { return _documentation.Value; }
			set { _documentation.Value = value; }
		}

		private readonly UndoAwareList<IEntity> entities;
		/// <summary>
		/// Entities hands out the same list that EntitiesStorage exposes, but only as an
		/// enumerable; the private property is the member that carries the model property metadata.
		/// </summary>
		public IEnumerable<IEntity> Entities { get { return entities; } }
		[ModelProperty("Entities", RetentionType.Document, SdkName = "entities", IsPublic = true, Mergeable = true)]
		private IList<IEntity> EntitiesStorage { get { return entities; } }

		private readonly UndoAwareList<Annotation> annotations;
		public IEnumerable<IAnnotation> Annotations { get { return annotations; } }
		[ModelProperty("Annotations", RetentionType.Full, SdkName = "annotations", Mergeable = true)]
		private IList<Annotation> AnnotationsStorage { get { return annotations; } }

		private readonly UndoAwareList<Association> associations;
		public IEnumerable<IAssociation> Associations { get { return associations; } }
		[ModelProperty("Associations", RetentionType.Document, SdkName = "associations", IsPublic = true, Mergeable = true)]
		private IList<Association> AssociationsStorage { get { return associations; } }

		private readonly UndoAwareList<CrossAssociation> crossAssociations;
		public IEnumerable<IAssociation> CrossAssociations { get { return crossAssociations; } }
		[ModelProperty("CrossAssociations", RetentionType.Document, SdkName = "crossAssociations", IsPublic = true, Mergeable = true)]
		private IList<CrossAssociation> CrossAssociationsStorage { get { return crossAssociations; } }
		#endregion

		[UIContainer]
		public IModule Container
		{
			// The container is kept as StorageContainer and cast back to a module on read.
			get { return (IModule)StorageContainer; }
			set { StorageContainer = value; }
		}

		/// <summary>
		/// Editable when the model has been overridden or its module is of the Source type.
		/// </summary>
		public bool Editable => HasBeenOverridden || Container.Type == ModuleType.Source;

		[UsedImplicitly]
		private DomainModel()
			: this(null)
		{
		}

		public DomainModel(IModule container)
			: base(container)
		{
			// The documentation starts as the empty DEFAULT_DOCUMENTATION string.
			_documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION, false);
			entities = new UndoAwareList<IEntity>(this);
			annotations = new UndoAwareList<Annotation>(this);
			associations = new UndoAwareList<Association>(this);
			crossAssociations = new UndoAwareList<CrossAssociation>(this);
		}

		public bool IsNameInUse(string name)
		{
			// Exact, case-sensitive string match, while Check treats names that differ only in
			// case as duplicates.
			return GetExistingNames().Contains(name);
		}

		/// <summary>
		/// Searches local associations first, then cross associations, by exact name, so the list
		/// can hold more than one match and is empty when none match.
		/// </summary>
		public List<IAssociation> AssociationsByName(string assocName)
		{
			List<IAssociation> associationList = new List<IAssociation>();

			foreach (Association assoc in associations)
			{
				if (assoc.Name.Equals(assocName))
				{
					associationList.Add(assoc);
				}
			}

			foreach (CrossAssociation assoc in crossAssociations)
			{
				if (assoc.Name.Equals(assocName))
				{
					associationList.Add(assoc);
				}
			}

			return associationList;
		}

		public string GetUniqueEntityName(string prefix = "Entity", bool allowNameCapture = false)
		{
			// The module's existing names go to the provider; unless allowNameCapture is true, it
			// also gets a factory that builds an entity identifier in this module for each
			// candidate name, otherwise null.
			return usagesProvider.Value.GetUniqueName(GetProject(), prefix, GetExistingNames(),
				allowNameCapture ? (Func<string, Identifier>) null : name => new EntityIdentifier(this.Container.Identifier, name));
		}

		public string GetUniqueAssociationName(string parentName, string childName, bool allowNameCapture = false, String namePattern = "{0}_{1}")
		{
			// Example: parent "Order" and child "Line" with the default pattern suggest
			// "Order_Line".
			return GetUniqueAssociationName(string.Format(namePattern, parentName, childName), allowNameCapture);
		}

		public string GetUniqueAssociationName(string suggestedName, bool allowNameCapture = false)
		{
			return usagesProvider.Value.GetUniqueName(GetProject(), suggestedName, GetExistingNames(),
				allowNameCapture ? (Func<string, Identifier>) null : name => new AssociationIdentifier(this.Container.Identifier, name));
		}

		/// <summary>
		/// Explicit interface member so callers through IDomainModel get IEntity while direct
		/// callers get the concrete Entity.
		/// </summary>
		IEntity IDomainModel.AddEntity(string entityName)
		{
			return AddEntity(entityName);
		}

		public Entity AddEntity(string entityName)
		{
			// The new entity goes through the undoable AddEntity below, so creating and adding it
			// form one undo step.
			Entity entity = new Entity(this, entityName);
			AddEntity(entity);
			return entity;
		}

		public void AddEntity(IEntity entity)
		{
			UndoManager.Do(this, Localizations.I18n("add entity '{0}'", new object[] { entity.Name }), () =>
			{
				// The container is set before the entity joins the list, and ApiChanged fires
				// inside the same undo step.
				entity.Container = this;
				entities.Add(entity);
				RaiseApiChanged(true);
			});
		}

		public void DeleteEntity(IEntity entity)
		{
			// Removes the entity with every association that touches it, then refreshes access
			// rules and fires ApiChanged.
			DeleteEntityAndItsAssociations(entity);
			RaiseApiChanged(true);
		}

		private void DeleteEntityAndItsAssociations(IEntity entity)
		{
			entities.Remove(entity);
			SendEntityDeletedAnalyticsEvent(entity);

			// also delete associations
			for (int i = 0; i < associations.Count; i++)
			{
				// A local association goes if the entity is either end; a cross association below
				// goes only if the entity is its parent.
				if (associations[i].Child == entity || associations[i].Parent == entity)
				{
					associations.RemoveAt(i);
					// Steps back so the element that slid into slot i is tested too. Trace: [X, Y]
					// both touching the entity; i=0 removes X, Y moves to 0, i becomes -1, the
					// loop raises it to 0 and tests Y.
					i--;
				}
			}

			// also delete cross associations
			for (int i = 0; i < crossAssociations.Count; i++)
			{
				if (crossAssociations[i].Parent == entity)
				{
					crossAssociations.RemoveAt(i);
					i--;
				}
			}
		}

		private static void SendEntityDeletedAnalyticsEvent(IEntity entity)
		{
			// The event is passed as a factory, so building it is left to the event manager.
			analyticsEventManager.Value.SendEvent(() => new EntityDeletedAnalyticsEvent(entity));
		}

		public void AddAnnotation(IAnnotation _annotation)
		{
			// The cast needs the concrete Annotation; any other IAnnotation throws
			// InvalidCastException. No undo step is made and ApiChanged is not raised.
			Annotation annotation = (Annotation)_annotation;
			annotation.Container = this;
			annotations.Add(annotation);
		}

		public void DeleteAnnotation(IAnnotation annotation)
		{
			annotations.Remove((Annotation)annotation);
		}

		public void AddAssociation(Association association)
		{
			UndoManager.Do(this, Localizations.I18n("add association '{0}'", new object[] { association.Name }), () =>
			{
				this.UnsafeAddAssociation(association);
				RaiseApiChanged(true);
			});
		}

		public void DeleteAssociation(IAssociation association)
		{
			// Chosen by runtime type: a CrossAssociation goes to the cross path, and anything else
			// must be an Association or the cast throws.
			if (association is CrossAssociation crossAssociation)
				DeleteCrossAssociation(crossAssociation);
			else
				DeleteLocalAssociation((Association)association);
		}

		private void DeleteLocalAssociation(Association association)
		{
			// This undo step is registered against the association rather than the domain model.
			UndoManager.Do(association,
				Localizations.I18n("delete {0}",
					new object[] { Description.TypeAndName(association, true, true) }),
				() => {
					this.UnsafeDeleteAssociation(association);
					RaiseApiChanged(true);
				});
		}

		public void AddCrossAssociation(CrossAssociation crossAssociation)
		{
			UndoManager.Do(this, (LocalizableString)"add cross-module association", () =>
			{
				this.UnsafeAddCrossAssociation(crossAssociation);
				RaiseApiChanged(true);
			});
		}

		private void DeleteCrossAssociation(CrossAssociation crossAssociation)
		{
			// Only a cross association whose parent entity belongs to this model is deleted; for
			// any other nothing happens, with no error.
			if (crossAssociation.Parent.Container != this)
				return;

			UndoManager.Do(crossAssociation,
				Localizations.I18n("delete {0}",
					new object[] { Description.TypeAndName(crossAssociation, true, true) }),
				() => {
					this.UnsafeDeleteCrossAssociation(crossAssociation);
					RaiseApiChanged(true);
				});
		}

		internal void UnsafeDeleteEntity(IEntity entity)
		{
			// Unlike DeleteEntity, this leaves the entity's associations in place and raises no
			// ApiChanged.
			entities.Remove(entity);
			SendEntityDeletedAnalyticsEvent(entity);
		}

		internal void UnsafeDeleteAssociation(Association association)
		{
			associations.Remove(association);
		}

		internal void UnsafeDeleteCrossAssociation(CrossAssociation crossAssociation)
		{
			crossAssociations.Remove(crossAssociation);
		}

		public void UnsafeAddAssociation(Association association)
		{
			association.Container = this;
			associations.Add(association);
		}

		public void UnsafeAddCrossAssociation(CrossAssociation crossAssociation)
		{
			crossAssociation.Container = this;
			crossAssociations.Add(crossAssociation);
		}

		public void UnsafeAddEntity(IEntity entity)
		{
			UnsafeAddEntity(entity, null);
		}

		public void UnsafeAddEntity(IEntity entity, IEntity oldEntity)
		{
			// when adding an entity from another module, validation rule attribute references must be updated
			// to refer to the attribute in the new module
			Dictionary<AttributeIdentifier, AttributeIdentifier /* attr in new module, to be added TO new entity attached to (this)*/> attributeTranslations;
			// The map sends each attribute's current identifier to an identifier with the same
			// attribute and entity names under the target module. Example: module Sales, entity
			// Customer, attribute Email maps its old identifier to Sales.Customer.Email.
			// ToDictionary throws if two attributes share an identifier.
			if (oldEntity != null)
			{
				// we can 'tag' which attribute has to be translated by using old entity there
				attributeTranslations = oldEntity.Attributes.ToDictionary(
					attr => attr.Identifier,
					attr => new AttributeIdentifier(new EntityIdentifier(entity.GetModule().Identifier, entity.Name), attr.Name));
			}
			else
			{
				// otherwise we assume that the passed entity is currently attached to this module
				attributeTranslations = entity.Attributes.ToDictionary(
					attr => attr.Identifier,
					attr => new AttributeIdentifier(new EntityIdentifier(this.Container.Identifier, entity.Name), attr.Name));
			}

			// The container is set first, and every rule is rewritten before the entity joins the
			// list.
			entity.Container = this;
			foreach (ValidationRule rule in entity.ValidationRules)
				rule.AttributeId = attributeTranslations[rule.AttributeId];
			entities.Add(entity);
		}

		public void UnsafeAddAnnotation(Annotation annotation)
		{
			annotation.Container = this;
			this.annotations.Add(annotation);
		}

		/// <summary>
		/// One undo step that refreshes access rules of every entity. Callers invoke it inside
		/// their own Do.
		/// </summary>
		/// <summary>
		/// Raised when the entities, attributes or associations that other documents can refer to
		/// change; the domain model editor reports it to the project on the next commit.
		/// </summary>
		public event Action ApiChanged;

		public void RaiseApiChanged(bool updateSecurity = false)
		{
			// Security is refreshed before the event fires, so handlers see the new access rules;
			// with no subscribers the null check just skips the call.
			if (updateSecurity)
			{
				UpdateSecurity();
			}
			ApiChanged?.Invoke();
		}

		public void UpdateSecurity()
		{
			/* for all entities */
			UndoManager.Do(this, (LocalizableString)"update object access", () =>
			{
				foreach (IEntity entity in this.entities)
				{
					entity.UpdateAccessRules();
				}
			});
		}

		public void Check(IProblems problems)
		{
			// Compares names of entities, associations, cross associations and the module's
			// enumerations, ignoring case under the invariant culture; each shared name gives one
			// error marked on all its holders. Example: entity "Order" and enumeration "order"
			// give one CE0065 error.
			foreach (var (name, elements) in GetDomainElements().DuplicatesAsDictionary(o => o.Name, StringComparer.InvariantCultureIgnoreCase))
				problems.AddError(ProblemDescriptions.CE0065__DUPLICATE_NAME_IN_MODULE(name, Container.Name)).AtMany(elements.Cast<IDocumentObject>());

			// One error on the model itself, however many entities have out-of-date access rules.
			if (entities.Any(m => !m.AreAccessRulesUpToDate()))
				problems.AddError(ProblemDescriptions.CE0066__ENTITY_ACCESS_OUT_OF_DATE).At(this);
		}

		private List<IDomainElement> GetDomainElements()
		{
			// Collected into a fresh list on each call, so later changes to the model do not alter
			// a list already returned.
			List<IDomainElement> items = new List<IDomainElement>();
			foreach (IEntity entity in entities)
			{
				items.Add(entity);
			}

			foreach (Association association in associations)
			{
				items.Add(association);
			}

			foreach (CrossAssociation association in crossAssociations)
			{
				items.Add(association);
			}

			foreach (Enumeration enumeration in Container.GetDocuments<Enumeration>(false))
			{
				items.Add(enumeration);
			}

			return items;
		}

		public IEnumerable<string> GetExistingNames()
		{
			// The element list is built when this is called; the names themselves are read only as
			// the result is enumerated.
			return GetDomainElements().Select(o => o.Name);
		}

		public override IModule GetModule()
		{
			return Container;
		}

		public DomainModel Crop(IEnumerable<IEntity> _selectedEntities, IEnumerable<Annotation> _selectedAnnotations)
		{
			HashSet<IEntity> selectedEntities = _selectedEntities.ToSet();
			HashSet<Annotation> selectedAnnotations = _selectedAnnotations.ToSet();

			// An association is kept only when both its parent and its child entity are selected;
			// cross associations are never kept. Example: with A and B selected, A–B stays and A–C
			// goes.
			IEnumerable<Association> selectedAssociations = Associations.OfType<Association>()
			                                                              .Where(a => selectedEntities.Contains(a.Parent)
			                                                                          && selectedEntities.Contains(a.ChildEntity));
			// The selection goes straight into a temporary model's lists, skipping the undoable
			// Add methods; the copy made from it is what the caller gets.
			DomainModel tempDomainModel = new DomainModel(Container);

			foreach (IEntity selectedEntity in selectedEntities)
				tempDomainModel.entities.Add(selectedEntity);

			foreach (Association selectedAssoc in selectedAssociations)
				tempDomainModel.associations.Add(selectedAssoc);

			foreach (Annotation selectedAnnot in selectedAnnotations)
				tempDomainModel.annotations.Add(selectedAnnot);

			return tempDomainModel.MakeCopy(tempDomainModel.Container, typeof(Module));
		}

		public override string GetHelpPageName()
		{
			return "domain-model";
		}
	}
}
