/*
 * Hit-tests a point against a tree of nested rectangles, each tagged with an object. GetAllAt
 * returns the chain of nodes from this one down, entering only the first child that contains the
 * point at each level. GetInnermostAt returns the last node of that chain.
 */
using System.Collections.Generic;
using System.Drawing;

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
			children = new List<RectangleTree>();
		}

		public object Object
		{
			get { return obj; }
		}
		
		public Rectangle Rectangle
		{
			get { return rectangle; }
		}

		public List<RectangleTree> Children
		{
			get { return children; }
		}

		public List<RectangleTree> GetAllAt(Point point)
		{
			var result = new List<RectangleTree>();
			// If the root misses the point, the result is empty, even when a child's rectangle
			// would contain it.
			if (rectangle.Contains(point))
			{
				GetAllAt(point, result);	
			}
			return result;
		}

		private void GetAllAt(Point point, List<RectangleTree> result)
		{
			result.Add(this);

			// There can be only one child that contains the point
			foreach (var child in children)
			{
				if (child.Rectangle.Contains(point))
				{
					child.GetAllAt(point, result);
					// Stops at the first matching child, so overlapping siblings later in the list
					// are never visited.
					break;
				}
			}
		}

		public RectangleTree GetInnermostAt(Point point)
		{
			var all = GetAllAt(point);
			if (all.Count <= 0)
			{
				// Null means the point lies outside this node's rectangle.
				return null;
			}
			return all[all.Count - 1];
		}
	}
}
