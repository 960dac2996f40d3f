/*
 * Implements the "Do nothing" action. Every member is empty or returns null, so choosing it adds
 * no usages, problems, controls, tasks or JSON. It is the starting action of each action item.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	[UINameAttribute("Do nothing")]
	[ModelClass("Forms", "NoAction")]
	public class NoAction : ActionBase
	{
		public NoAction(IDocumentObject container) : base(container)
		{
		}

		public override void CollectUsages(UsagesInfo usages, bool needsModuleRoles)
		{
		}

		public override void Check(IProblems problems, MicroflowSettingsConfig microflowConfig, PageSettingsConfig pageConfig, System.Action<Page> checkForm)
		{
		}

		/// <summary>
		/// Writes nothing at all, not even the property name, so the key is absent from the output
		/// for this action.
		/// </summary>
		public override void WriteProperties(JsonWriter writer, string languageCode, string propertyName)
		{
		}

		public override void CollectControls(IGroup group, PageSettingsConfig pageConfig, MicroflowSettingsConfig microflowConfig)
		{
		}

		public override void RegisterTasks(TaskRegistry registry, PageSettingsConfig pageConfig, MicroflowSettingsConfig microflowConfig)
		{
		}

		/// <summary>
		/// Null here matches what the other actions return when they have no target.
		/// </summary>
		public override IEnumerable<UserRoleIdentifier> GetExportRoles()
		{
			return null;
		}
	}
}
