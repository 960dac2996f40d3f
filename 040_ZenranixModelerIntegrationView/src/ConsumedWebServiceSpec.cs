/*
 * Builds the editor panel for an imported web service: its WSDL source with edit and view buttons,
 * a grid of its services, a tree of operations with documentation for the selected one, and an
 * MTOM setting. The constructor and every WSDL change rebuild the operation tree nodes from the
 * service's WSDL description. CollectControls keeps the UI control it receives, so later edits can
 * call RebuildContents to lay the panel out again from current state. Each model change goes
 * through UndoManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using static Zenranix.Modeler.Common.CommonSelectors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	public class ConsumedWebServiceSpec : DefaultControlSpec
	{
		private IIconManager iconManager;
		private IImportedWebService service;
		private IWsdlCompiler wsdlCompiler;
		private IDialogManager dialogManager;
		private IDialogs dialogs;
		private IAskForCredentialsFactory askForCredentialsFactory;

		/// <summary>
		/// Operation chosen in the tree; CollectControls reads it only while building, to decide
		/// whether to show a documentation panel.
		/// </summary>
		private WsdlTreeElement selectedElement;
		private IUIFrameworkControl uiControl;
		
		/// <summary>
		/// Tree nodes derived from the WSDL description; must be rebuilt whenever the description
		/// changes or the tree shows stale operations.
		/// </summary>
		private List<Utility.Trees.Node<WsdlTreeElement>> nodes;

		public ConsumedWebServiceSpec(IImportedWebService service, IIconManager iconManager, IWsdlCompiler wsdlCompiler, IDialogManager dialogManager, IDialogs dialogs, IAskForCredentialsFactory askForCredentialsFactory)
		{
			this.iconManager = iconManager;
			this.service = service;
			this.wsdlCompiler = wsdlCompiler;
			this.dialogManager = dialogManager;
			this.dialogs = dialogs;
			this.askForCredentialsFactory = askForCredentialsFactory;

			RefreshNodes();
		}

		/// <summary>
		/// Every node starts expanded, so all operations are visible without clicking open each
		/// service.
		/// </summary>
		private void RefreshNodes()
		{
			nodes = new WsdlTreeModel(iconManager, service.GetProject(), service.WsdlDescription).GetNodes().ToList();
			foreach (var node in nodes)
			{
				node.InitiallyExpanded = true;
			}
		}

		public override int ControlMargin => 120;

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			// Kept so ChooseWsdlSource and SelectLocationConstant can rebuild the panel; both run
			// only from controls created here, so it is set by then.
			uiControl = control;
			var table = grp.AddTable().AddColumn(ColumnWidth.Absolute(1000));

			var group = table.AddGroupBox("WSDL Source").AddTable();

			group.AddColumn(ColumnWidth.AutoExpand).AddTextBox("WSDL Source").ShowLabel(false).Get(() => service.WsdlUrl);
			group.AddColumn(ColumnWidth.Spacing);
			group.AddColumn(ColumnWidth.SizeToContent).AddButton("E&dit...", ChooseWsdlSource); //for legacy shortcut key reasons, it is not 'Change...'
			group.AddColumn(ColumnWidth.Spacing);
			group.AddColumn(ColumnWidth.SizeToContent).AddButton("&Show...", () =>
			{
				dialogManager.ShowEtoDialog(ShowWsdl.ContentsDialog(service.WsdlDescription));
			}).Enabled(service.WsdlDescription != null);

			// With no WSDL description the grid is empty and not editable, so its Change constant
			// buttons cannot be used.
			table.AddGroupBox("Services").AddGrid("Services", GetServices, InitServicesGrid, 100).ShowLabel(false).Editable(service.WsdlDescription != null);
			var anyService = GetServices();

			// The operations section is left out entirely when there are no services.
			if (anyService.Any())
			{
				var operationsGroup = table.AddGroupBox("Operations").AddTable();

				operationsGroup.AddColumn(ColumnWidth.Absolute(300)).AddTree<WsdlTreeElement, IconsAndLabelTreeItemViewModel>("Operations", () => new[] { new IconsAndLabelTreeColumn() }, () => nodes).Get(() => selectedElement).Set(v => selectedElement = v).Resizable(true);
				operationsGroup.AddColumn(ColumnWidth.Spacing);
				var docColumn = operationsGroup.AddColumn(ColumnWidth.AutoExpand);
				// Only operation elements get documentation; any other selection leaves the right
				// column empty.
				if (selectedElement is OperationWsdlTreeElement operationElement)
				{
					OperationDocumentationFormPart.CollectControls(docColumn.AddPanel().AutoScroll(true, 248).BackColor(ColorScheme.Background.Light), operationElement.OperationInfo);
				}
			}

			table.AddGroupBox("Advanced Settings").AddCheckBox("Send binary data as attachment (MTOM)").Get(() => service.UseMtom).Set(v =>
			{
				UndoManager.PropDo(service, "Send binary data as attachment (MTOM)", () => service.UseMtom = v);
			});
		}


		private void ChooseWsdlSource()
		{
			var spec = new WsdlSourceSelector(service, wsdlCompiler, dialogManager, dialogs, askForCredentialsFactory);

			// A cancelled dialog changes nothing and skips the rebuild.
			if (spec.ShowEtoDialogInTransaction(service, "Change WSDL"))
			{
				// URL and description are set in one undo step so undo restores them as a pair.
				UndoManager.PropDo(service, "WSDL", delegate
				{
					service.WsdlUrl = spec.CurrentWsdlUrl;
					service.WsdlDescription = spec.CurrentWsdlDescription;
				});
				// Nodes are refreshed before RebuildContents, because the rebuilt tree reads the
				// nodes list.
				RefreshNodes();
				uiControl.RebuildContents();
			}
		}

		private IEnumerable<IServiceInfo> GetServices()
		{
			// A missing description yields an empty sequence instead of null, so callers can use
			// Any() and the grid can bind safely.
			return service.WsdlDescription == null ? Enumerable.Empty<IServiceInfo>() : service.WsdlDescription.Services;
		}

		private void InitServicesGrid(IEtoGridConfig<IServiceInfo> config)
		{
			config.AddTextColumn("Name",        10, si => si.Name);
			config.AddTextColumn("Port",        10, si => si.PortName);
			config.AddTextColumn("Location",    10, si => si.Location);
			config.AddTextColumn("Location constant", 10, si => si.LocationConstantId.NoneOrToString());

			config.AddButtonColumn(string.Empty, 7, _ => "Change constant...", SelectLocationConstant);
		}

		private void SelectLocationConstant(IServiceInfo serviceInfo)
		{
			var currentValue = serviceInfo.LocationConstant;
			// The suggested constant name joins the service name and "Location", e.g.
			// "BillingLocation" for a service named "Billing"; the callback types the constant as
			// a string whose default is the service's current location, then returns true.
			var constantResult = SelectDocument<Constants.Constant>(serviceInfo, (Constant)currentValue, true, serviceInfo.Name + "Location", delegate (Constant constant)
			{
				constant.DataType = DataType.String;
				constant.DefaultValue = serviceInfo.Location;
				return true;
			});

			// No value means the selection was cancelled; the service keeps its old constant.
			if (constantResult.HasValue)
			{
				UndoManager.Do(serviceInfo, "change location constant", () => serviceInfo.LocationConstant = constantResult.Value);
				uiControl.RebuildContents();
			}
		}
	}
}
