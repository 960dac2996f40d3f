/*
 * Registers the Connector tool window with fixed metadata: id, title, menu entry and position,
 * ordering, bottom docking, and hidden by default. Init builds the view model from the injected
 * content providers, editor manager and project manager, then builds the view from that view model
 * and the GUI thread executor. View and ViewModel return null until Init has run, so Init must be
 * called before the window is shown.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    internal class ConnectorProvider : ToolWindowProvider
    {
        /// <summary>
        /// Used both as the window id and, through the conversion from string to LocalizableString,
        /// as the title.
        /// </summary>
        public const string ID = "Connector";
        private readonly IEnumerable<IConnectorContentProvider> connectorControlProviders;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IProjectManager projectManager;
        private readonly Zenranix.Modeler.Controls.IGuiThreadExecutor guiThreadExecutor;
        /// <summary>
        /// Both are assigned only in Init and stay null before it runs.
        /// </summary>
        private ConnectorViewModel viewModel;
        private Connector view;

        public ConnectorProvider(IEnumerable<IConnectorContentProvider> connectorControlProviders, 
            ITabbedEditorManager tabbedEditorManager,
            IProjectManager projectManager,
            Zenranix.Modeler.Controls.IGuiThreadExecutor guiThreadExecutor)
        {
            this.connectorControlProviders = connectorControlProviders;
            this.tabbedEditorManager = tabbedEditorManager;
            this.projectManager = projectManager;
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public override string Id
        {
            get { return ID; }
        }

        public override LocalizableString Title
        {
            get { return ID; }
        }

        public override LocalizableString MenuItemTitle
        {
            // In Eto, the ampersand marks the following letter as the menu mnemonic.
            get { return "&Connector"; }
        }

        public override int MenuItemPosition
        {
            get { return 4; }
        }

        public override bool DefaultIsVisible
        {
            get { return false; }
        }

        public override DockPosition DefaultDockPosition
        {
            get { return DockPosition.Bottom; }
        }

        public override int Order
        {
            get { return 3; }
        }

        public override IDockableWindowContent View
        {
            get { return view; }
        }

        public override IToolWindowContentViewModel ViewModel
        {
            get { return viewModel; }
        }

        public override void Init()
        {
            viewModel = new ConnectorViewModel(connectorControlProviders, tabbedEditorManager, projectManager);
            // The view subscribes to the view model's change event in its constructor, so the view
            // model has to be created first.
            view = new Connector(viewModel, guiThreadExecutor);
        }
    }
}
