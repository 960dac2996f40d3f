/*
 * Supplies a sprint's stories to a tree view. The root lists the sprint's top-level stories,
 * hiding closed ones unless the show-completed-stories setting is on, and each story's children
 * are its sub-stories. SetSprint swaps the data and raises a structure change so the view reloads.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aga.Controls.Tree;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.Sprintr
{
	public class SprintrTreeModel : TreeModelBase
	{
		private Sprint sprint;

		public SprintrTreeModel() : this(null)
		{
		}

		public SprintrTreeModel(Sprint sprint)
		{
			this.sprint = sprint;
		}

		public override IEnumerable GetChildren(TreePath treePath)
		{
			if (treePath.IsEmpty())
			{
				// With no sprint, the tree is simply empty.
				if (sprint == null)
					return new List<Story>();

				return ModelerGui.Instance.Settings.ShowCompletedStories
					? sprint.Stories
					: sprint.Stories.Where(s => s.Status != StoryStatus.Closed);
			}
			else
			{
				// Every node below the root is a Story, so its children are its own sub-stories,
				// which are not filtered by status.
				Story story = (Story) treePath.LastNode;
				return story.Stories;
			}
		}

		public override bool IsLeaf(TreePath treePath)
		{
			// The root is never a leaf, even when it has no stories.
			if (treePath.IsEmpty())
				return false;

			Story story = (Story) treePath.LastNode;
			return story.Stories.Count == 0;
		}

		public void SetSprint(Sprint newSprint)
		{
			this.sprint = newSprint;

			this.RefreshContents();
		}

		public void RefreshContents()
		{
			// An empty path signals that the whole tree changed.
			this.OnStructureChanged(new TreePathEventArgs());
		}
	}
}
