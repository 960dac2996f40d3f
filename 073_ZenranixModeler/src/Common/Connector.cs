/*
 * Two kinds of IConnectorData: one carries only a reason string saying why no data is available,
 * the other wraps a sequence of tree nodes.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
#nullable enable

namespace Zenranix.Modeler.Common
{
	public class NoConnectorData : IConnectorData
	{
		public string NoDataReason { get; }

		public NoConnectorData(string noDataReason)
		{
			this.NoDataReason = noDataReason;
		}
	}

	public class TreeConnectorData : IConnectorData
	{
		public IEnumerable<INode> Nodes { get; }

		public TreeConnectorData(IEnumerable<INode> nodes)
		{
			// The sequence is stored as given, so a lazy query is evaluated again each time Nodes
			// is enumerated.
			this.Nodes = nodes;
		}
	}
}
