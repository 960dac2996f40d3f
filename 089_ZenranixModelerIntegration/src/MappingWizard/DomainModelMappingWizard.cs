/*
 * Holds the state shared by the pages of a wizard that maps a WSDL or XSD schema into a module's
 * domain model. Show starts the wizard on the WSDL-or-XSD choice page and runs it in a modal form.
 * Pages are kept on a history stack, and the properties here read earlier choices back from that
 * history. The import mapping being built is stored on the wizard so later pages can use it.
 */
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.Integration.MappingWizard
{
    public class DomainModelMappingWizard : WizardFormSpec
    {
        public const int CONTROL_HEIGHT = 300;

        private readonly IModule module;

        public DomainModelMappingWizard(IModule module)
        {
            this.module = module;
        }

        public void Show()
        {
            var wizardForm = new WsdlOrXsd(this);
            SetForm(wizardForm);

            using (var f = new FormsForm(this))
            {
                f.Width = 768;
                // Blocks until the wizard closes; the form is disposed afterwards.
                f.ShowDialog();
            }
        }

        public void PushToHistory(IHasNextWizardForm form)
        {
            // Pages push themselves here so the properties below can later find them by type.
            history.Push(form);
        }

        public override int MaxFormHeight
        {
            get
            {
                return 350;
            }
        }

        protected override int MinimumHeight
        {
            get
            {
                return CONTROL_HEIGHT;
            }
        }

        public IModule Module
        {
            get
            {
                return module;
            }
        }

        public ImportMapping ImportMapping
        {
            get;
            set;
        }

        public bool CanGenerateMicroflow
        {
            get
            {
                // ImportMapping must be set before this is read; true only when the mapping has
                // exactly one element.
                return ImportMapping.Elements.Count == 1;
            }
        }

        public SelectNewWsdlOperation SelectNewWsdlOperation
         {
             get
             {
                 // Null if no page of this type was pushed to the history.
                 return History.OfType<SelectNewWsdlOperation>().FirstOrDefault();
             }
         }

        public NewXsd NewXsd
         {
             get
             {
                 return History.OfType<NewXsd>().FirstOrDefault();
             }
         }

        public bool UsingXsd
        {
            get
            {
                // True once either XSD page, new or existing, is in the history; otherwise the
                // wizard treats the source as WSDL.
                return History.Any(f => f is NewXsd || f is SelectExistingXsd);
            }
        }
    }
}
