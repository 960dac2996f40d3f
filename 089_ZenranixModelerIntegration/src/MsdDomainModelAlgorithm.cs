/*
 * All the work happens in the constructor. It recursively walks every object or list parameter and
 * return type of each operation, collecting entities with their selected attributes and the
 * associations reached along the way. The getters only read the resulting dictionary and list, so
 * they reflect the service as it stood at construction. Conflicting attribute selections for one
 * entity are not merged; each conflict becomes a text message returned by GetMessages.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Computes a model partition for a single web operation or a collection of web operations.
    /// The algorithm uses the following rules to compute the partition:
    /// - Starting from an VersionedService, find all the entities that are passed to it (as datapaths)
    /// - Include all selected attributes.
    /// - Include all selected associations.
    /// - Include the entity types involved in generalizations.
    /// </summary>
    public class MsdDomainModelAlgorithm : MsdDomainModelProvider
    {
        private readonly VersionedService versionedService;
        /// <summary>
        /// Maps each collected entity to the attributes kept for it. The list from the first
        /// occurrence is stored, and later occurrences never replace it.
        /// </summary>
        private readonly Dictionary<IEntity, List<IAttr>> entities = new Dictionary<IEntity, List<IAttr>>();
        private readonly List<IAssociation> associations = new List<IAssociation>();
        private readonly List<string> messages = new List<string>();

        public MsdDomainModelAlgorithm(VersionedService versionedService)
        {
            this.versionedService = versionedService;
            FillEntitiesAndAssociations();
        }

        private void FillEntitiesAndAssociations()
        {
            foreach (PublishedOperation operation in this.versionedService.Operations)
            {
                foreach (IPublishedParameter parameter in operation.Parameters)
                {
                    if (parameter.Type.IsObjectOrList)
                    {
                        // The entity id is resolved against the versioned service, and the
                        // parameter's data entity supplies the selected attributes and
                        // associations.
                        AddEntity(parameter.Type.EntityId.Resolve(this.versionedService), parameter.DataEntity);
                    }
                }

                if (operation.ReturnType.IsObjectOrList)
                {
                    AddEntity(operation.ReturnType.EntityId.Resolve(this.versionedService), operation.DataEntity);
                }
            }
        }

        private void AddEntity(IEntity entity, IDataEntityBase dataEntity)
        {
            // System entities are skipped, along with any associations or generalizations that
            // would only be reached through them.
            if (EntityUtil.IsSystemEntity(entity))
            {
                return;
            }

            // Add entity with its selected attributes if it isn't there already
            List<IAttr> selectedAttributes = dataEntity.ChildMembers.OfType<IDataAttribute>().Select(da => da.Attribute).ToList();
            List<IAttr> allAttributes = entity.GetAttributes(false, true, false);
            // Filtering the entity's own attribute list keeps the entity's attribute order, not
            // the order of selection.
            List<IAttr> currentEntityAttributes = allAttributes.Where(selectedAttributes.Contains).ToList();
            if (!this.entities.ContainsKey(entity))
            {
                this.entities[entity] = currentEntityAttributes;
            } 
            else
            {
                List<IAttr> previousEntityAttributes = this.entities[entity];
                // Differences in both directions are reported. For example, if one operation
                // selects {A, B} and a later one selects {B, C}, A and C each produce a message
                // and the stored list stays {A, B}.
                List<IAttr> attributesExcludedOnPreviousSide = previousEntityAttributes.Where(a => !currentEntityAttributes.Contains(a)).ToList();
                List<IAttr> attributesExcludedOnCurrentSide = currentEntityAttributes.Where(a => !previousEntityAttributes.Contains(a)).ToList();
                List<IAttr> inconsistentlyExposedAttributes = new List<IAttr>();
                inconsistentlyExposedAttributes.AddRange(attributesExcludedOnPreviousSide);
                inconsistentlyExposedAttributes.AddRange(attributesExcludedOnCurrentSide);
                foreach (IAttr attribute in inconsistentlyExposedAttributes)
                {
                    this.messages.Add($"In app service '{this.versionedService.Container.Name}' entity '{entity.Name}' inconsistently has attribute '{attribute.Name}' exposed. If you expose entities throughout multiple operations (both as a parameter or return type) make sure the same attributes are selected.");
                }
            }

            // Associations and the generalization are still walked on repeat visits, so each
            // occurrence of an entity can add more related entities.
            AddAssociations(entity, dataEntity);

            // Add generalization entity and associations if required
            if (entity.HasGeneralization)
            {
                // The generalization reuses the same data entity, so its attributes are filtered
                // by the specialization's selection.
                AddEntity(entity.Generalization, dataEntity);
            }
        }

        private void AddAssociations(IEntity entity, IDataEntityBase dataEntity)
        {
            foreach (IDataAssociation dataAssociation in dataEntity.ChildMembers.OfType<IDataAssociation>())
            {
                IEntity otherEntity = dataAssociation.Association.OtherSide(entity);
                // The association is still recorded when no other side is found.
                if (otherEntity != null)
                {
                    AddEntity(otherEntity, dataAssociation);
                }

                // This membership check keeps each association only once, even when several
                // entities or operations reach it.
                if (!this.associations.Contains(dataAssociation.Association))
                {
                    this.associations.Add(dataAssociation.Association);
                }
            }
        }

        public override IList<IEntity> GetEntities()
        {
            return this.entities.Keys.ToList();
        }

        public override IList<IAttr> GetAttributes(IEntity entity)
        {
            // Throws KeyNotFoundException for an entity the constructor did not collect.
            return this.entities[entity];
        }

        public override IList<IAssociation> GetAssociations()
        {
            // Returns the internal list itself, so any change a caller makes alters this
            // provider's state.
            return this.associations;
        }

        public override IList<IDomainModel> GetDomainModels()
        {
            // Lists each domain model that contains at least one collected entity, once.
            return this.entities.Keys.Select(e => e.Container).Distinct().ToList();
        }

        public override IList<IEntity> GetEntities(IDomainModel domainModel)
        {
            return this.entities.Keys.Where(e => e.Container == domainModel).ToList();
        }

        public IList<string> GetMessages()
        {
            return this.messages;
        }
    }
}
