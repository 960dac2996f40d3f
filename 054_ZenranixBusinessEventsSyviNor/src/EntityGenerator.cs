/*
 * Builds business event entities in a domain model and finds a free spot to draw them. The
 * location search walks a fixed grid of candidate points and returns the first one with no entity
 * nearby. Entity creation gives the entity a unique name and a generalization, then adds each
 * attribute through the build extension's entity generator.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using IAttribute = Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IAttribute;
using IAttributeType = Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IAttributeType;
using IEntity = Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IEntity;
using IGeneralization = Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IGeneralization;
using IIntegerAttributeType = Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IIntegerAttributeType;
using Location = Zenranix.StudioPro.ExtensionsAPI.Model.Location;

namespace Zenranix.BusinessEvents.SyviNor
{
    [Export(typeof(IEntityGenerator))]
    public class EntityGenerator : IEntityGenerator
    {
        [ImportingConstructor()]
        public EntityGenerator()
        {
        }

        public Location GetAvailableLocationForEntityInDomainModel(IDomainModel domainModel)
        {
            // Candidates are (currentX + additionalX, currentX), with currentX from 50 to 250 and
            // additionalX from 0 to 240, both in steps of 20. That gives 11 × 13 = 143 points,
            // tried as (50,50), (70,70) … (250,250), then (70,50), (90,70) and onward.
            var locations = domainModel.GetEntities().Select(i => i.Location).ToList();
            var additionalX = 0;
            var currentX = 50;
            while (additionalX <= 250)
            {
                // A point counts as taken when an existing entity lies within 9 units of it on
                // both axes.
                if (!locations.Any(i => (System.Math.Abs(i.X - (currentX + additionalX)) < 10) && System.Math.Abs(i.Y - currentX) < 10))
                {
                    return new Zenranix.StudioPro.ExtensionsAPI.Model.Location(currentX + additionalX, currentX);
                }

                if (currentX >= 250)
                {
                    additionalX += 20;
                    currentX = 50;
                }
                else
                {
                    currentX += 20;
                }

            }
            // When all 143 points are taken, it falls back to (50,50) even though that spot is
            // occupied.
            return new Zenranix.StudioPro.ExtensionsAPI.Model.Location(50, 50);
        }

        private static IAttribute CreateStoredAttribute(
           IModel model,
           string name,
           IAttributeType type,
           PropertyModel propertyModel,
           string defaultValue = null)
        {
            IAttribute attribute = model.Create<IAttribute>();
            attribute.Name = name;
            attribute.Type = type;
            attribute.Documentation = propertyModel.Description;

            // A stored value is attached only for a non-null default, so the attribute otherwise
            // keeps whatever value the model created it with.
            if (defaultValue != null)
            {
                Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IStoredValue storedValue = model.Create<Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IStoredValue>();
                storedValue.DefaultValue = defaultValue;
                attribute.Value = storedValue;
            }

            return attribute;
        }

        public IEntity AddBusinessEventEntity(IModel model, IDomainModel domainModel, string entityName, IEnumerable<AttributeDefinitionModel> attributes, Zenranix.StudioPro.ExtensionsAPI.Model.Location point, IEntity generalizationEntity)
        {
            var entity = model.Create<IEntity>();
            // The requested name is made unique within this domain model, so the entity's final
            // name can differ from entityName.
            string uniqueEntityName = Zenranix.BusinessEvents.ZenranixBuildExtension.ModelGenerator.GetUniqueEntityName(entityName, domainModel);
            entity.Name = uniqueEntityName;
            entity.Location = point;

            var gen = model.Create<IGeneralization>();
            // The generalization refers to the parent by qualified name, so generalizationEntity
            // must not be null.
            gen.Generalization = generalizationEntity.QualifiedName;
            domainModel.AddEntity(entity);
            entity.Generalization = gen;

            foreach (var attribute in attributes)
            {
                // Each attribute definition is turned into a model attribute by the build
                // extension's static helper, in the order given.
                Zenranix.BusinessEvents.ZenranixBuildExtension.EntityGenerator.AddAttributeToEntity(model, entity, attribute);
            }

            return entity;
        }
    }
}
