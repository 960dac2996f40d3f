using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DatabaseConnector;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Issues 35 and 37: the extensions' documents in their editors, and the menus of File and Help.
    /// </summary>
    public class MenusAndExtensionEditorTests
    {
        // 058 (the database connector extension) in the app's extensions folder, loaded as the IDE loads it when the app opens.
        private static void LoadTheDatabaseConnectorExtension(TestApps app)
        {
            var extensionDirectory = Path.Combine(app.Directory, "extensions", "DatabaseConnector");
            var built = Path.GetFullPath(Path.Combine(typeof(MenusAndExtensionEditorTests).Assembly.Location, "../../../../../../058_ZenranixDatabaseConnectorExtensi/bin/Debug/net48"));
            Directory.CreateDirectory(extensionDirectory);
            foreach (var file in Directory.GetFiles(built, "*.dll"))
                File.Copy(file, Path.Combine(extensionDirectory, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME),
                "{ \"type\": \"CSharp\", \"assembly\": \"Zenranix.DatabaseConnector.Extension.dll\" }");
            Assert.Single(app.Container.Resolve<IAppLevelDevExtensionLoader>()
                .LoadExtensions(app.Project, Path.Combine(app.Directory, "extensions"), LoadTrigger.ProjectOpened));
        }

        // The document icons' view providers (the tab's icon) make 066's analytics settings provider, which needs the Pro
        // service's address: a local one (nothing is asked of it here).
        [Fact]
        public void ADatabaseConnectionOpensInTheEditorOfTheLoadedDatabaseConnectorExtension()
        {
            var failure = DeploymentTests.RunWithAppSettings(OpenADatabaseConnection, ("ProService", $"http://localhost:{TestApps.FreeLocalPort()}/"));
            Assert.True(failure == null, failure);
        }

        private static void OpenADatabaseConnection()
        {
            try
            {
                using var app = TestApps.Create("Connected");
                LoadTheDatabaseConnectorExtension(app);
                var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
                var connection = new DatabaseConnection(module, "Warehouse");
                module.AddDocument(connection, save: true, info: new SilentProgressInfo());

                app.Container.Resolve<IDocumentViewManager>().EditDocument(connection, new FocusInfo(null));

                // The extension's web view tab (MxAppExplorerExtension.EditDocument) in the IDE's tab of the document.
                var editor = Assert.IsType<ExtensionDocumentTabbedEditor>(app.Container.Resolve<ITabbedEditorManager>().GetEditor(connection));
                Assert.Equal("DatabaseConnectorWebViewDocumentTabViewModel", editor.ViewModel.GetType().Name);
                Assert.Same(connection, editor.Document);
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }
    }
}
