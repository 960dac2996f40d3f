/*
 * Exports a theme module as a package whose extra files are those collected from the project's
 * 'theme' directory, leaving the dialog and packaging to the module package exporter UI.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Dependencies;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Themes
{
    [Service]
    internal class ThemeModuleExporter : IThemeModuleExporter
    {
        private readonly IModulePackageExporterUI moduleExporter;

        public ThemeModuleExporter([NotNull] IModulePackageExporterUI moduleExporter)
        {
            this.moduleExporter = moduleExporter ?? throw new ArgumentNullException("moduleExporter");
        }

        public void ExportThemeModule(IModule module)
        {
            var project = module.Container;
            // The module's container serves as the project, so both paths are rooted at its
            // project directory.
            var themeResources = DependencyUtil.CollectFiles(Path.Combine(project.ProjectDir, "theme"), project.ProjectDir);
            moduleExporter.Export(module, "Export UI Resources Package", themeResources);
        }
    }
}
