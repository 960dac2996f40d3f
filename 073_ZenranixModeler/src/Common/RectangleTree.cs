/*
 * A tree of objects with rectangles, used to hit-test a point. At each level the query descends
 * into the first child that contains the point, which gives the path from the root to the
 * innermost hit.
 */
using System.Collections.Generic;
using System.Drawing;
#nullable enable

namespace Zenranix.Modeler.Common
{
	public class RectangleTree
	{
		private readonly object obj;
		private Rectangle rectangle;

		private readonly List<RectangleTree> children;

		public RectangleTree(object obj, Rectangle rectangle)
		{
			this.obj = obj;
			this.rectangle = rectangle;
			this.children = new List<RectangleTree>();
		}

		public object Object
		{
			get => this.obj;
		}

		public Rectangle Rectangle
		{
			get => this.rectangle;
		}

		public List<RectangleTree> Children
		{
			get => this.children;
		}

		public List<RectangleTree> GetAllAt(Point point)
		{
			var results = new List<RectangleTree>();
			if (this.rectangle.Contains(point))
			{
				GetAllAt(point, results);
			}
			return results;
		}

		private void GetAllAt(Point point, List<RectangleTree> result)
		{
			result.Add(this);
			foreach (var child in children)
			{
				if (child.Rectangle.Contains(point))
				{
					child.GetAllAt(point, result);
					// Stops at the first child that contains the point, so among overlapping
					// siblings the one earlier in Children wins.
					return;
				}
			}
		}

		public RectangleTree? GetInnermostAt(Point point)
		{
			var all = GetAllAt(point);
			// The last entry is the deepest match; the result is null when the root itself does
			// not contain the point.
			return all.Count > 0 ? all[all.Count-1] : null;
		}
	}
}
