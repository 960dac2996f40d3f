/*
 * Builds the editing form for a consumed Kafka service: a summary header with a catalog link and
 * Update/Switch actions, a settings group that binds the broker URL, username and password to
 * constants, and an import button. The constructor copies the service's name, version, application
 * id, icon and environment type into a summary view model that the header control displays. Import
 * runs in a fixed order: choose a file and read the descriptor, parse its service feed, apply the
 * fields in one undoable step, then save the service. If either the read or the parse fails, the
 * import ends before the service is touched.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Integration.View.DataHub;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using ContractResult = Zenranix.Modeler.Utility.Result<Zenranix.Modeler.DataBroker.KafkaServiceDescriptor>;
using ContractResultParse = Zenranix.Modeler.Utility.Result<Zenranix.Modeler.DataBroker.ServiceFeed>;

namespace Zenranix.Modeler.DataBroker.View
{
	public class ConsumedKafkaServiceForm: DefaultControlSpec
	{
		private readonly IDialogs dialogs;

		private readonly IMetadataExporter metadataExporter;

		private readonly DataBroker.ConsumedKafkaService service;

		private readonly IBrokerServiceViews brokerServiceViews;

		private readonly IStorageUI storageUI;

		private readonly DataHubServiceSummaryViewModel dataHubServiceSummaryViewModel;

		public ConsumedKafkaServiceForm(IDialogs dialogs, IMetadataExporter metadataExporter, IIconManager iconManager, IPopupManager popupManager, IBrokerServiceViews brokerServiceViews, IStorageUI storageUI, DataBroker.ConsumedKafkaService service)
		{
			this.dialogs = dialogs;
			this.metadataExporter = metadataExporter;
			this.brokerServiceViews = brokerServiceViews;
			this.storageUI = storageUI;
			this.service = service;

			// The summary model is built once here, so the header's refresh callback must copy the
			// name and version across again when they change later.
			DataHubServiceSummaryModel dataHubServiceSummaryModel = new DataHubServiceSummaryModel(service.ServiceName, service.Version, service.ApplicationId, iconManager.GetIcon(service), service.EnvironmentType);
			dataHubServiceSummaryViewModel = new DataHubServiceSummaryViewModel(popupManager, dataHubServiceSummaryModel);
		}

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			CollectServiceHeader(grp);

			GroupBoxSpec settings = grp.AddGroupBox("Settings");
			// Each selector reads the identifier through Get and writes it through
			// UndoManager.PropDo, so every change can be undone. The label passed to
			// SelectConstant becomes the suffix of the suggested document name.
			settings.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "Broker Url", v => SelectConstant(v, "Url")).Get(() => service.BrokerUrlId).Set(v => UndoManager.PropDo(service, "broker url", () => service.BrokerUrlId = v));
			settings.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "Username", v => SelectConstant(v, "Username")).Get(() => service.BrokerUsernameId).Set(v => UndoManager.PropDo(service, "username", () => service.BrokerUsernameId = v));
			settings.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "Password", v => SelectConstant(v, "Password")).Get(() => service.BrokerPasswordId).Set(v => UndoManager.PropDo(service, "password", () => service.BrokerPasswordId = v));

			GroupBoxSpec importGroup = grp.AddGroupBox("Import Kafka Service");
			importGroup.AddButton("Import From File", ImportFromFile).Width(200);
		}

		private void CollectServiceHeader(IGroup grp)
		{
			TableSpec panel = grp.AddPanel().BackColor(ColorScheme.Background.Light).Margin(6).AddTable();
			// The second lambda runs on the created control. It copies the service's current name
			// and version into the view model and invalidates the control, so the header redraws
			// with values an import may have changed.
			panel.AddColumn(ColumnWidth.AutoExpand).AddPanel().AddUserControl(() => new DataHubServiceSummary { Model = dataHubServiceSummaryViewModel, Style = "DataHubServiceSummaryStyle"},
				control =>
				{
					dataHubServiceSummaryViewModel.Name = service.ServiceName;
					dataHubServiceSummaryViewModel.Version = service.Version;
					control.Invalidate();
				});

			// The link column is added only when CatalogUrl parses as an absolute URI; a relative
			// or unparsable value leaves the header without it.
			if (Uri.TryCreate(service.CatalogUrl, UriKind.Absolute, out Uri catalogUri))
			{
				panel.AddColumn(ColumnWidth.SizeToContent).AddPanel().AddLink(
					text: "View in Data Hub Catalog",
					url: catalogUri);
			}

			TableSpec versionPanel = panel.AddColumn(ColumnWidth.SizeToContent).AddPanel().Padding(5, 0, 0, 0).AddTable();
			versionPanel.AddSpacing();
			// Both actions open the same switch dialog. The button passes Update and its menu item
			// passes Switch.
			versionPanel.AddColumn(ColumnWidth.SizeToContent).AddButton("Update", () =>
			{
				brokerServiceViews.ShowSwitchDialog(service, ContractSwitchType.Update);
			}).WithMenuItems(new List<MenuItemModel> { new ActionMenuItemModel("Switch", () =>
				{
					brokerServiceViews.ShowSwitchDialog(service, ContractSwitchType.Switch);
				}) });
		}

		private void ImportFromFile()
		{
			ContractResult importContractResult = ImportMetadata();
			// A true return ends the import, so a failed file read never reaches the parser.
			if (importContractResult.ShowErrorDialog())
			{
				return;
			}

			KafkaServiceDescriptor kafkaServiceDescriptor = importContractResult.Value;
			ContractResultParse serviceFeedResult = ParseServiceFeed(kafkaServiceDescriptor);
			if (serviceFeedResult.ShowErrorDialog())
			{
				return;
			}

			// The whole parse result is passed along, and its Value is read only after the check
			// above has let it through.
			UpdateServiceFromDescriptor(kafkaServiceDescriptor, serviceFeedResult);
			// The save comes after the undo step, so the stored service holds every imported
			// field.
			service.Save(storageUI);
		}

		private void UpdateServiceFromDescriptor(KafkaServiceDescriptor kafkaServiceDescriptor, ContractResultParse serviceFeedResult)
		{
			// All seven assignments share one undo entry, so a single undo restores the service to
			// how it was before the import.
			UndoManager.Do(service, "Import Kafka Service Descriptor", () =>
			{
				service.ApplicationId = kafkaServiceDescriptor.ApplicationId;
				service.ServiceName = kafkaServiceDescriptor.ServiceName;
				service.Version = kafkaServiceDescriptor.Version;
				service.ServiceFeed = kafkaServiceDescriptor.ServiceFeed;
				service.Metadata = kafkaServiceDescriptor.Metadata;
				service.ParsedServiceFeed = serviceFeedResult.Value;
				service.EndpointId = kafkaServiceDescriptor.EndpointId;
			});
		}

		private ContractResultParse ParseServiceFeed(KafkaServiceDescriptor kafkaServiceDescriptor)
		{
			try
			{
				// Any exception from the parser becomes a failure that carries the problem
				// description for this service's name and the exception message.
				return Result.Success(ServiceFeedParser.Parse(kafkaServiceDescriptor.ServiceFeed));
			}
			catch (Exception e)
			{
				return Result.Failure<ServiceFeed>(ProblemDescriptions.CE5221__THERE_ISSUE_WITH_SERVICE_FEED_DEFINITION_SERVICE(service.Name).Message, e.Message);
			}
		}
		private ContractResult ImportMetadata()
		{
			Option<string> result = dialogs.OpenFile("Select file to import Kafka Service Description from", "Kafka Service Description|*.json");
			// Cancelling the file dialog yields a failure with a prompt message, which the caller
			// treats like any other import error.
			if (!result.HasValue)
			{
				return Result.Failure<KafkaServiceDescriptor>("Please select a file to import from.");
			}
			else
			{
				return metadataExporter.Import(result.Value);
			}
		}

		private SelectorResult<Constant> SelectConstant(Constant currentValue, string name)
		{
			// For example, a service named Orders and the label Url give the suggested name
			// Orders_Url.
			string documentName = $"{service.Name}_{name}";
			return CommonSelectors.SelectDocument(service, currentValue, true, documentName);
		}
	}
}
