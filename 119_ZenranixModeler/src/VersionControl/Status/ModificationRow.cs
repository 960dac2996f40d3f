/*
 * A status row for one modified document object: it records the object, its new status kind, and
 * the object-level status items, and it computes a detailed description once at construction for
 * display.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Zenranix.Modeler.VersionControl.Status
{
	public sealed class ModificationRow : DocumentStatusItem
	{
		public IDocumentObject Object { get; }

		public DocumentStatusKind NewStatus { get; }

		public string ElementText { get; }

		public Image Icon
		{
			get
			{
				return DocumentStatusItem.GetElementIcon(this.Object);
			}
		}

		public override IReadOnlyList<ObjectStatusItem> ObjectStatusItems { get; }

		public override Option<IDocumentObject> ObjectOption
		{
			get
			{
				return Option.Some<IDocumentObject>(this.Object);
			}
		}

		public override bool IsPurelyVisual
		{
			get
			{
				// An empty list gives false because of the Any check, so a row with no items never
				// counts as purely visual; with two items that are both visual the result is true.
				return this.ObjectStatusItems.Any<ObjectStatusItem>() && this.ObjectStatusItems.All((ObjectStatusItem i) => i.IsPurelyVisual);
			}
		}

		public ModificationRow(IDocumentObject obj, DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems)
		{
			this.Object = obj;
			this.NewStatus = newStatus;
			// The incoming sequence is enumerated once and copied into a new list, so later
			// changes to the caller's source do not change this row.
			this.ObjectStatusItems = objectStatusItems.ToList<ObjectStatusItem>();
			// The description is built only here; the icon, by contrast, is resolved again on each
			// read of Icon.
			this.ElementText = obj.GetDescription(DescriptionType.Detailed, false);
		}
	}
}
