/*
 * Fixer that adds a single-attribute index to the entity that owns an attribute. A location can be
 * fixed only when it is a document location whose object is an attribute. Fix reads the
 * recommendation's cause location and checks that the owning entity is persistable. It then adds a
 * new index that lists just that attribute. The result carries the recommendation code and a
 * message naming the attribute.
 */
using System;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow
{
    internal class MXP003007016NonIndexedAttributeFixer : FixerBase, IBestPracticeBotFixer
    {
        protected override bool CanFix(ILocation location)
        {
            return this.TryGetAttributeFromLocation(location).HasValue;
        }

        private Option<Attr> TryGetAttributeFromLocation(ILocation location)
        {
            if (location is DocumentLocation documentLocation)
            {
                if (documentLocation.Object is Attr attribute)
                {
                    return attribute;
                }
            }

            return Option.None;
        }

        public string Description => "Maia: Add index to attribute";

        public string ShortDescription => "Add index";

        public Option<string> UserOptionMessage => Option.None;

        public IBestPracticeBotFixResult Fix(BestPracticeBotRecommendation recommendation)
        {
            // Throws InvalidOperationException when the cause location is not an attribute or its
            // entity is not persistable. The index is added only after this check, so nothing has
            // changed when it throws.
            var (attribute, entity) = ExtractAttributeAndEntityFromLocations(recommendation.CauseLocation);
            AssignIndexToAttribute(attribute, entity);
            var message = $"Added an index to the attribute '{attribute.FullName}'";
            return new BestPracticeBotFixResult(recommendation.Code, message, Option.None);
        }

        public Option<bool> UserFixChoice { get; set; }

        private (Attr, IEntity) ExtractAttributeAndEntityFromLocations(ILocation location)
        {
            var attributeOption = TryGetAttributeFromLocation(location);
            if (!attributeOption.HasValue)
            {
                throw new InvalidOperationException("Fixer called without correct location");
            }
            var attribute = attributeOption.Value;
            var entity = attribute.Container;

            if (!entity.Persistable)
            {
                throw new InvalidOperationException("Fixer called on a NonPersistableEntity");
            }

            return (attribute, entity: entity);
        }

        private void AssignIndexToAttribute(Attr attribute, IEntity entity)
        {
            // The index gets its attribute before it is attached to the entity's index list.
            var index = new Index(entity);
            index.IndexedAttributes.Add(IndexedAttribute.Create(index, attribute));
            entity.Indexes.Add(index);
        }
    }
}
