/*
 * Defines what every action on a clickable forms element must supply: usage collection, problem
 * checks, JSON output, editor controls, task registration and export roles. The owning item holds
 * one action through its Action property, passes its own page and microflow configurations to
 * these calls, and swaps the object when the user picks another kind of action.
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
	[ModelClass("Forms", "ActionBase")]
	public abstract class ActionBase : DocumentObject<IDocumentObject>
	{
		protected ActionBase(IDocumentObject container) : base(container)
		{
		}

		public abstract void CollectUsages(UsagesInfo usages, bool needsModuleRoles);
		public abstract void Check(IProblems problems, MicroflowSettingsConfig microflowConfig, PageSettingsConfig pageConfig, System.Action<Page> checkPage);
		public abstract void WriteProperties(JsonWriter writer, string languageCode, string propertyName);
		public abstract void CollectControls(IGroup group, PageSettingsConfig pageConfig, MicroflowSettingsConfig microflowConfig);
		public abstract void RegisterTasks(TaskRegistry registry, PageSettingsConfig pageConfig, MicroflowSettingsConfig microflowConfig);
		/// <summary>
		/// The implementations shown return null when project security checks nothing or no target
		/// is set, so callers must handle a null result as well as a list.
		/// </summary>
		public abstract IEnumerable<UserRoleIdentifier> GetExportRoles();
	}
}
