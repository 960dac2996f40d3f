/*
 * Converts legacy document status items into the newer status types. The result is a conflict item
 * when either the head or the mine status differs from Unchanged, and a modification item carrying
 * the new status otherwise. In both cases the object and its object status items are passed
 * through.
 */
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.VersionControl.Status
{
    public static class DocumentStatusItemExtensions
    {
        public static DocumentStatusItem FromLegacyStatusItem(LegacyDocumentStatusItem legacyDocumentStatusItem)
        {
            // For example, an Unchanged head with any other mine status gives a ConflictItem.
            // NewStatus is used, in a ModificationItem, only when both are Unchanged.
            if (legacyDocumentStatusItem.HeadStatus != DocumentStatusKind.Unchanged
                || legacyDocumentStatusItem.MineStatus != DocumentStatusKind.Unchanged)
            {
                return FromLegacyConflict(legacyDocumentStatusItem);
            }

            return FromLegacyModification(legacyDocumentStatusItem);
        }

        public static ModificationItem FromLegacyModification(LegacyDocumentStatusItem legacyDocumentStatusItem)
        {
            return new ModificationItem(
                legacyDocumentStatusItem.Object,
                legacyDocumentStatusItem.NewStatus,
                legacyDocumentStatusItem.ObjectStatusItems
            );
        }

        public static ConflictItem FromLegacyConflict(LegacyDocumentStatusItem legacyDocumentStatusItem)
        {
            return new ConflictItem(
                legacyDocumentStatusItem.Object,
                legacyDocumentStatusItem.HeadStatus,
                legacyDocumentStatusItem.MineStatus,
                legacyDocumentStatusItem.ObjectStatusItems
            );
        }
    }
}
