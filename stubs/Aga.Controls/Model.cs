// Stand-in for Aga.Controls TreeViewAdv (not served): tree paths and the tree model interface and base.
using System.Collections;
using System.Collections.ObjectModel;

namespace Aga.Controls.Tree
{
	public class TreePath
	{
		public static readonly TreePath Empty = new TreePath();

		private readonly object[] _path;

		public TreePath()
		{
			_path = new object[0];
		}

		public TreePath(object node)
		{
			_path = new object[] { node };
		}

		public TreePath(object[] path)
		{
			_path = path ?? new object[0];
		}

		public TreePath(TreePath parent, object node)
		{
			// A null parent counts as the empty path here, whereas Aga.Controls reads
			// parent.FullPath and so throws on null.
			_path = (parent ?? Empty).FullPath.Concat(new[] { node }).ToArray();
		}

		public object[] FullPath => _path;

		public object LastNode => _path.Length > 0 ? _path[_path.Length - 1] : null;

		public object FirstNode => _path.Length > 0 ? _path[0] : null;

		public bool IsEmpty() => _path.Length == 0;
	}

	public class TreePathEventArgs : EventArgs
	{
		public TreePathEventArgs()
		{
			Path = new TreePath();
		}

		public TreePathEventArgs(TreePath path)
		{
			Path = path ?? throw new ArgumentNullException(nameof(path));
		}

		public TreePath Path { get; }
	}

	public class TreeModelEventArgs : TreePathEventArgs
	{
		public TreeModelEventArgs(TreePath parent, object[] children)
			: this(parent, null, children)
		{
		}

		public TreeModelEventArgs(TreePath parent, int[] indices, object[] children)
			: base(parent)
		{
			// Null children become an empty array and indices go unchecked here; Aga.Controls
			// throws ArgumentNullException for null children and ArgumentException when the
			// lengths differ.
			Children = children ?? new object[0];
			Indices = indices;
		}

		public object[] Children { get; }

		public int[] Indices { get; }
	}

	public interface ITreeModel
	{
		IEnumerable GetChildren(TreePath treePath);
		bool IsLeaf(TreePath treePath);

		event EventHandler<TreeModelEventArgs> NodesChanged;
		event EventHandler<TreeModelEventArgs> NodesInserted;
		event EventHandler<TreeModelEventArgs> NodesRemoved;
		event EventHandler<TreePathEventArgs> StructureChanged;
	}

	public abstract class TreeModelBase : ITreeModel
	{
		public abstract IEnumerable GetChildren(TreePath treePath);
		public abstract bool IsLeaf(TreePath treePath);

		// Asked by the view when a node collapses: true lets it drop the node's children so they are read again on the next expansion.
		public virtual bool RemoveCollapsedNode(TreePath treePath) => false;

		public event EventHandler<TreeModelEventArgs> NodesChanged;
		public event EventHandler<TreeModelEventArgs> NodesInserted;
		public event EventHandler<TreeModelEventArgs> NodesRemoved;
		public event EventHandler<TreePathEventArgs> StructureChanged;

		protected void OnNodesChanged(TreeModelEventArgs args) => NodesChanged?.Invoke(this, args);

		protected void OnStructureChanged(TreePathEventArgs args) => StructureChanged?.Invoke(this, args);

		protected void OnNodesInserted(TreeModelEventArgs args) => NodesInserted?.Invoke(this, args);

		protected void OnNodesRemoved(TreeModelEventArgs args) => NodesRemoved?.Invoke(this, args);

		public virtual void Refresh() => OnStructureChanged(new TreePathEventArgs(TreePath.Empty));
	}
}
