/*
 * Abstract grid row that adds what the conflicts grid displays: element text and icon, plus an
 * icon and a caption for head and for mine; either status icon may be null.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.View.Status.Grid
{
    internal abstract class ConflictsGridRow : DocumentStatusItem
    {
        public abstract string ElementText { get; }

        public abstract Image Icon { get; }
        [CanBeNull]
        public abstract Image HeadStatusIcon { get; }
        public abstract string HeadStatusCaption { get; }

        [CanBeNull]
        public abstract Image MineStatusIcon { get; }
        public abstract string MineStatusCaption { get; }
    }
}
