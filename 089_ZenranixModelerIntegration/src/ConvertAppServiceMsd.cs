/*
 * Moves consumed and published app service data from old serialized string properties into parsed
 * Msd objects. For each consumed app service it gathers the old metadata, WSDL, domain model and
 * enumeration strings into a map keyed by file name, lets MsdLoader.Parse build an Msd for the
 * stored version, and sets it on the service. For published services it deserializes the old
 * contract JSON of each versioned service, operation parameter and data member, assigns the result
 * and calls MsdLoader.SetContainers on the owner. Each changed document is then passed to FixIDs.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    public class ConvertAppServiceMsd : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertAppServiceMsd"; }
        }

        public override void Convert(IProject project)
        {
            List<ConsumedAppService> appServices = ProjectUtil.GetDocuments<ConsumedAppService>(project, false, true).ToList();
            foreach (ConsumedAppService appService in appServices)
            {
                // The keys are file names that MsdLoader.Parse receives together with the old
                // version number.
                var files = new Dictionary<string, string>();
                files["metadata.json"] = appService.OldMetadataAsJsonString;
                files["wsdl.wsdl"] = appService.OldWsdlString;
                // Version 0 services with no stored WSDL string fall back to the contents of the
                // first WSDL entry of the old description; First throws if there are no entries.
                if (appService.OldMsdVersion == 0 && string.IsNullOrEmpty(appService.OldWsdlString))
                {
                    files["wsdl.wsdl"] = appService.OldWsdlDescription.WsdlEntries.First().Contents;
                }
                // Which optional files are added depends on the old version: version 0 gets only
                // metadata and WSDL, version 1 adds the domain model, and version 2 and above add
                // enumerations too. For example, version 1 gives three entries.
                if (appService.OldMsdVersion > 0)
                {
                    files["domainmodel.json"] = appService.OldDomainModelAsJsonString;
                }
                if (appService.OldMsdVersion > 1)
                {
                    files["enumerations.json"] = appService.OldEnumerationsAsJsonString;
                }
                Msd msd = MsdLoader.Parse(appService, appService.OldMsdVersion, files);

                appService.SetMsd(msd);
                FixIDs(appService);
            }
            
            IEnumerable<IPublishedServiceBase> results = ProjectUtil.GetDocuments<IPublishedServiceBase>(project, false, true);
            var services = results.ToList();
            foreach (IPublishedServiceBase service in services)
            {
                foreach (VersionedService versionedService in service.VersionedServices)
                {
                    // When deserialization returns null, the enumerations are left as they are;
                    // otherwise the new value is assigned before SetContainers is called on the
                    // versioned service.
                    MsdEnumerationContainer enumerationContainer = SerializationHelper.Deserialize<MsdEnumerationContainer>(versionedService.OldEnumerationsByContractJsonString);
                    if (enumerationContainer != null)
                    {
                        versionedService.EnumerationsByContract = enumerationContainer;
                        MsdLoader.SetContainers(versionedService);
                    }
                    foreach (PublishedOperation operation in versionedService.Operations)
                    {
                        // Return members and each parameter's members go through
                        // ConvertDataMember, which recurses into association children.
                        foreach (IDataMember dataMember in operation.OldStorageReturnMembers)
                        {
                            ConvertDataMember(dataMember);
                        }
                        IList<IPublishedParameter> parameters = operation.Parameters;
                        foreach (IPublishedParameter parameter in parameters)
                        {
                            var microflowParameter = SerializationHelper.Deserialize<MsdMicroflowParameter>(parameter.OldParameterByContractJsonString);
                            if (microflowParameter != null)
                            {
                                parameter.ParameterByContract = microflowParameter;
                                MsdLoader.SetContainers(parameter);
                            }
                            foreach (IDataMember dataMember in parameter.OldStorageMembers)
                            {
                                ConvertDataMember(dataMember);
                            }                            
                        }
                    }
                }
                FixIDs(service);
            }           
        }

        /// <summary>
        /// Handles a data member by its runtime type. An attribute gets its contract attribute from
        /// JSON and stops there. An association gets its contract association and then recurses
        /// into every child member. Any other member type is left unchanged.
        /// </summary>
        private void ConvertDataMember(IDataMember dataMember)
        {            
            var attribute = dataMember as IDataAttribute;
            if (attribute != null)
            {
                var msdAttribute = SerializationHelper.Deserialize<MsdAttribute>(attribute.OldAttributeByContractJsonString);
                if (msdAttribute != null)
                {
                    attribute.AttributeByContract = msdAttribute;
                    MsdLoader.SetContainers(attribute);
                }
                return;
            }
            var dataAssociation = dataMember as IDataAssociation;
            if (dataAssociation != null)
            {
                var msdAssociation = SerializationHelper.Deserialize<MsdAssociation>(dataAssociation.OldAssociationByContractJsonString);
                if (msdAssociation != null)
                {
                    dataAssociation.AssociationByContract = msdAssociation;
                    MsdLoader.SetContainers(dataAssociation);
                }
                IList<IDataMember> childMembers = dataAssociation.ChildMembers;
                foreach (IDataMember childMember in childMembers)
                {
                    ConvertDataMember(childMember);
                }
            }
        }
        
    }
}
