/*
 * Adds a database index for an entity attribute flagged by a static analysis problem. CanFix
 * accepts a location only when it is a document location pointing at an attribute. Fix takes the
 * first such attribute from the problem, requires its owning entity to be persistable, and
 * attaches a new single-attribute index to that entity before reporting what it added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow
{
    internal class NonIndexedAttributeFixer : FixerBase, IStaticCodeAnalysisFixer
    {
        protected override bool CanFix(ILocation location) =>
            TryGetAttributeFromLocation(location).HasValue;

        private Option<Attr> TryGetAttributeFromLocation(ILocation location) =>
            location is DocumentLocation documentLocation
            && documentLocation.Object is Attr attribute
            ? Option.Some(attribute)
            : Option.None;

        public string Description =>
            $"Zenranix Assist: Add index to attribute";

        public string ShortDescription =>
            "Fix";

        public StaticCodeAnalysisFixResult Fix(StaticCodeAnalysisProblem problem)
        {
            var (attribute, entity) = ExtractAttributeAndEntityFromLocations(problem.Locations);
            AssignIndexToAttribute(attribute, entity);
            return new StaticCodeAnalysisFixResult($"Added an index to the attribute '{attribute.FullName}'");
        }

        private (Attr attribute, IEntity entity) ExtractAttributeAndEntityFromLocations(IEnumerable<ILocation> locations)
        {
            // First throws InvalidOperationException when no location holds an attribute, so a
            // problem without one fails here.
            var firstAttribute = locations.Select(TryGetAttributeFromLocation)
                .First(a => a.HasValue);

            if (!firstAttribute.HasValue)
            {
                throw new InvalidOperationException("Fixer called without correct location");
            }

            var entity = firstAttribute.Value.Container;

            // Non-persistable entities are refused with an exception rather than given an index.
            if (!entity.Persistable)
            {
                throw new InvalidOperationException("Fixer called on a NonPersistableEntity");
            }
            return (firstAttribute.Value, entity);
        }

        private void AssignIndexToAttribute(Attr attribute, IEntity entity)
        {
            // The index is created for the entity and filled with one indexed attribute before it
            // is added to the entity's index list.
            var index = new Index(entity);
            index.IndexedAttributes.Add(IndexedAttribute.Create(index, attribute));
            entity.Indexes.Add(index);
        }
    }
}
