/*
 * Supplies the Connector's placeholder when there is no connector data: a panel styled as
 * disabled, holding a label that gives the reason.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Utility;
using NoConnectorData = Zenranix.Modeler.Common.NoConnectorData;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    internal class EmptyConnectorContentProvider : BaseConnectorContentProvider<NoConnectorData>
    {
        private const string DEFAULT_NO_DATA_REASON = "Nothing to connect";

        /// <summary>
        /// Marks this as the provider ConnectorViewModel picks when data is null; exactly one
        /// registered provider may return true here.
        /// </summary>
        public override bool IsNoDataProvider => true;

        protected override Control GetContent(NoConnectorData data)
        {
            // Data is null when no editor supplies connector data, because a null passes the base
            // class cast. In that case, or when the reason is null or empty, the default text is
            // shown.
            var noDataReason = String.IsNullOrEmpty(data?.NoDataReason) ? DEFAULT_NO_DATA_REASON : data.NoDataReason;

            return new Panel
            {
                Style = "ToolWindowDisabledPanelStyle",
                Content = new Label
                {
                    Text = noDataReason,
                    Style = "ToolWindowDisabledLabelStyle",
                },
            };
        }
    }

}
