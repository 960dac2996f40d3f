/*
 * Loads the built database connector into a test app through the IDE's real extension loader, then
 * drives it by reflection, since its types live in the extension's own assemblies. The wizard's
 * save creates a database connection document, and a web viewer saves the connection into it. The
 * editor tab is given a Page for its web view; it receives a CREATE_ENTITY_MAPPING message and
 * replies once its command has run. The test then checks, in the IDE's own project model, the
 * stored document and query, the generated entity and its mapping, the connection constants, their
 * configuration values and the stored secret.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Xunit;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Projects;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.UI;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The database connector (058) loaded by the IDE's loader. Its wizard and editor are web pages
    /// (not in the tree, no JavaScript runs here); the test hands the connector what they send. The
    /// columns of a query come from the running app's live preview (060, through IRuntimeService and
    /// the app's admin actions): no app runs here, so the test sends the columns the preview gives.
    /// </summary>
    public class DatabaseConnectorModelTests
    {
        /// <summary>
        /// The editor's page: what it sends, and the reply the connector posts when its command has run.
        /// </summary>
        private class Page : IWebView
        {
            /// <summary>
            /// Set by PostMessage and waited on by Send, so Send blocks until the connector
            /// replies, even when the reply comes on another thread.
            /// </summary>
            private readonly ManualResetEventSlim replied = new ManualResetEventSlim();
            private string reply;

            public Uri Address { get; set; }

            public event EventHandler<MessageReceivedEventArgs> MessageReceived;

            public void ShowDevTools()
            {
            }

            public void Reload(bool ignoreCache = false)
            {
            }

            /// <summary>
            /// Keeps only the latest reply; data must be a string, or the cast throws.
            /// </summary>
            public void PostMessage(string message, object data = null)
            {
                reply = (string)data;
                replied.Set();
            }

            public JsonElement Send(string message, string json)
            {
                // Reset before raising the event, so a reply to an earlier message is not taken as
                // this one's.
                replied.Reset();
                // MessageReceivedEventArgs is built through its non-public constructor from the
                // message name and the parsed JSON object.
                var received = (MessageReceivedEventArgs)Activator.CreateInstance(typeof(MessageReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { message, JsonNode.Parse(json).AsObject() }, null);
                MessageReceived?.Invoke(this, received);
                // Waits at most 30 seconds, so a missing reply fails with the message's name
                // instead of hanging the run.
                Assert.True(replied.Wait(TimeSpan.FromSeconds(30)), "The connector did not reply to " + message);
                // The reply text must be valid JSON, since it is parsed here.
                return JsonDocument.Parse(reply).RootElement;
            }
        }

        [Fact]
        public void TheDatabaseConnectorStoresAConnectionAndAQueryAndMakesAnEntityFromItsColumns()
        {
            // A test app containing a Sales module, disposed when the test ends.
            using var app = TestApps.Create(TestApps.Core, "Connector", "Sales");
            var module = (Projects.Module)app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var extensionDirectory = Path.Combine(app.Directory, "extensions", "DatabaseConnector");
            // The connector's build output is found by a path relative to this test assembly's
            // location.
            var built = Path.GetFullPath(Path.Combine(typeof(DatabaseConnectorModelTests).Assembly.Location, "../../../../../../058_ZenranixDatabaseConnectorExtensi/bin/Debug/net48"));
            foreach (var file in Directory.GetFiles(built, "*", SearchOption.AllDirectories))
            {
                // Substring(built.Length + 1) drops the base folder and its separator, keeping the
                // relative path so subfolders are recreated under the extension folder.
                var target = Path.Combine(extensionDirectory, file.Substring(built.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // The manifest marks the folder as a C# extension and names the assembly to load from
            // it.
            File.WriteAllText(Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME), "{ \"type\": \"CSharp\", \"assembly\": \"Zenranix.DatabaseConnector.Extension.dll\" }");
            // Exactly one extension must load from the extensions folder on the ProjectOpened
            // trigger.
            Assert.Single(app.Container.Resolve<IAppLevelDevExtensionLoader>().LoadExtensions(app.Project, Path.Combine(app.Directory, "extensions"), LoadTrigger.ProjectOpened));
            // The loaded extension objects are gathered from the C# extension registry's infos.
            var extensions = app.Container.ResolveAll<IExtensionRegistry>().OfType<CSharpExtensionRegistry>().Single()
                .GetLoadedExtensions().Values.Cast<CSharpExtensionInfo>().SelectMany(info => info.Extensions).ToArray();
            var menu = (UIExtensionBase)extensions.Single(e => e.GetType().Name == "MxDocumentMenu");
            var connector = menu.GetType().Assembly;
            // The library assembly is reached through the parameter type of
            // MxWebViewer.ExecuteCommand, since only the connector assembly is at hand.
            var library = connector.GetType("Zenranix.DatabaseConnector.Extension.MxWebViewer").GetMethod("ExecuteCommand").GetParameters()[0].ParameterType.Assembly;
            // Message turns page JSON into the library's popup message DTO; Call invokes an
            // instance method by name, whether public or not.
            object Message(string json) => library.GetType("Zenranix.DatabaseConnector.Library.Utilities.JsonUtils").GetMethod("GetPopupMessageDTO").Invoke(null, new object[] { json });
            object Call(object target, string method, params object[] arguments) => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, arguments);

            // The add-document menu's "External database connection": it points the connector at the app,
            // then its wizard (a modal web view dialog) saves what the page sends.
            var appModel = (StudioPro.ExtensionsAPI.Model.IModel)typeof(UIExtensionBase).GetProperty("CurrentApp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
            // ExtensionState is reached through its static GetInstance property and its non-public
            // Model setter, so the connector sees the extension API model of this app.
            var extensionState = connector.GetType("Zenranix.DatabaseConnector.Extension.ExtensionState");
            var shared = extensionState.GetProperty("GetInstance").GetValue(null);
            extensionState.GetProperty("Model", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(shared, appModel);
            var sales = appModel.Root.GetModules().Single(m => m.Name == "Sales");
            // The wizard is given the Sales module from the extension API model, not the IDE's own
            // Module.
            var wizard = Activator.CreateInstance(connector.GetType("Zenranix.DatabaseConnector.Extension.ModalDialog.MxConnectionModelDialog"), BindingFlags.Instance | BindingFlags.Public, null, new object[] { false, sales, null }, null);
            const string connection = @"{ ""ActionType"": ""SAVE_CONNECTION"", ""DatabaseType"": ""PostgreSQL"", ""DatabaseDocumentName"": ""Warehouse"",
                ""CurrentSelection"": ""connectionDetails"", ""ServerName"": ""localhost"", ""Port"": ""5432"", ""DatabaseName"": ""stock"",
                ""UserName"": ""clerk"", ""Password"": ""s3cret"" }";
            // The wizard's save: the document is made, then the connection is saved to it on the wizard's viewer.
            Assert.True((bool)Call(wizard, "CloseDialogAndSaveData", Message(connection)));
            // The document the wizard created is read from its private field and handed to a new
            // viewer, which saves the same connection into it.
            var document = wizard.GetType().GetField("DatabaseConnectionDocument", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard);
            var viewer = Activator.CreateInstance(connector.GetType("Zenranix.DatabaseConnector.Extension.MxWebViewer"), false, document);
            // The result is dynamic, so IsSuccess and Title are read whatever type the library
            // returns.
            dynamic saved = Call(viewer, "ExecuteCommand", Message(connection));
            Assert.True((bool)saved.IsSuccess, (string)saved.Title);

            // The editor's page sends the query with the columns the live preview gave and asks for an entity.
            const string mapping = @"{ ""ActionType"": ""CREATE_ENTITY_MAPPING"", ""QueryEntityMappingDto"": {
                ""Query"": ""SELECT name, quantity FROM item"", ""QueryName"": ""Items"", ""QueryType"": ""SELECT"",
                ""EntityMappingDtoList"": [ { ""EntityName"": ""Item"", ""TableName"": ""item"", ""IsPersistable"": false,
                    ""ColumnMetadata"": [ { ""Name"": ""name"", ""DataType"": ""STRING"", ""SqlDataType"": ""varchar"", ""ColumnSize"": 40 },
                                         { ""Name"": ""quantity"", ""DataType"": ""INTEGER"", ""SqlDataType"": ""int4"", ""ColumnSize"": 10 } ] } ] } }";
            var explorer = extensions.Single(e => e.GetType().Name == "MxAppExplorerExtension");
            // EditDocument returns the editor tab, and InitWebView gives it the Page, through
            // which messages reach the connector.
            var editor = (WebViewDocumentTabViewModel)Call(explorer, "EditDocument", document);
            var page = new Page();
            editor.InitWebView(page);
            var created = page.Send("CREATE_ENTITY_MAPPING", mapping);
            // The reply uses camelCase names, unlike the PascalCase DTO that was sent.
            Assert.True(created.GetProperty("isSuccess").GetBoolean(), created.GetProperty("title").ToString());

            // From here on the checks read the IDE's project model directly.
            var stored = Assert.Single(app.Project.GetDocuments<DatabaseConnector.DatabaseConnection>());
            Assert.Equal("Warehouse", stored.Name);
            Assert.Equal("PostgreSQL", stored.DatabaseType);
            // The password is referred to by a constant named after the document plus _DBPassword,
            // in the Sales module.
            Assert.Equal("Sales.Warehouse_DBPassword", stored.PasswordId?.FullName);
            var query = Assert.Single(stored.Queries);
            Assert.Equal("Items", query.Name);
            Assert.Equal("SELECT name, quantity FROM item", query.Query);
            // Attributes follow the column order; quantity, an INTEGER column, becomes an integer
            // attribute.
            var item = Assert.Single(module.DomainModel.Entities);
            Assert.Equal("Item", item.Name);
            Assert.Equal(new[] { "name", "quantity" }, item.GetAttributes().Select(a => a.Name).ToArray());
            Assert.IsType<IntegerAttributeType>(item.GetAttributes().Last().Type);
            // The table mapping refers to the new entity by its qualified name.
            Assert.Equal("Sales.Item", query.TableMappings.Single().EntityId?.ToString());

            // The connection's constants, their values in the active configuration, the password in the IDE's secrets.
            var constants = module.GetDocuments().OfType<Constants.Constant>().Select(c => c.Name).ToArray();
            Assert.Contains("Warehouse_DBSource", constants);
            Assert.Contains("Warehouse_DBPassword", constants);
            // The active configuration holds a private value for the password constant and a
            // shared value for the source constant.
            var values = app.Project.Settings.ConfigurationSettings.ActiveConfiguration.ConstantValues;
            var password = values.Single(v => v.ConstantId.FullName == "Sales.Warehouse_DBPassword");
            Assert.IsType<Settings.PrivateValue>(password.Value);
            // The password text itself lives in the IDE's secret manager under the value's
            // SecretManagerKey.
            var secret = app.Container.Resolve<Settings.ISecretManager>().GetValue(app.Project, password.SecretManagerKey);
            // SecureStringToGlobalAllocUnicode copies the secret to unmanaged memory so it can be
            // read back as a string and compared.
            Assert.Equal("s3cret", Marshal.PtrToStringUni(Marshal.SecureStringToGlobalAllocUnicode(secret)));
            // The source constant's shared value contains the JDBC URL built from server, port and
            // database name.
            Assert.Contains("jdbc:postgresql://localhost:5432/stock", ((Settings.SharedValue)values.Single(v => v.ConstantId.FullName == "Sales.Warehouse_DBSource").Value).Value);
        }
    }
}
