/*
 * Models one row of a layout grid: its columns plus a CSS class, a style and optional conditional
 * visibility settings, each kept in a field owned by the row. The visibility settings drive the
 * role checks. The row counts as role-restricted, and so needs a named user, only when settings
 * exist, security is not ignored and at least one module role is listed. A new row is empty unless
 * it is made with init.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids
{
	/// <summary>
	/// One row of a layout grid: its columns, and like a widget a class, a style and conditional
	/// visibility.
	/// </summary>
	[ModelClass("Forms", "LayoutGridRow")]
	public class LayoutGridRow : FormsElement<LayoutGrid>, IFormsElementContainer, IConditionallyVisible
	{
		private readonly UndoAwareList<LayoutGridColumn> columns;
		private readonly UndoAware<string> _class;
		private readonly UndoAware<string> _style;
		private readonly UndoAware<ConditionalVisibilitySettings> _conditionalVisibilitySettings;

		public LayoutGridRow(LayoutGrid container)
			: this(container, false)
		{
		}

		/// <summary>
		/// With init the row starts with one column spanning the full width.
		/// </summary>
		public LayoutGridRow(LayoutGrid container, bool init)
			: base(container)
		{
			columns = new UndoAwareList<LayoutGridColumn>(this);
			_class = new UndoAware<string>(this, Widget.DEFAULT_CLASS);
			_style = new UndoAware<string>(this, Widget.DEFAULT_STYLE);
			// Null means no conditional visibility settings; the members below check for that.
			_conditionalVisibilitySettings = new UndoAware<ConditionalVisibilitySettings>(this, null);
			if (init)
			{
				// Weight 12 with autoWeight false gives the column all 12 parts of the main width,
				// while tablet and phone stay auto.
				columns.Add(new LayoutGridColumn(this, 12, false));
			}
		}

		[ModelProperty("Columns", RetentionType.Embedded)]
		public IList<LayoutGridColumn> Columns => columns;

		[ModelProperty("Class", RetentionType.Value)]
		public string Class
		{
			get { return _class.Value; }
			set { _class.Value = value; }
		}

		[ModelProperty("Style", RetentionType.Value)]
		public string Style
		{
			get { return _style.Value; }
			set { _style.Value = value; }
		}

		[ModelProperty("ConditionalVisibilitySettings", RetentionType.Owned, Optional = true)]
		public ConditionalVisibilitySettings ConditionalVisibilitySettings
		{
			get { return _conditionalVisibilitySettings.Value; }
			set
			{
				_conditionalVisibilitySettings.Value = value;
				// Makes this row the owner of the new settings.
				if (value != null)
					value.Container = this;
			}
		}

		/// <summary>
		/// For example, IgnoreSecurity true with two module roles gives false, and IgnoreSecurity
		/// false with no roles also gives false.
		/// </summary>
		public bool HasRolesRestrictions => ConditionalVisibilitySettings != null && ConditionalVisibilitySettings.IgnoreSecurity == false && ConditionalVisibilitySettings.ModuleRoles.Any();

		public IEnumerable<UserRoleIdentifier> GetAllowedRoles()
		{
			// With no settings, this returns an empty sequence rather than null.
			return ConditionalVisibilitySettings?.GetAllowedRoles() ?? Enumerable.Empty<UserRoleIdentifier>();
		}

		/// <summary>
		/// A named user is needed exactly when roles restrict the row.
		/// </summary>
		public bool NeedsNamedUser => HasRolesRestrictions;

		/// <summary>
		/// A row adds no visibility expression of its own.
		/// </summary>
		public Option<MicroflowExpression> AdditionalVisibilityConstraint => Option.None;

		public void RemoveChild(IFormsElement child)
		{
			// The child must be a LayoutGridColumn; any other element makes the cast throw.
			columns.Remove((LayoutGridColumn) child);
		}
	}
}
