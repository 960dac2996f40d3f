/*
 * Button widget that runs a microflow on click and carries a page transition direction. Its
 * microflow settings are checked against a config built on demand. That config's entity comes from
 * the enclosing entity widget, or from the page parameter when the button sits outside the page's
 * main widget. Security and allowed roles come from the resolved microflow. Export writes the
 * microflow settings, the transition as an integer, and a needsObject flag when the entity is
 * passed.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.MicroflowButtons
{
	[ModelClass("Forms", "MobileMicroflowButton")]
	public class MicroflowButton : Button
	{
		/// <summary>
		/// New buttons start with a forward transition, held in an UndoAware owned by this button.
		/// </summary>
		private const TransitionDirection DEFAULT_TRANSITION = TransitionDirection.Forward;

		private MicroflowSettings microflowSettings;
		private readonly UndoAware<TransitionDirection> _transition;

		public MicroflowButton(IWidgetContainer container, bool init = true)
			: base(container, "Microflow", "Microflow", init) {
			microflowSettings = new MicroflowSettings(this);
			_transition = new UndoAware<TransitionDirection>(this, DEFAULT_TRANSITION);
		}

		[UsedImplicitly]
		protected MicroflowButton(IWidgetContainer container) : this(container, false) {
		}

		[ModelProperty("OnClickMicroflowSettings")]
		public MicroflowSettings OnClickMicroflowSettings {
			get { return microflowSettings; }
			set { microflowSettings = value; }
		}

		[ModelProperty("Transition")]
		public TransitionDirection Transition {
			get { return _transition.Value; } 
			set { _transition.Value = value; }
		}

		public override void Check(IProblems problems) {
			base.Check(problems);

			microflowSettings.Check(problems, this, OnClickMicroflowConfig);
		}

		/// <summary>
		/// Built fresh on each read, so it reflects where the button currently sits.
		/// </summary>
		public MicroflowSettingsConfig OnClickMicroflowConfig {
			get {
				return new MicroflowSettingsConfig("On click") {
					IsMicroflowRequired = true,
					// Entity type of the data view / page
					Entity = FindEnclosingOrDataViewEntity(),
					EnclosingEntity = FindEnclosingWidget<EntityWidget>().Apply(ew => ew.FindEnclosingEntity()),
					SupportsConfirmation = true,
					SupportsProgress = true,
					SupportsAsynchronous = true,
					SupportsValidation = true
				                                            };
			}
		}

		/// <summary>
		/// Lookup order is the enclosing entity first. Next comes the page parameter's entity, only
		/// when the page's main widget does not contain this button. Otherwise, or outside a Page,
		/// the result is null.
		/// </summary>
		private IEntity FindEnclosingOrDataViewEntity() {
			IEntity entity = FindEnclosingEntity();
			if (entity != null) {
				return entity;
			}
			var page = ElementUtil.GetForm(this) as Page;
			if (page != null && !this.IsContainedBy(page.MainWidget)) {
				// A parameter whose type has no entity id yields null through the ?. operator.
				return page.FindFormParameter().Select(parameter => parameter.Type.EntityId?.Resolve(this)).ValueOrDefault();
			}
			return null;
		}

		public override bool CheckSecurity(ISecurityCheckInfo info) {
			if (!base.CheckSecurity(info)) {
				return false;
			}

			// The base check must pass first. After that, the result depends only on whether the
			// microflow's roles overlap the user role.
			var microflow = OnClickMicroflowSettings.MicroflowId.Resolve(this);
			return microflow.OverlapsWithUserRole(info.UserRole);
		}

		protected override string GetClientWidgetType() {
			return "mxui.widget.MicroflowButton";
		}

		protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context) {
			base.WriteWidgetProperties(writer, context);
			OnClickMicroflowSettings.WritePropertiesObject(writer, context.LanguageCode, "microflow");
			// The transition is exported as its numeric enum value.
			writer.WriteProperty("direction", (int) Transition);

			if (OnClickMicroflowSettings.PassEntity == PassEntityType.Entity) {
				writer.WriteProperty("needsObject", true);
			}
		}

		/// <summary>
		/// Always reports role restrictions, with the roles themselves coming from GetAllowedRoles.
		/// </summary>
		public override bool HasRolesRestrictions {
			get { return true; }
		}

		public override IEnumerable<UserRoleIdentifier> GetAllowedRoles() {
			var microflow = OnClickMicroflowSettings.MicroflowId.Resolve(this);
			// An unresolvable microflow gives an empty role list.
			return microflow == null ? new UserRoleIdentifier[0] : microflow.GetAllowedUserRoleIds();
		}

		public override string GetHelpPageName() {
			return "Microflow+Button";
		}
	}
}
