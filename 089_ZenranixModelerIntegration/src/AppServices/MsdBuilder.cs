/*
 * Turns a published versioned service into the parts of an Msd. BuildMetadata maps each operation
 * to an MsdMicroflow, BuildDomainModel walks the entities reachable from operation parameters and
 * return values, and BuildWsdl stores the text it is given. Each Build method writes its part into
 * the Msd passed to the constructor and returns that part, so one builder fills one Msd across the
 * three calls, in any order. Entity collection recurses through generalizations and through
 * association child members, and one build shares a single entity dictionary and a single
 * association list.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.Utils;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.AppServices
{
    public class MsdBuilder
    {
        /// <summary>
        /// The shared target; each Build call overwrites its own part on it.
        /// </summary>
        private readonly Msd msd;

        public MsdBuilder(Msd msd)
        {
            this.msd = msd;
        }

        public MsdMetadata BuildMetadata(VersionedService versionedService)
        {
            var microflows = new List<MsdMicroflow>();
            foreach (var publishedOperation in versionedService.Operations)
            {
                var parameters = new List<MsdMicroflowParameter>();
                foreach (var publishedParameter in publishedOperation.Parameters)
                {
                    var parameterSystemEntityType = publishedParameter.Parameter.Type.ToSystemEntityType(publishedParameter);
                    var parameter = new MsdMicroflowParameter(publishedParameter.ElementName, publishedParameter.Parameter.Type.ToString(false), parameterSystemEntityType.ToString());
                    parameters.Add(parameter);
                }
                
                var returnTypeSystemEntityType = publishedOperation.ReturnType.ToSystemEntityType(publishedOperation);
                var microflow = new MsdMicroflow(parameters, publishedOperation.Name, publishedOperation.Documentation, publishedOperation.ReturnType.ToString(false), returnTypeSystemEntityType.ToString());
                microflow.Caption = publishedOperation.Caption;
                microflow.ImageBase64 = ImageUtil.ToImageBase64(publishedOperation.ImageId, publishedOperation);
                microflow.Description = publishedOperation.Description;

                microflows.Add(microflow);
            }

            var metadata = new MsdMetadata();
            metadata.Name = versionedService.Container.Name;
            metadata.Caption = versionedService.Caption;
            // A missing image and the default box-plus image both give an empty string, so only
            // other images are embedded as Base64.
            if (versionedService.ImageId == null || versionedService.ImageId.Equals(SystemModule.BoxPlusImage)){
                metadata.ImageBase64 = string.Empty;
            }
            else{
                metadata.ImageBase64 = ImageUtil.ToImageBase64(versionedService.ImageId, versionedService);
            }
            metadata.Description = versionedService.Description;
            metadata.Documentation = versionedService.Documentation;
            metadata.Version = versionedService.VersionNumber;
            metadata.ServiceGuid = versionedService.Container.ID.ToString();
            metadata.VersionGuid = versionedService.ID.ToString();
            metadata.SupportedProtocols = PublishedServiceBase.SupportedProtocols;
            metadata.Microflows = microflows;
            metadata.InstanceGuid = string.Empty;
            metadata.HeaderAuthentication = versionedService.HeaderAuthentication.ToString();
            // The "R" format gives the RFC 1123 pattern, and the time comes from TimeProvider, so
            // a substituted clock controls it.
            metadata.PublishDateTime = TimeProvider.Instance.CurrentDateTime.ToString("R");

            msd.Metadata = metadata;
            return msd.Metadata;
        }

        public MsdDomainModel BuildDomainModel(VersionedService versionedService)
        {
            var msdEntities = new MsdDomainModel();
            var associationList = new List<IAssociation>();
            // Keyed by entity so each entity appears once; its value is the attribute list chosen
            // at its first visit.
            var entityDictionary = new Dictionary<IEntity, List<IAttr>>();
            foreach (PublishedOperation operation in versionedService.Operations)
            {
                foreach (PublishedParameter parameter in operation.Parameters)
                {
                    // Only object and list types reference entities; other parameters add nothing
                    // to the domain model.
                    if (parameter.DataType.IsObjectOrList)
                    {
                        AddEntity(parameter.DataType.Entity, parameter.Members, entityDictionary, associationList);
                    }
                }

                if (operation.ReturnType.IsObjectOrList)
                {
                    AddEntity(operation.ReturnType.Entity, operation.ReturnMembers, entityDictionary, associationList);
                }
            }

            msdEntities.Entities = entityDictionary.Select(e => new MsdEntity(e.Key, e.Value)).ToList();
            msdEntities.Associations = associationList.Select(a => new MsdAssociation(a)).ToList();
            msd.DomainModel = msdEntities;
            return msd.DomainModel;
        }

        public void BuildWsdl(string wsdlString)
        {
            msd.WsdlString = wsdlString;
        }

        private void AddEntity(IEntity entity, IList<DataMember> dataMembers, Dictionary<IEntity, List<IAttr>> entities, List<IAssociation> associations)
        {
            // System entities are left out, and so is everything reached only through them.
            if (entity.IsSystemEntity())
            {
                return;
            }
            var dataAttributes = dataMembers.OfType<DataAttribute>();
            // Later visits of an entity keep the first attribute selection, while associations are
            // still gathered on every visit. Example: a first parameter exposing attribute A and a
            // second exposing B give the entity only A.
            if (!entities.ContainsKey(entity))
            {
                List<IAttr> allAttributes = dataAttributes.Select(da => da.Attribute).ToList();
                var attributesOfEntity = entity.GetAttributes(false, true, false);
                // Keeps the entity's attributes that some data member refers to, compared by
                // reference, in the order GetAttributes returns them: attributes A, B, C with
                // members for C and A give A, C.
                entities[entity] = attributesOfEntity.Where(a => allAttributes.Any(attr => attr == a)).ToList();
 
            }
            AddAssociations(entity, dataMembers, entities, associations);
            
            if (entity.HasGeneralization)
            {
                // The same member list is matched against the generalization, so its attributes
                // named by those members get an entry of their own.
                AddEntity(entity.Generalization, dataMembers, entities, associations);
            }
        }

        private void AddAssociations(IEntity entity, IEnumerable<DataMember> dataMembers, Dictionary<IEntity, List<IAttr>> entities, List<IAssociation> associations)
        {
            IEnumerable<DataAssociation> dataAssociations = dataMembers.OfType<DataAssociation>();
            foreach (DataAssociation dataAssociation in dataAssociations)
            {
                // OtherSide can yield null, for example when this entity is a generalization that
                // is not an end of the association; then only the association itself is recorded.
                var entityOnOtherSide = dataAssociation.Association.OtherSide(entity);
                if (entityOnOtherSide != null)
                {
                    // Child members describe what is exposed on the other entity, so each
                    // recursion descends one level of the member tree.
                    AddEntity(entityOnOtherSide, dataAssociation.ChildMembers, entities, associations);
                }

                // The Contains check keeps each association once across all operations.
                if (!associations.Contains(dataAssociation.Association))
                {
                    associations.Add(dataAssociation.Association);
                }
            }
        }
    }
}
