/*
 * Defines the grid control-bar button that acts on the grid's selection through the grid function
 * "DeleteSelection", and exports under the SDK type name "Pages$GridDeleteButton". A new button
 * built with init true gets its two-language caption inside an undo JustDo block. Allowed roles
 * are restricted only when project security is CheckEverything; they are then the union of roles
 * from every access rule on the grid's entity that allows delete.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeleteButtons {
	[ModelClass("Forms", "GridDeleteButton"), UINameAttribute("Delete button")]
	public sealed class GridDeleteButton : GridControlBarButton {
		private GridDeleteButton(IControlBar container)
			: base(container) {
		}

		#region IHelpPageNameProvider Members

		public override string GetHelpPageName() {
			return "delete-button";
		}

		#endregion

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic) {
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
		}
		protected override string GetSdkTypeName() { return "Pages$GridDeleteButton"; }

		public GridDeleteButton(GridControlBar container, bool init)
			: this(container) {
			// With init false no caption is set, so the caption comes from elsewhere, such as
			// loaded storage.
			if (init) {
				UndoManager.JustDo(this, () => {
					InitCaption("Delete", "Verwijderen");
				});
			}
		}

		public override string GetNamePrefix() {
			return "deleteButton";
		}

		public override bool HasRolesRestrictions {
			get {
				return true;
			}
		}

		/// <summary>
		/// Returns null below CheckEverything. Otherwise the HashSet removes duplicates, e.g.
		/// delete-allowing rules giving {User, Admin} and {Admin}, plus a rule without delete
		/// giving {Guest}, yield {User, Admin}.
		/// </summary>
		public override IEnumerable<UserRoleIdentifier> GetAllowedRoles() {
			if (GetProject().Security.SecurityLevel != SecurityLevel.CheckEverything) {
				return null;
			}
			var result = new HashSet<UserRoleIdentifier>();
			// Container.Container is the grid, reached through the control bar; rules with
			// AllowDelete false add nothing.
			foreach (var accessRule in Container.Container.GetEntity().AccessRules.Where(accessRule => accessRule.AllowDelete)) {
				result.AddRange(accessRule.GetAllowedUserRoles());
			}
			return result;
		}

		protected override string GridFunction {
			get { return "DeleteSelection"; }
		}

		protected override bool ButtonOperatesOnSelection() {
			return true;
		}
	}
}
