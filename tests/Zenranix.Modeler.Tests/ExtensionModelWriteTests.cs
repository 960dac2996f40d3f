using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;
using System.ComponentModel.Composition.Hosting;
using Zenranix.Modeler.BusinessEvents.Model;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.ExcelDataImporter.Model;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebServer;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;
using ApiTemplate = Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter.ITemplate;
using ApiPrimitiveType = Zenranix.StudioPro.ExtensionsAPI.Model.Integration.PrimitiveType;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The apps are made on the core's container: the folders keep the model transaction service they
    /// first resolve, so the extensions' transactions must come from the same container.
    /// </summary>
    public class ExtensionModelWriteTests
    {
        /// <summary>
        /// Loads the built extension of the given folder into the app with the IDE's own loader.
        /// </summary>
        internal static ExtensionBase[] LoadExtension(TestApps app, string folder, string assembly)
        {
            var extensionDirectory = Path.Combine(app.Directory, "extensions", Path.GetFileNameWithoutExtension(assembly));
            var built = Path.GetFullPath(Path.Combine(typeof(ExtensionModelWriteTests).Assembly.Location, "../../../../../../" + folder + "/bin/Debug/net48"));
            foreach (var file in Directory.GetFiles(built, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(extensionDirectory, file.Substring(built.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            File.WriteAllText(Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME), "{ \"type\": \"CSharp\", \"assembly\": \"" + assembly + "\" }");
            Assert.Single(app.Container.Resolve<IAppLevelDevExtensionLoader>().LoadExtensions(app.Project, Path.Combine(app.Directory, "extensions"), LoadTrigger.ProjectOpened));
            return app.Container.ResolveAll<IExtensionRegistry>().OfType<CSharpExtensionRegistry>().Single()
                .GetLoadedExtensions().Values.Cast<CSharpExtensionInfo>().SelectMany(info => info.Extensions).ToArray();
        }

        /// <summary>
        /// The browsers the IDE makes from now on, with the plain handler the start gives the platform under Mono.
        /// </summary>
        internal static System.Collections.Concurrent.ConcurrentQueue<Eto.Wpf.Forms.PlainWebBrowserHandler> RecordBrowsers()
        {
            var browsers = new System.Collections.Concurrent.ConcurrentQueue<Eto.Wpf.Forms.PlainWebBrowserHandler>();
            Eto.Platform.Instance.Add<Controls.WebBrowser.WebBrowser.IWebBrowserHandler>(() =>
            {
                var handler = new Eto.Wpf.Forms.PlainWebBrowserHandler();
                browsers.Enqueue(handler);
                return handler;
            });
            return browsers;
        }

        /// <summary>
        /// The first of the recorded browsers once it is given a page, which <paramref name="showing"/> must show in time.
        /// </summary>
        internal static Eto.Wpf.Forms.PlainWebBrowserHandler ShownBrowser(System.Collections.Concurrent.ConcurrentQueue<Eto.Wpf.Forms.PlainWebBrowserHandler> browsers, System.Threading.Tasks.Task showing)
        {
            var deadline = DateTime.Now.AddSeconds(60);
            Eto.Wpf.Forms.PlainWebBrowserHandler browser;
            while (!browsers.TryPeek(out browser) || browser.Address == null)
            {
                Assert.True(DateTime.Now < deadline && !showing.IsCompleted, "no web view was shown: " + showing.Exception);
                System.Threading.Thread.Sleep(50);
            }
            return browser;
        }

        /// <summary>
        /// The page of an extension's web view: what it sends and the replies it gets.
        /// </summary>
        private class Page : IWebView
        {
            public Uri Address { get; set; }

            public event EventHandler<MessageReceivedEventArgs> MessageReceived;

            public JsonElement Reply { get; private set; }

            public void ShowDevTools()
            {
            }

            public void Reload(bool ignoreCache = false)
            {
            }

            public void PostMessage(string message, object data = null) => Reply = JsonDocument.Parse((string)data).RootElement;

            public JsonElement Send(string code, string message)
            {
                var data = new JsonObject { ["command"] = new JsonObject { ["code"] = code, ["message"] = message } };
                var received = (MessageReceivedEventArgs)Activator.CreateInstance(typeof(MessageReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { code, data }, null);
                MessageReceived?.Invoke(this, received);
                return Reply;
            }
        }

        /// <summary>
        /// An app with a data importer document "Orders" in module Sales, opened in the data importer's editor.
        /// </summary>
        private static (TestApps app, Projects.Module module, Template template, Page page) OpenDataImporterDocument()
        {
            var app = TestApps.Create(TestApps.Core, "Import", "Sales");
            var module = (Projects.Module)app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var template = new Template(module, "Orders");
            module.AddDocument(template, save: true, info: new SilentProgressInfo());
            var explorer = (AppExplorerExtension<ApiTemplate>)LoadExtension(app, "062_ZenranixDataImporterImplementati", "Zenranix.DataImporter.Implementations.dll")
                .Single(e => e.GetType().Name == "DataImporterAppExplorer");
            var editor = (WebViewDocumentTabViewModel)explorer.EditDocument((ApiTemplate)new ExtensionModel(app.Project).Wrap(template, typeof(ApiTemplate)));
            var page = new Page();
            editor.InitWebView(page);
            return (app, module, template, page);
        }

        [Fact]
        public void TheDataImporterMakesAnEntityFromACsvFileThatOneUndoTakesBack()
        {
            var (app, module, template, page) = OpenDataImporterDocument();
            using var _ = app;
            var domainModel = module.DomainModel;
            // As the domain model's editor does while it is open.
            domainModel.UndoManager.Enabled = true;

            // The page reads the chosen CSV file's header and sends the entity it makes of it.
            var csv = Path.Combine(app.Directory, "orders.csv");
            File.WriteAllText(csv, "Product,Quantity\nBolt,3\n");
            var columns = File.ReadLines(csv).First().Split(',');
            var entity = JsonSerializer.Serialize(new
            {
                TemplateName = "Orders", FileName = "orders.csv", FileType = "CSV", UseAsMappingSource = false,
                EntityMetaData = new[]
                {
                    new
                    {
                        EntityName = "Order", IsPersistable = true,
                        CsvMapping = new { Delimiter = ",", QuoteCharacter = "\"", EscapeCharacter = "\\", AddHeaderRow = true },
                        ColumnMetadata = columns.Select((name, i) => new { OriginalName = name, AttributeName = name, DataType = i == 0 ? "String" : "Integer", ColumnSize = -1 }).ToArray()
                    }
                }
            });
            var validated = page.Send("EntityValidate", entity);
            Assert.True(validated.GetProperty("IsSuccess").GetBoolean(), validated.ToString());
            var created = page.Send("EntityCreation", validated.GetProperty("Data").GetString());
            Assert.True(created.GetProperty("IsSuccess").GetBoolean(), created.GetProperty("Message").ToString());

            var order = Assert.Single(domainModel.Entities);
            Assert.Equal("Order", order.Name);
            Assert.Equal(new[] { "Product", "Quantity" }, order.GetAttributes().Select(a => a.Name).ToArray());
            Assert.IsType<IntegerAttributeType>(order.GetAttributes().Last().Type);
            var sheet = Assert.IsType<CSVTemplateContents>(template.Contents).Sheet;
            Assert.Equal("Sales.Order", sheet.EntityId?.ToString());
            Assert.Equal(2, sheet.ColumnAttributeMappings.Count());

            domainModel.UndoManager.Undo();
            Assert.Empty(domainModel.Entities);
        }

        // The data importer's page sends the rows it read from a JSON file and the file's name: the IDE reads the
        // rows' element tree as it reads a JSON structure's snippet, into data importer elements under that name.
        [Fact]
        public void TheDataImporterMakesTheImportStructureOfJsonRowsUnderTheRootName()
        {
            var (app, _, _, page) = OpenDataImporterDocument();
            using var _ = app;

            var reply = page.Send("GetDataImporterElement", JsonSerializer.Serialize(new { structureData = new[] { new { Product = "Bolt", Quantity = 3 } }, rootName = "orders" }));

            Assert.True(reply.GetProperty("IsSuccess").GetBoolean(), reply.ToString());
            var root = JsonDocument.Parse(reply.GetProperty("Data").GetString()).RootElement;
            Assert.Equal("orders", root.GetProperty("ExposedName").GetString());
            var row = Assert.Single(root.GetProperty("Children").EnumerateArray());
            Assert.Equal(new[] { ("(Array)|(Object)|Product", ApiPrimitiveType.String, "\"Bolt\""), ("(Array)|(Object)|Quantity", ApiPrimitiveType.Integer, "3") },
                row.GetProperty("Children").EnumerateArray().Select(c => (c.GetProperty("Path").GetString(), (ApiPrimitiveType)c.GetProperty("PrimitiveType").GetInt32(), c.GetProperty("OriginalValues")[0].GetString())).ToArray());
        }

        // What start from spreadsheet's page posts to the extension's web server of the sheets it read from the .xlsx file.
        internal const string Sheets = @"{
                ""workBookData"": { ""Customer"": [ { ""Name"": ""Ann"", ""Status"": ""Gold"", ""Vip"": true } ], ""Order"": [ { ""Number"": 1, ""Customer"": ""Ann"" } ] },
                ""workBookColumnTypes"": {
                    ""Customer"": [ { ""type"": ""String"" }, { ""type"": ""Enumeration"", ""enumerationValues"": [ { ""caption"": ""Gold"", ""name"": ""Gold"" } ] }, { ""type"": ""Boolean"" } ],
                    ""Order"": [ { ""type"": ""Integer"" }, { ""type"": ""String"" } ] },
                ""generateOverviewPages"": false,
                ""associations"": [ { ""name"": ""Order_Customer"", ""enabled"": true,
                    ""parent"": { ""workSheetName"": ""Order"", ""header"": ""Customer"", ""type"": ""String"" },
                    ""child"": { ""workSheetName"": ""Customer"", ""header"": ""Name"", ""type"": ""String"" } } ] }";

        [Fact]
        public void StartFromSpreadsheetMakesEntitiesAnAssociationAndAnEnumerationFromTheSheets()
        {
            using var app = TestApps.Create(TestApps.Core, "Sheets", "MyFirstModule");
            var module = (Projects.Module)app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var requestHandler = LoadExtension(app, "109_ZenranixModelerStartFromSpreadsh", "Zenranix.Modeler.StartFromSpreadsheet.dll").OfType<WebServerExtension>().Single();

            using var client = new HttpClient();
            var response = client.PostAsync(new Uri(ExtensionWebServer.BaseUrls[requestHandler], "generateDomainModel"), new StringContent(Sheets)).Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.Content.ReadAsStringAsync().Result);

            var domainModel = module.DomainModel;
            Assert.Equal(new[] { "Customer", "Order" }, domainModel.Entities.Select(e => e.Name).ToArray());
            var status = Assert.Single(module.GetDocuments().OfType<Enumeration>());
            Assert.Equal("Status", status.Name);
            Assert.Equal("Gold", status.Values.Single().CaptionText.Get("en_US"));
            Assert.Equal("Order_Customer", Assert.Single(domainModel.Associations).Name);
        }

        // The wizard's data step, posted the domain-model step's answer, has Node.js run 109's script, which
        // writes the app's data snapshot as the IDE's own: data/ with the database folder, holding the sheets' rows.
        [Fact]
        public void StartFromSpreadsheetsDataStepMakesTheDataSnapshotHoldingTheSheetsRows()
        {
            using var app = TestApps.Create(TestApps.Core, "SheetData", "MyFirstModule");
            var requestHandler = LoadExtension(app, "109_ZenranixModelerStartFromSpreadsh", "Zenranix.Modeler.StartFromSpreadsheet.dll").OfType<WebServerExtension>().Single();
            using var client = new HttpClient();
            var made = client.PostAsync(new Uri(ExtensionWebServer.BaseUrls[requestHandler], "generateDomainModel"), new StringContent(Sheets)).Result;
            var response = client.PostAsync(new Uri(ExtensionWebServer.BaseUrls[requestHandler], "generateDatabase"), made.Content).Result;
            Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);

            using var snapshot = Ionic.Zip.ZipFile.Read(VersionControl.RevSnapshotter.GetSnapshotFilePath(app.Project));
            Assert.Contains("data/files/", snapshot.EntryFileNames);
            using var script = new StreamReader(snapshot["data/database/hsqldb/default/default.script"].OpenReader());
            var lines = script.ReadToEnd().Split('\n');
            Assert.Contains("INSERT INTO PUBLIC.\"MyFirstModule$Customer\" VALUES(1,'Ann','Gold',TRUE)", lines);
            Assert.Contains("INSERT INTO PUBLIC.\"MyFirstModule$Order\" VALUES(1,1,'Ann')", lines);
            Assert.Contains("INSERT INTO PUBLIC.\"MyFirstModule$Order_Customer\" VALUES(1,1)", lines);
        }

        // The IDE composes the Marketplace extension (its import of the background job service answered).
        // Its importer, run as its details page's "install" runs it, refuses a module made for a newer version with the
        // version message before any download; it downloads an add-on module from the Marketplace stand-in into the open
        // app, which keeps the module's App Store id and version.
        [Fact]
        public void TheMarketplaceExtensionImportsAModuleWithItsAppStoreIdAndRefusesOneMadeForANewerVersion()
        {
            var folder = Path.Combine(Path.GetDirectoryName(typeof(ExtensionModelWriteTests).Assembly.Location), "Marketplace");
            using var marketplace = new MarketplaceServer.MarketplaceServer($"http://localhost:{TestApps.FreeLocalPort()}/", folder);

            var failure = DeploymentTests.RunWithAppSettings(ImportFromTheMarketplace, ("AppStorePackagesP", marketplace.Address + "v2/"));

            Assert.True(failure == null, failure);
            Assert.Single(marketplace.Requests, r => r.Contains("/download"));
        }

        private static void ImportFromTheMarketplace()
        {
            TestApps app = null;
            try
            {
                // The colour scheme the start sets, which the extension's top-bar button and pane are drawn with.
                StartSettingsTests.InitStyles();
                app = TestApps.Create(TestApps.Core, "Shop", "Main");
                // The tokens the identity server answers (the id token's claims with the user's name), stored as the sign-in's callback stores them.
                app.Container.Resolve<UserManagement.ITokenStore>().StoreCredentials(DeploymentTests.Secure("access-1"), DeploymentTests.Secure("refresh-1"),
                    DeploymentTests.Secure("{ \"preferred_username\": \"ann@example.com\" }"), 3600);
                Assert.True(app.Container.Resolve<UserManagement.ISignInManager>().SignIn());
                var assembly = LoadExtension(app, "096_ZenranixModelerMarketplace", "Zenranix.Modeler.Marketplace.dll")[0].GetType().Assembly;
                var composition = app.Container.ResolveAll<IExtensionRegistry>().OfType<CSharpExtensionRegistry>().Single()
                    .GetLoadedExtensions().Values.Cast<CSharpExtensionInfo>().Single().Composition;
                var importerType = assembly.GetType("Zenranix.Modeler.Marketplace.Import.IAppStoreImporterUI");
                var importer = typeof(CompositionContainer).GetMethod(nameof(CompositionContainer.GetExportedValue), Type.EmptyTypes).MakeGenericMethod(importerType).Invoke(composition, null);
                // The add-on module "Maps" 1.2.0 that the stand-in lists in its category, with its version id.
                using var client = new HttpClient();
                var listed = client.GetStringAsync(System.Configuration.ConfigurationManager.AppSettings["AppStorePackagesP"].Replace("v2/", "v3/versions?category=Connectors")).Result;
                var versionId = JsonDocument.Parse(listed).RootElement[0].GetProperty("uuid").GetString();
                const string packageId = "5a1c3e42-0d7b-4f4e-9a55-3f0c6de1b7a9";
                string shown = null;
                bool Install(string madeFor)
                {
                    using (StartTests.ClickWhenShown(form => form.Name == "DialogUtil" && (shown = StartTests.Descendants(form).OfType<System.Windows.Forms.Label>().Single().Text) != null, "OK"))
                        return (bool)importerType.GetMethod("DownloadAndImportApp").Invoke(importer, new[] { new ExtensionModel(app.Project),
                            Enum.Parse(assembly.GetType("Zenranix.Modeler.Marketplace.Import.AppType"), "Module"), madeFor, "Maps", "Maps.mxmodule", versionId, "1.2.0", packageId });
                }

                Assert.False(Install("10.0.0"));
                Assert.Equal("Module 'Maps' cannot be downloaded, because it was created with a newer version of Zenranix Studio Pro (10.0.0).", shown);

                Assert.True(Install(app.Container.Resolve<Utility.IModelerVersionProvider>().GetVersionText()), shown);
                Assert.EndsWith("It is available in the App Explorer under Add-ons.", shown);
                // The add-on's module as the IDE keeps its App Store details.
                var maps = Assert.Single(app.Project.GetProtectedModules()).ImplementationModule.Value;
                Assert.Equal(("Maps", true, packageId, versionId, "1.2.0"), (maps.Name, maps.FromAppStore, maps.AppStoreGuid, maps.AppStoreVersionGuid, maps.AppStoreVersion));
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
            finally
            {
                // The extension's top-bar button made the dock's view model (015 MxDockViewModel), whose handlers of an app's
                // closing (WPF's CommandManager) and of a sign-out (SharpSvn's client) don't run under Mono: this domain, which no
                // other test uses, keeps the app open; the sign-in's tokens are cleared and the settings saved as a sign-out leaves them.
                TestApps.Core.Resolve<UserManagement.ITokenStore>().ClearCredentials();
                TestApps.Core.Resolve<Main.IModelerSettingsManager>().SaveSettings();
                if (app != null)
                    Directory.Delete(app.Directory, true);
            }
        }

        /// <summary>
        /// The business events extension loaded into the app, and the service "OrderEvents" in module Sales made as the
        /// extension's add-document dialog makes it (its Eto window does not run here: the extension's document creator);
        /// with the model, the service as the extension holds it, and a maker of the service editor's controllers of a
        /// type (as its views make them: the model, the service, the extension's parts and the IDE's services).
        /// </summary>
        internal static (ExtensionModel model, object apiService, Func<string, object> controller) CreateABusinessEventService(TestApps app)
        {
            var assembly = LoadExtension(app, "053_ZenranixBusinessEvents", "Zenranix.BusinessEvents.dll")[0].GetType().Assembly;
            var composition = app.Container.ResolveAll<IExtensionRegistry>().OfType<CSharpExtensionRegistry>().Single()
                .GetLoadedExtensions().Values.Cast<CSharpExtensionInfo>().Single().Composition;
            object Part(Type type) => typeof(CompositionContainer).GetMethod(nameof(CompositionContainer.GetExportedValue), Type.EmptyTypes).MakeGenericMethod(type).Invoke(composition, null);
            var model = new ExtensionModel(app.Project);
            var creatorType = assembly.GetType("Zenranix.BusinessEvents.SyviNor.IDocumentCreatorService");
            var sales = model.Root.GetModules().Single(m => m.Name == "Sales");
            var apiService = creatorType.GetMethod("CreateService").Invoke(Part(creatorType), new object[] { model, sales, "OrderEvents" });
            object Controller(string name)
            {
                var constructor = assembly.GetType("Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service." + name).GetConstructors().Single();
                return constructor.Invoke(constructor.GetParameters().Select(parameter =>
                    parameter.ParameterType == typeof(StudioPro.ExtensionsAPI.Model.IModel) ? model
                    : parameter.ParameterType.IsInstanceOfType(apiService) ? apiService
                    : parameter.ParameterType == typeof(Action) ? (() => { })
                    : parameter.ParameterType.IsGenericType ? Activator.CreateInstance(parameter.ParameterType)
                    : parameter.ParameterType.Assembly == typeof(ExtensionBase).Assembly ? app.Container.Resolve(parameter.ParameterType)
                    : Part(parameter.ParameterType)).ToArray());
            }

            return (model, apiService, Controller);
        }

        [Fact]
        public void TheBusinessEventsExtensionCreatesItsServiceDocumentAndTheEntityOfAnEvent()
        {
            // An app with the BusinessEvents module's entity that published events specialise.
            using var app = TestApps.Create(TestApps.Core, "Events", "Sales", "BusinessEvents");
            var modules = app.Project.GetModules(ModuleTypeFilter.Source).ToList();
            ((DomainModel)modules.Single(m => m.Name == "BusinessEvents").DomainModel).AddEntity("PublishedBusinessEvent");
            var (_, _, controller) = CreateABusinessEventService(app);
            var service = Assert.Single(app.Project.GetDocuments<BusinessEventService>());
            Assert.Equal("OrderEvents", service.Definition.ServiceName);

            // The service document's "add event" dialog, finished with "other apps can subscribe" (this app publishes).
            var addEvent = controller("EventDefinitionControllerAdd");
            addEvent.GetType().GetMethod("FinishEventDefinition").Invoke(addEvent, new object[] { new Eto.Forms.Dialog(), true, false });

            var message = service.Definition.Channels.Single().Messages.Single();
            var operation = service.OperationImplementations.Single();
            var entity = ((DomainModel)modules.Single(m => m.Name == "Sales").DomainModel).Entities.Single();
            Assert.Equal(message.MessageName, operation.MessageName);
            Assert.Equal(entity.Identifier.ToString(), operation.EntityId.ToString());
            Assert.Equal("BusinessEvents.PublishedBusinessEvent", entity.GeneralizationId?.ToString());

        }

        // An entity attribute set to a contract's enumeration type (its values, no document yet) gets the enumeration
        // made in the entity's module.
        [Fact]
        public void AnEntityAttributeSetToAContractsEnumerationGetsTheEnumerationMadeInItsModule()
        {
            using var app = TestApps.Create(TestApps.Core, "Events", "Sales");
            var assembly = LoadExtension(app, "053_ZenranixBusinessEvents", "Zenranix.BusinessEvents.dll")[0].GetType().Assembly;
            var model = new ExtensionModel(app.Project);
            var sales = model.Root.GetModules().Single(m => m.Name == "Sales");
            var attribute = model.Create<StudioPro.ExtensionsAPI.Model.DomainModels.IAttribute>();
            using (var transaction = model.StartTransaction("entity"))
            {
                var order = model.Create<StudioPro.ExtensionsAPI.Model.DomainModels.IEntity>();
                order.Name = "Order";
                sales.DomainModel.AddEntity(order);
                attribute.Name = "Status";
                attribute.Type = model.Create<StudioPro.ExtensionsAPI.Model.DomainModels.IStringAttributeType>();
                order.AddAttribute(attribute);
                transaction.Commit();
            }
            const string parsing = "Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.";
            var property = Activator.CreateInstance(assembly.GetType(parsing + "PropertyModel"), "string", null);
            property.GetType().GetProperty("Enum").SetValue(property, new List<string> { "Open", "Paid" });
            var contractType = assembly.GetType(parsing + "AttributeParsing").GetMethod("CreateAttributeTypeModel", new[] { property.GetType() }).Invoke(null, new[] { property });
            var definition = Activator.CreateInstance(assembly.GetType(parsing + "AttributeDefinitionModel"), attribute);

            using (var transaction = model.StartTransaction("type"))
            {
                definition.GetType().GetMethod("SetType", new[] { typeof(StudioPro.ExtensionsAPI.Model.IModel), assembly.GetType(parsing + "AttributeTypeModels.AttributeTypeModel") })
                    .Invoke(definition, new[] { model, contractType });
                transaction.Commit();
            }

            var enumeration = ((StudioPro.ExtensionsAPI.Model.DomainModels.IEnumerationAttributeType)attribute.Type).Enumeration;
            Assert.Equal("Sales.StatusEnum", enumeration.FullName);
            Assert.Equal(new[] { "Open", "Paid" }, enumeration.Resolve().GetValues().Select(v => v.Name));
        }

        // Deleting an attribute in the service editor shows the event as it is then in the attribute grid, as adding and editing do.
        [Fact]
        public void AnAttributeDeletedInTheServiceEditorLeavesItsGrid()
        {
            using var app = TestApps.Create(TestApps.Core, "Events", "Sales", "BusinessEvents");
            var (model, apiService, controller) = CreateABusinessEventService(app);
            var addEvent = controller("EventDefinitionControllerAdd");
            addEvent.GetType().GetMethod("FinishEventDefinition").Invoke(addEvent, new object[] { new Eto.Forms.Dialog(), false, false });
            var message = ((StudioPro.ExtensionsAPI.Model.BusinessEvents.IBusinessEventService)apiService).Definition.GetChannels().Single().GetMessages().Single();
            using (var transaction = model.StartTransaction("attribute"))
            {
                var attribute = model.Create<StudioPro.ExtensionsAPI.Model.BusinessEvents.IMessageAttribute>();
                attribute.AttributeName = "Amount";
                attribute.AttributeType = model.Create<StudioPro.ExtensionsAPI.Model.DomainModels.IDecimalAttributeType>();
                message.AddAttribute(attribute);
                transaction.Commit();
            }
            var editor = controller("ServiceDocumentOwnerController");
            var shownEvent = ((System.Collections.IEnumerable)editor.GetType().GetProperty("EventsForPublish").GetValue(editor)).Cast<object>().Single();
            object Attributes(object shown) => shown.GetType().GetProperty("AttributeList").GetValue(shown);
            var grid = new List<object>();
            Action<object> refresh = grid.Add;
            var delete = editor.GetType().GetMethod("DeleteAttributeDefinition");

            delete.Invoke(editor, new[] { null, ((System.Collections.IList)Attributes(shownEvent))[0], Delegate.CreateDelegate(delete.GetParameters()[2].ParameterType, grid, refresh.Method), shownEvent });

            Assert.Empty(message.GetAttributes());
            Assert.Empty((System.Collections.IList)Attributes(Assert.Single(grid)));
        }

        // A name set through the API renames as the IDE does, so a rollback takes it back, and a commit leaves
        // one undo step that also takes back the usages it updated (here a specialization in another module).
        [Fact]
        public void AnEntityRenamedThroughTheApiIsRolledBackOrRenamedWithItsUsagesAndOneUndoTakesItBack()
        {
            using var app = TestApps.Create(TestApps.Core, "Rename", "Sales", "Shipping");
            var modules = app.Project.GetModules(ModuleTypeFilter.Source).ToList();
            var sales = (DomainModel)modules.Single(m => m.Name == "Sales").DomainModel;
            var shipping = (DomainModel)modules.Single(m => m.Name == "Shipping").DomainModel;
            var customer = sales.AddEntity("Customer");
            var receiver = shipping.AddEntity("Receiver");
            receiver.SetGeneralization(customer);
            // As the domain models' editors do while they are open.
            sales.UndoManager.Enabled = true;
            shipping.UndoManager.Enabled = true;
            var model = new ExtensionModel(app.Project);
            var apiCustomer = (StudioPro.ExtensionsAPI.Model.DomainModels.IEntity)model.Wrap(customer, typeof(StudioPro.ExtensionsAPI.Model.DomainModels.IEntity));

            using (model.StartTransaction("rename"))
            {
                apiCustomer.Name = "Client";
            }

            Assert.Equal("Customer", customer.Name);
            Assert.Equal("Sales.Customer", receiver.GeneralizationId.ToString());

            using (var transaction = model.StartTransaction("rename"))
            {
                apiCustomer.Name = "Client";
                transaction.Commit();
            }

            Assert.Equal("Client", customer.Name);
            Assert.Equal("Sales.Client", receiver.GeneralizationId.ToString());
            sales.UndoManager.Undo();
            Assert.Equal("Customer", customer.Name);
            Assert.Equal("Sales.Customer", receiver.GeneralizationId.ToString());
        }

        // A document removed through the API in a committed transaction leaves the app's file too (the tests
        // run headless, where the model transaction writes to the app's database itself).
        [Fact]
        public void ADocumentRemovedThroughTheApiLeavesTheAppsFile()
        {
            using var app = TestApps.Create(TestApps.Core, "Remove", "Sales");
            var module = (Projects.Module)app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var status = new Enumeration(module, "Status");
            module.AddDocument(status, save: true, info: new SilentProgressInfo());
            var model = new ExtensionModel(app.Project);
            var apiModule = (StudioPro.ExtensionsAPI.Model.Projects.IModule)model.Wrap(module, typeof(StudioPro.ExtensionsAPI.Model.Projects.IModule));

            using (var transaction = model.StartTransaction("remove"))
            {
                apiModule.RemoveDocument(apiModule.GetDocuments().Single(d => d.Name == "Status"));
                transaction.Commit();
            }

            Assert.DoesNotContain(status, module.GetDocuments(false, true));
            Assert.False(app.Container.Resolve<Storage.IDatabaseManager>().Do(app.Project.FilePath, db => db.UnitExists(status)));
        }

        [Fact]
        public void ATransactionDisposedWithoutCommitLeavesTheAppUnchanged()
        {
            var (app, module, template, page) = OpenDataImporterDocument();
            using var _ = app;

            // The entity is made, then saving the mapping into the document fails: no file type.
            var entity = JsonSerializer.Serialize(new
            {
                TemplateName = "Orders", FileType = "",
                EntityMetaData = new[] { new { EntityName = "Order", IsPersistable = true, ColumnMetadata = new[] { new { OriginalName = "Product", AttributeName = "Product", DataType = "String", ColumnSize = -1 } } } }
            });
            var reply = page.Send("EntityCreation", entity);

            Assert.False(reply.GetProperty("IsSuccess").GetBoolean());
            Assert.Empty(module.DomainModel.Entities);
            Assert.Null(template.Contents);
            Assert.Throws<InvalidOperationException>(() => new ExtensionModel(app.Project).Root.GetModules().Single(m => m.Name == "Sales").Name = "Renamed");
        }

        // A message the data importer's editor cannot read (a command it does not know) is reported; it does not leave the
        // editor's handler, where nothing would observe it (what leaves it goes to the context the message came on).
        [Fact]
        public void AMessageTheDataImportersEditorCannotReadDoesNotLeaveItsHandler()
        {
            var (app, _, _, page) = OpenDataImporterDocument();
            using var _ = app;
            var context = new ThrowsRecordingContext();
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                page.Send("NoSuchCommand", "{}");
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            Assert.Empty(context.Thrown);
        }

        private class ThrowsRecordingContext : SynchronizationContext
        {
            public readonly List<Exception> Thrown = new List<Exception>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    Thrown.Add(e);
                }
            }
        }
    }
}
