/*
 * Holds a toolbox tab's caption and nodes; Toolbox sets IsInitialized after loading the nodes into
 * a tree, so they load only once.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class ToolboxTabViewModel
	{
		public ToolboxTabViewModel(string caption, IEnumerable<INode<IToolboxElement>> nodes)
		{
			Caption = caption;
			Nodes = nodes;
		}
		public bool IsInitialized { get; set; }
		public string Caption { get; }
		public IEnumerable<INode<IToolboxElement>> Nodes { get; }
	}
}
