/*
 * Wizard page for picking an XSD file from disk and importing it as a new XML schema document.
 * Choosing a file opens a file dialog and parses the file into a schema and a schema map. The map
 * is stored on the MxXmlSchema created in the constructor, and setting the path also proposes a
 * document name if none is set. Next renames the schema and validates that name. It then either
 * asks for a root element or, when there is exactly one root, creates the wizard's ImportMapping
 * and goes straight to element selection.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Specs.GridSpecs;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.Integration.MappingWizard
{
    /// <summary>
    /// For selecting a directory and file (existing or new) that contains an XML Schema.
    /// </summary>
    public class NewXsd : MappingWizardForm, IHasNextWizardForm
    {
        private readonly MxXmlSchema xmlSchema;
        private Schema schema;
        private XmlSchemaMap schemaMap;

        private readonly OpenFileDialog openFileDialog;
        private string filePath;

        public NewXsd(DomainModelMappingWizard wizard) : base(wizard)
        {
            this.openFileDialog = new OpenFileDialog();
            this.openFileDialog.DefaultExt = "xsd";
            this.openFileDialog.Filter = "XSD Files (*.xsd)|*.xsd|All Files (*.*)|*.*";
            this.openFileDialog.RestoreDirectory = true;
            this.openFileDialog.SupportMultiDottedExtensions = true;
            this.openFileDialog.Title = "Import XSD File";
            // Name has not been assigned at this point; the schema receives its real name in
            // CreateXmlSchema when the user continues.
            xmlSchema = new MxXmlSchema(wizard.Module, Name);
        }

        #region IHasNextWizardForm Members

        public string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                // A name is only proposed while Name is null or empty, so a typed name, or one
                // derived from an earlier file, is kept when another file is picked.
                if (!string.IsNullOrEmpty(Name))
                {
                    return;
                }

                // Takes the leading letters of the file name, so a path ending in "order_v1.xsd"
                // gives "order", which is then made unique among XML schema documents.
                var newName = new string(new Uri(filePath).Segments.Last().TakeWhile(char.IsLetter).ToArray());
                Name = Wizard.Module.GetUniqueDocumentName(MxXmlSchemaDocumentType.Instance, newName);
            }
        }

        public string Name { get; set; }

        public MxXmlSchema Schema
        {
            get { return xmlSchema; }
        }

        public override string Title
        {
            get { return "New XML Schema"; }
        }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            GroupBaseUtil.AddLabel(formSpec, "Choose the XML schema that you want to define a mapping for.");
            GroupBaseUtil.AddSelector(formSpec, "Original path", SelectFilePath).Get(() => this.FilePath).Set(v => this.FilePath = v);
            GroupBaseUtil.AddTextBox(formSpec, "Name").Get(() => this.Name).Set(v => this.Name = v);
        }

        private Option<string> SelectFilePath(string selectedFileName)
        {
            openFileDialog.FileName = selectedFileName;
            // Cancelling the dialog or a failed import yields an empty Option, so a path is only
            // reported for a file that was parsed.
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return new Option<string>();
            }
            var fileName = openFileDialog.FileName;
            var success = ImportXsdFile(fileName);
            if (success)
            {
                return new Option<string>(fileName);
            }
            return new Option<string>();
        }

        public bool ImportXsdFile(string xsdFilePath)
        {
            // The schema and schemaMap fields are filled through the out parameters, and
            // IsNextButtonEnabled depends on schema being set here.
            if (!XmlSchemaEditor.ImportXsdFile(xsdFilePath, out schema, out schemaMap))
            {
                return false;
            }
            
            // Save the information about the xsd as well.
            xmlSchema.SetSchemaMap(schemaMap);

            return true;
        }

        /// <summary>
        /// Also tests the given first form (well, in this case, itself)
        /// </summary>
        /// <returns>A <see cref="bool"/> value, whether the 'next' button has to be enabled or not.</returns>
        public bool IsNextButtonEnabled()
        {
            return this.schema != null;
        }

        public bool Skip()
        {
            return false;
        }

        public IWizardForm Next(bool skip)
        {
            var trimmedName = Name.Trim();
            CreateXmlSchema(trimmedName);

            var result = Wizard.Module.ValidateNewDocumentName(trimmedName, MxXmlSchemaDocumentType.Instance);
            if (result.ShowErrorDialog())
            {
                return null;
            }

            var rootElements = xmlSchema.GetRootElements();
            // A schema with zero or several root elements, for example two, sends the user to
            // SelectXsdRootElement; only a single root skips that page.
            if (rootElements.Count != 1)
            {
                return new SelectXsdRootElement(Wizard, xmlSchema);
            }

            var viewModel = CreateElementsViewModel();
            return new SelectXsdElementsView(Wizard, viewModel);
        }

        public void CreateXmlSchema(string name)
        {
            this.xmlSchema.UnsafeRename(name);
        }

        public SelectXsdElementsViewModel CreateElementsViewModel()
        {
            // The mapping is named after the schema and stored on the wizard, where later pages
            // such as SelectIcon read it.
            string documentName = Wizard.Module.GetUniqueDocumentName(ImportMappingDocumentType.Instance, xmlSchema.Name);
            Wizard.ImportMapping = new ImportMapping(Wizard.Module, documentName);

            return new ElementsViewModelGenerator().CreateFromXsd(Wizard.ImportMapping, xmlSchema);
        }
        #endregion
    }
}
