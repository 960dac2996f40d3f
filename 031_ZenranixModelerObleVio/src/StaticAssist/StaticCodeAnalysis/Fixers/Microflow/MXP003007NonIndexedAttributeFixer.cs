/*
 * Fixes a recommendation about an unindexed attribute by adding a new index on that attribute to
 * its entity. Fixability is checked against the recommendation's filtered locations through the
 * base class. Fix itself works only from the cause location, and throws when that location is not
 * an attribute or when the attribute's entity is not persistable.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow
{
    using System;
    using Interfaces;
    using Fixers;
    using Interfaces.Fixers;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;

    class MXP003007NonIndexedAttributeFixer : FixerBase, IStaticCodeAnalysisFixer
    {
        protected override bool CanFix(ILocation location) => TryGetAttributeFromLocation(location).HasValue;

        /// <summary>
        /// Only a document location whose object is an attribute yields a value; any other location
        /// gives none, so CanFix rejects it.
        /// </summary>
        private Option<Attr> TryGetAttributeFromLocation(ILocation location)
        {
            if (location is DocumentLocation documentLocation && documentLocation.Object is Attr performanceBotAttribute)
            {
                return performanceBotAttribute;
            }
            return Option.None;
        }

        public string Description => "Zenranix Assist: Add index to attribute";

        public string ShortDescription => "Add index";

        public StaticCodeAnalysisFixResult Fix(PerformanceBotRecommendation problem)
        {
            (Attr attribute, IEntity entity) = ExtractAttributeAndEntityFromLocations(problem.CauseLocation);

            AssignIndexToAttribute(attribute, entity);

            // The message is the recommendation code followed by the attribute's full name in
            // quotes.
            return new StaticCodeAnalysisFixResult(
                   problem.Code + ": Added an index to the attribute '" + attribute.FullName + "'");
        }

        private (Attr attribute, IEntity entity) ExtractAttributeAndEntityFromLocations(ILocation location)
        {
            var attributeOption = TryGetAttributeFromLocation(location);
            if (!attributeOption.HasValue)
            {
                throw new InvalidOperationException("Fixer called without correct location");
            }

            var entity = attributeOption.Value.Container;
            if (!entity.Persistable)
            {
                throw new InvalidOperationException("Fixer called on a NonPersistableEntity");
            }

            return (attributeOption.Value, entity);
        }

        private void AssignIndexToAttribute(Attr attribute, IEntity entity)
        {
            // The new index holds exactly one indexed attribute and is appended to the entity's
            // index list.
            var index = new DomainModels.Index(entity);
            index.IndexedAttributes.Add(IndexedAttribute.Create(index, attribute));
            entity.Indexes.Add(index);
        }
    }
}
