/*
 * Provides tree connector content by creating a single tree control lazily on first use and
 * reusing it for every later data set.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    internal class TreeConnectorContentProvider : BaseConnectorContentProvider<TreeConnectorData>
    {
        private readonly Lazy<TreeConnectorBase> content;

        public TreeConnectorContentProvider(ITreeConnectorFactory treeConnectorFactory)
        {
            this.content = new Lazy<TreeConnectorBase>(treeConnectorFactory.Create);
        }

        protected override Control GetContent(TreeConnectorData data)
        {
            // The same control instance is refreshed with the new nodes and returned on every
            // call.
            this.content.Value.Update(data.Nodes);

            return this.content.Value;
        }
    }
}
