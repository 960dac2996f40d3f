/*
 * Base for status list items that each stand for one storage unit, deriving ID, type, names,
 * module and icons from that unit. Units that are not INamedObject get an empty UnitName, and
 * ItemText falls back to the unit's type description in parentheses. Both icons fall back to the
 * base item's icon when the icon manager returns null.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Eto.Drawing;

namespace Zenranix.Modeler.VersionControl.Status
{
	public abstract class UnitStatusItem : ProjectStatusItem
	{
		protected readonly IStorageUnit unit;

		protected UnitStatusItem(IStorageUnit unit)
		{
			this.unit = unit;
		}

		public IStorageUnit Unit
		{
			get { return unit; }
		}

		public override Guid UnitID
		{
			get { return unit.ID; }
		}

		public override Type UnitType
		{
			get { return unit.GetType(); }
		}

		public override string UnitName
		{
			get
			{
				var namedObject = unit as INamedObject;
				return namedObject == null ? string.Empty : namedObject.Name;
			}
		}

		public override string ItemText
		{
			get
			{
				var namedObject = unit as INamedObject;
				return namedObject != null
					? namedObject.Name
					: "(" + Description.Type(unit, false) + ")";
			}
		}

		public override string ModuleName
		{
			get
			{
				var m = ModuleUtil.GetModule(unit);
				// A unit with no module shows an empty module name.
				return m != null ? m.Name : "";
			}
		}

		public override System.Drawing.Image UnitIcon => iconManager.GetLegacyIcon(unit, IconSize.Small) ?? base.UnitIcon;

		public override Eto.Drawing.Image UnitEtoIcon => iconManager.GetIcon(unit) ?? base.UnitEtoIcon;

		public override bool CanGoto()
		{
			return true;
		}

		/// <summary>
		/// Navigates only when the unit is a document without a modal editor, and returns whether
		/// it did.
		/// </summary>
		protected bool TryOpenTabbedDocument()
		{
			var document = (unit as IDocument);
			if (document != null && !document.HasModalEditor())
			{
				new DocumentLocation(document, "").GoTo();
				return true;
			}
			return false;
		}
	}
}
