/*
 * Pairs a redo delegate and an undo delegate for one recorded change; the flag marks
 * presentation-only changes so UndoGroup can report groups that hold nothing else.
 */
using System;

namespace Zenranix.Modeler.Utility
{
	internal class UndoAction
	{
		private readonly Action redoCode;
		private readonly Action undoCode;
		private readonly bool purelyVisual;

		public UndoAction(Action redoCode, Action undoCode, bool purelyVisual = false)
		{
			this.undoCode = undoCode;
			this.redoCode = redoCode;
			this.purelyVisual = purelyVisual;
		}

		public bool PurelyVisual { get { return purelyVisual; } }

		internal void Undo()
		{
			undoCode();
		}

		internal void Redo()
		{
			redoCode();
		}
	}
}
