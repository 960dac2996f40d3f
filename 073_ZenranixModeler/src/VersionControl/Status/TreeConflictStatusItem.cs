/*
 * Conflict status item for a unit caught in a tree conflict. It always reports TreeConflicted and
 * builds a localized explanation from the kind of unit and the kind of conflict.
 */
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Api.Status;
using System;

namespace Zenranix.Modeler.VersionControl.Status
{
	public class TreeConflictStatusItem : ConflictStatusItem
	{
		public TreeConflictStatusItem(IStorageUnit unit) : base(unit)
		{
		}

		/// <summary>
		/// A tree conflict always reports its project status as TreeConflicted.
		/// </summary>
		public override ProjectStatusKind Status => ProjectStatusKind.TreeConflicted;

		/// <summary>
		/// Picks a noun for the unit (module, folder, or document for anything else) and puts it
		/// into a message chosen by unit.TreeConflict. An unlisted conflict type throws
		/// InvalidOperationException.
		/// </summary>
		public override LocalizableString Details
		{
			get
			{
				LocalizableString type;
				switch (unit)
				{
					case Module _:
						type = (LocalizableString)"module";
						break;
					case Folder _:
						type = (LocalizableString)"folder";
						break;
					default:
						type = (LocalizableString)"document";
						break;
				}

				switch (unit.TreeConflict)
				{
					case TreeConflictType.DeleteEdit:
						return Localizations.I18n("You changed this {0} that was deleted in the repository.", type);
					case TreeConflictType.DeleteAdd:
						return Localizations.I18n("The {0} that was changed in the repository, does not (yet) exist locally.", type);
					case TreeConflictType.DeleteMove:
						return Localizations.I18n("You moved this {0} that was moved to another location in the repository.", type);
					case TreeConflictType.AddEdit:
						return Localizations.I18n("The {0} in which items were changed in the repository, does not (yet) exist locally.", type);
					case TreeConflictType.DeleteAddEdit:
						return Localizations.I18n("You changed items in this {0} that was deleted in the repository.", type);
					default:
						throw new InvalidOperationException("Unknown tree conflict type: " + unit.TreeConflict);
				}
			}
		}
	}
}
