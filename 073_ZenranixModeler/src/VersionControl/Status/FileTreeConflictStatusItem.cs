/*
 * Describes a tree conflict on a file. It reports the TreeConflicted kind, disables comparison,
 * and builds a localized details message chosen by the change's tree conflict type.
 */
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Status;
using System;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class FileTreeConflictStatusItem : FileConflictStatusItem
    {
        public FileTreeConflictStatusItem([NotNull] FileChange fileChange, [NotNull] string projectDir) : base(
            fileChange, projectDir)
        {
        }

        public override ProjectStatusKind Status => ProjectStatusKind.TreeConflicted;
        public override bool CanCompareFile => false;

        /// <summary>
        /// The message is rebuilt each time Details is read, because the getter keeps no cached
        /// result.
        /// </summary>
        public override LocalizableString Details
        {
            get
            {
                LocalizableString details;
                // Each handled case formats one message with relativePath in place of {0}, so a
                // LocalModification conflict yields the "You changed file ..." text.
                switch (FileChange.FileTreeConflict)
                {
                    case FileTreeConflictType.LocalModification:
                        details = Localizations.I18n("You changed file {0} that was deleted in the repository.", relativePath);
                        break;

                    case FileTreeConflictType.ModifiedInRepository:
                        details = Localizations.I18n("The file {0} that was changed in the repository, does not (yet) exist locally.", relativePath);
                        break;

                    case FileTreeConflictType.DeletedInRepository:
                        details = Localizations.I18n("The file {0} that was deleted in the repository, does not (yet) exist locally.", relativePath);
                        break;

                    // Any tree conflict value other than the three handled ones makes reading
                    // Details throw InvalidOperationException, with the unknown value in the
                    // message.
                    default:
                        throw new InvalidOperationException("Unknown tree conflict type: " + FileChange.FileTreeConflict);
                }
                return details;
            }
        }
    }
}
