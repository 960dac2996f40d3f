/*
 * Holds the tree nodes a connector target returns, for use as connector data.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Tree;
namespace Zenranix.Modeler.Common {
	public class TreeConnectorData : IConnectorData {
		public TreeConnectorData(IEnumerable<INode> nodes) {
			this.Nodes = nodes;
		}
		public IEnumerable<INode> Nodes {
			get;
		}
	}
}
