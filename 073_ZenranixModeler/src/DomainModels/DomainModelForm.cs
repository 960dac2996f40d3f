/*
 * Builds a form titled "Domain model" with a "Common" group holding a five-row multiline box for
 * the model's Documentation.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.DomainModels
{
    class DomainModelForm : DefaultFormSpec
    {
        readonly IDomainModel domainModel;

        public DomainModelForm(IDomainModel domainModel)
        {
            this.domainModel = domainModel;
        }

        public override string Title { get { return "Domain model"; } }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // Get and Set bind the box directly to Documentation through the IDomainModel passed
            // to the constructor.
            grp.AddGroupBox("Common")
               .AddMultilineTextBox("Documentation", numberOfRows: 5)
               .Get(() => domainModel.Documentation)
               .Set(v => domainModel.Documentation = v);
        }
    }
}
