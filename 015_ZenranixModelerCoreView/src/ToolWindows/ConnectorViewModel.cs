/*
 * Chooses which content provider and data the Connector shows for the active editor and exposes
 * that pair as ProviderData. The choice is recomputed when the selection, the active editor or the
 * project structure changes, and once at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public class ConnectorViewModel : ToolWindowContentViewModelBase
    {

        private readonly IEnumerable<IConnectorContentProvider> connectorContentProviders;

        private (IConnectorContentProvider provider, IConnectorData data) providerData;

        public ConnectorViewModel(IEnumerable<IConnectorContentProvider> connectorContentProviders,
            ITabbedEditorManager tabbedEditorManager,
            IProjectManager projectManager)
        {
            this.connectorContentProviders = connectorContentProviders;

            tabbedEditorManager.SelectedObjectChanged += () => this.SetProviderData(tabbedEditorManager.ActiveEditor);
            tabbedEditorManager.ActiveEditorChanged += this.SetProviderData;
            projectManager.ProjectStructureChanged += () => this.SetProviderData(tabbedEditorManager.ActiveEditor);

            this.SetProviderData(tabbedEditorManager.ActiveEditor);
        }


        /// <summary>
        /// Set through SetField; the Connector rebuilds its content when a PropertyChanged event
        /// for this name arrives.
        /// </summary>
        public (IConnectorContentProvider provider, IConnectorData data) ProviderData
        {
            get => providerData;
            set => this.SetField(ref providerData, value);
        }

        private void SetProviderData(ITabbedEditor editor)
        {
            // While the editor reports a drag in progress, the current pair is kept unchanged.
            if (editor?.IsDragging == true)
            {
                return;
            }
            var connectorData = editor?.GetConnectorData();
            // A null editor or null connector data selects the one provider flagged
            // IsNoDataProvider. Otherwise the provider whose DataType equals the data's exact
            // runtime type is chosen. Single throws unless exactly one provider matches, so data
            // of a subclass of a registered type finds no provider.
            var provider = connectorData == null
                ? this.connectorContentProviders.Single(p => p.IsNoDataProvider)
                : this.connectorContentProviders.Single(p => p.DataType == connectorData.GetType());

            this.ProviderData = (provider, connectorData);
        }
    }
}
