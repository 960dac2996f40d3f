/*
 * Edits an attribute's exposed name, summary and description in a modal form. The text boxes write
 * straight into the view model, so the constructor first snapshots the three values and
 * OnCancelPressed writes them back. OK is refused with a warning while the view model reports
 * validation errors.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataBroker.View.ViewModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker.View
{
    public class PublishedKafkaResourceAttributeEditForm: DefaultFormSpec
    {
        private readonly PublishedKafkaResourceAttributeViewModel viewModel;
        private readonly string previousExposedName;
        private readonly string previousSummary;
        private readonly string previousDescription;
        private readonly IDialogs dialogs;
        public override string Title { get; }

        public PublishedKafkaResourceAttributeEditForm(IDialogs dialogs, PublishedKafkaResourceAttributeViewModel viewModel)
        {
            this.dialogs = dialogs;
            // The title is fixed at construction from the attribute's name, for example "Edit -
            // Amount" for an attribute named Amount.
            Title = "Edit - " + viewModel.AttributeId.Name;
            this.viewModel = viewModel;
            previousExposedName = viewModel.ExposedName;
            previousSummary = viewModel.Summary;
            previousDescription = viewModel.Description;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddTextBox("Exposed Name", 255).Get(() => viewModel.ExposedName)
                .Set(v => viewModel.ExposedName = v);

            grp.AddTextBox("Summary").Get(() => viewModel.Summary).Set(v => viewModel.Summary = v);

            grp.AddMultilineTextBox("Description").Get(() => viewModel.Description)
                .Set(v => viewModel.Description = v);
        }

        public override bool OnOKPressed()
        {
            // Returning false keeps the edits in the view model and shows the errors, appended to
            // the warning text.
            if (viewModel.IsValid)
                return true;
            
            dialogs.Warning("Cannot close form, the entered values contain errors. " + viewModel.ValidationErrors);
            return false;
        }

        public override void OnCancelPressed()
        {
            // The base cancel handling runs first, then the three snapshot values overwrite
            // whatever the text boxes wrote.
            base.OnCancelPressed();
            viewModel.ExposedName = previousExposedName;
            viewModel.Summary = previousSummary;
            viewModel.Description = previousDescription;
        }
    }
}
