/*
 * Aligns or evenly spaces the selected microflow objects, each operation wrapped in one undoable
 * step. The constructor snapshots the selection and precomputes two guards: whether all objects
 * share the clicked object's container, and whether the selection holds a split. Alignment copies
 * one coordinate of the clicked object's middle point to every selected object. Distribution keeps
 * the outermost objects fixed and moves the inner ones so the gaps between neighbours are equal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	public class MicroflowAlignment
	{
		private readonly List<IMicroflowObject> selection;
		private readonly IMicroflowObject clickedObj;
		private readonly IUndoManagerProvider provider;
		private readonly bool selectionContainsSplits;
		private readonly bool selectedObjectsAreSiblings;

		public MicroflowAlignment(Selection selection, IMicroflowObject clickedObj, IUndoManagerProvider provider)
		{
			this.selection = selection.Objects.OfType<IMicroflowObject>().ToList();
			this.clickedObj = clickedObj;
			this.provider = provider;
			var set = new HashSet<IMicroflowObject>(this.selection);
			selectionContainsSplits =
				this.selection.Any(item => item.GetOutgoingFlows().Count(f => set.Contains(f.Destination)) > 1);
			selectedObjectsAreSiblings = this.selection.All(s => s.Container == clickedObj.Container);
		}

		public bool CanAlign { get { return selectedObjectsAreSiblings && !selectionContainsSplits; }}

		public void AlignHorizontally()
		{
			Align("horizontally", p => p.Y, (p, y) => new Point(p.X, y));
		}

		public void AlignVertically()
		{
			Align("vertically", p => p.X, (p, x) => new Point(x, p.Y));
		}

		private void Align(string direction, Func<Point, int> clickedValue, Func<Point, int, Point> newValue)
		{
			UndoManager.Do(provider, "Align " + direction, () =>
			{
				var clickedVal = clickedValue(clickedObj.GetMiddlePoint());
				foreach (var s in selection)
				{
					s.SetMiddlePoint(newValue(s.GetMiddlePoint(), clickedVal));
				}
			});
		}

		public bool CanDistribute
		{
			// At least three objects are needed, since the first and last never move.
			get { return selection.Count > 2 && CanAlign; }
		}

		public void DistributeHorizontally()
		{
			Distribute("horizontally", p => p.X, s => s.Size.Width, (p, x) => new Point(x, p.Y));
		}

		public void DistributeVertically()
		{
			Distribute("vertically", p => p.Y, s => s.Size.Height, (p, y) => new Point(p.X, y));
		}

		private void Distribute(string direction, Func<Point, int> initialValue, Func<IMicroflowObject, int> size, Func<Point, int, Point> newValue)
		{
			var ordered = selection.OrderBy(obj => initialValue(obj.GetMiddlePoint())).ToList();
			var total = ordered.Sum(size);
			var first = ordered.First();
			var last = ordered.Last();
			var middleOfFirst = initialValue(first.GetMiddlePoint());
			// The span runs from the first object's near edge to the last object's far edge.
			// Example with middles 0 and 100 and widths 20: span = 100 + 10 - 0 + 10 = 120.
			var currentTotalSize = initialValue(last.GetMiddlePoint()) + size(last) / 2 - middleOfFirst + size(first) / 2;
			// Continuing with three objects of width 20: total = 60, space = (120 - 60) / 2 = 30,
			// so the inner middle becomes 0 + 10 + 30 + 10 = 50.
			var space = (currentTotalSize - total) / (ordered.Count - 1);
			UndoManager.Do(provider, "Distribute " + direction, () =>
			{
				var val = middleOfFirst;
				for (int i = 1; i < ordered.Count - 1; i++)
				{
					val += size(ordered[i - 1]) / 2 + space + size(ordered[i]) / 2;
					ordered[i].SetMiddlePoint(newValue(ordered[i].GetMiddlePoint(), val));
				}
			});
		}
	}
}
