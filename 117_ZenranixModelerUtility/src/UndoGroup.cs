/*
 * Collects the undo actions recorded in one transaction under a description. Redo replays them in
 * recording order, and undo runs them newest first, so each action sees the state it left behind.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Utility
{
	internal class UndoGroup
	{
		private readonly string description;
		private readonly List<UndoAction> actions;

		public bool IsModified { get; set; }


		internal UndoGroup(string description, bool isModified)
		{
			actions = new List<UndoAction>();
			this.description = description;
			this.IsModified = isModified;
		}

		internal bool IsEmpty { get { return actions.Count == 0; } }

		public bool OnlyVisualChanges { get { return actions.All(a => a.PurelyVisual); } }

		internal void Redo()
		{
			foreach (var action in actions)
			{
				action.Redo();
			}
		}

		internal void Undo()
		{
			for (var i = actions.Count - 1; i >= 0; i--)
			{
				actions[i].Undo();
			}
		}

		internal void Add(UndoAction undoAction)
		{
			actions.Add(undoAction);
		}

		/// <summary>
		/// Appends a committed nested group's actions, so the outer group undoes them together as
		/// one step.
		/// </summary>
		internal void AddGroup(UndoGroup otherUndoGroup)
		{
			actions.AddRange(otherUndoGroup.actions);
		}


		internal string Description
		{
			get { return description; }
		}
	}
}
