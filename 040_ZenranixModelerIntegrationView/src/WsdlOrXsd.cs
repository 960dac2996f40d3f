/*
 * First page of the import wizard: it lists the artifacts the wizard will create and asks whether
 * to import a web service operation or an XML schema. The radio choice is kept in choseWsdl, and
 * Next uses it to pick the following page from the wizard's form factory.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Integration.View
{
    internal class WsdlOrXsd : MappingWizardForm, IHasNextWizardForm
    {
        /// <summary>
        /// Starts on the web service path until the radio buttons set it.
        /// </summary>
        bool choseWsdl = true;

        public WsdlOrXsd(DomainModelMappingWizard wizard)
            : base(wizard)
        {

        }

        public override string Title
        {
            get { return "Import Web Service or XML Schema"; }
        }

        public override void CollectControls(UIFramework.IGroup grp, WizardFormSpec controller)
        {
            grp.AddLabel("This wizard helps you to import the results of a web service or an XML file. It will generate the following artifacts:" + Environment.NewLine + Environment.NewLine +
                   " * Domain model entities to store the results" + Environment.NewLine +
                   " * An import mapping that maps the incoming XML to Zenranix objects" + Environment.NewLine +
                   " * An imported web service or XML schema document (optional)" + Environment.NewLine +
                   " * A microflow that calls the web service or imports an XML file (optional)" + Environment.NewLine + Environment.NewLine +
                   "Do you want to import a web service operation, or an XML schema?");

            grp.AddRadioButtonsBool("wsdlOrXsd", "Web service operation", "XML Schema", true, null)
               .Get(() => choseWsdl)
               .Set(v => choseWsdl = v).ShowLabel(false);
        }

        /// <summary>
        /// Next is always enabled, since choseWsdl always holds one of the two choices.
        /// </summary>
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
            // true leads to the page for a new or existing WSDL, false to the page for a new or
            // existing XSD.
            return choseWsdl ? Wizard.FormFactory.CreateNewOrExistingWsdl() : Wizard.FormFactory.CreateNewOrExistingXsd();
        }
    }
}
