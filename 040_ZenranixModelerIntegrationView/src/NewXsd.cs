/*
 * Lets the user pick an XSD file and name a new MxXmlSchema, then routes to root-element selection
 * or element selection. The chosen file is imported through XmlSchemaEditor into the schema and
 * schemaMap fields, and the resulting map is set on Schema. Setting FilePath derives a default
 * name from the file when Name is empty. Next checks the path and name, renames and validates the
 * schema, and when it has exactly one root element creates the wizard's ImportMapping and the
 * elements view model for the next page.
 */
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.Utility;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Zenranix.Modeler.Integration.View
{
    internal class NewXsd : MappingWizardForm, IHasNextWizardForm
    {
        private readonly IImportMappingDocumentType importMappingDocumentType;
        private readonly OpenFileDialog openFileDialog;
        private readonly IMxXmlSchemaDocumentType mxXmlSchemaDocumentType;
        /// <summary>
        /// Both this field and schemaMap are filled by reference from
        /// XmlSchemaEditor.ImportXsdFile.
        /// </summary>
        private Schema schema;
        private MxXmlSchemaMap schemaMap;
        private string filePath;

        public NewXsd(DomainModelMappingWizard wizard, IImportMappingDocumentType importMappingDocumentType, IMxXmlSchemaDocumentType mxXmlSchemaDocumentType) : base(wizard)
        {
            this.importMappingDocumentType = importMappingDocumentType;
            this.mxXmlSchemaDocumentType = mxXmlSchemaDocumentType;
            // Kept as a field, so one dialog is reused for every selection on this page.
            openFileDialog = new OpenFileDialog
            {
                DefaultExt = "xsd",
                Filter = "XSD Files (*.xsd)|*.xsd|All Files (*.*)|*.*",
                RestoreDirectory = true,
                SupportMultiDottedExtensions = true,
                Title = "Import XSD File"
            };

            // Created before any name is known; Next renames it with the entered name.
            Schema = new MxXmlSchema(wizard.Module, Name);
        }

        public string FilePath
        {
            get => filePath;
            set
            {
                filePath = value;

                // A name already typed or derived is never overwritten by a later file choice.
                if (!string.IsNullOrEmpty(Name))
                    return;

                // Example: the path "C:\schemas\Order2.xsd" has the last segment "Order2.xsd", and
                // taking letters gives "Order". The result is then made unique among schema
                // documents.
                var newName = new string(new System.Uri(filePath).Segments.Last().TakeWhile(char.IsLetter).ToArray());

                Name = Wizard.Module.GetUniqueDocumentName(mxXmlSchemaDocumentType, newName);
            }
        }

        private string Name { get; set; }

        public MxXmlSchema Schema { get; }

        public override string Title => "New XML Schema";

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            formSpec.AddLabel("Choose the XML schema that you want to define a mapping for.");
            formSpec.AddSelector<string>("Original path", SelectFilePath).Get(() => FilePath).Set(v => FilePath = v);
            formSpec.AddTextBox("Name").Get(() => Name).Set(v => Name = v);
        }

        /// <summary>
        /// The dialog opens on the currently selected file. Cancel and a failed import both return
        /// Cancel, so only a successfully imported path becomes the selector's new value.
        /// </summary>
        private SelectorResult<string> SelectFilePath(string selectedFileName)
        {
            openFileDialog.FileName = selectedFileName;

            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return SelectorResult.Cancel<string>();
            }

            var xsdFilePath = openFileDialog.FileName;

            return ImportXsdFile(xsdFilePath) ? SelectorResult.New(xsdFilePath) : SelectorResult.Cancel<string>();
        }

        public bool ImportXsdFile(string xsdFilePath)
        {
            if (!XmlSchemaEditor.ImportXsdFile(xsdFilePath, ref schema, ref schemaMap))
            {
                return false;
            }

            // The schema map is attached only when the import succeeded.
            Schema.SetSchemaMap(schemaMap);

            return true;
        }

        public bool IsNextButtonEnabled() => true;

        public bool Skip() => false;

        public IWizardForm Next(bool skip)
        {
            // A missing path or name logs a hint and returns null, so no schema is renamed.
            if (string.IsNullOrEmpty(FilePath))
            {
                Log.Info("Please select an XML schema file.");
                return null;
            }

            if (string.IsNullOrEmpty(Name))
            {
                Log.Info("Please enter a name.");
                return null;
            }

            var name = Name.Trim();

            // The schema is renamed before the name is validated, so a rejected name is still
            // applied to Schema.
            CreateXmlSchema(name);

            if (ResultUtil.ShowErrorDialog(Wizard.Module.ValidateNewDocumentName(name, mxXmlSchemaDocumentType)))
                return null;

            // Zero roots or several roots send the user to pick a root element. Exactly one root
            // skips straight to element selection.
            if (Schema.RootElements.Count != 1)
            {
                return Wizard.FormFactory.CreateSelectXsdRootElement(Schema);
            }

            var selectXsdElementsViewModel = CreateElementsViewModel();
            return Wizard.FormFactory.CreateSelectElementsView(selectXsdElementsViewModel);
        }

        public void CreateXmlSchema(string name)
        {
            Schema.UnsafeRename(name);
        }

        public SelectXsdElementsViewModel CreateElementsViewModel()
        {
            // The mapping is named after the schema and made unique among import mappings. It is
            // stored on the wizard so CanGenerateMicroflow and later pages can read it.
            var name = Wizard.Module.GetUniqueDocumentName(importMappingDocumentType, Schema.Name);
            Wizard.ImportMapping = new ImportMapping(Wizard.Module, name);

            return new ElementsViewModelGenerator().CreateFromXsd(Wizard.ImportMapping, Schema, null);
        }
    }
}
