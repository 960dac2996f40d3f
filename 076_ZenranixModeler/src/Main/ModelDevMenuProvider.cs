/*
 * Adds a "Model" developer menu with one command. The command lists the qualified names of all
 * non-abstract types in the database type cache, sorted by name. Each name is marked DONE if the
 * chosen module, or the whole project, holds at least one object of exactly that type, and "----"
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ModelerCore;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.Main
{
	[Service]
	class ModelDevMenuProvider : IDevMenuProvider
	{
		private readonly IProjectManager projectManager;
		private readonly IIconManager iconManager;
		public ModelDevMenuProvider([NotNull] IProjectManager projectManager, [NotNull] IIconManager iconManager)
		{
			// Only projectManager is checked for null. A null iconManager is accepted and fails
			// later, when icons are requested.
			if (projectManager == null) throw new ArgumentNullException("projectManager");
			this.projectManager = projectManager;
			this.iconManager = iconManager;
		}

		public IEnumerable<ToolStripItem> CreateItems()
		{
			// The sub-items are materialized once, when the menu item is built.
			yield return new ToolStripMenuItem("Model", null, CreateSubItems().ToArray());
		}

		private IEnumerable<ToolStripItem> CreateSubItems()
		{
			yield return DevMenuPlugin.CreateItem("Show elements in model", Keys.None, ShowElementsInModel);
		}

		private void ShowElementsInModel()
		{
			IProject project = projectManager.Project;
			if (project == null)
			{
				Dialogs.Info("Please open a project first.");
				return;
			}
			SelectorResult<IModule> module = CommonSelectors.Select<IModule>("Select Module (or 'None' for project)", project.GetModules(ModuleCategory.All).Select(m => new Node(m, m.Name, iconManager.GetLegacyIcon(m, IconSize.Small), false, true, null, false, iconManager.GetIcon(m), null)).ToList(), null, true, null);
			// No value ends the command, while a value of null ("None") falls back to the whole
			// project in the next step.
			if (!module.HasValue)
			{
				return;
			}
			IStorageObject container = module.Value ?? project;
			IEnumerable<IStorageObject> objects = container.GetAllStorageObjects<IStorageObject>();
			ITypeCache cache = Database.TypeCache;
			var allQn = cache.Types.Where(t => !t.IsAbstract).Select(t => cache.FindCachedType(t).Attribute.QualifiedName).OrderBy(n => n).ToList();
			// Only exact runtime types count, so an object of a subclass marks its own type and
			// not its base type.
			var modelQnSet = objects.Select(o => o.GetType()).Distinct().Select(t => cache.FindCachedType(t).Attribute.QualifiedName).ToSet();
			// If the model holds objects of type A but none of type B, the lines read "DONE A" and
			// "---- B".
			var text = allQn.Select(n => (modelQnSet.Contains(n) ? "DONE" : "----") + " " + n).NewlineSeparated();
			Dialogs.Info("Model elements for " + Description.TypeAndName(container), text);
		}
	}
}
