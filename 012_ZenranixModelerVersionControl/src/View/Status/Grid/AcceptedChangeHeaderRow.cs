/*
 * Header row for the accepted changes group in the conflicts grid. It has a fixed caption and a
 * down icon, no object and empty status columns; the caller decides whether it counts as purely
 * visual.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.VersionControl.Status;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.View.Status.Grid
{
    internal class AcceptedChangeHeaderRow : ConflictsGridRow
    {
        public AcceptedChangeHeaderRow(bool isPurelyVisual)
        {
            IsPurelyVisual = isPurelyVisual;
        }

        public override string ElementText => "Accepted changes";
        public override Image Icon => EtoIcons.Down;
        public override Image HeadStatusIcon => null;
        public override string HeadStatusCaption => "";
        public override Image MineStatusIcon => null;
        public override string MineStatusCaption => "";
        public override Option<IDocumentObject> ObjectOption => Option.None;
        /// <summary>
        /// A new empty array is returned on each read, so this header never contributes status
        /// items.
        /// </summary>
        public override IReadOnlyList<ObjectStatusItem> ObjectStatusItems => new ObjectStatusItem[] { };
        public override bool IsPurelyVisual { get; }
    }
}
