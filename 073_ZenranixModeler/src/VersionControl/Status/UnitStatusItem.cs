/*
 * Base class for status entries tied to one storage unit, deriving ID, type, name, display text,
 * module name and icon from that unit. An unnamed unit shows an empty name and uses its type
 * description as text. A unit without a module gives an empty module name.
 */
using Eto.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.VersionControl.Status
{
	public abstract class UnitStatusItem : ProjectStatusItem
	{
		protected readonly IStorageUnit unit;

		public IStorageUnit Unit => unit;

		public override Guid UnitID => unit.ID;

		public override Type UnitType => unit.GetType();

		public override string UnitName
		{
			get
			{
				if (!(unit is INamedObject namedObject))
				{
					return string.Empty;
				}
				return namedObject.Name;
			}
		}

		public override LocalizableString ItemText
		{
			get
			{
				if (!(unit is INamedObject namedObject))
				{
					return LocalizableDescription.Type(unit);
				}
				return Localizations.NotI18n(namedObject.Name);
			}
		}

		public override string ModuleName
		{
			get
			{
				IModule module = ModuleUtil.GetModule(unit);
				if (module != null)
				{
					return module.Name;
				}
				return "";
			}
		}

		/// <summary>
		/// Falls back to the base icon when IconManager has none for this unit.
		/// </summary>
		public override Image UnitEtoIcon => IconManager.GetIcon(unit) ?? base.UnitEtoIcon;

		protected UnitStatusItem(IStorageUnit unit)
		{
			this.unit = unit;
		}

		public override bool CanGoto()
		{
			return true;
		}

		protected bool TryOpenTabbedDocument()
		{
			// Only documents without a modal editor open in a tab; in every other case the method
			// returns false and nothing is opened.
			if (!(unit is IDocument document) || DocumentUtil.HasModalEditor(document))
			{
				return false;
			}
			new DocumentLocation(document).GoTo();
			return true;
		}
	}
}
