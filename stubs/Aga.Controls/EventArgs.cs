// Stand-in for Aga.Controls TreeViewAdv (not served): event arguments, drop positions, enums.
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
	public enum TreeSelectionMode
	{
		Single,
		Multi,
		MultiSameParent
	}

	public enum NodePosition
	{
		Inside,
		Before,
		After
	}

	public enum GridLineStyle
	{
		None = 0,
		Horizontal = 1,
		Vertical = 2,
		HorizontalAndVertical = 3
	}

	public struct DropPosition
	{
		public TreeNodeAdv Node { get; set; }

		public NodePosition Position { get; set; }

		public float Value { get; set; }
	}

	public struct NodeControlInfo
	{
		public static readonly NodeControlInfo Empty = new NodeControlInfo(null, Rectangle.Empty, null);

		public NodeControlInfo(NodeControl control, Rectangle bounds, TreeNodeAdv node)
		{
			Control = control;
			Bounds = bounds;
			Node = node;
		}

		public NodeControl Control { get; }

		public Rectangle Bounds { get; }

		public TreeNodeAdv Node { get; }
	}

	public struct DrawContext
	{
		public Graphics Graphics { get; set; }

		public Rectangle Bounds { get; set; }

		public Font Font { get; set; }

		public bool DrawSelection { get; set; }

		public bool DrawFocus { get; set; }

		public bool Enabled { get; set; }
	}

	public class TreeViewAdvEventArgs : EventArgs
	{
		public TreeViewAdvEventArgs(TreeNodeAdv node)
		{
			Node = node;
		}

		public TreeNodeAdv Node { get; }
	}

	public class TreeViewAdvCancelEventArgs : TreeViewAdvEventArgs
	{
		public TreeViewAdvCancelEventArgs(TreeNodeAdv node)
			: base(node)
		{
		}

		public bool Cancel { get; set; }
	}

	public class TreeNodeAdvMouseEventArgs : MouseEventArgs
	{
		public TreeNodeAdvMouseEventArgs(MouseEventArgs args)
			: base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
		{
		}

		public TreeNodeAdv Node { get; internal set; }

		public NodeControl Control { get; internal set; }

		public Point ViewLocation { get; internal set; }

		public Keys ModifierKeys { get; internal set; }

		public bool Handled { get; set; }

		public Rectangle ControlBounds { get; internal set; }
	}

	public interface IToolTipProvider
	{
		string GetToolTip(TreeNodeAdv node, NodeControl nodeControl);
	}
}
