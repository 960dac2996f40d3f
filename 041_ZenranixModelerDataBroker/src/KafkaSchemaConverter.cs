/*
 * Adds a local attribute named RemoteID to a consumed entity whose Kafka source has a remote id
 * attribute not yet created locally; otherwise, or when the factory gives no creator, nothing
 * changes.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.DataBroker
{
	public static class KafkaSchemaConverter
	{
		private const string ZENRANIX_ID_NAME_IN_CONSUMED_ENTITY = "RemoteID";

		public static void CreateZenranixIdAttribute(IEntity entity)
		{
			if (entity.Source is KafkaRemoteEntitySource source
				&& source.HasRemoteZenranixIdAttribute
				&& !source.HasLocalZenranixIdAttribute)
			{
				Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IExternalEntityCreatorFactory>().Create(entity)
					?.CreateAttribute(source.RemoteZenranixIdAttribute, entity, source, ZENRANIX_ID_NAME_IN_CONSUMED_ENTITY);
			}
		}
	}
}
