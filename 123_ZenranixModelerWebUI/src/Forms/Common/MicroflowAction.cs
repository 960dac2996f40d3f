/*
 * Implements the "Call a microflow" action. It owns one MicroflowSettings and forwards checks,
 * editor controls, task registration and JSON output to it, always with the microflow
 * configuration and never the page one. It also takes part in security checks by testing whether
 * the target microflow's roles overlap a given user role.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Security;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	[UINameAttribute("Call a microflow")]
	[ModelClass("Forms", "MicroflowAction")]
	public class MicroflowAction : ActionBase, ICheckSecurity
	{
		public MicroflowAction(IDocumentObject container) : base(container)
		{
			MicroflowSettings = new MicroflowSettings(this);
		}

		[ModelProperty("MicroflowSettings", RetentionType.AllNonDefault)]
		public MicroflowSettings MicroflowSettings { get; internal set; }

		/// <summary>
		/// Left empty, so this action adds nothing to the usages, whatever needsModuleRoles is.
		/// </summary>
		public override void CollectUsages(UsagesInfo usages, bool needsModuleRoles)
		{
		}

		public override void Check(IProblems problems, MicroflowSettingsConfig microflowConfig, PageSettingsConfig pageConfig, System.Action<Documents.Pages.Page> checkForm)
		{
			MicroflowSettings.Check(problems, this, microflowConfig);
		}

		/// <summary>
		/// The same output shape as FormAction, but the nested key is "microflow" and it holds the
		/// microflow settings.
		/// </summary>
		public override void WriteProperties(JsonWriter writer, string languageCode, string propertyName)
		{
			JsonWriterUtil.WriteStartObjectProperty(writer, propertyName);
			MicroflowSettings.WritePropertiesObject(writer, languageCode, "microflow");
			writer.WriteEndObject();
		}

		public override void CollectControls(IGroup group, PageSettingsConfig pageConfig, MicroflowSettingsConfig microflowConfig)
		{
			// The group label "Microflow" is passed explicitly here, while RegisterTasks below
			// passes an empty string as its last argument.
			MicroflowSettings.CollectControls(group, "Microflow", microflowConfig);
		}

		public override void RegisterTasks(TaskRegistry registry, PageSettingsConfig pageConfig, MicroflowSettingsConfig microflowConfig)
		{
			MicroflowSettings.RegisterTasks(registry, microflowConfig, "");
		}

		public override IEnumerable<UserRoleIdentifier> GetExportRoles()
		{
			// Null when security is off or no microflow is set; otherwise the resolved microflow's
			// roles, and none when it no longer resolves.
			return GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing || MicroflowSettings.MicroflowId == null
				? null
				: MicroflowSettings.MicroflowId.Resolve(this)?.GetAllowedUserRoleIds() ?? new List<UserRoleIdentifier>();
		}

		/// <summary>
		/// When no microflow is chosen this returns true, so an empty target passes for every role.
		/// Otherwise the result depends on whether the resolved microflow overlaps the role in
		/// info.
		/// </summary>
		public bool CheckSecurity(ISecurityCheckInfo info)
		{
			if (MicroflowSettings.MicroflowId == null)
				return true;
			var mf = MicroflowSettings.MicroflowId.Resolve(this);
			return mf.OverlapsWithUserRole(info.UserRole);
		}
	}
}
