/*
 * Broker plugin that defines the shared Services category. When the EnableBroker command-line
 * option was given, it adds an "Expose as Kafka resource..." action to entity views. The action
 * checks that the entity has attributes, then asks the user to pick a published Kafka service from
 * the container three levels above the entity. It adds a new resource for the entity to that
 * service inside a named document update, then opens the service with focus on the new resource.
 */
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.DataBroker.View
{
     [Service]
    public class KafkaPlugin : GuiPluginBase
    {
        /// <summary>
        /// Shared by the consumed and published Kafka document type views as their Category.
        /// </summary>
        public static readonly INamedDocumentCategory SERVICES = new NamedDocumentCategory("Services", 104f);

        private readonly GlobalTaskRegistry globalTaskRegistry;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IDialogs dialogs;
        private readonly bool isBrokerEnabled;

        public KafkaPlugin(IUpdaterFactory updaterFactory, GlobalTaskRegistry globalTaskRegistry,
            IOptionProvider optionProvider, IDialogs dialogs)
        {
            this.updaterFactory = updaterFactory;
            this.globalTaskRegistry = globalTaskRegistry;
            this.dialogs = dialogs;

            // The option is read once here, and Init relies on this stored value.
            isBrokerEnabled = optionProvider.Options.IsOptionSpecified<EnableBroker>();
        }

        public override void Init()
        {
            if (isBrokerEnabled)
            {
                this.globalTaskRegistry.RegisterType<EntityView>((entityView, registry) =>
                {
                    // The lambda reads entityView.Element only when the action runs, so it acts on
                    // the entity shown at that moment.
                    registry.RegisterAction("Expose as Kafka resource...", () => ExposeKafkaResource(entityView.Element));
                });
            }
        }

        private void ExposeKafkaResource(IEntity entity)
        {
            if (!GuardEntityHasAttributes(entity))
            {
                return;
            }

            var selectedService = CommonSelectors
                .SelectDocument<PublishedKafkaService>(entity.Container.Container.Container, null);
            // A selection that yields no value ends the action without changes.
            if (!selectedService.HasValue)
            {
                return;
            }

            var publishedKafkaService = selectedService.Value
                .ThrowIfNull();

            // Assigned inside the update lambda and read afterwards as the focus target. This
            // depends on UpdateDocument having run the lambda before it returns; otherwise the
            // focus target would be null.
            PublishedKafkaResource publishedKafkaResource = null;
            updaterFactory
                .Create(entity.GetProject())
                .UpdateDocument(publishedKafkaService, "add resource",
                    () =>
                    {
                        publishedKafkaResource = new PublishedKafkaResource(publishedKafkaService, entity);
                        publishedKafkaService.Resources.Add(publishedKafkaResource);
                    });

            DocumentUtil.Edit(publishedKafkaService, new FocusInfo(publishedKafkaResource, true));
        }

        private bool GuardEntityHasAttributes(IEntity entity)
        {
            // Count() < 1 is the empty case. The message names the entity by its full name, and
            // returning false means no service is selected and no resource is created.
            if (entity.Attributes.Count() < 1)
            {
                var message = "" +
                              $"The domain model entity: '{entity.Identifier.FullName}' does not have any attributes. " +
                              "To publish the entity as a Kafka Resource, please add attributes first.";
                dialogs.Info(message);

                return false;
            }

            return true;
        }
    }
}
