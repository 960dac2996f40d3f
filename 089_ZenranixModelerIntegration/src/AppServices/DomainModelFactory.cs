/*
 * Builds a new domain model in the connector module from an MSD domain model, adding its entities
 * before its associations, both with the same GUID base.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration.AppServices
{
	public static class DomainModelFactory
	{
		public static DomainModel CreateDomainModel(IModule connectorModule, MsdDomainModel msdDomainModel, string guidBase)
		{
			DomainModel domainModel = new DomainModel(connectorModule);

			MsdUtil.AddEntities(domainModel, msdDomainModel.Entities, guidBase);
			MsdUtil.AddAssociations(domainModel, msdDomainModel.Associations, guidBase);

			return domainModel;
		}
	}
}
