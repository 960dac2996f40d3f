using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.DiffLib.Status
{
    /// <summary>
    /// Specifies the modification to a unit, and architect-friendly information about its location
    /// in the app, and details about what changed.
    /// </summary>
    public sealed class ModificationRow : DocumentStatusItem
    {
        /// <summary>
        /// Gets the underlying object that this row is concerning.
        /// </summary>
        public IStorageObject Object { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModificationRow"/> class.
        /// </summary>
        /// <param name="obj">The underlying unit that was changed.</param>
        /// <param name="newStatus">The new status of the object.</param>
        /// <param name="objectStatusItems">Change information for the individual objects in
        /// the unit.</param>
        public ModificationRow( IStorageObject obj, DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems )
        {
            this.Object = obj;

            this.NewStatus = newStatus;

            // Copied into a list so the row does not depend on a lazily evaluated sequence that
            // could change or be enumerated again.
            this.ObjectStatusItems = objectStatusItems.ToList();

            // Computed once at construction, so the text reflects the object's name at that moment
            // rather than later renames.
            this.ElementText = LocalizableDescription.TypeAndName( obj, showTypeOfObject: false );
        }

        /// <summary>
        /// Gets the new status of the object, indicating whether it was added, removed, or modified.
        /// </summary>
        public DocumentStatusKind NewStatus { get; }

        /// <summary>
        /// Gets a description of the object that was changed that can be displayed in status results.
        /// </summary>
        public LocalizableString ElementText { get; }

        /// <inheritdoc />
        public override IReadOnlyList<ObjectStatusItem> ObjectStatusItems { get; }

        /// <inheritdoc />
        public override Option<IStorageObject> ObjectOption => Option.Some( this.Object );

        /// <inheritdoc />
        public override bool IsPurelyVisual
        {
            get
            {
                // An empty list reports false, because All on an empty sequence would return true
                // and hide a row with no item details as purely visual.
                if ( this.ObjectStatusItems.Any() )
                {
                    // One non-visual item is enough to make the whole row count as a real change.
                    return this.ObjectStatusItems.All( i => i.IsPurelyVisual );
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
