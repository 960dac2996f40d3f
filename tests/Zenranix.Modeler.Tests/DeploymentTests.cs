using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using Zenranix.Governance.Api;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Tests
{
    public sealed class DeploymentTests
    {
        [Fact(Skip = "The export runs and package.xml passes its schemas; the import converts the package's app and stops in ProjectSecurity.ApplyAccessRules on a null System module (project.GetSystemModule()): an app gets its System module from 073 SystemModulePlugin, which loads the bundled System app (MainResources.SystemProject, not in the tree)")]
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

            // The whole app as a package: its package.xml passes the same schemas and names the app's project file.
            var appPackageFile = Path.Combine(source.Directory, "Orders.mpk");
            Assert.True(source.Container.Resolve<IProjectPackageExporter>().Export(source.Project, appPackageFile, DataSnapshotType.None).Successful);
            using var zip = source.Container.Resolve<IPackageImporter>().ReadZipFile(appPackageFile);
            var appPackage = source.Container.Resolve<IModelerPackageImporter>().ReadPackageXml(zip, PackageType.Project);
            Assert.NotNull(zip[appPackage.ProjectFilePath]);
        }

        [Fact]
        public void TheBillOfMaterialsListsTheAppsStoreModulesAndJavaLibrariesWithTheirPackageUrls()
        {
            using var app = TestApps.Create("Orders", "Sales", "Charts");
            var charts = (Module)app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Charts");
            // As the App Store import marks a module it brought in.
            charts.FromAppStore = true;
            charts.AppStoreGuid = "1203";
            charts.AppStoreVersionGuid = "a7f3";
            charts.AppStoreVersion = "2.1.0";
            // A Java library in userlib, as a module's export or the user puts it there.
            var userLib = Path.Combine(app.Project.ProjectDir, "userlib");
            Directory.CreateDirectory(userLib);
            using (var jar = new Ionic.Zip.ZipFile())
            {
                jar.AddEntry("META-INF/MANIFEST.MF", "Manifest-Version: 1.0\r\nBundle-Version: 1.10.0\r\nBundle-Vendor: Apache\r\n");
                jar.Save(Path.Combine(userLib, "commons-text-1.10.0.jar"));
            }
            var sbomFile = Path.Combine(app.Project.DeploymentDir, "sbom.json");

            var result = app.Container.Resolve<IZenranixAppSbomGenerator>().GenerateAndExport(app.Project, sbomFile);

            Assert.True(result.Successful, result.ErrorMessage);
            var bom = JObject.Parse(File.ReadAllText(sbomFile));
            Assert.Equal("CycloneDX", (string)bom["bomFormat"]);
            Assert.Equal("Orders", (string)bom["metadata"]["component"]["name"]);
            var purls = bom["components"].Select(c => (string)c["purl"]).ToArray();
            Assert.Contains(purls, p => p.StartsWith("pkg:zenranix/Charts@2.1.0?") && p.Contains("appstoreguid=1203"));
            Assert.Contains("pkg:java/commons-text@1.10.0?type=jar", purls);
            Assert.DoesNotContain(purls, p => p.Contains("/Sales"));
        }
    }
}
