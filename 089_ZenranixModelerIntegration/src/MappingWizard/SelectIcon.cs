/*
 * Final wizard page. It fixes the mapping's elements, lets the user attach an image and choose
 * whether to generate a microflow, shows a summary of what will be created and runs the generation
 * on OK. The constructor already converts the chosen root node into mapping elements on the
 * wizard's ImportMapping, so that mapping must exist before this form is built. PressOk hands the
 * wizard, the microflow flag and the chosen image to MappingWizardDocumentGenerator.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.ModelerCore;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WindowsShell;
using GroupBaseUtil = Zenranix.Modeler.Utility.Forms.GroupBaseUtil;

namespace Zenranix.Modeler.Integration.MappingWizard
{
    internal class SelectIcon : MappingWizardForm, IFinalWizardForm
    {
        ImageIdentifier imageId;

        public SelectIcon(DomainModelMappingWizard wizard, SchemaNodeViewModel rootNode) : base(wizard)
        {
            var importMappingObjectElements = new List<ImportMappingObjectElement>();
            ImportMappingGenerator generator = new ImportMappingGenerator();
            // Fills the list with object elements generated from the single root node, then
            // replaces the mapping's elements with it.
            generator.CreateMappingElements(this.Wizard.ImportMapping, new [] { rootNode }, importMappingObjectElements, null, false);
            this.Wizard.ImportMapping.SetElements(importMappingObjectElements);
            // Defaults to generating a microflow only when CanGenerateMicroflow allows one, since
            // no option is shown otherwise.
            this.GenerateMicroflow = this.Wizard.CanGenerateMicroflow;
        }

        public bool GenerateMicroflow { get; set; }

        public override string Title
        {
            get
            {
                return "Select Icon";
            }
        }


        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            {
                var module = Wizard.Module;
                var iconGroup = GroupBaseUtil.AddGroupBox(formSpec, "Image");
                GroupBaseUtil.AddLabel(iconGroup, "Optionally choose an image to attach to the generated entities. An image allows you to more easily identify those entities.");
                Zenranix.Modeler.Common.GroupBaseUtil.AddIdentifierSelector<ImageIdentifier, MxImage>(iconGroup, Wizard.ImportMapping, "Image",
                    id => CommonSelectors.SelectImage(module, id)).Get(() => this.imageId).Set(v => this.imageId = v);
            }

            var usingXsd = Wizard.UsingXsd;
            var microflowGroup = GroupBaseUtil.AddGroupBox(formSpec, "Microflow");
            // The Yes/No choice is only offered when the wizard allows a microflow; otherwise a
            // label explains why, and GenerateMicroflow keeps its default.
            if (Wizard.CanGenerateMicroflow)
            {
                GroupBaseUtil.AddLabel(microflowGroup, string.Format("Choose whether to generate a microflow that {0}", usingXsd ? "imports the chosen XML schema." : "calls the chosen web service operation."));
                GroupBaseUtil.AddRadioButtonsBool(microflowGroup, "Generate microflow", "Yes", "No", false).Get(() => GenerateMicroflow).Set(v => GenerateMicroflow = v);
            }
            else
            {
                GroupBaseUtil.AddLabel(microflowGroup, "A microflow can only be generated when the chosen mapping has a single root element.");
            }

            var newXsd = Wizard.NewXsd;
            var newWsdl = Wizard.SelectNewWsdlOperation;
            var checks = GroupBaseUtil.AddGroupBox(formSpec, "Pressing OK will do the following");
            string checkString = string.Empty;
            // A summary line is added only for documents this run creates: a schema when the
            // NewXsd page was used and an imported service when a new WSDL operation was chosen.
            // The mapping and the domain model entities are always listed.
            if (newXsd != null)
            {
                checkString += string.Format("* Create XML Schema '{0}'.\n", newXsd.Schema.Name);
            }

            if (newWsdl != null)
            {
                checkString += string.Format("* Create Imported Service '{0}'.\n", newWsdl.ImportedWebService.Name);
            }

            checkString += string.Format("* Create an XML-to-Domain mapping '{0}'.\n", Wizard.ImportMapping.Name);
            // The microflow line reflects GenerateMicroflow as it is when the page is collected,
            // and it reuses the mapping's name.
            if (GenerateMicroflow)
            {
                checkString += string.Format("* Generate a microflow '{0}'.\n", Wizard.ImportMapping.Name);
            }

            checkString += "* Create domain model entities.\n";
            GroupBaseUtil.AddLabel(checks, checkString);
        }

        /// <summary>
        /// Collects the information that has been entered and presses OK
        /// </summary>
        /// <returns>A <see cref="bool"/> value, whether the wizard has been successfully completed or not.</returns>
        public bool PressOk()
        {
            // need to do this in a transaction of its own
            GlobalTransactionManager.Do("import web service/XML file", () =>
            {
                ProgressUtil.Do("Generating documents", () => 
                {
                    GenerateDocuments();
                });
            });
            // Raised once the transaction block has finished, after all documents have been
            // generated.
            Wizard.Module.GetProject().RaiseStructureChanged();
            return true;
        }

        public void GenerateDocuments()
        {
            // imageId is whatever the image selector last set, or its default if the user never
            // picked one.
            MappingWizardDocumentGenerator generator = new MappingWizardDocumentGenerator(Wizard, GenerateMicroflow, imageId);
            generator.GenerateDocuments();
        }
    }
}
