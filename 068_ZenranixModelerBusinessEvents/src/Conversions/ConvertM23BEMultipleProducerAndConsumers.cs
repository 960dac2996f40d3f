/*
 * Replaces old published and consumed business event service documents in every source module with
 * BusinessEventService documents. A published service becomes a service with a definition whose
 * channels, messages and attributes are copied from the old tree, and each copied message also
 * adds a publish operation. A consumed service becomes a service whose Document is the old
 * contract, with one subscribe operation per old business event. ReplaceDocument removes each old
 * document from its container and adds the new one there.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.BusinessEvents.Model;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Conversions
{
	public class ConvertM23BEMultipleProducerAndConsumers : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertBEMultipleProducerAndConsumers"; }
		}

		public override void Convert(IProject project)
		{
			var modules = project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.Both).ToList();

			// Both queries are turned into lists before any document is replaced, so the removals
			// in ReplaceDocument happen after the search over the modules is finished.
			modules.SelectMany(m => m.GetDocuments<OldPublishedBusinessEventService>(true))
							.ToList().ForEach(doc => ReplaceDocument(doc, ConvertPublishedService(doc)));

			modules.SelectMany(m => m.GetDocuments<OldConsumedBusinessEventService>(true)).ToList()
					.ForEach(doc => ReplaceDocument(doc, ConvertConsumedService(doc)));
		}

		private static void ReplaceDocument(INamedDocument oldDoc, INamedDocument newDoc)
		{
			var container = oldDoc.Container;
			container.RemoveDocument(oldDoc);
			// A null result, from a consumed service without a contract, removes the old document
			// and puts nothing in its place.
			if (newDoc != null)
			{
				container.AddDocument(newDoc);
			}
		}

		private static BusinessEventService ConvertConsumedService(OldConsumedBusinessEventService oldService)
		{
			// A null or empty contract yields no service at all.
			if (string.IsNullOrEmpty(oldService.OldContract))
			{
				return null;
			}
			var service = new BusinessEventService(oldService.Container, oldService.Name) { Document = oldService.OldContract };

			service.OperationImplementations.AddRange(oldService.OldBusinessEvents.Select(i =>
			new ServiceOperation(service)
			{
				MessageName = i.OldEventName,
				Operation = "subscribe",
				EntityId = i.OldEntityId,
				MicroflowId = i.OldMicroflowId
			}));

			return service;
		}

		private static BusinessEventService ConvertPublishedService(OldPublishedBusinessEventService oldService)
		{
			var service = new BusinessEventService(oldService.Container, oldService.Name);
			service.Definition = new BusinessEventDefinition(service)
			{
				ServiceName = oldService.OldServiceName,
				EventNamePrefix = oldService.OldEventNamePrefix,
				Description = oldService.OldDescription,
				Summary = oldService.OldSummary
			};

			// Channels without messages are dropped.
			service.Definition.Channels.AddRange(oldService.OldChannels.Where(i => i.OldMessages.Any())
				.Select(oldChannel => ConvertChannel(oldChannel, service, service.Definition)));
			return service;
		}

		private static Channel ConvertChannel(OldPublishedChannel oldChannel, BusinessEventService service, BusinessEventDefinition definition)
		{
			// The old channel id is used as the name, and the old channel name only when the id is
			// null; an empty id is kept as it is.
			var channel = new Channel(definition)
			{
				ChannelName = oldChannel.OldChannelId ?? oldChannel.OldChannelName,
				Description = oldChannel.OldDescription
			};

			channel.Messages.AddRange(oldChannel.OldMessages.Select(oldMessage => ConvertMessage(oldMessage, channel, service)));
			return channel;
		}

		private static string ConcatDescAndSummary(string desc, string summary)
		{
			// Example: "A" and "B" give "A\nB"; if either one is null or empty, the other is
			// returned unchanged.
			if (string.IsNullOrEmpty(desc)) return summary;
			return string.IsNullOrEmpty(summary) ? desc : desc + "\n" + summary;
		}

		private static Message ConvertMessage(OldPublishedMessage oldMessage, Channel channel, BusinessEventService service)
		{
			var message = new Message(channel)
			{
				CanSubscribe = true,
				CanPublish = false,
				MessageName = oldMessage.OldEventName,
				Description = ConcatDescAndSummary(oldMessage.OldDescription, oldMessage.OldSummary)
			};

			message.Attributes.AddRange(oldMessage.OldAttributes.Select(attribute => new MessageAttribute(message)
			{
				AttributeName = attribute.OldExposedName,
				Description = attribute.OldDescription,
				AttributeType = attribute.OldAttributeType
			}));
			// Each message also adds a publish operation with the same name to the service, so the
			// definition and the implementations stay in step.
			service.OperationImplementations.Add(new ServiceOperation(service) { MessageName = message.MessageName, Operation = "publish", EntityId = oldMessage.OldEntityId });

			return message;
		}
	}
}
