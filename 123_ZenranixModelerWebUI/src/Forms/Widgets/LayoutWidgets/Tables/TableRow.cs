using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables
{
	/// <summary>
	/// One row of a table; like a widget it can be hidden by a condition and for user roles, and
	/// the cells starting in it follow that visibility.
	/// </summary>
	[ModelClass("Forms", "TableRow")]
	public class TableRow : FormsElement<Table>, IConditionallyVisible
	{
		private readonly UndoAware<ConditionalVisibilitySettings> _conditionalVisibilitySettings;

		public TableRow(Table container)
			: base(container)
		{
			_conditionalVisibilitySettings = new UndoAware<ConditionalVisibilitySettings>(this, null);
		}

		[ModelProperty("ConditionalVisibilitySettings", RetentionType.Owned, Optional = true)]
		public ConditionalVisibilitySettings ConditionalVisibilitySettings
		{
			get { return _conditionalVisibilitySettings.Value; }
			set
			{
				_conditionalVisibilitySettings.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		/// <summary>
		/// The condition settings of models saved before conditional visibility settings; read
		/// once by the conversion that turns them into ConditionalVisibilitySettings.
		/// </summary>
		[ModelProperty("ConditionSettings", RetentionType.StoreInDatabase)]
		public OldConditionSettings OldConditionSettings { get; set; }

		public bool HasRolesRestrictions => ConditionalVisibilitySettings != null && ConditionalVisibilitySettings.IgnoreSecurity == false && ConditionalVisibilitySettings.ModuleRoles.Any();

		public IEnumerable<UserRoleIdentifier> GetAllowedRoles()
		{
			return ConditionalVisibilitySettings?.GetAllowedRoles() ?? Enumerable.Empty<UserRoleIdentifier>();
		}

		public bool NeedsNamedUser => HasRolesRestrictions;

		public Option<MicroflowExpression> AdditionalVisibilityConstraint => Option.None;

		/// <summary>
		/// Whether a user of the role sees this row: always, unless the row is restricted to roles
		/// the role is not among.
		/// </summary>
		public bool IsVisibleFor(UserRoleIdentifier userRoleId)
		{
			return !HasRolesRestrictions || GetAllowedRoles().Contains(userRoleId);
		}

		/// <summary>
		/// The widgets of the row are checked for the user role only when that role can see the row.
		/// </summary>
		public bool ShouldCheckSecurityInsideThisRow(ISecurityCheckInfo info)
		{
			return IsVisibleFor(info.UserRole.Identifier);
		}
	}
}
