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
        private static ExtensionBase[] LoadExtension(TestApps app, string folder, string assembly)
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
            var domainModel = (DomainModel)module.DomainModel;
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

        [Fact]
        public void StartFromSpreadsheetMakesEntitiesAnAssociationAndAnEnumerationFromTheSheets()
        {
            using var app = TestApps.Create(TestApps.Core, "Sheets", "MyFirstModule");
            var module = (Projects.Module)app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var requestHandler = LoadExtension(app, "109_ZenranixModelerStartFromSpreadsh", "Zenranix.Modeler.StartFromSpreadsheet.dll").OfType<WebServerExtension>().Single();

            // What the wizard's page posts to the extension's web server of the sheets it read from the .xlsx file.
            const string sheets = @"{
                ""workBookData"": { ""Customer"": [ { ""Name"": ""Ann"", ""Status"": ""Gold"" } ], ""Order"": [ { ""Number"": 1, ""Customer"": ""Ann"" } ] },
                ""workBookColumnTypes"": {
                    ""Customer"": [ { ""type"": ""String"" }, { ""type"": ""Enumeration"", ""enumerationValues"": [ { ""caption"": ""Gold"", ""name"": ""Gold"" } ] } ],
                    ""Order"": [ { ""type"": ""Integer"" }, { ""type"": ""String"" } ] },
                ""generateOverviewPages"": false,
                ""associations"": [ { ""name"": ""Order_Customer"", ""enabled"": true,
                    ""parent"": { ""workSheetName"": ""Order"", ""header"": ""Customer"", ""type"": ""String"" },
                    ""child"": { ""workSheetName"": ""Customer"", ""header"": ""Name"", ""type"": ""String"" } } ] }";
            using var client = new HttpClient();
            var response = client.PostAsync(new Uri(ExtensionWebServer.BaseUrls[requestHandler], "generateDomainModel"), new StringContent(sheets)).Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.Content.ReadAsStringAsync().Result);

            var domainModel = (DomainModel)module.DomainModel;
            Assert.Equal(new[] { "Customer", "Order" }, domainModel.Entities.Select(e => e.Name).ToArray());
            var status = Assert.Single(module.GetDocuments().OfType<Enumeration>());
            Assert.Equal("Status", status.Name);
            Assert.Equal("Gold", status.Values.Single().CaptionText.Get("en_US"));
            Assert.Equal("Order_Customer", Assert.Single(domainModel.Associations).Name);
        }

        [Fact]
        public void TheBusinessEventsExtensionCreatesItsServiceDocumentAndTheEntityOfAnEvent()
        {
            // An app with the BusinessEvents module's entity that published events specialise.
            using var app = TestApps.Create(TestApps.Core, "Events", "Sales", "BusinessEvents");
            var modules = app.Project.GetModules(ModuleTypeFilter.Source).ToList();
            ((DomainModel)modules.Single(m => m.Name == "BusinessEvents").DomainModel).AddEntity("PublishedBusinessEvent");
            var extensions = LoadExtension(app, "053_ZenranixBusinessEvents", "Zenranix.BusinessEvents.dll");
            var assembly = extensions[0].GetType().Assembly;
            var composition = app.Container.ResolveAll<IExtensionRegistry>().OfType<CSharpExtensionRegistry>().Single()
                .GetLoadedExtensions().Values.Cast<CSharpExtensionInfo>().Single().Composition;
            object Part(Type type) => typeof(CompositionContainer).GetMethod(nameof(CompositionContainer.GetExportedValue), Type.EmptyTypes).MakeGenericMethod(type).Invoke(composition, null);
            var model = new ExtensionModel(app.Project);

            // What the extension's add-document dialog runs (its Eto window does not run here) when a new
            // business event service is chosen: the extension's document creator.
            var creatorType = assembly.GetType("Zenranix.BusinessEvents.SyviNor.IDocumentCreatorService");
            var sales = model.Root.GetModules().Single(m => m.Name == "Sales");
            var apiService = creatorType.GetMethod("CreateService").Invoke(Part(creatorType), new object[] { model, sales, "OrderEvents" });
            var service = Assert.Single(app.Project.GetDocuments<BusinessEventService>());
            Assert.Equal("OrderEvents", service.Definition.ServiceName);

            // The service document's "add event" dialog, finished with "other apps can subscribe" (this app publishes).
            var controllerType = assembly.GetType("Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service.EventDefinitionControllerAdd");
            var constructor = controllerType.GetConstructors().Single();
            var controller = constructor.Invoke(constructor.GetParameters().Select(parameter =>
                parameter.ParameterType == typeof(StudioPro.ExtensionsAPI.Model.IModel) ? model
                : parameter.ParameterType.IsInstanceOfType(apiService) ? apiService
                : parameter.ParameterType == typeof(Action) ? (Action)(() => { })
                : parameter.ParameterType.IsGenericType ? Activator.CreateInstance(parameter.ParameterType)
                : parameter.ParameterType.Assembly == typeof(ExtensionBase).Assembly ? app.Container.Resolve(parameter.ParameterType)
                : Part(parameter.ParameterType)).ToArray());
            controllerType.GetMethod("FinishEventDefinition").Invoke(controller, new object[] { new Eto.Forms.Dialog(), true, false });

            var message = service.Definition.Channels.Single().Messages.Single();
            var operation = service.OperationImplementations.Single();
            var entity = ((DomainModel)modules.Single(m => m.Name == "Sales").DomainModel).Entities.Single();
            Assert.Equal(message.MessageName, operation.MessageName);
            Assert.Equal(entity.Identifier.ToString(), operation.EntityId.ToString());
            Assert.Equal("BusinessEvents.PublishedBusinessEvent", entity.GeneralizationId?.ToString());

            // The build step with the module (and its publishing Java action) present: in the deployment's model
            // transformation it takes the service documents out of the model.
            var businessEvents = (Projects.Module)modules.Single(m => m.Name == "BusinessEvents");
            businessEvents.AddDocument(new JavaActions.JavaAction(businessEvents, "PublishBusinessEvent_V2"), save: true, info: new SilentProgressInfo());
            var worker = app.Container.ResolveAll<Deployment.IDeploymentWorker>().OfType<ExtensionBuildDeploymentWorker>().Single();
            worker.DoWork(Deployment.DeploymentPhase.TransformModel, app.Project, new Deployment.DeploymentSettings { Mode = Deployment.DeploymentMode.Package }, new SilentProgressInfo());
            Assert.Empty(app.Project.GetDocuments<BusinessEventService>());
        }

        // Issue 46: a name set through the API renames as the IDE does, so a rollback takes it back, and a commit leaves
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

        // Issue 49, job 6: the name is checked as the IDE's own renames check it (CheckAndDo): an invalid name and one another
        // entity of the domain model has are the extension's ArgumentException with the IDE's message, and nothing is renamed.
        [Fact]
        public void AnEntityRenamedThroughTheApiToAnInvalidOrATakenNameGetsTheApisErrorAndTheAppIsUnchanged()
        {
            using var app = TestApps.Create(TestApps.Core, "Rename", "Sales", "Shipping");
            var modules = app.Project.GetModules(ModuleTypeFilter.Source).ToList();
            var sales = (DomainModel)modules.Single(m => m.Name == "Sales").DomainModel;
            var customer = sales.AddEntity("Customer");
            sales.AddEntity("Order");
            var receiver = ((DomainModel)modules.Single(m => m.Name == "Shipping").DomainModel).AddEntity("Receiver");
            receiver.SetGeneralization(customer);
            var model = new ExtensionModel(app.Project);
            var apiCustomer = (StudioPro.ExtensionsAPI.Model.DomainModels.IEntity)model.Wrap(customer, typeof(StudioPro.ExtensionsAPI.Model.DomainModels.IEntity));

            foreach (var (name, error) in new[] { ("9 lives", "is not valid"), ("order", "is already in use") })
            {
                using (var transaction = model.StartTransaction("rename"))
                {
                    Assert.Contains(error, Assert.Throws<ArgumentException>(() => apiCustomer.Name = name).Message);
                    transaction.Commit();
                }

                Assert.Equal("Customer", customer.Name);
                Assert.Equal("Sales.Customer", receiver.GeneralizationId.ToString());
            }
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
            Assert.Empty(((DomainModel)module.DomainModel).Entities);
            Assert.Null(template.Contents);
            Assert.Throws<InvalidOperationException>(() => new ExtensionModel(app.Project).Root.GetModules().Single(m => m.Name == "Sales").Name = "Renamed");
        }
    }
}
