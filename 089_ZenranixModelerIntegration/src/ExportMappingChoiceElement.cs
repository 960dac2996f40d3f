/*
 * Models a schema choice inside an export mapping: a list of alternative object elements that
 * share one entity source. The choice's entity acts as a base, and each alternative maps a
 * specialization of it. Check validates the source, the children, and then the entities of the
 * alternatives against each other. Schema comparison (CheckAgainstSchema, IsEquivalentTo) matches
 * mapping children to schema alternatives through their IsEquivalentTo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [UIName("Choice element")]
    [ModelClass("ExportMappings", "ChoiceMappingElement", JavaInterfaces = new string[] { "IModelMappingElementContainerElement"})]
    [System.Diagnostics.DebuggerDisplay("MappingChoiceElement")]
    class ExportMappingChoiceElement : ExportMappingElement, IExportMappingElementContainerElement
    {
        // Holds only object elements; the AddChild method below casts every added element to
        // ExportMappingObjectElement.
        readonly List<ExportMappingObjectElement> children;

        ExportEntitySource exportEntitySource;

        [UsedImplicitly]
        protected ExportMappingChoiceElement(IExportMappingElementContainer container) : this(container, 0, 0, false)
        {
        }

        public ExportMappingChoiceElement(IExportMappingElementContainer container, int minOccurs, int maxOccurs, bool nillable, EntityIdentifier entityId, AssociationIdentifier associationId, ExportMicroflowCall obtainObjectsMicroflow, ExportIfObjectNotFound exportIfObjectNotFound) : base(container, minOccurs, maxOccurs, nillable)
        {
            children = new List<ExportMappingObjectElement>();
            exportEntitySource = new ExportEntitySource(this, entityId, associationId, obtainObjectsMicroflow, exportIfObjectNotFound);
        }

        // When no mapping data is given, the choice starts with null entity, association and
        // microflow, and with Error as its not-found behaviour.
        public ExportMappingChoiceElement(IExportMappingElementContainer container, int minOccurs, int maxOccurs, bool nillable) : this(container, minOccurs, maxOccurs, nillable, null, null, null, ExportIfObjectNotFound.Error) { }

        [ModelProperty("EntitySource", RetentionType.Immutable, JavaGetterIsOverride=true)]
        public ExportEntitySource ExportEntitySource
        {
            get { return exportEntitySource; }
            set { exportEntitySource = value; }
        }

        bool IExportMappingElementContainerElement.MustBeMapped
        {
            // A choice must always be mapped, whatever its occurrence values are.
            get { return true; }
        }

        [System.ComponentModel.Browsable(false)]
        [ModelProperty("Children", RetentionType.Immutable)]
        protected List<ExportMappingObjectElement> DbChildren
        {
            get { return children; }
        }

        [System.ComponentModel.Browsable(false)]
        private ReadOnlyList<ExportMappingObjectElement> Children
        {
            get { return children.ReadOnly(); }
        }

        internal override ExportMappingNamedElement FindElementByPath(ElementPath path)
        {
            // Asks each alternative in order and returns the first match that is not null, or null
            // if none matches.
            return Children.Select(child => child.FindElementByPath(path)).FirstOrDefault(result => result != null);
        }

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

            // Each mapping alternative needs an equivalent schema alternative that also passes its
            // own check. Extra schema alternatives that have no mapping child do not cause a
            // failure.
            foreach (var mappingChild in Children)
            {
                // Returns false if the schema choice no longer contains an equivalent alternative.
                var typeChild = exportElement.Children.FirstOrDefault(ce => mappingChild.IsEquivalentTo(ce));
                if (typeChild == null || !mappingChild.CheckAgainstSchema(typeChild))
                {
                    return false;
                }
            }

            return true;
        }

        internal override bool IsEverythingMapped()
        {
            // The choice counts as unmapped while it has no entity, whatever its children hold.
            if (exportEntitySource.EntityId == null)
            {
                return false;
            }
            return children.All(child => child.IsEverythingMapped());
        }

        internal override void Check(Problems problems)
        {
            exportEntitySource.Check(problems);
            foreach (var child in children)
            {
                child.Check(problems);
            }

            // Runs after the per-child checks, so errors about the entities of the alternatives
            // come after each child's own errors.
            CheckChoiceEntities(problems);
        }

        void CheckChoiceEntities(Problems problems)
        {
            var choiceEntity = ExportEntitySource.Entity;
            if (choiceEntity == null)
            {
                return;
            }

            var selectedEntities = new HashSet<IEntity>();
            foreach (var child in children)
            {
                var childEntity = child.ExportEntitySource.Entity;
                if (childEntity != null)
                {
                    // Children without an entity are skipped. The duplicate check is reached only
                    // for entities that passed the specialization test, so the set holds only
                    // valid entities.
                    if (!childEntity.IsSpecializationOf(choiceEntity))
                    {
                        problems.AddError("The selected entity '{0}' is not the choice entity '{1}' or a specialization.", childEntity.Identifier, choiceEntity.Identifier).At(child);
                    }
                    else if (! selectedEntities.Add(childEntity))
                    {
                        problems.AddError("The selected entity '{0}' is already used in another alternative of the choice.", childEntity.Identifier).At(child);
                    }
                }
            }
        }

        public override bool IsEquivalentTo(Element exportElement)
        {
            if (exportElement.Type != ElementType.Choice)
            {
                return false;
            }

            // A choice with no children is equivalent to any schema choice element.
            return Children.All(mappingChild => exportElement.Children.Any(mappingChild.IsEquivalentTo));
        }

        public bool IsChoiceAlternative
        {
            // True only when this choice sits directly inside another choice.
            get { return Container is ExportMappingChoiceElement; }
        }

        void IExportMappingElementContainer.AddChild(ExportMappingElement exportMappingElement)
        {
            // Any element that is not an ExportMappingObjectElement makes this cast throw
            // InvalidCastException.
            children.Add((ExportMappingObjectElement)exportMappingElement);
        }

        IEnumerable<ExportMappingElement> IExportMappingElementContainer.Children
        {
            get { return Children; }
        }
    }
}
