/*
 * Last page of the mapping wizard: the user picks an optional image and, when allowed, whether to
 * generate a microflow, and a summary lists what will be created. The constructor builds the
 * import mapping's elements from the chosen root node as soon as the page is created. On finish,
 * GenerateDocuments runs inside one named transaction with a progress indicator and passes the
 * wizard, the microflow choice and the image id to MappingWizardDocumentGenerator.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Integration.View
{
    internal class SelectIcon : MappingWizardForm, IFinalWizardForm
    {
        /// <summary>
        /// Bound to the Yes/No radio buttons, which are only shown when CanGenerateMicroflow is
        /// true.
        /// </summary>
        private bool GenerateMicroflow { get; set; }
        /// <summary>
        /// Stays null unless an image is picked, and the generator then receives null.
        /// </summary>
        private ImageIdentifier imageId;

        public SelectIcon(DomainModelMappingWizard wizard, ElementNode rootNode)
            : base(wizard)
        {
            // Fills Wizard.ImportMapping with mapping elements built from rootNode.
            var mappingElementGenerator = new MappingElementGenerator(Wizard.ImportMapping);
            mappingElementGenerator.CreateMappingElements(rootNode);

            // Defaults to generating a microflow only when CanGenerateMicroflow allows one, since
            // no control is shown to change it otherwise. Read after the elements exist, as it
            // counts the mapping's root elements.
            GenerateMicroflow = Wizard.CanGenerateMicroflow;
        }

        public override string Title
        {
            get { return "Select Icon"; }
        }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            var module = Wizard.Module;

            var imageSelector = formSpec.AddGroupBox("Image");

            imageSelector.AddLabel("Optionally choose an image to attach to the generated entities. An image allows you to more easily identify those entities.");

            // Images are offered from the wizard's module.
            imageSelector.AddIdentifierSelector<ImageIdentifier, MxImage>(Wizard.ImportMapping, "Image", x => CommonSelectors.SelectImage(module, x))
                .Get(() => imageId)
                .Set(v => imageId = v);

            // Only changes the label wording: importing a schema versus calling a web service
            // operation.
            var usingXsd = Wizard.UsingXsd;

            var generateMicroflowGroupBox = formSpec.AddGroupBox("Microflow");

            if(Wizard.CanGenerateMicroflow)
            {
                generateMicroflowGroupBox.AddLabel("Choose whether to generate a microflow that " + (usingXsd ? "imports the chosen XML schema." : "calls the chosen web service operation."));

                generateMicroflowGroupBox
                    .AddRadioButtonsBool("Generate microflow", "Yes", "No", false, null)
                    .Get(() => GenerateMicroflow)
                    .Set(v => GenerateMicroflow = v);
            }
            else
            {
                // Without the option, GenerateMicroflow keeps the value set in the constructor.
                generateMicroflowGroupBox.AddLabel("A microflow can only be generated when the chosen mapping has a single root element.");
            }

            // A null schema or operation leaves its line out of the summary.
            var xsd = Wizard.NewXsd;
            var operation = Wizard.SelectNewOperation;

            var groupBox = formSpec.AddGroupBox("Pressing OK will do the following");
            var summaryText = string.Empty;
            if (xsd != null)
            {
                summaryText += "* Create XML Schema '" + xsd.Schema.Name + "'.\n";
            }
            if (operation != null)
            {
                summaryText += "* Create Imported Service '" + operation.ImportedWebService.Name + "'.\n";
            }
            summaryText += "* Create an import mapping '" + Wizard.ImportMapping.Name + "'.\n";
            // The summary text is built once per CollectControls call from the current value of
            // GenerateMicroflow.
            if (GenerateMicroflow)
            {
                summaryText += "* Generate a microflow '" + Wizard.ImportMapping.Name + "'.\n";
            }
            summaryText += "* Create domain model entities.\n";
            groupBox.AddLabel(summaryText);
        }

        public bool OnFinish()
        {
            // All document generation runs as one transaction step named after the import.
            ModelerCore.GlobalTransactionManager.Do("import web service/XML file", () =>
                                                                       {
                                                                           ProgressUtil.Do("Generating documents", GenerateDocuments);
                                                                       });
            // Returns true whenever generation completes; this method catches no exceptions.
            return true;
        }

        public void GenerateDocuments()
        {
            var generator = new MappingWizardDocumentGenerator(Wizard, GenerateMicroflow, imageId);
            generator.GenerateDocuments();
        }
    }
}
