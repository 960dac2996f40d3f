/*
 * Dialog that decides how an incoming reusable component enters the project. When an existing
 * reusable component has exactly the imported name, the form is in replace mode for that module;
 * otherwise it is in add mode and proposes a free name. NewModuleName and ModuleToReplace expose
 * the outcome, and ModuleToReplace is null in add mode.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Packages
{
	public class ImportReusableComponentForm : DefaultFormSpec
	{
		private readonly IProject project;
		private readonly string nameOfModuleToImport;

		private readonly ImportModuleAction action;
		private readonly string newModuleName;
		private readonly IModule moduleToReplace;

		/// <summary>
		/// Placeholder stored in add mode; ModuleToReplace never returns it, because it yields null
		/// in add mode.
		/// </summary>
		private static readonly Zenranix.Modeler.Projects.Module NO_MODULE = new Zenranix.Modeler.Projects.Module(null, "(Select a reusable component to replace)", true, false);

		public ImportReusableComponentForm(IProject project, string nameOfModuleToImport)
		{
			this.project = project;
			this.nameOfModuleToImport = nameOfModuleToImport;

			var moduleWithSameName = project.GetModules(ModuleCategory.ReusableComponent).FirstOrDefault(m => m.Name == nameOfModuleToImport);

			action = moduleWithSameName != null ? ImportModuleAction.Replace : ImportModuleAction.Add;
			// Computed in both modes; in replace mode the name is taken, so this holds a suffixed
			// variant.
			newModuleName = GetNewModuleName(project, nameOfModuleToImport);
			moduleToReplace = moduleWithSameName ?? NO_MODULE;
		}

		public string NewModuleName { get { return action == ImportModuleAction.Add ? newModuleName : moduleToReplace.Name; } }
		public IModule ModuleToReplace { get { return action == ImportModuleAction.Add ? null : moduleToReplace; } }

		public override string Title { get { return "Import Reusable Component"; } }
		public override int Width { get { return 512; } }

		public override string OkButtonCaption { get { return action == ImportModuleAction.Replace ? "Replace existing Reusable Component" : "Import "; } }

		/// <summary>
		/// Appends _2, _3 and so on until free: with Lib and Lib_2 present, Lib gives Lib_3.
		/// </summary>
		private static string GetNewModuleName(IProject project, string oldModuleName)
		{
			var count = 2;
			var result = oldModuleName;
			while (project.GetModules(ModuleCategory.ReusableComponent).Any(m => m.Name == result))
			{
				result = oldModuleName + "_" + count++;
			}
			return result;
		}

		public override void CollectControls(Modeler.UIFramework.IGroup grp, IUIFrameworkForm uiForm)
		{
			var moduleGroup = grp.AddGroupBox("Reusable Component");
			moduleGroup.AddTextBox("Name").Get(() => nameOfModuleToImport);
		}

		/// <summary>
		/// Validates newModuleName against the names of modules of every category, even in replace
		/// mode.
		/// </summary>
		public override bool OnOKPressed()
		{
			return NameUtil.CheckNewName(project, Zenranix.Modeler.Projects.Module.NameConfig, project.GetModules(ModuleCategory.All).Select(m => m.Name), newModuleName);
		}
	}
}
