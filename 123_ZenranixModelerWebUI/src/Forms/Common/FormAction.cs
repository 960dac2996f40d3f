/*
 * Implements the "Show a page" action. It owns one PageSettings, created with close-on-save off,
 * and forwards usages, checks, controls and task registration to it. Only the page configuration
 * is passed on, and the microflow configuration is ignored throughout. JSON output and export
 * roles are derived from the target page.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	[UINameAttribute("Show a page")]
	[ModelClass("Forms", "FormAction")]
	public class FormAction : ActionBase
	{
		public FormAction(IDocumentObject container) : base(container)
		{
			// Replaced as a whole only by code in this assembly, since the setter is internal.
			PageSettings = new PageSettings(this, closeOnSave: false);
		}

		[ModelProperty("FormSettings", RetentionType.AllNonDefault)]
		public PageSettings PageSettings { get; internal set; }

		public override void CollectUsages(UsagesInfo usages, bool needsModuleRoles)
		{
			PageSettings.CollectUsages(usages, needsModuleRoles);
		}

		public override void Check(IProblems problems, MicroflowSettingsConfig microflowConfig, PageSettingsConfig pageConfig, System.Action<Documents.Pages.Page> checkPage)
		{
			PageSettings.Check(problems, pageConfig, checkPage);
		}

		/// <summary>
		/// Writes an object under propertyName whose only content is the page settings, nested
		/// under the "form" key. The end of that object is written here.
		/// </summary>
		public override void WriteProperties(JsonWriter writer, string languageCode, string propertyName)
		{
			JsonWriterUtil.WriteStartObjectProperty(writer, propertyName);
			PageSettings.WritePropertiesObject(writer, languageCode, "form");
			writer.WriteEndObject();
		}

		public override void CollectControls(IGroup group, PageSettingsConfig pageConfig, MicroflowSettingsConfig microflowConfig)
		{
			PageSettings.CollectControls(group, pageConfig);
		}

		public override void RegisterTasks(TaskRegistry registry, PageSettingsConfig pageConfig, MicroflowSettingsConfig microflowConfig)
		{
			PageSettings.RegisterTasks(registry, pageConfig, "");
		}

		/// <summary>
		/// Returns null when security is set to CheckNothing or no page is chosen. Otherwise it
		/// returns the allowed user roles of the target page. The check on PageId comes first, so
		/// Page is not read when no page is set.
		/// </summary>
		public override IEnumerable<UserRoleIdentifier> GetExportRoles()
		{
			return GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing || PageSettings.PageId == null ? null : PageSettings.Page.AllowedUserRoleIds;
		}
	}
}
