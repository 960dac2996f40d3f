using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Tests
{
    public sealed class DeploymentTests
    {
        [Fact(Skip = "The export runs; the import validates package.xml against Properties.Resources.package_xsd (with modeler_project_xsd and client_module_xsd), schemas whose .resx is not in the tree")]
        public void ModuleExportedAsMpkIsImportedIntoASecondApp()
        {
            using var source = TestApps.Create("Orders", "Sales");
            using var target = TestApps.Create("Shop", "Main");
            var module = source.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var packageFile = Path.Combine(source.Directory, "Sales.mpk");

            source.Container.Resolve<IModulePackageExporter>().Export(module, new string[0], packageFile);
            var imported = target.Container.Resolve<IModulePackageImporter>().ImportModule(target.Project, packageFile);

            Assert.True(imported.HasValue);
            Assert.Contains(target.Project.GetModules(ModuleTypeFilter.Source), m => m.Name == "Sales");
        }
    }
}
