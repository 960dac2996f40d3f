/*
 * Models an export-mapping choice, which has one EntitySource for the choice itself and a list of
 * MappingObjectElement alternatives. Schema comparison, completeness, usage collection and problem
 * checking all start with the choice's own source or settings and then visit each alternative in
 * list order. Check also requires that each alternative's entity be the choice entity or a
 * specialization of it, and that no alternative repeat an entity. The private Children view,
 * DbChildren and the interface AddChild and Children members all work on the same list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Common;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.ExportMappings.MappingElements
{
	[DebuggerDisplay("MappingChoiceElement")]
	[ModelClass("ExportMappings", "ChoiceMappingElement", JavaInterfaces = new string[] { "IModelMappingElementContainerElement" })]
	[UINameAttribute("Choice element")]
	internal class MappingChoiceElement : MappingElement, IMappingElementContainerElement, IMappingElementContainer, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext
	{
		private readonly List<MappingObjectElement> children;

		private EntitySource entitySource;

		// A choice always has to be mapped.
		bool IMappingElementContainerElement.MustBeMapped
		{
			get
			{
				return true;
			}
		}

		[ModelProperty("EntitySource", RetentionType.Required, JavaGetterIsOverride = true)]
		public EntitySource EntitySource
		{
			get
			{
				return entitySource;
			}
			set
			{
				entitySource = value;
			}
		}

		[Browsable(false)]
		[ModelProperty("Children", RetentionType.Required)]
		protected List<MappingObjectElement> DbChildren
		{
			get
			{
				return children;
			}
		}

		[Browsable(false)]
		private ReadOnlyList<MappingObjectElement> Children
		{
			get
			{
				return children.ReadOnly();
			}
		}

		// Creates a choice with zero occurrence bounds and no nillable flag; the chained
		// constructor sets IfObjectNotFound to Error.
		[UsedImplicitly]
		protected MappingChoiceElement(IMappingElementContainer container)
			: this(container, 0, 0, false)
		{
		}

		public MappingChoiceElement(IMappingElementContainer container, int minOccurs, int maxOccurs, bool nillable, EntityIdentifier entityId, AssociationIdentifier associationId, MicroflowCall obtainObjectsMicroflow, IfObjectNotFound ifObjectNotFound)
			: base(container, minOccurs, maxOccurs, nillable)
		{
			children = new List<MappingObjectElement>();
			// The list exists before the source is built, and the source gets this choice as its
			// container.
			entitySource = new EntitySource(this, entityId, associationId, obtainObjectsMicroflow, ifObjectNotFound);
		}

		public MappingChoiceElement(IMappingElementContainer container, int minOccurs, int maxOccurs, bool nillable)
			: this(container, minOccurs, maxOccurs, nillable, null, null, null, IfObjectNotFound.Error)
		{
		}

		internal override MappingNamedElement FindElementByPath(ElementPath path)
		{
			return MappingElementContainerUtil.FindElementByPath(this, path);
		}

		// After the base checks of occurrence and nillable, the schema element must be a choice,
		// and each mapped alternative must find an equivalent schema child that it also matches
		// recursively. Schema alternatives without a mapped counterpart do not cause a failure.
		internal override bool CheckAgainstSchema(Element exportElement)
		{
			if (!base.CheckAgainstSchema(exportElement))
			{
				return false;
			}
			if (exportElement.Type != ElementType.Choice)
			{
				return false;
			}
			foreach (MappingObjectElement mappingChild in Children)
			{
				// Returns false if the schema choice no longer contains an equivalent alternative.
				Element element = exportElement.Children.FirstOrDefault((Element ce) => mappingChild.IsEquivalentTo(ce));
				if (element == null || !mappingChild.CheckAgainstSchema(element))
				{
					return false;
				}
			}
			return true;
		}

		// A choice is not fully mapped until its own entity is set; with no alternatives, a set
		// entity is enough.
		internal override bool IsEverythingMapped()
		{
			if (entitySource.EntityId == null)
			{
				return false;
			}
			return children.All((MappingObjectElement child) => child.IsEverythingMapped());
		}

		public override void CollectUsages(Usages usages)
		{
			entitySource.CollectUsages(usages);
			foreach (MappingObjectElement child in children)
			{
				child.CollectUsages(usages);
			}
		}

		// The choice source is checked first, then each alternative, and then the consistency
		// between the alternatives' entities and the choice entity.
		internal override void Check(Problems problems)
		{
			entitySource.Check(problems);
			foreach (MappingObjectElement child in children)
			{
				child.Check(problems);
			}
			CheckChoiceEntities(problems);
		}

		private void CheckChoiceEntities(Problems problems)
		{
			Entity entity = EntitySource.Entity;
			if (entity == null)
			{
				return;
			}
			// Collects accepted entities to find repeats; with alternatives A, B, A that all
			// specialize the choice entity, only the second A is reported. An entity that fails
			// the specialization test is not added, so it is never reported as a repeat as well.
			HashSet<Entity> hashSet = new HashSet<Entity>();
			foreach (MappingObjectElement child in children)
			{
				Entity entity2 = child.EntitySource.Entity;
				if (entity2 != null)
				{
					if (!entity2.IsSpecializationOf(entity))
					{
						problems.AddError("The selected entity '{0}' is not the choice entity '{1}' or a specialization.", entity2.Identifier, entity.Identifier).At(child);
					}
					else if (!hashSet.Add(entity2))
					{
						problems.AddError("The selected entity '{0}' is already used in another alternative of the choice.", entity2.Identifier).At(child);
					}
				}
			}
		}

		public override List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, System.Drawing.Point location)
		{
			return entitySource.GetContextMenuItems();
		}

		// Every mapped alternative must match some schema child, and extra schema children are
		// allowed; a choice with no alternatives matches any schema choice.
		public override bool IsEquivalentTo(Element exportElement)
		{
			if (exportElement.Type != ElementType.Choice)
			{
				return false;
			}
			return Children.All((MappingObjectElement mappingChild) => exportElement.Children.Any(mappingChild.IsEquivalentTo));
		}

		// True when this choice sits directly inside another choice.
		public bool IsChoiceAlternative
		{
			get
			{
				return base.Container is MappingChoiceElement;
			}
		}

		void IMappingElementContainer.AddChild(MappingElement mappingElement)
		{
			// Any element that is not a MappingObjectElement makes this cast throw
			// InvalidCastException.
			children.Add((MappingObjectElement)mappingElement);
		}

		IEnumerable<MappingElement> IMappingElementContainer.Children
		{
			get
			{
				return Children;
			}
		}
	}
}
