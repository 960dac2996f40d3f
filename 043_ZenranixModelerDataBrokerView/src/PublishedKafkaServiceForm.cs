/*
 * Builds the editing control for a published Kafka service out of four group boxes, added in this
 * order: general, connection, export and resources. The general fields are read-only text boxes
 * with Edit buttons that open a TextEditorForm. The connection fields select constants through
 * SelectConstant. Every property change made here goes through UndoManager.PropDo with a short
 * label, so each edit becomes a named undoable step. The export button writes the service through
 * IMetadataExporter to a JSON file the user picks.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DataBroker.View
{
    public class PublishedKafkaServiceForm : DefaultControlSpec
    {
        private readonly PublishedKafkaService service;
        private readonly IMetadataExporter metadataExporter;
        private readonly IDialogs dialogs;

        public PublishedKafkaServiceForm(IDialogs dialogs, IMetadataExporter metadataExporter, PublishedKafkaService service)
        {
            this.dialogs = dialogs;
            this.metadataExporter = metadataExporter;
            this.service = service;
        }

        /// <summary>
        /// The call order sets the order in which the four group boxes are added to grp.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            CollectGeneralGroup(grp);
            CollectConnectionGroup(grp);
            CollectMetadataGroup(grp);
            CollectResourceGroup(grp);
        }

        private void CollectGeneralGroup(IGroup grp)
        {
            var generalGrp = grp.AddGroupBox("General");

            // These text boxes only have getters; changes happen only through the Edit button
            // handlers.
            generalGrp.AddTextBoxAndButton("&Service name", "&Edit...", EditServiceName).Get(() => service.ServiceName);
            generalGrp.AddTextBoxAndButton("&Version", "&Edit...", EditVersion).Get(() => service.Version);
        }

        private void EditServiceName()
        {
            // The name editor validates input with PublishedKafkaService.ValidateServiceName,
            // while EditVersion passes no validator.
            var textForm = new TextEditorForm("Service name", service.ServiceName, n => PublishedKafkaService.ValidateServiceName(n).ToResult());
            if (textForm.ShowEtoDialog())
            {
                // The new name is applied only when the dialog is confirmed, and it is wrapped in
                // PropDo under the label "service name".
                UndoManager.PropDo(service, "service name", () => service.ServiceName = textForm.Value);
            }
        }

        private void EditVersion()
        {
            var textForm = new TextEditorForm("Version", service.Version);
            if (textForm.ShowEtoDialog())
            {
                UndoManager.PropDo(service, "version", () => service.Version = textForm.Value);
            }
        }
        private void CollectMetadataGroup(IGroup grp)
        {
            grp.AddGroupBox("Export Kafka Service")
                .AddButton("Export To File", () => ExportKafkaService())
                .Width(200);
        }

        private void CollectConnectionGroup(IGroup grp)
        {
            var connectionGroup = grp.AddGroupBox("Connection");
            // The three selectors store ConstantIdentifier values and differ only in the suffix
            // given to SelectConstant and in the undo label.
            connectionGroup.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "Broker Url",
                v => SelectConstant(v, "Url"))
                .Get(() => service.BrokerUrlId)
                .Set(v => UndoManager.PropDo(service, "broker Url", () => service.BrokerUrlId = v));

            connectionGroup.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "Username",
                v => SelectConstant(v, "Username"))
                .Get(() => service.BrokerUsernameId)
                .Set(v => UndoManager.PropDo(service, "username", () => service.BrokerUsernameId = v));

            connectionGroup.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "Password",
                    v => SelectConstant(v, "Password"))
                    .Get(() => service.BrokerPasswordId)
                    .Set(v => UndoManager.PropDo(service, "password", () => service.BrokerPasswordId = v));
        }

        private void CollectResourceGroup(IGroup grp)
        {
            var grpResources = grp.AddGroupBox("Resources");
            // The grid helper receives dialogs and the service, and its Init method configures the
            // resources grid.
            var resourcesGrid = new PublishedKafkaServiceResourcesGrid(dialogs, service);

            grpResources.AddGrid("Resources", () => service.Resources, resourcesGrid.Init, 200).Resizable();
        }

        private void ExportKafkaService()
        {
            // For a project "Shop", service name "Orders" and version "1.0", the suggested file
            // name is "Shop-Orders-1.0.json".
            var initialFileName = $"{service.GetProject().Name}-{service.ServiceName}-{service.Version}.json";
            var path = Dialogs.SaveFile("Select file to export Kafka Service Description to", "Kafka Service Description|*.json", initialFileName);
            // A null or empty path is treated as a cancelled save, and nothing is exported.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            // The export result goes to ShowErrorDialog, so a failure is reported to the user
            // instead of ending the click silently.
            metadataExporter.Export(service, path).ShowErrorDialog();
        }

        private SelectorResult<Constant> SelectConstant(Constant currentValue, string name)
        {
            // The suggested constant name joins the service name and field, for example
            // "Orders_Url".
            var suggestion = service.Name + "_" + name;
            // The suggestion is built from service.Name, which is read separately from the
            // ServiceName shown in the general group.
            return CommonSelectors.SelectDocument(service, currentValue, suggestedName: suggestion);
        }
    }
}
