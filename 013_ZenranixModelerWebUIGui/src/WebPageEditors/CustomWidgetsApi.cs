/*
 * Builds a JSON description of the project's custom widget packages for the web page editor.
 * GetCustomWidgetPackages maps each package from the project's widget package manager to a
 * CustomWidgetPackage. It fills that package's Widgets through GetWidgets, which opens the package
 * file as a zip to read each widget's preview and configuration module content. Packages left with
 * no widgets are dropped before ApiUtil serializes the array. CustomWidgetPackage and
 * CustomWidgetMetadata are the serialized shapes.
 */
using System.Linq;
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.WidgetPackages;
using System;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
	internal class CustomWidgetsApi
	{
		private readonly IProject project;

		/// <summary>
		/// The page editor's browser and ModelServer hold one instance per project and ask it
		/// for that project's packages.
		/// </summary>
		public CustomWidgetsApi(IProject project)
		{
			this.project = project;
		}

		public string GetCustomWidgetPackages()
		{
			return GetCustomWidgetPackages(project);
		}

		/// <summary>
		/// Static so a caller holding only an IProject can use it; the instance overload passes its
		/// stored project. GetWidgets runs inside Select, so each package's zip is opened before
		/// the Any filter decides whether to keep the package.
		/// </summary>
		public static string GetCustomWidgetPackages(IProject project)
		{
			var packages = project.GetWidgetPackageManager().Packages.Select(package => new CustomWidgetPackage()
			{
				PackageName = package.Metadata.Name,
				Version = package.Metadata.Version,
				PackageFileName = package.PackageFilePath,
				Widgets = GetWidgets(package)
			}).Where(metadata => metadata.Widgets.Any()).ToArray();

			return ApiUtil.SerializeObject(packages);
		}

		private static CustomWidgetMetadata[] GetWidgets(WidgetPackage package)
		{
			// The archive is disposed when the method returns, and ToArray runs every Select
			// before that, so all module contents are read while it is open.
			using var zipFile = ZipFile.Read(package.PackageFilePath);

			// Desktop-only widget types are left out. If a package has only those, the empty array
			// makes the caller drop the whole package.
			return package.WidgetTypes
				.Where(type => type.SupportedPlatform != SupportedPlatform.Desktop)
				.Select(type => new CustomWidgetMetadata()
				{
					Id = type.WidgetId,
					Name = type.Name,
					Icon = type.IconData != null ? Convert.ToBase64String(type.IconData) : null,
					SupportedPlatform = type.SupportedPlatform.ToLowerString(),
					NeedsEntityContext = type.NeedsEntityContext,
					ConfigFilePath = type.WidgetFileName,
					PackageFileName = package.PackageFilePath,
					WidgetSource = WidgetPackageUtil.GetPreviewModuleContent(type, zipFile),
					VisibilitySource = WidgetPackageUtil.GetConfigurationModuleContent(type, zipFile)
				})
				.ToArray();
		}
	}

	internal class CustomWidgetPackage
	{
		[UsedImplicitly]
		public string PackageName { get; set; }
		[UsedImplicitly]
		public string Version { get; set; }
		[UsedImplicitly]
		public string PackageFileName { get; set; }
		[UsedImplicitly]
		public CustomWidgetMetadata[] Widgets { get; set; }
	}

	internal class CustomWidgetMetadata
	{
		[UsedImplicitly]
		public string Id { get; set; }
		[UsedImplicitly]
		public string Name { get; set; }
		[UsedImplicitly]
		public string Icon { get; set; }
		[UsedImplicitly]
		public string SupportedPlatform { get; set; }
		[UsedImplicitly]
		public bool NeedsEntityContext { get; set; }
		[UsedImplicitly]
		public string ConfigFilePath { get; set; }
		[UsedImplicitly]
		public string PackageFileName { get; set; }
		[UsedImplicitly]
		public string WidgetSource { get; set; }
		[UsedImplicitly]
		public string VisibilitySource { get; set; }
	}
}
