/*
 * A tool window whose content is rebuilt whenever the view model reports new connector data, using
 * the control from the provider the view model picks for that data.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class Connector : ToolWindowControl
    {
        private readonly ConnectorViewModel viewModel;
        private readonly IGuiThreadExecutor guiThreadExecutor;

        public Connector(ConnectorViewModel viewModel, IGuiThreadExecutor guiThreadExecutor)
        {
            this.viewModel = viewModel;
            this.guiThreadExecutor = guiThreadExecutor;
            this.viewModel.ConnectorDataChanged += UpdateContentAsync;
            // Fills the window once at construction with the provider chosen for null data, before
            // any change event has fired.
            this.UpdateContent(null);
        }

        private async void UpdateContentAsync([CanBeNull] IConnectorData connectorData)
        {
            try
            {
                // The update runs through the GUI thread executor; a cancelled execution is
                // ignored, because this async void handler has no caller to report it to.
                await this.guiThreadExecutor.ExecuteAsyncAsTask(() => this.UpdateContent(connectorData), true).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
        }

        private void UpdateContent([CanBeNull] IConnectorData connectorData)
        {
            this.Content = this.viewModel.GetProvider(connectorData).GetContent(connectorData);
        }
    }
}
