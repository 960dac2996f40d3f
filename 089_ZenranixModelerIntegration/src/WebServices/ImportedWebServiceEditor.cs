/*
 * Backs a modal properties dialog for a consumed web service. The dialog edits a local copy of the
 * name, hands WSDL source selection to a SourceSelector, and builds the services grid, operation
 * tree and details view from that selector's current description. BeforeCommit runs the selector's
 * own check, then the rename, and only then writes the WSDL URL and description back to the
 * service. A diagnostics action walks each operation's request header and body elements and lists
 * the schema types that Domain-to-XML export mapping does not support.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Integration.MappingWizard;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.UIFramework;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Integration.View;

namespace Zenranix.Modeler.Integration.WebServices
{
	class ImportedWebServiceEditor : DefaultModalPropertiesSpec
	{
		const int OPERATIONS_CONTROLS_HEIGHT = 236;

		readonly ImportedWebService importedWebService;
		readonly SourceSelector sourceSelector;
		/// <summary>
		/// The edited name is held here and applied only through Rename in BeforeCommit, not on
		/// each keystroke.
		/// </summary>
		string name;
		/// <summary>
		/// The tree writes this field through a pointer and the details view reads it, so a
		/// selection in the tree shows up in the details view.
		/// </summary>
		OperationInfo selectedOperation;

		public ImportedWebServiceEditor(ImportedWebService importedWebService)
		{
			this.importedWebService = importedWebService;
			this.name = importedWebService.Name;
			this.sourceSelector = new SourceSelector(importedWebService);
		}

		WsdlDescription CurrentDescription
		{
			get { return this.sourceSelector.CurrentDescription; }
		}

		public override int ControlMargin
		{
			get { return 120; }
		}

		public override void CollectControls(IGroup form, IUIFrameworkControl control)
		{
			var generalGrp = GroupBaseUtil.AddGroupBox(form, "General");
			generalGrp.AddTextBox("Name", null).Get(() => name).Set(v => name = v);
			// Unlike the name, the documentation setter writes straight to the service.
			generalGrp.AddMultilineTextBox("Documentation", 5, null, false).Get(() => importedWebService.Documentation).Set(v => importedWebService.Documentation = v);
			if (ModelerGui.Instance.IncludeExperimentalFeatures)
			{
				generalGrp.AddButton("Diagnostics...", DiagnosticsClick).IndentControlMargin().Width(150);
			}

			var grpPageSettings = GroupBaseUtil.AddGroupBox(form, "Web service description");
			this.sourceSelector.CollectControls(grpPageSettings);

			// Editability is decided once, when the controls are collected, from whether a
			// description exists at that moment.
			grpPageSettings.AddGrid("Services", GetServices, InitServicesGrid)
				.Editable(this.sourceSelector.CurrentDescription != null)
				.ShowLabel(true);

			// Operation tree, details view etc.
			CollectOperationsControls(grpPageSettings, control);
		}

		IEnumerable<ServiceInfo> GetServices()
		{
			// With no description, the grid gets an empty sequence rather than null.
			return this.sourceSelector.CurrentDescription
				.Apply(d => d.Services, Enumerable.Empty<ServiceInfo>());
		}

		static void InitServicesGrid(GridConfig<ServiceInfo> config)
		{
			// Each row's edit button passes that row's ServiceInfo to SelectLocationConstant.
			config.AddToolEditButton(SelectLocationConstant, "Edit", null).Caption("Select location constant...").Image(ImageRegistry.Get(typeof(Constant)));
			config.AddTextColumn("Name", 10, si => si.Name);
			config.AddTextColumn("Location", 10, si => si.Location);
			config.AddTextColumn("Location constant", 10, si => si.LocationConstantId.NoneOrToString());
		}

		void CollectOperationsControls(IGroup grp, IUIFrameworkControl control)
		{
			const int detailsViewWidth = 10;

			var table = GroupBaseUtil.AddTable(grp, 0);
			GroupBaseUtil.AddLabel(table.AddColumnMarginColumn(), "Operations");

			// The tree is built through the helper, with RebuildContents as its refresh callback
			// and UpdateTree to fill its model.
			WebServiceViewHelper.CollectAdvancedTreeView(control.RebuildContents, Pointers.New(() => selectedOperation, v => selectedOperation = v), () => WebServiceViewHelper.GetTreeViewAdv(() => { }), UpdateTree, table.AddColumn(), OPERATIONS_CONTROLS_HEIGHT);
			table.AddColumn(6); // add 6 pixel margin between the two controls
			// The details view reads selectedOperation through a lambda, so it follows the current
			// selection rather than a captured value.
			WebServiceViewHelper.CollectWebControl(() => selectedOperation, table.AddColumn(detailsViewWidth), OPERATIONS_CONTROLS_HEIGHT).Resizable(true);
		}

		void UpdateTree(TreeViewAdv tree)
		{
			var desc = this.sourceSelector.CurrentDescription;
			// When there is no description, the model is cleared. Otherwise a fresh model is
			// built, fully expanded, and the previous selection is reselected in the rebuilt tree.
			tree.Model = desc == null ? null : new WsdlTreeModel(importedWebService.GetProject(), desc);
			tree.ExpandAll();
			WebServiceViewHelper.SelectOperation(tree, selectedOperation);
		}

		void DiagnosticsClick()
		{
			if (this.CurrentDescription == null)
			{
				Dialogs.Info("No WSDL imported.");
				return;
			}

			// Initialization:
			var allMessages = new List<string>();
			// Operations are counted up front so progress can be reported as index out of total.
			var operationCount = this.sourceSelector.CurrentDescription.Services
				.SelectMany(s => s.Operations).Count();
			var operationIndex = 0;

			const bool indeterminateInitially = true;
			const bool cancellable = true;
			Dialogs.ProgressDo(indeterminateInitially, cancellable, info => {
				// This set lives for the whole run, so a type is checked, and reported, at most
				// once across all operations. A type flagged in one operation is not listed again
				// for a later one.
				var checkedTypes = new HashSet<Zenranix.Modeler.Integration.XmlSchemas.SchemaType>();

				foreach (var op in this.sourceSelector.CurrentDescription.Services.SelectMany(serviceInfo => serviceInfo.Operations))
				{
					info.ReportMessage("Checking operation '" + op.Name + "'...");
					CheckForExportMapping(allMessages, checkedTypes, op.RequestHeaderElement, "Operation '" + op.Name + "' request header");
					CheckForExportMapping(allMessages, checkedTypes, op.RequestBodyElement, "Operation '" + op.Name + "' request body");
					info.ReportProgress(++operationIndex, operationCount);
					// Cancellation is tested after each operation, and the loop then breaks. The
					// messages gathered so far are still shown below.
					if (info.CancellationPending) {
						break;
					}
				}

				// If nothing unsupported was found, the dialog text is empty.
				Dialogs.Info("Diagnostics", string.Join(Environment.NewLine, allMessages.ToArray()));
			});
		}

		static void SelectLocationConstant(object obj)
		{
			var service = (ServiceInfo) obj;
			var oldConstant = service.LocationConstant;
			// canBeNull lets the user choose no constant. If a new constant is created, it is set
			// up as a string whose default is the service's current location.
			Option<Constant> result = CommonSelectors.SelectDocument(service, oldConstant, canBeNull:true, suggestedName:service.Name+"Location", preInsertAction: constant => {
					constant.DataType = DataType.String;
					constant.DefaultValue = service.Location;
					return true;
				}, defaultModuleCategory: ModuleCategory.ServerLogic);
			// The old constant is replaced only when the selector returns a value.
			if (result.HasValue) {
				service.LocationConstant = result.Value;
			}
		}

		public override bool BeforeCommit()
		{
			// The selector's check runs first. If the rename then fails, false is returned after
			// that check has already run.
			if (!this.sourceSelector.BeforeCommit())
			{
				return false;
			}
			if (!importedWebService.Rename(ActionMode.UserAction, name.Trim()))
			{
				return false;
			}
			importedWebService.WsdlUrl = this.sourceSelector.CurrentWsdlUrl;
			importedWebService.Description = this.CurrentDescription;
			return base.BeforeCommit();
		}

		/// <summary>
		/// A fresh set per element means each message lists only the types first found under this
		/// header or body. seenTypes suppresses types already met elsewhere.
		/// </summary>
		static void CheckForExportMapping(List<string> messages, HashSet<Zenranix.Modeler.Integration.XmlSchemas.SchemaType> seenTypes, Element element, string operationAndPartName)
		{
			if (element == null)
			{
				return;
			}
			// Accumulate all unsupported exported types in the set unsupportedType:
			var unsupportedTypes = new HashSet<Zenranix.Modeler.Integration.XmlSchemas.SchemaType>();
			CheckForExportMapping(seenTypes, unsupportedTypes, element);
			// Report any unsupported exported types:
			if (unsupportedTypes.Count == 0)
			{
				return;
			}
			var message = new System.Text.StringBuilder();
			message.Append(operationAndPartName).AppendLine(" uses the following type(s) that are not supported in Domain-to-XML mappings:");
			foreach (Zenranix.Modeler.Integration.XmlSchemas.SchemaType type in unsupportedTypes)
			{
				message.AppendFormat(" - {0} ({1})", type.XmlQualifiedName.Name, type.XmlQualifiedName.Namespace).AppendLine();
			}
			messages.Add(message.ToString());
		}

		static void CheckForExportMapping(HashSet<Zenranix.Modeler.Integration.XmlSchemas.SchemaType> seenTypes, HashSet<Zenranix.Modeler.Integration.XmlSchemas.SchemaType> unsupportedTypes, Element element)
		{
			// Only object-typed elements have their type checked, while all elements recurse into
			// their children. For example, if element A of type T has child B also of type T, B
			// fails the Add and stops, which ends recursive schemas.
			if (element.IsObjectType)
			{
				var schemaType = element.SchemaType;
				if (!seenTypes.Add(schemaType))
				{
					// Don't check for already checked types (as these could also be recursive):
					return;
				}
				if (!schemaType.SupportedByExport)
				{
					unsupportedTypes.Add(schemaType);
					return; // don't check children of any complex type that's unsupported by export (cause it would return many duplicate hits otherwise)
				}
			}
			foreach (var child in element.Children)
			{
				CheckForExportMapping(seenTypes, unsupportedTypes, child);
			}
		}
	}

	/// <summary>
	/// Typed identifier for a consumed web service document, built from a module identifier and a
	/// name.
	/// </summary>
	[UIName("Consumed web service")]
	public class ImportedWebServiceIdentifier : NamedDocumentIdentifier<ImportedWebServiceIdentifier, ImportedWebService>
	{
		public ImportedWebServiceIdentifier(ModuleIdentifier moduleIdentifier, string wsdlFileName)
			: base(moduleIdentifier, wsdlFileName) { }
	}

	/// <summary>
	/// Carries an import failure message together with the underlying exception.
	/// </summary>
	public class ImportWsdlException : ApplicationException
	{
		public ImportWsdlException(string message, Exception innerException)
			: base(message, innerException) { }
	}
}
