using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using Zenranix.Governance.Api;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Tests
{
    public sealed class DeploymentTests
    {
        [Fact(Skip = "The export runs, package.xml passes its schemas and the package's app is read and converted; the import then asks, through 073's ImportModuleForm, " +
                     "whether to add the module or replace one (DialogUtils.ShowEtoDialog, every import does): a UIFramework dialog, whose handler is a WPF window that does not load under Mono")]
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

        [Fact(Skip = "The build's core work runs in each phase through 079's CoreDeploymentWorker, Gradle through its stand-in; it stops in the first phase: " +
                     "PrepareDeployment has the file system registry create the app's folders, and 123's PluginWidgetFileSysteevdaRen reads ModelerCore.Instance, which only " +
                     "ModelerCore.Create sets (it inits every plug-in of the start's container, which misses services of not-yet files, see issue 12); " +
                     "the Finalize phase then stops in 089's DependenciesDeploymentWorker, whose IOpenApiBuilder (089 src/Rest/OpenApi.cs) is not yet in the build")]
        public void TheDeploymentFolderIsBuiltAndAConsistencyErrorStopsTheBuildWithTheCodesMessage()
        {
            using var app = TestApps.Create("Orders", "Sales");
            // Gradle is a host program: a stand-in where the settings name it, that notes the targets it is given.
            var gradleHome = Path.Combine(app.Directory, "gradle");
            var targetsFile = Path.Combine(app.Directory, "gradle-targets.txt");
            Directory.CreateDirectory(Path.Combine(gradleHome, "bin"));
            var gradle = Path.Combine(gradleHome, "bin", "gradle.bat");
            File.WriteAllText(gradle, "#!/bin/sh\necho \"$@\" >> '" + targetsFile + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + gradle + "\"").WaitForExit();
            app.Container.Resolve<IModelerSettingsManager>().Settings.GradleLocation = gradleHome;

            // As the Deployer's Deploy for Eclipse builds and runs its process.
            void Deploy()
            {
                var process = app.Container.Resolve<Zenranix.Modeler.Deployment.IProcessFactory>().Create("Deploy for Eclipse", true);
                app.Container.Resolve<IDeploymentProcessBuilder>().AddDeploySteps(process, app.Project, Configuration.GetDefaultConfiguration(app.Project), false);
                app.Container.Resolve<IProcessRunnerFactory>().Create(process).Run();
            }

            Deploy();
            var deployment = app.Project.DeploymentDir;
            Assert.True(File.Exists(Path.Combine(deployment, "build.gradle")));
            Assert.True(File.Exists(Path.Combine(deployment, "model", "metadata.json")));
            Assert.True(File.Exists(Path.Combine(deployment, "model", "config.json")));
            Assert.True(File.Exists(app.Project.MdpFilePath));
            Assert.Contains("compile package", File.ReadAllText(targetsFile));

            // Two entities of one name: the check reports an error and the build stops.
            var domainModel = (DomainModel)app.Project.GetModules(ModuleTypeFilter.Source).Single().DomainModel;
            app.Container.Resolve<IUpdaterFactory>().Create(app.Project).UpdateDocument(domainModel, "add entities", () => { domainModel.AddEntity("Customer"); domainModel.AddEntity("Customer"); });

            var error = Assert.Throws<DeploymentCheckException>(Deploy);
            Assert.Equal("The project cannot be deployed, because it contains errors.", error.Message);
            Assert.Contains("Duplicate name in module: Customer", error.GetErrorsText());
        }
    }
}
