/*
 * Wizard pages that build an import mapping from either a web service operation or an XML schema.
 * WsdlOrXsd asks for the source and moves on to NewOrExistingWsdl or NewOrExistingXsd.
 * SelectNewWsdlOperation picks an operation from a tree of the imported web service, and
 * SelectXsdRootElement picks a schema root from a combo box. Either page then stores a new
 * ImportMapping, with a unique document name, on the wizard and builds an elements view model.
 * SelectXsdElementsView shows that model as a tree for ticking elements and then passes its root
 * node to SelectIcon. Every page here returns false from Skip.
 */
using System;
using Aga.Controls.Tree;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WindowsShell;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Integration.MappingWizard
{
	public class SelectNewWsdlOperation : MappingWizardForm, IHasNextWizardForm
	{
		private readonly ImportedWebService importedWebService;

		public SelectNewWsdlOperation(DomainModelMappingWizard wizard, ImportedWebService importedWebService) : base(wizard)
		{
		    this.importedWebService = importedWebService;
		}

        public override string Title
        {
            get { return "New Web Service Operation"; }
        }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            // Binds the table to SelectedOperation through a getter and setter pair. The last
            // lambda builds the tree view on demand, passes it controller.NextIfPossible and
            // expands every node of the web service description.
            WebServiceViewHelper.FillColumnSpec(controller, 
				formSpec.AddTable(0), 
				PointerUtil.New(
					() => SelectedOperation,
					v => SelectedOperation = v),
				() => {
					var tv = WebServiceViewHelper.GetTreeViewAdv(controller.NextIfPossible);
					tv.Model = new WsdlTreeModel(importedWebService.GetProject(), importedWebService.Description);
					tv.ExpandAll();
					return tv;
				});
        }

		public ImportedWebService ImportedWebService
		{
			get { return importedWebService; }
		}

		public OperationInfo SelectedOperation { get; set; }

	    public bool IsNextButtonEnabled()
	    {
            // Next is enabled only for a selected operation whose response element is an object
            // type; CreateElementsViewModel reads SelectedOperation without a null check and
            // relies on this gate.
            return SelectedOperation != null && SelectedOperation.ResponseElement.IsObjectType;
	    }

	    public bool Skip()
	    {
	        return false;
	    }

	    public IWizardForm Next(bool skip)
        {
			var selectXsdElementsViewModel = CreateElementsViewModel();
            return new SelectXsdElementsView(Wizard, selectXsdElementsViewModel);
        }

		public SelectXsdElementsViewModel CreateElementsViewModel()
		{
			var operationInfo = SelectedOperation;
			var serviceInfo = operationInfo.Container;
			// For example, web service "Svc", service "Main" and operation "GetOrders" give the
			// base name "Svc_Main_GetOrders", which the module then makes unique among import
			// mapping documents.
			var uniqueName = Wizard.Module.GetUniqueDocumentName(ImportMappingDocumentType.Instance, importedWebService.Identifier.Name + "_" + serviceInfo.Name + "_" + operationInfo.Name);
			// Replaces the wizard's import mapping on every call, so going Next again discards the
			// mapping created earlier.
			Wizard.ImportMapping = new ImportMapping(Wizard.Module, uniqueName);
			return new ElementsViewModelGenerator().CreateFromWsdl(Wizard.ImportMapping, importedWebService, SelectedOperation);
		}
	}

	public class SelectXsdElementsView : MappingWizardForm, IHasNextWizardForm
	{
		private readonly SelectXsdElementsViewModel selectXsdElementsViewModel;
		/// <summary>
		/// Set only in CreateControl, so it stays null until the form's controls have been
		/// collected; Next depends on it.
		/// </summary>
		private SelectXsdElementsControl selectXsdElementsControl;

		public SelectXsdElementsView(DomainModelMappingWizard wizard, SelectXsdElementsViewModel selectXsdElementsViewModel) : base(wizard)
		{
			this.selectXsdElementsViewModel = selectXsdElementsViewModel;
		}

        public override string Title
        {
            get { return "Select Elements"; }
        }

		private SelectXsdElementsControl CreateControl()
		{
			selectXsdElementsControl = new SelectXsdElementsControl();
			selectXsdElementsControl.CreateTreeView(selectXsdElementsViewModel.SchemaTreeViewModel);
			return selectXsdElementsControl;
		}

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            formSpec.AddLabel("Choose the elements that you want to map.");
			formSpec.AddUserControl(CreateControl)
				.Resizable();
        }

	    public bool Skip()
	    {
	        return false;
	    }

	    public IWizardForm Next(bool skip)
        {
			// Validates only the first child of the control's root, and only when its tag is a
			// SchemaNodeViewModel; any other tag skips validation.
			var elementNode = selectXsdElementsControl.Root.Children[0].Tag as SchemaNodeViewModel;
			if (elementNode != null)
			{
				var message = elementNode.ValidateTickedNodes(false);

				if (!string.IsNullOrEmpty(message))
				{
					// A non-empty validation message is shown as an error, and null is returned
					// instead of a next page.
					Dialogs.Error(message);
					return null;
				}
			}
				
            return new SelectIcon(Wizard, selectXsdElementsViewModel.SchemaTreeViewModel.RootNode);
        }

	    public bool IsNextButtonEnabled()
	    {
	        return true;
	    }
	}

	class SelectXsdRootElement : MappingWizardForm, IHasNextWizardForm
	{
		private readonly MxXmlSchema xmlSchema;
		/// <summary>
		/// Bound to the combo box; it stays null until the user picks a root, which keeps Next
		/// disabled.
		/// </summary>
		private Element rootElement;

        public SelectXsdRootElement(DomainModelMappingWizard wizard, MxXmlSchema xmlSchema) : base(wizard)
        {
            this.xmlSchema = xmlSchema;
        }

        public override string Title
        {
            get { return "Select Root Element"; }
        }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            formSpec.AddLabel("The XML schema you have chosen has multiple root elements (or none). Select the one that you wish to map.");
            formSpec.AddComboBox(
				"Root element",
				xmlSchema.GetRootElements(),
				element => element.LocalName)
				.Get(() => rootElement)
				.Set(v => rootElement = v);
            XmlSchemaEditor.AddElementsControl(() => xmlSchema.GetSchema(), formSpec);
        }

	    public bool IsNextButtonEnabled()
	    {
	        return rootElement != null;
	    }

        public bool Skip()
        {
            return false;
        }

        public IWizardForm Next(bool skip)
        {
            // The new mapping's name is derived from the schema name and made unique among import
            // mapping documents.
            Wizard.ImportMapping = new ImportMapping(Wizard.Module, Wizard.Module.GetUniqueDocumentName(ImportMappingDocumentType.Instance, xmlSchema.Name));
			var selectXsdElementsViewModel = new ElementsViewModelGenerator().CreateFromXsd(Wizard.ImportMapping, xmlSchema);
            return new SelectXsdElementsView(Wizard, selectXsdElementsViewModel);
        }
	}

    class WsdlOrXsd : MappingWizardForm, IHasNextWizardForm
    {
        /// <summary>
        /// Starts true, matching the default passed to the radio buttons, so the web service branch
        /// is taken unless the user picks XML Schema.
        /// </summary>
        private bool choseWsdl=true;
		
        public WsdlOrXsd(DomainModelMappingWizard wizard) : base(wizard){}

        public override string Title
        {
            get { return "Import Web Service or XML Schema"; }
        }

        public override void CollectControls(IGroup grp, WizardFormSpec controller)
        {
            grp.AddLabel("This wizard helps you to import the results of a web service or an XML file. It will generate the following artifacts:" + Environment.NewLine +
				Environment.NewLine +
				" * Domain model entities to store the results" + Environment.NewLine +
				" * An XML-to-domain mapping that maps the incoming XML to Zenranix objects" + Environment.NewLine +
				" * An imported web service or XML schema document (optional)" + Environment.NewLine +
				" * A microflow that calls the web service or imports an XML file (optional)" + Environment.NewLine +
				Environment.NewLine +
				"Do you want to import a web service operation, or an XML schema?");

            grp.AddRadioButtonsBool("wsdlOrXsd", "Web service operation", "XML Schema", true)
				.Get(()=>choseWsdl)
				.Set(v=>choseWsdl=v)
				.ShowLabel(false);
        }

	    public bool IsNextButtonEnabled()
	    {
	        return true;
	    }

	    public bool Skip()
	    {
	        return false;
	    }

	    public IWizardForm Next(bool skip)
        {
            if (!choseWsdl)
            {
                IWizardForm view = new NewOrExistingXsd(Wizard);
                return view;
            }
            return new NewOrExistingWsdl(Wizard);
        }
    }
}
