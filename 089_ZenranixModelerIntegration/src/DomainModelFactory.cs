/*
 * Builds a domain model for the given module from its metadata-file form, adding all entities
 * first and then all associations, and passes guidBase to both steps.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using System;
namespace Zenranix.Modeler.Integration {
    public static class DomainModelFactory {
        public static DomainModel CreateDomainModel(IModule connectorModule, MsdDomainModel msdDomainModel, Guid guidBase) {
            var domainModel = new DomainModel(connectorModule);

            MsdUtil.AddEntities(domainModel, msdDomainModel.Entities, guidBase);
            MsdUtil.AddAssociations(domainModel, msdDomainModel.Associations, guidBase);

            return domainModel;
        }
    }
}
