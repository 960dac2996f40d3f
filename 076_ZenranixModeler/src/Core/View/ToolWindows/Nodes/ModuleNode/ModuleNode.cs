/*
 * Shows one module as a folder node in the project explorer tree, with its icon, version label and
 * child nodes fixed at construction. Static helpers compute the base-constructor arguments because
 * the module field is not yet assigned when they run. The instance members route rename, delete,
 * usage search, export and other menu actions to IExplorerOperations. Most actions are offered
 * only for Source modules, and deletion is refused for System modules.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Profiling;
using System.Collections.Generic;
using System;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.ToolWindows.Nodes.ModuleNode
{
	public class ModuleNode : FolderBaseNode
	{
		private readonly IModule module;

		internal ModuleNode(IExplorerOperations explorerOperations, IModule module, bool isDraggable, IList<IProjectExplorerNode> children, ProjectExplorerTreeInfo info) : base(explorerOperations, module, module.Name, GetIcon(explorerOperations, module), isDraggable, children, info, GetVersionString(module), GetIsFromSolution(module), true, null)
		{
			this.module = module;
		}

		private static Image GetIcon(IExplorerOperations explorerOperations, IModule module)
		{
			return explorerOperations.GetEtoIcon(module, false);
		}

		/// <summary>
		/// True only when BasedOnVersion is non-blank and equals Version. For example, "1.2"
		/// against "1.2" gives true, and "1.3" against "1.2" gives false.
		/// </summary>
		private static bool GetIsFromSolution(IModule module)
		{
			var settings = module.ModuleSettings;
			return
				!string.IsNullOrWhiteSpace(settings.BasedOnVersion) &&
				settings.Version.Equals(settings.BasedOnVersion);
		}

		private static string GetVersionString(IModule module)
		{
			// App-store and System modules never get a version label.
			if (module.FromAppStore || module.Type == ModuleType.System)
			{
				return string.Empty;
			}

			var settings = module.ModuleSettings;
			var isPublicMarketplaceModule = module.Type == ModuleType.Protected
				&& module.ProtectedModule.HasValue
				&& module.ProtectedModule.Value.ImplementationModule.Successful;
			var isVisible = isPublicMarketplaceModule
				|| settings.ExportLevel == ModuleExportLevel.Internal
				|| !string.IsNullOrWhiteSpace(module.ModuleSettings.BasedOnVersion);
			// A module that is not a public marketplace module, not at Internal export level and
			// not based on a version still shows its version when it is a Source module in a
			// distributable project. Any other such module gets an empty label.
			if (!isVisible &&
				(!module.GetProject().Settings.DistributionSettings.IsDistributable
				|| module.Type != ModuleType.Source))
			{
				return string.Empty;
			}

			// For example, Version "2.0" with BasedOnVersion "1.0" gives "[2.0]". When the two are
			// equal, the shared value is used.
			var latestVersion = settings.Version != settings.BasedOnVersion
				? settings.Version
				: settings.BasedOnVersion;

			return "[" + latestVersion + "]";
		}

		public override Guid Id => module.ID;

		public IModule GetModule() => module;

		public override void Rename()
		{
			// Only Source modules can be renamed. For any other type this does nothing, and no
			// dialog appears.
			if (module.Type == ModuleType.Source)
			{
				ShowRenameDialog(module, newName => module.Rename(ActionMode.CheckAndDo, newName, true));
			}
		}

		public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
		{
			explorerOperations.DeleteModule(module);
		}

		public override void CollectContextMenuItems(IList<MenuItemModel> items)
		{
			// isUserModule is true only for Source modules. isSystemModule is true for every
			// module whose type is not System, and it gates the separator and the Delete entry
			// below.
			bool isUserModule = module.Type == ModuleType.Source;
			bool isSystemModule = module.Type != ModuleType.System;

			if (isUserModule)
			{
				CollectAddAndImportItems(items);

				items.Add(new ActionMenuItemModel("Rename…", Rename));
				items.EnsureSeparator();

				CollectExportMenuItem(items);
				items.EnsureSeparator();
			}

			// This entry is offered for every module type. The using block ends the performance
			// measurement when FindUsages returns.
			items.Add(new ActionMenuItemModel("Find usages of this module", () =>
			{
				using (PerformanceLogger.Measure(201))
				{
					explorerOperations.UsageFinder.FindUsages(module);
				}
			}));

			if (isUserModule)
			{
				items.Add(new ActionMenuItemModel("Find usages of other user modules by this module", () =>
				{
					using (PerformanceLogger.Measure(202))
					{
						explorerOperations.UsageFinder.FindExternalUsages(module);
					}
				}));
			}

			if (isUserModule || isSystemModule)
			{
				items.EnsureSeparator();
			}

			if (isUserModule)
			{
				CollectPaste(items);
			}

			if (isSystemModule)
			{
				CollectDelete(items);
			}

			// Version-control entries are added whatever the module type.
			CollectVersionControlContextMenu(items);

			if (isUserModule)
			{
				items.EnsureSeparator();

				// The label reflects the theme flag at the moment the menu is built, so it reads
				// "Unmark" only for a module already marked.
				string text = (module.IsThemeModule ? "Unmark" : "Mark") + " as UI resources module";
				items.Add(new ActionMenuItemModel(text, () => explorerOperations.ToggleThemeModule(module)));

				items.EnsureSeparator();

				items.Add(new ActionMenuItemModel(Zenranix.Modeler.Internationalization.Localizations.I18n("Generate overview pages…"),
					() =>
					{
						// The active language is read when the item is clicked, not when the menu
						// is built.
						var defaultLanguage = module.GetProject().Settings.LanguageSettings.ActiveLanguage.Code;
						explorerOperations.GenerateOverviewPages(module, defaultLanguage);
					}));
			}

			// This entry appears only when dev mode is on and the module came from the app store.
			if (explorerOperations.IsDevModeEnabled && module.FromAppStore)
			{
				items.EnsureSeparator();
				items.Add(new ActionMenuItemModel("[DEV] Clear marketplace information", () => explorerOperations.ClearAppStoreInfo(module)));
			}
		}

		private void CollectExportMenuItem(ICollection<MenuItemModel> items)
		{
			// Add-on is checked first, so a module that is both an add-on module and a solution
			// module is labelled "add-on module".
			string moduleType = module.IsAddOnModule ? "add-on module" : module.IsSolutionModule ? "solution module" : "module";
			items.Add(new ActionMenuItemModel(Zenranix.Modeler.Internationalization.Localizations.I18n("Export {0} package…", moduleType), () => explorerOperations.ExportModule(module)));
		}

		/// <summary>
		/// Uses the same Type != System test that gates the Delete menu entry.
		/// </summary>
		public override bool CanDelete()
		{
			return module.Type != ModuleType.System;
		}
	}
}
