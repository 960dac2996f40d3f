/*
 * Tree model over a sprint's stories. The root lists the sprint's top-level stories, and each
 * story's children are its own Stories. SetSprint swaps the sprint and raises a structure change,
 * so the view queries again from the root.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aga.Controls.Tree;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.Sprintr
{
	public class SprintrTreeModel : TreeModelBase
	{
		private Sprint sprint;

		public SprintrTreeModel() : this(null) { }
		
		public SprintrTreeModel(Sprint sprint)
		{
			this.sprint = sprint;
		}

		public override IEnumerable GetChildren(TreePath treePath)
		{
			if (treePath.IsEmpty())
			{				
				// A null sprint gives an empty root instead of failing.
				if (sprint == null)
					return new List<Story>();

				// The setting is read on every root query, so a change to ShowCompletedStories
				// shows after the next RefreshContents. Done stories are filtered only at the top
				// level; nested Done stories still appear under their parents.
				var modelerSettingsManager = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<Modeler.Main.IModelerSettingsManager>();
				if (!modelerSettingsManager.Settings.ShowCompletedStories)
					return sprint.Stories.Where(s => s.Status != StoryStatus.Done);

				return sprint.Stories;
			}
			else
				return ((Story)treePath.LastNode).Stories;
		}

		public override bool IsLeaf(TreePath treePath)
		{
			// The root is never a leaf, even when the sprint is null.
			if (treePath.IsEmpty())
				return false;

			return ((Story)treePath.LastNode).Stories.Count == 0;
		}

		public void SetSprint(Sprint newSprint)
		{
			this.sprint = newSprint;
			RefreshContents();
		}

		public void RefreshContents()
		{
			OnStructureChanged(new TreePathEventArgs());
		}
	}
}
