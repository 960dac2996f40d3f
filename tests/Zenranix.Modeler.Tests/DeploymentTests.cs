using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.PackagesApi;
using Zenranix.Modeler.AppStoreIntegration;
using Newtonsoft.Json.Linq;
using Zenranix.Governance.Api;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.Tests
{
    public sealed class DeploymentTests
    {
        [Fact(Skip = "The export runs, package.xml passes its schemas and the package's app is read and converted; the import then asks, through 073's ImportModuleForm " +
                     "(DefaultModulePackageImporter.AskToAddOrReplaceModule, DialogUtils.ShowEtoDialog), whether to add the module or replace one: every import takes that answer " +
                     "from the dialog alone (no option or headless path), a UIFramework dialog whose handler is a WPF window that does not load under Mono. Past it (tried by " +
                     "answering 'add' through the importer's private callback), the import's synchronize step stops in 123's PluginWidgetFileSystemPlugin.CreateFileSystemStructure, " +
                     "which reads ModelerCore.Instance, set only by the start's core; with a core in place too, the rest of this test passed")]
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
                // A manifest wraps a long value onto continuation lines that start with one space.
                jar.AddEntry("META-INF/MANIFEST.MF", "Manifest-Version: 1.0\r\nBundle-Version: 1.10.0\r\nBundle-Vendor: Apache\r\n" +
                    "Bundle-Description: Apache Commons Text is a library focused on algorithms worki\r\n ng on strings.\r\n");
                jar.Save(Path.Combine(userLib, "commons-text-1.10.0.jar"));
            }
            // A JavaScript action whose folder holds installed npm packages, one with a dependency of its own.
            var sales = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var script = new JavaScriptAction(sales, "ShowChart");
            sales.AddDocument(script, info: new SilentProgressInfo());
            var helper = Path.Combine(Path.GetDirectoryName(script.GetAbsoluteFilePath()), "node_modules", "chart-helper");
            Directory.CreateDirectory(Path.Combine(helper, "node_modules", "color-name"));
            File.WriteAllText(Path.Combine(helper, "package.json"), "{\"name\": \"chart-helper\", \"version\": \"1.0.0\"}");
            File.WriteAllText(Path.Combine(helper, "node_modules", "color-name", "package.json"), "{\"name\": \"color-name\", \"version\": \"1.1.4\"}");
            var sbomFile = Path.Combine(app.Project.DeploymentDir, "sbom.json");

            var result = app.Container.Resolve<IZenranixAppSbomGenerator>().GenerateAndExport(app.Project, sbomFile);

            Assert.True(result.Successful, result.ErrorMessage);
            var bom = JObject.Parse(File.ReadAllText(sbomFile));
            Assert.Equal("CycloneDX", (string)bom["bomFormat"]);
            Assert.Equal("Orders", (string)bom["metadata"]["component"]["name"]);
            var purls = bom["components"].Select(c => (string)c["purl"]).ToArray();
            Assert.Contains(purls, p => p.StartsWith("pkg:zenranix/Charts@2.1.0?") && p.Contains("appstoreguid=1203"));
            Assert.Contains("pkg:java/commons-text@1.10.0?type=jar", purls);
            Assert.Equal("Apache Commons Text is a library focused on algorithms working on strings.",
                (string)bom["components"].Single(c => (string)c["purl"] == "pkg:java/commons-text@1.10.0?type=jar")["description"]);
            Assert.DoesNotContain(purls, p => p.Contains("/Sales"));
            // Each npm package is listed once: the dependency under the package that needs it.
            var allPurls = bom.SelectTokens("$..purl").Select(p => (string)p).ToArray();
            Assert.Single(allPurls, "pkg:npm/chart-helper@1.0.0");
            Assert.Single(allPurls, "pkg:npm/color-name@1.1.4");
            Assert.Equal("pkg:npm/color-name@1.1.4", (string)bom["components"].Single(c => (string)c["purl"] == "pkg:npm/chart-helper@1.0.0")["components"].Single()["purl"]);
            // The app depends on the package directly, on its dependency only through the package.
            var chartHelper = bom["components"].Single(c => (string)c["purl"] == "pkg:npm/chart-helper@1.0.0");
            var appDependsOn = bom["dependencies"].Where(d => (string)d["ref"] == (string)bom["metadata"]["component"]["bom-ref"]).SelectMany(d => d["dependsOn"]).Select(r => (string)r).ToArray();
            Assert.Contains((string)chartHelper["bom-ref"], appDependsOn);
            Assert.DoesNotContain((string)chartHelper["components"].Single()["bom-ref"], appDependsOn);
        }

        [Fact]
        public void TheDeploymentFolderIsBuiltAndAConsistencyErrorStopsTheBuildWithTheCodesMessage()
        {
            using var app = TestApps.Create(TestApps.Core, "Orders", "Sales");
            var (gradleHome, targetsFile) = GradleStandIn(app.Directory);
            app.Container.Resolve<IModelerSettingsManager>().Settings.GradleLocation = gradleHome;

            void Deploy() => DeployForEclipse(app.Container, app.Project);

            Deploy();
            var deployment = app.Project.DeploymentDir;
            Assert.True(File.Exists(Path.Combine(deployment, "build.gradle")));
            Assert.True(File.Exists(Path.Combine(deployment, "model", "metadata.json")));
            Assert.True(File.Exists(Path.Combine(deployment, "model", "config.json")));
            Assert.True(File.Exists(app.Project.MdpFilePath));
            Assert.Contains("compile package", File.ReadAllText(targetsFile));

            // Two entities of one name: the check reports an error and the build stops. (No structure change is
            // raised: the core's handler of it closes the tabs of its IMainForm, which nothing in the build hands it.)
            // The check is incremental: past the first deploy's full check it rechecks only the documents whose
            // contents changed, which the domain model's editor reports (as CatalogEntitiesSource does after its update).
            var domainModel = (DomainModel)app.Project.GetModules(ModuleTypeFilter.Source).Single().DomainModel;
            app.Container.Resolve<IUpdaterFactory>().Create(app.Project).UpdateDocument(domainModel, "add entities", () => { domainModel.AddEntity("Customer"); domainModel.AddEntity("Customer"); }, raiseStructureChanged: false);
            domainModel.RaiseContentsChanged();

            var error = Assert.Throws<DeploymentCheckException>(Deploy);
            Assert.Equal("The project cannot be deployed, because it contains errors.", error.Message);
            Assert.Contains("Duplicate name in module: Customer", error.GetErrorsText());
        }

        // An add-on module as its vendor makes it (module settings, a usable enumeration, the
        // extension picked from the app's extensions folder, exported as a .mxmodule), imported into an app as the
        // explorer's "Import module package" does; the add-on extension loader then finds its extension where the
        // import extracted it (the extension manager hands it only the extensions the user trusted).
        [Fact]
        public void AProtectedModulesDocumentsAreReadOnlyAndItsExtensionIsFound()
        {
            using var vendor = TestApps.Create(TestApps.Core, "Vendor", "Connector");
            using var app = TestApps.Create(TestApps.Core, "Shop", "Main");
            var package = ExportTheConnectorAddOn(vendor);

            var imported = app.Container.Resolve<IModulePackageImporter>().ImportModule(app.Project, package);

            var addOn = app.Project.GetProtectedModules().Single();
            Assert.Same(addOn.ApiModule, imported.Value);
            Assert.True(addOn.ApiModule.IsAddOnModule);
            // What the editors ask (TabbedEditor.IsReadonly, the enumeration form): the document's module is not editable.
            var usable = addOn.ApiModule.GetDocuments(false, true).OfType<Enumeration>().Single();
            Assert.Equal("ConnectionStatus", usable.Name);
            Assert.False(usable.GetModule().IsEditable);
            Assert.False(addOn.ImplementationModule.Value.DomainModel.GetModule().IsEditable);

            var loaded = app.Container.Resolve<Extensibility.AddOnModules.IAddOnModuleExtensionLoader>().LoadExtensions(
                new Extensibility.AddOnModules.ProtectedModulesChange(new List<ProtectedModules.IProtectedModule> { addOn },
                    new List<ProtectedModules.IProtectedModule>(), new List<ProtectedModules.IProtectedModule>(), app.Project),
                Extensibility.AddOnModules.LoadTrigger.Other, new[] { addOn });
            Assert.Equal("Connector.mxmodule/DatabaseConnector", Assert.Single(loaded).ExtensionIdentifier.ExtensionKey);
        }

        // The vendor app's one module as an add-on module "Connector" holding the database connector extension (058), exported
        // as Connector.mxmodule in the vendor's folder.
        internal static string ExportTheConnectorAddOn(TestApps vendor)
        {
            var module = (Module)vendor.Project.GetModules(ModuleTypeFilter.Source).Single();
            var extension = Path.Combine(vendor.Project.ProjectDir, "extensions", "DatabaseConnector");
            var built = Path.GetFullPath(Path.Combine(typeof(DeploymentTests).Assembly.Location, "../../../../../../058_ZenranixDatabaseConnectorExtensi/bin/Debug/net48"));
            Directory.CreateDirectory(extension);
            foreach (var file in Directory.GetFiles(built, "*.dll"))
                File.Copy(file, Path.Combine(extension, Path.GetFileName(file)));
            // Its web content (web/web-react/index.html), which its web server serves.
            foreach (var file in Directory.GetFiles(Path.Combine(built, "web"), "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(extension + file.Substring(built.Length)));
                File.Copy(file, extension + file.Substring(built.Length));
            }
            File.WriteAllText(Path.Combine(extension, Extensibility.ExtensibilityUtils.MANIFEST_FILE_NAME),
                "{ \"type\": \"CSharp\", \"assembly\": \"Zenranix.DatabaseConnector.Extension.dll\" }");
            var status = new Enumeration(module, "ConnectionStatus");
            module.AddDocument(status, true, info: new SilentProgressInfo());
            // As the module settings form does: it gathers the app's extensions to pick one from.
            vendor.Container.Resolve<Extensibility.IDevExtensionsGatherer>().GatherDevExtensions(vendor.Project.ProjectDir);
            var updater = vendor.Container.Resolve<IUpdaterFactory>().Create(vendor.Project);
            updater.UpdateDocument(status, "export level", () => status.ExportLevel = ExportLevel.API);
            updater.UpdateDocument(module.ModuleSettings, "module settings", () =>
            {
                module.ModuleSettings.ExportLevel = ModuleExportLevel.Protected;
                module.ModuleSettings.ProtectedModuleType = ProtectedModuleType.AddOn;
                module.ModuleSettings.ExtensionName = "DatabaseConnector";
            });
            var package = Path.Combine(vendor.Directory, "Connector.mxmodule");
            vendor.Container.Resolve<IModulePackageExporter>().Export(module, new string[0], package);
            return package;
        }

        // Gradle is a host program: a stand-in in the folder's gradle/bin (the home the settings are to name) that notes the
        // targets it is given in the targets file.
        internal static (string home, string targetsFile) GradleStandIn(string directory)
        {
            var gradleHome = Path.Combine(directory, "gradle");
            var targetsFile = Path.Combine(directory, "gradle-targets.txt");
            Directory.CreateDirectory(Path.Combine(gradleHome, "bin"));
            var gradle = Path.Combine(gradleHome, "bin", "gradle.bat");
            File.WriteAllText(gradle, "#!/bin/sh\necho \"$@\" >> '" + targetsFile + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + gradle + "\"").WaitForExit();
            return (gradleHome, targetsFile);
        }

        // As the Deployer's Deploy for Eclipse builds and runs its process.
        internal static void DeployForEclipse(Zenranix.Modeler.Utility.DIContainer.IContainer container, IProject project)
        {
            var process = container.Resolve<Zenranix.Modeler.Deployment.IProcessFactory>().Create("Deploy for Eclipse", true);
            container.Resolve<IDeploymentProcessBuilder>().AddDeploySteps(process, project, Configuration.GetDefaultConfiguration(project), false);
            container.Resolve<IProcessRunnerFactory>().Create(process).Run();
        }

        // The IDE's cloud deployment that uploads the package it builds: the run mode Cloud Foundry
        // (RunProfileManager.RunProject) builds the .mda as "Create deployment package" does, then pushes it through the
        // Cloud Foundry client with the settings of the app. (069's cloud connector, the Sandbox mode, sends no package: it
        // asks the cloud to build one from a Team Server revision.) The client is a Java program the IDE runs from the JDK
        // the settings name: a stand-in there notes its command and request and answers success; Gradle through GradleStandIn.
        [Fact]
        public void CloudFoundryDeploymentBuildsTheMdaAndPushesIt()
        {
            using var app = TestApps.Create(TestApps.Core, "Orders", "Sales");
            var gradleHome = Path.Combine(app.Directory, "gradle");
            Directory.CreateDirectory(Path.Combine(gradleHome, "bin"));
            var jdk = Path.Combine(app.Directory, "jdk");
            Directory.CreateDirectory(Path.Combine(jdk, "bin"));
            var request = Path.Combine(app.Directory, "cf-request.txt");
            void Script(string path, string text)
            {
                File.WriteAllText(path, "#!/bin/sh\n" + text + "\n");
                System.Diagnostics.Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            }
            Script(Path.Combine(gradleHome, "bin", "gradle.bat"), "true");
            Script(Path.Combine(jdk, "bin", "java.exe"), "echo \"$@\" > '" + request + "'; cat >> '" + request + "'; echo '{\"status\":\"success\"}'");
            var settings = app.Container.Resolve<IModelerSettingsManager>().Settings;
            settings.GradleLocation = gradleHome;
            settings.JdkLocations[app.Project.Settings.RuntimeSettings.JavaVersion] = jdk;
            var cloudFoundry = app.Container.Resolve<Deployment.CloudFoundry.ICloudFoundrySettingsManager>().GetCloudFoundrySettings();
            var endpoint = "localhost:" + TestApps.FreeLocalPort();
            (cloudFoundry.ApiEndpoint, cloudFoundry.AccountUserName, cloudFoundry.AccountPassword) = ("http://" + endpoint, "dev", Secure("secret"));
            (cloudFoundry.Organization, cloudFoundry.Space, cloudFoundry.App) = ("acme", "test", "orders");
            var deployer = app.Container.Resolve<Deployment.CloudFoundry.ICloudFoundryDeployer>();
            var finished = new TaskCompletionSource<Deployment.Cloud.CloudFoundryDeploymentResult>();
            deployer.DeploymentFinished += result => finished.TrySetResult(result);

            deployer.Deploy();

            Assert.True(finished.Task.Wait(TimeSpan.FromMinutes(2)));
            Assert.True(finished.Task.Result.Successful, finished.Task.Result.ErrorMessage);
            var lines = File.ReadAllLines(request);
            Assert.EndsWith(" push", lines[0]);
            var push = JObject.Parse(string.Join("\n", lines.Skip(1)));
            Assert.Equal((endpoint, "orders"), ((string)push["apiEndpoint"], (string)push["appName"]));
            using var mda = Ionic.Zip.ZipFile.Read((string)push["mdaPath"]);
            Assert.Contains(mda.EntryFileNames, e => e.StartsWith("model/"));
        }

        /// <summary>
        /// Runs <paramref name="test"/> in a second application domain whose configuration file is this one's with
        /// the given appSettings added: the program reads its settings there (117 ConfigurationProvider), as from an
        /// installation's file, and Mono reads that file once a domain. Returns what the test threw, or null.
        /// </summary>
        internal static string RunWithAppSettings(CrossAppDomainDelegate test, params (string Name, string Value)[] settings)
        {
            var configuration = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            var appSettings = configuration.Root.Element("appSettings");
            if (appSettings == null)
                configuration.Root.Add(appSettings = new XElement("appSettings"));
            appSettings.Add(settings.Select(setting => new XElement("add", new XAttribute("key", setting.Name), new XAttribute("value", setting.Value))));
            var file = Path.Combine(Path.GetTempPath(), "zx-settings-" + Guid.NewGuid().ToString("N") + ".config");
            configuration.Save(file);
            var domain = AppDomain.CreateDomain("settings", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = file });
            // The domain is left loaded: once one is unloaded, Mono ends the process at a later model resolve in
            // another domain (IdentifierWithParent.ResolveUntypedUncached: "should not be reached at class.c:2060").
            try
            {
                domain.DoCallBack(test);
                return (string)domain.GetData("failure");
            }
            finally
            {
                File.Delete(file);
            }
        }

        internal static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var c in text)
                secure.AppendChar(c);
            return secure;
        }

        // Through the Marketplace stand-in (stubs/MarketplaceServer, serving the tests' Marketplace folder):
        // the dashboard's template chooser lists the new-app templates by category (067's provider, for a signed-in user
        // only); the chosen template is handed to the creator, which gets its details and file from the store and makes
        // the new app from it (the dashboard's app settings dialog, a WPF window, is given its answer). A module listed in
        // its category is then downloaded into that app as the store's download does (073's App Store importer); its
        // import asks through 073's ImportModuleForm, a WPF dialog, whether to add or replace: it is answered "add".
        [Fact]
        public void ANewAppIsMadeFromAMarketplaceTemplateAndAMarketplaceModuleIsDownloadedIntoIt()
        {
            var folder = Path.Combine(Path.GetDirectoryName(typeof(DeploymentTests).Assembly.Location), "Marketplace");
            using var marketplace = new MarketplaceServer.MarketplaceServer($"http://localhost:{TestApps.FreeLocalPort()}/", folder);
            using var signIn = new SignInServer.SignInServer($"http://localhost:{TestApps.FreeLocalPort()}/");

            var failure = RunWithAppSettings(MakeAnAppFromATemplateAndDownloadAModule, ("AppTemplate", marketplace.Address + "v3/"), ("AppStorePackages", marketplace.Address + "v2/"),
                ("MxId3", signIn.Address));

            Assert.True(failure == null, failure);
            Assert.All(marketplace.Requests, r => Assert.Equal("tester@example.com", SignInTests.BearerUser(r)));
        }

        private static void MakeAnAppFromATemplateAndDownloadAModule()
        {
            var directory = Path.Combine(Path.GetTempPath(), "zx-app-" + Guid.NewGuid().ToString("N"));
            try
            {
                var container = TestApps.Core;
                var provider = container.Resolve<IAppTemplateProvider>();
                // Nobody signed in: the client factory refuses.
                var refused = Assert.ThrowsAsync<InvalidOperationException>(() => provider.GetCategoriesAsync()).GetAwaiter().GetResult();
                Assert.Equal("The user is not signed in.", refused.Message);
                SignInTests.SignIn(container, "tester@example.com");

                var category = provider.GetCategoriesAsync().GetAwaiter().GetResult().Single();
                Assert.Equal("Starters", category.Name);
                var template = category.AppTemplateOverviewDataSources.Single();
                Assert.Equal("Event Booking", template.Title);
                container.Resolve<ProjectHandling.Creators.IProjectCreator>().CreateProject(ProjectHandling.Creators.AppTemplate.ForApp(template.Uuid, template.ModelerVersion),
                    new ProjectHandling.Creators.AppSettings { AppName = "Bookings", ProjectDirectory = directory, DefaultLanguage = Settings.Language.FromCode("en_US") });
                var project = container.Resolve<IProjectManager>().Project;
                Assert.StartsWith(directory, project.FilePath);
                Assert.Contains("Events", project.GetModules(ModuleTypeFilter.Source).Select(m => m.Name));

                var module = container.Resolve<IAppStoreClientFactory>().CreateV3().GetAppTemplatesAsync(new CategoryDto { DisplayName = "Visualization",
                    Filters = new List<FilterDto> { new FilterDto { FilterName = "category", Value = "Visualization" } } }, default).GetAwaiter().GetResult().Value.Single();
                var info = new HandlerInfo { Type = AppStoreConnector.Proxies.AppType.ModulePackage, Name = module.Title, DownloadId = module.UUID, AppId = module.UUID, VersionId = module.UUID, Version = "2.1.0" };
                var importer = container.Resolve<IAppStoreAppImporter>();
                Assert.True(importer.CanImportApp(info).Successful);
                var downloaded = importer.DownloadAppAsync(info).GetAwaiter().GetResult();
                Assert.True(downloaded.Successful, downloaded.ToString());
                var defaultImporter = container.Resolve<IDefaultModulePackageImporter>();
                Func<IProject, string, Utility.Result<(string, IModule)>> add = (_, name) => (name, null);
                var ask = defaultImporter.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Single(m => m.Name == "ImportModule" && m.GetParameters().Length == 3);
                ask.Invoke(defaultImporter, new object[] { project, info, add });

                var charts = project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Charts");
                Assert.True(charts.FromAppStore);
                Assert.Equal((module.UUID, "2.1.0"), (charts.AppStoreGuid, charts.AppStoreVersion));
                Assert.Contains(charts.DomainModel.Entities, e => e.Name == "ChartSeries");
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
            finally
            {
                SignOutAndSaveSettings(TestApps.Core);
                var projectManager = TestApps.Core.Resolve<IProjectManager>();
                if (projectManager.Project is IProject project)
                {
                    projectManager.Project = null;
                    projectManager.RaiseProjectClosed(project, false);
                }
                if (Directory.Exists(directory))
                    Directory.Delete(directory, true);
            }
        }

        // Signs out and saves the IDE's settings, as its exit does (ApplicationManager): opening an app saves them, with the
        // refresh token a test's sign-in stored; no later test finds a signed-in user in the settings.
        internal static void SignOutAndSaveSettings(Zenranix.Modeler.Utility.DIContainer.IContainer container)
        {
            container.Resolve<ISignInManager>().SignOut();
            container.Resolve<IModelerSettingsManager>().SaveSettings();
        }
    }
}
