/*
 * Turns the selected status items into menu commands for reverting a document or resolving its
 * conflict. A command is offered only when every item supports it. Its action runs later, when
 * chosen, through the rev utility or the conflict resolver, using the captured items.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status
{
	[Service]
	internal class RevStatusCommandsRetriever : IRevStatusCommandsRetriever
	{
		private readonly IRevUtil revUtil;
		private readonly IRevConflictResolver revConflictResolver;

		public RevStatusCommandsRetriever(IRevUtil revUtil, IRevConflictResolver revConflictResolver)
		{
			this.revUtil = revUtil;
			this.revConflictResolver = revConflictResolver;
		}

		public IList<MenuItemModel> GetCommands(IList<ProjectStatusItem> items)
		{
			List<MenuItemModel> commands = new List<MenuItemModel>();
			// This check is needed because All returns true on an empty list, so without it an
			// empty selection would offer all three commands.
			if (items.Any())
			{
				if (items.All(s => s.CanRevertDocument))
				{
					commands.Add(new ActionMenuItemModel(Resources.RevertChangeButtonText, 
						() => revUtil.RevertDocuments(items, RevOperationSource.ManualConflictResolver)));
				}
				if (items.All(s => s.CanResolveWithMine))
				{
					// Only UnitStatusItem entries reach the resolver, and other item kinds are
					// filtered out, whereas revert receives all items.
					commands.Add(new ActionMenuItemModel("Resolve conflict using my whole document", () => revConflictResolver.ResolveUsingMine(items.OfType<UnitStatusItem>().ToList(), RevOperationSource.ManualConflictResolver)));
				}
				if (items.All(s => s.CanResolveWithTheirs))
				{
					commands.Add(new ActionMenuItemModel("Resolve conflict using their whole document", () => revConflictResolver.ResolveUsingHead(items.OfType<UnitStatusItem>().ToList(), RevOperationSource.ManualConflictResolver)));
				}
			}
			return commands;
		}
	}
}
