/*
 * Pairs a consumed Kafka service with the form built for it from the supplied services. For the
 * property grid, it supplies a type descriptor built from that form and the service.
 */
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker.View
{
    public class ConsumedKafkaServiceView : ICustomPropertiesProvider
    {
        private readonly ConsumedKafkaService service;
        /// <summary>
        /// Created once in the constructor; each call to GetCustomProperties passes this same form
        /// instance.
        /// </summary>
        public ConsumedKafkaServiceForm Form { get; }

        public ConsumedKafkaServiceView(IDialogs dialogs, IMetadataExporter metadataExporter, IIconManager iconManager, IPopupManager popupManager, IBrokerServiceViews brokerServiceViews, IStorageUI storageUI, ConsumedKafkaService service)
        {
            this.service = service;
            Form = new ConsumedKafkaServiceForm(dialogs, metadataExporter, iconManager, popupManager, brokerServiceViews, storageUI, service);
        }

        public ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(Form, service);
        }
    }
}
