using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Extensibility.Status;

namespace Zenranix.Modeler.Tests
{
    public class ExtensionHostTests
    {
        [Fact]
        public void AnExtensionWithAnInvalidManifestIsReportedAndNotLoaded()
        {
            using var app = TestApps.Create("Extended");
            var extensionDirectory = Path.Combine(app.Directory, "extensions", "Broken");
            Directory.CreateDirectory(extensionDirectory);
            File.WriteAllText(Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME), "{ \"type\": \"CSharp\" }");

            var loaded = app.Container.Resolve<IAppLevelDevExtensionLoader>()
                .LoadExtensions(app.Project, Path.Combine(app.Directory, "extensions"), LoadTrigger.ProjectOpened);

            Assert.Empty(loaded);
            var status = app.Container.Resolve<IExtensionStatusHandler>().GetExtensionStatuses(app.Project.FilePath).Values.Single();
            Assert.False(status.Enabled);
            Assert.Contains("assembly", status.LoadError);
        }

        [Fact]
        public void AnAppLevelExtensionIsFoundComposedAndGivenTheIdesServices()
        {
            using var app = TestApps.Create("Extended");
            var extensionDirectory = Path.Combine(app.Directory, "extensions", "DatabaseConnector");
            var built = Path.GetFullPath(Path.Combine(typeof(ExtensionHostTests).Assembly.Location, "../../../../../../058_ZenranixDatabaseConnectorExtensi/bin/Debug/net48"));
            Directory.CreateDirectory(extensionDirectory);
            foreach (var file in Directory.GetFiles(built, "*.dll"))
                File.Copy(file, Path.Combine(extensionDirectory, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME),
                "{ \"type\": \"CSharp\", \"assembly\": \"Zenranix.DatabaseConnector.Extension.dll\" }");

            var loaded = app.Container.Resolve<IAppLevelDevExtensionLoader>()
                .LoadExtensions(app.Project, Path.Combine(app.Directory, "extensions"), LoadTrigger.ProjectOpened);

            Assert.Single(loaded);
            var registry = app.Container.ResolveAll<IExtensionRegistry>().OfType<CSharpExtensionRegistry>().Single();
            var extensions = ((CSharpExtensionInfo)registry.GetLoadedExtensions().Values.Single()).Extensions;
            Assert.Contains(extensions, e => e.GetType().Name == "MxDocumentMenu");
            Assert.Contains(extensions, e => e.GetType().Name == "MxAppExplorerExtension");
        }
    }
}
