/*
 * Builds the modal properties editor for an imported web service. The General tab has a WSDL
 * source selector, a services grid, an operations tree with an HTML detail pane, and an MTOM
 * checkbox. A Documentation tab edits the service's documentation text. The grid and the tree both
 * read the WSDL description held by the WsdlSourceSelector. Selecting a tree node stores the
 * operation and redraws the browser pane. On commit, the selector validates first, and only then
 * are its URL and description copied back onto the service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Integration.View
{
    internal class ImportedWebServiceEditor : DefaultModalPropertiesSpec
	{
		private readonly IIconManager iconManager;
		private readonly IImportedWebService importedWebService;
		private readonly WsdlSourceSelector wsdlSourceSelector;

		private IOperationInfo selectedOperation;
		private IUIFrameworkControl uiControl;

		/// <summary>
		/// Lazy, so a browser is created only when the operation pane is actually built or updated.
		/// </summary>
		private readonly Lazy<WebBrowser> webBrowser = new Lazy<WebBrowser>(() => new WebBrowser());

		public ImportedWebServiceEditor(IImportedWebService importedWebService, IIconManager iconManager, IWsdlCompiler wsdlCompiler)
		{
			this.iconManager = iconManager;
			this.importedWebService = importedWebService;
			this.wsdlSourceSelector = new WsdlSourceSelector(this.importedWebService, wsdlCompiler);
		}

		private IWsdlDescription CurrentWsdlDescription
		{
			get
			{
				return this.wsdlSourceSelector.CurrentWsdlDescription;
			}
		}

		public override int ControlMargin
		{
			get
			{
				return 120;
			}
		}

		public override void CollectControls(IGroup form, IUIFrameworkControl control)
		{
			// Kept so that SelectLocationConstant can rebuild the form after a constant changes.
			this.uiControl = control;

			var tabControl = form.AddTabControl();

			var general = tabControl.AddTabPage("General", false);
			
			tabControl.AddTabPage("Documentation", false)
				.AddMultilineTextBox("Documentation", 5, null, false, true)
				.Get(() => ((IDocumentedObject)importedWebService).Documentation)
				.Set(v => ((IDocumentedObject)importedWebService).Documentation = v)
				.Resizable(true)
				.ShowLabel(false);
			
			var wsdlSourceGroupBox = general.AddGroupBox("WSDL Source");
			this.wsdlSourceSelector.CollectControls(wsdlSourceGroupBox);
			
			var services = general.AddGroupBox("Services");

			services
				.AddGrid("Services", GetServices, InitServicesGrid, 100)
				.Editable(CurrentWsdlDescription != null)
				.ShowLabel(false);
  
			// The operations tree and browser are added only when the current description has
			// services. With no description, GetServices yields an empty sequence and the table is
			// skipped.
			if (GetServices().Any())
			{
				var table = general.AddTable();
				table
					.AddColumn(300, true)
					.AddGroupBox("Operations")
					.AddUserControl(() => CreateTree(control), UpdateTree, null, 180)
					.Resizable(true);

				table.AddSpacing();

				table
					.AddColumn(10, false)
					.AddGroupBox("Operation Information")
					.AddUserControl(() => webBrowser.Value, _ => UpdateWebBrowser(), null, 180)
					.Resizable(true);
			}

			var advancedGroupBox = general.AddGroupBox("Advanced Settings");
			advancedGroupBox
				.AddCheckBox("Send binary data as attachment (MTOM)")
				.Get(() => importedWebService.UseMtom)
				.Set(v => importedWebService.UseMtom = v);
		}

		private IEnumerable<IServiceInfo> GetServices()
		{
     		if (this.CurrentWsdlDescription == null)
			{
				return Enumerable.Empty<IServiceInfo>();
			}

			return this.CurrentWsdlDescription.Services;
		}

		private void InitServicesGrid(IEtoGridConfig<IServiceInfo> config)
		{
			config.AddTextColumn("Name", 10, p => p.Name);
			config.AddTextColumn("Port", 10, p => p.PortName);
  			config.AddTextColumn("Location", 10, p => p.Location);
			config.AddTextColumn("Location constant", 10, p => p.LocationConstantId.NoneOrToString());
			config.AddButtonColumn("", 7, _ => "Change constant...", SelectLocationConstant);
		}

		private void UpdateWebBrowser()
		{
			if (this.selectedOperation != null)
			{
				var operationHtmlBuilder = new OperationHtmlBuilder();
				string documentText = operationHtmlBuilder.GetHtmlDescription(this.selectedOperation);
				// Skips the assignment when the HTML is unchanged, so identical content is not
				// reloaded.
				if (this.webBrowser.Value.DocumentText != documentText)
				{
					this.webBrowser.Value.DocumentText = documentText;
				}
			}
			else
			{
				// With no operation selected, the pane is blanked instead of keeping the previous
				// operation's HTML.
				this.webBrowser.Value.Navigate("about:blank");
			}
		}

		private Tree CreateTree(IUIFrameworkControl control)
		{
       		var tree = new Tree
       		{
				ShowFilter = false,
				ShowExpandCollapseButtons = false
       		};
            tree.SelectionChanged += o => this.OnTreeSelectionChanged(o, control);
			return tree;
        }

		private void OnTreeSelectionChanged(object selectedObject, IUIFrameworkControl control)
		{
			// Nodes that are not an OperationInfo, for example service nodes, become null, which
			// clears the selection and blanks the pane.
			var operationInfo = selectedObject as OperationInfo;
			// Static Equals tolerates null on either side, so reselecting the same operation, or
			// nothing again, does no work.
			if (Equals(operationInfo, this.selectedOperation))
			{
				return;
			}

			this.selectedOperation = operationInfo;
			this.UpdateWebBrowser();
		}

		private void UpdateTree(Tree tree)
		{
			// Stays empty when there is no description, so the tree is cleared rather than left
			// stale.
			IList<Node> nodes = new List<Node>();
			if (this.CurrentWsdlDescription != null)
			{
                var model = new WsdlTreeModel(this.iconManager, this.importedWebService.GetProject(),
                    this.CurrentWsdlDescription);
				nodes = model.GetNodes().ToList<Node>();
			}
			tree.BuildTree(nodes);
			tree.ExpandAll();
			// After the rebuild, the previously chosen operation is selected again so the tree and
			// the browser stay in step.
			tree.SetSelectedNodeByObject(this.selectedOperation);
		}
		
		private void SelectLocationConstant(IServiceInfo serviceInfo)
		{
			IConstant currentConstant = serviceInfo.LocationConstant;
			// Offers an existing constant or a new one named from the service name plus
			// "Location". The callback sets the constant's data type to String and its default
			// value to the service's current location.
			var selectorResult = CommonSelectors.SelectDocument<Constant>(serviceInfo, (Constant)currentConstant, true, serviceInfo.Name + "Location", constant =>
			{
				constant.DataType = DataType.String;
				constant.DefaultValue = serviceInfo.Location;
				return true;
			});
			if (selectorResult.HasValue)
			{
				// Rebuilding refreshes the "Location constant" column with the newly assigned
				// constant.
				serviceInfo.LocationConstant = selectorResult.Value;
				this.uiControl.RebuildContents();
			}
		}

		public override bool BeforeCommit()
		{
			// A failed selector check cancels the whole commit, and nothing is written to the
			// service.
			if (!this.wsdlSourceSelector.BeforeCommit())
			{
				return false;
			}

			this.importedWebService.WsdlUrl = this.wsdlSourceSelector.CurrentWsdlUrl;
			this.importedWebService.WsdlDescription = this.CurrentWsdlDescription;

			return base.BeforeCommit();
		}
	}
}
