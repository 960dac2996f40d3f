/*
 * Shows the Data Hub no-access message with a Close button beneath it. The message control is set
 * to expand and fill the space, and the button calls the view model's CloseAction. The view
 * returns itself as its control.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Messages;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    public class DataHubNoAccessView : StackLayout, IControl
    {
        public DataHubNoAccessView(DataHubNoAccessViewModel viewModel)
        {
            Style = "DataHubNoAccessContentStyle";

            Items.Add(new StackLayoutItem(new RichTextMessageControl(viewModel.Message), true));
            Items.Add(CreateCloseButton(viewModel));

            DataContext = viewModel;
        }

        private static StackLayout CreateCloseButton(DataHubNoAccessViewModel viewModel)
        {
            var closeButton = new Button
            {
                Text = "Close",
                Style = "DataHubNoAccessCloseButtonStyle",
                Command = new Command((_, __) => viewModel.CloseAction())
            };

            return new StackLayout(closeButton)
            {
                Style = "DataHubNoAccessCloseContainerButtonStyle"
            };
        }

        public Control GetControl() => this;
    }
}
