// Stand-in for Aga.Controls TreeViewAdv (not served): a column of the view (header, width, sort order).
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace Aga.Controls.Tree
{
	public class TreeColumn : Component
	{
		public TreeColumn()
			: this(string.Empty, 50)
		{
		}

		public TreeColumn(string header, int width)
		{
			Header = header;
			Width = width;
		}

		public string Header { get; set; }

		/// <summary>
		/// Width is a plain property here, so setting it raises no change notice, unlike the
		/// Aga.Controls column, which announces width changes.
		/// </summary>
		public int Width { get; set; }

		public int MinColumnWidth { get; set; }

		public int MaxColumnWidth { get; set; }

		public string TooltipText { get; set; }

		public HorizontalAlignment TextAlign { get; set; }

		public bool IsVisible { get; set; } = true;

		public bool Sortable { get; set; }

		public SortOrder SortOrder { get; set; }

		public TreeColumnCollection Owner { get; internal set; }

		public int Index => Owner?.IndexOf(this) ?? -1;

		public override string ToString() => Header ?? base.ToString();
	}

	public class TreeColumnCollection : Collection<TreeColumn>
	{
		protected override void InsertItem(int index, TreeColumn item)
		{
			base.InsertItem(index, item);
			item.Owner = this;
		}
	}

	public class TreeColumnEventArgs : EventArgs
	{
		public TreeColumnEventArgs(TreeColumn column)
		{
			Column = column;
		}

		public TreeColumn Column { get; }
	}
}
