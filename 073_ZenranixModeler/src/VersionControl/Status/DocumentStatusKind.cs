using System.ComponentModel;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.VersionControl.Status
{
    public enum DocumentStatusKind
    {
        /// <summary>
        /// None uses a plain Description instead of a localizable one, so its dash is never
        /// translated.
        /// </summary>
        [Description("-")]
        None,
        [LocalizableDescription("Added", "Document status")]
        Added,
        [LocalizableDescription("Deleted", "Document status")]
        Deleted,
        [LocalizableDescription("Moved", "Document status")]
        Moved,
        [LocalizableDescription("Modified", "Document status")]
        Modified,
        [LocalizableDescription("Used", "Document status")]
        Used,
        // the names other callers give a modified (or, diffing one commit, changed in it), a new, a deleted and an unchanged document
        Changed = Modified,
        ChangesInCommit = Modified,
        New = Added,
        Removed = Deleted,
        Missing = Deleted,
        Unchanged = None,
        Normal = None,
        Nochange = None,
        Untouched = None
    }
}
