/*
 * Moves the old return and parameter data members of published operations, and the old return
 * members of published REST resources, into their new data entity objects. Each entity first gets
 * the entity id of the matching return or parameter type, then takes the members as children.
 * Associations copy their old other-entity id into their entity id, recursively.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class ConvertDataEntity : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertDataEntity"; }
        }

        public override void Convert(IProject project)
        {
            // Operations are flattened into a list across all services and versions before being
            // changed.
            var operations = ProjectUtil.GetDocuments<IPublishedServiceBase>(project, false, true).SelectMany(s => s.VersionedServices).SelectMany(v => v.Operations).ToList();
            
            foreach (PublishedOperation operation in operations)
            {
                FillDataEntity(operation.DataEntity, operation.ReturnType.EntityId, operation.OldStorageReturnMembers);

                IList<IPublishedParameter> parameters = operation.Parameters;
                foreach (IPublishedParameter parameter in parameters)
                {
                    FillDataEntity(parameter.DataEntity, parameter.Type.EntityId, parameter.OldStorageMembers);
                }
            }
            IEnumerable<IPublishedRestServiceBase> restServices = ProjectUtil.GetDocuments<IPublishedRestServiceBase>(project, false, true);
            foreach (IPublishedRestServiceBase restService in restServices)
            {
                IList<IPublishedRestResource> resources = restService.Resources;
                foreach (IPublishedRestResource resource in resources)
                {
                    FillDataEntity(resource.DataEntity, resource.ReturnType.EntityId, resource.OldStorageReturnMembers);
                }
            }
        }
        
        private void FillDataEntity(IDataEntity dataEntity, EntityIdentifier entityId, IList<IDataMember> oldDataMembers)
        {
            // Each old member is added to the entity's children and its Container is pointed at
            // the entity. The old list is cleared only after the loop, since clearing it inside
            // the loop would change the list being iterated.
            dataEntity.EntityId = entityId;
            foreach (IDataMember oldDataMember in oldDataMembers)
            {
                dataEntity.ChildMembers.Add(oldDataMember);
                oldDataMember.Container = dataEntity;
                IDataAssociation dataAssociation = oldDataMember as IDataAssociation;
                if (dataAssociation != null)
                {
                    CopyEntityId(dataAssociation);
                }
            }
            oldDataMembers.Clear();
        }

        /// <summary>
        /// Sets the entity id from the old other-entity id for this association, then for every
        /// nested association child; attribute children are skipped by OfType.
        /// </summary>
        private void CopyEntityId(IDataAssociation dataAssociation)
        {
            dataAssociation.EntityId = dataAssociation.OldOtherEntityId;
            IEnumerable<IDataAssociation> dataAssociations = dataAssociation.ChildMembers.OfType<IDataAssociation>();
            foreach (IDataAssociation childDataAssociation in dataAssociations)
            {
                CopyEntityId(childDataAssociation);
            }
        }

    }
}
