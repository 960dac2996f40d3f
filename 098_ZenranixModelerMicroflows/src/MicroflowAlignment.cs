/*
 * Lines up or evenly spaces the selected microflow objects along one axis, each action recorded as
 * one undo step. The constructor keeps only the microflow objects from the selection and records
 * two facts that gate both actions: whether every object shares the clicked object's container,
 * and whether any object has outgoing flows to two or more selected objects. Aligning copies one
 * coordinate of the clicked object's middle point onto every selected object. Distributing sorts
 * by that coordinate, leaves the outermost two objects in place and spaces the inner ones so the
 * gaps between edges are equal.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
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

			var currentSelectionSet = new HashSet<IMicroflowObject>(this.selection);
			// An object counts as a split when two or more of its outgoing flows end at selected
			// objects.
			this.selectionContainsSplits = this.selection.Any(item => item.GetOutgoingFlows().Count(f => currentSelectionSet.Contains(f.Destination)) > 1);
			// Reads clickedObj.Container, so a null clickedObj throws here.
			this.selectedObjectsAreSiblings = this.selection.All(s => s.Container == clickedObj.Container);
		}

		public bool CanAlign => this.selectedObjectsAreSiblings && !this.selectionContainsSplits;

		public void AlignHorizontally()
		{
			Align("align horizontally", p => p.Y, (p, y) => new Location(p.X, y));
		}

		public void AlignVertically()
		{
			Align("align vertically", p => p.X, (p, x) => new Location(x, p.Y));
		}

		private void Align(LocalizableString caption, System.Func<Location, int> clickedValue, System.Func<Location, int, Location> newValue)
		{
			UndoManager.Do(this.provider, caption, () =>
			{
				var value = clickedValue(this.clickedObj.GetMiddlePoint());
				foreach (var obj in this.selection)
				{
					obj.SetMiddlePoint(newValue(obj.GetMiddlePoint(), value));
				}
			});
		}

		/// <summary>
		/// Needs three or more objects, because only objects between the first and last are moved.
		/// </summary>
		public bool CanDistribute => this.selection.Count > 2 && this.CanAlign;

		public void DistributeHorizontally()
		{
			Distribute("distribute horizontally", p => p.X, s => s.Size.Width, (p, x) => new Location(x, p.Y));
		}

		public void DistributeVertically()
		{
			Distribute("distribute vertically", p => p.Y, s => s.Size.Height, (p, y) => new Location(p.X, y));
		}

		private void Distribute(LocalizableString caption, System.Func<Location, int> initialValue, System.Func<IMicroflowObject, int> size, System.Func<Location, int, Location> newValue)
		{
			var ordered = this.selection.OrderBy(obj => initialValue(obj.GetMiddlePoint())).ToList();

			var totalSize = ordered.Sum(size);

			var first = ordered.First();
			var last = ordered.Last();
			var middleOfFirst = initialValue(first.GetMiddlePoint());
			// Span from the first object's leading edge to the last object's trailing edge;
			// halving sizes uses integer division.
			var totalSpace = initialValue(last.GetMiddlePoint()) + size(last) / 2 - middleOfFirst + size(first) / 2;

			// Example: widths 20, 20, 20 at X 10, 50, 130 give totalSize 60, totalSpace 140 and
			// space 40, so the middle object moves to X 70.
			var space = (totalSpace - totalSize) / (ordered.Count - 1);

			UndoManager.Do(this.provider, caption, () =>
			{
				var currentValue = middleOfFirst;
				for (var i = 1; i < ordered.Count - 1; i++)
				{
					currentValue += size(ordered[i - 1]) / 2 + space + size(ordered[i]) / 2;

					ordered[i].SetMiddlePoint(newValue(ordered[i].GetMiddlePoint(), currentValue));
				}
			});
		}
	}
}
