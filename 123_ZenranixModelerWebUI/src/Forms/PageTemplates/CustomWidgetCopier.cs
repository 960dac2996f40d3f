/*
 * Brings the widget packages that the custom widgets in a copied document tree rely on into the
 * target project. If a package in the target project already declares a widget's ID, the widget's
 * definition is updated. Otherwise the first package from the source project's widgets directory
 * that declares the ID has its file queued. Queued files are copied into the target widgets
 * directory, and the target's package list is refreshed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.Common;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	[Service]
	internal class CustomWidgetCopier : ICustomWidgetCopier
	{
		private readonly IFileSystem fileSystem;

		public CustomWidgetCopier([NotNull] IFileSystem fileSystem)
		{
			this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
		}

		public void CopyCustomWidgets(IDocumentObject root, IProject sourceProject)
		{
			CustomWidget[] customWidgets = root.GetAllStorageObjects<CustomWidget>().ToArray();
			if (!customWidgets.Any())
			{
				return;
			}

			IProject project = root.GetProject();

			List<string> warnings = new List<string>();
			List<WidgetPackage> allWidgets = new List<WidgetPackage>();
			// Source packages are read from the files in the source project's widgets directory,
			// while target packages come from the project's package manager below.
			DIContainer.ServiceLocator.ObsoleteResolve<IWidgetPackageImporter>().LoadWidgetPackages(WebUILocations.GetWidgetsDirectory(sourceProject), allWidgets, warnings);

			List<WidgetPackage> projectWidgets = project.GetWidgetPackageManager().Packages.ToList();

			// A set, so a package shared by several widgets is queued and copied only once.
			HashSet<string> widgetPackageFilesToCopy = new HashSet<string>();
			foreach (CustomWidget customWidget in customWidgets)
			{
				if (GetPackagesForWidget(projectWidgets, customWidget).Any())
				{
					customWidget.UpdateDefinition(customWidget.FindDeclaredWidgetType());
				}
				else
				{
					WidgetPackage package = GetPackagesForWidget(allWidgets, customWidget).FirstOrDefault();
					if (package != null)
					{
						widgetPackageFilesToCopy.Add(package.PackageFilePath);
					}
				}
			}

			// Returning here also skips the package refresh when no widget needed a new package.
			if (!widgetPackageFilesToCopy.Any())
			{
				return;
			}


			foreach (string packagePath in widgetPackageFilesToCopy)
			{
				string packageFileName = Path.GetFileName(packagePath).ThrowIfNull();
				string destinationPath =
					Path.Combine(WebUILocations.GetWidgetsDirectory(project), packageFileName);
				// An existing file of the same name is kept as is, and the refresh below still
				// runs.
				if (!fileSystem.FileExists(destinationPath))
				{
					fileSystem.CopyFile(packagePath, destinationPath);
				}
			}

			// Reloads the target's packages so the copied files become known to the project.
			project.RefreshWidgetPackages();
		}

		/// <summary>
		/// A package matches when any widget type it declares has the same WidgetId as the widget's
		/// type; the query is lazy and rescans on each call.
		/// </summary>
		private static IEnumerable<WidgetPackage> GetPackagesForWidget(IEnumerable<WidgetPackage> packages,
			CustomWidget widget)
		{
			return packages.Where(package => package.WidgetTypes
				.Any(widgetType => widgetType.WidgetId == widget.Type.WidgetId));
		}
	}
}
