/*
 * Shows the project's Data Hub services in a list box, below a horizontal border. When the Data
 * Hub is enabled, the list sits inside an expander titled "App" that starts expanded; otherwise
 * the list is added directly. Both constructor branches call CreateProjectSectionContent, so
 * serviceListBox is set before UpdateServices can be called.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    class DataHubProjectView : StackLayout, IDataHubProjectView
    {
        private readonly DataHubProjectViewModel viewModel;
        private readonly IDataHubDragDropHandler dragDropHandler;
        /// <summary>
        /// Assigned in CreateProjectSectionContent rather than in the constructor body, so it
        /// cannot be readonly.
        /// </summary>
        private DataHubServiceListBox serviceListBox;

        public DataHubProjectView(DataHubProjectViewModel viewModel, IDataHubDragDropHandler dragDropHandler)
        {
            this.viewModel = viewModel;
            this.dragDropHandler = dragDropHandler;

            Style = "DataHubContentStyle";
            Items.Add(new HorizontalBorder());

            if (viewModel.DataHubEnabled)
            {
                Items.Add(new StackLayoutItem(CreateProjectExpander(), true));
            }
            else
            {
                Items.Add(new StackLayoutItem(CreateProjectSectionContent(), true));
            }

            DataContext = viewModel;
        }

        private FlatExpander CreateProjectExpander()
            => new()
            {
                Expanded = true,
                Style = "DataHubSectionHeaderStyle",
                Header = new Panel
                {
                    Style = "DataHubSectionHeaderPanelStyle",
                    Content = new Label
                    {
                        Text = "App",
                        Style = "DataHubSectionHeaderTitleStyle"
                    }
                },
                Content = CreateProjectSectionContent()
            };

        private Control CreateProjectSectionContent()
        {
            serviceListBox = new DataHubServiceListBox(viewModel, dragDropHandler);
            return serviceListBox;
        }

        /// <summary>
        /// Delegates to the list box, which the constructor has already created in either branch.
        /// </summary>
        public void UpdateServices() => serviceListBox.UpdateServices();

        public Control GetControl() => this;
    }
}
