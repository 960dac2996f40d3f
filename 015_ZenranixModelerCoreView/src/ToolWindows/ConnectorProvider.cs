/*
 * Registers the Connector tool window as a service, visible by default and docked on the right. It
 * holds the injected content providers, editor manager and project manager until Init runs. Init
 * builds the view model from them and then the Connector view over that view model. Before Init,
 * View and ViewModel are null.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    internal class ConnectorProvider : ToolWindowProvider
    {
        public const string ID = "Connector";
        /// <summary>
        /// Every registered IConnectorContentProvider is handed on unchanged; the view model later
        /// picks exactly one of them for each data type.
        /// </summary>
        private readonly IEnumerable<IConnectorContentProvider> connectorControlProviders;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IProjectManager projectManager;
        private ConnectorViewModel viewModel;
        private Connector view;

        public ConnectorProvider(IEnumerable<IConnectorContentProvider> connectorControlProviders,
            ITabbedEditorManager tabbedEditorManager,
            IProjectManager projectManager)
        {
            this.connectorControlProviders = connectorControlProviders;
            this.tabbedEditorManager = tabbedEditorManager;
            this.projectManager = projectManager;
        }

        public override string Id => ID;
        public override string Title => ID;
        public override string MenuItemTitle => "&Connector";
        public override int MenuItemPosition => 2;
        public override bool DefaultIsVisible => true;
        public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Right;
        public override int Order => 3;
        public override IDockableWindowContent View => view;
        public override IToolWindowContentViewModel ViewModel => viewModel;

        public override void Init()
        {
            // The view model must exist first, because the Connector reads its ProviderData inside
            // its own constructor.
            viewModel = new ConnectorViewModel(this.connectorControlProviders, this.tabbedEditorManager, this.projectManager);
            view = new Connector(viewModel);
        }
    }
}
