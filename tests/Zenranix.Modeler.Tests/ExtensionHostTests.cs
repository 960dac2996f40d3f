using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Threading;
using Xunit;
using Zenranix.Modeler.BusinessEvents.Model;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Extensibility.Status;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    public class ExtensionHostTests
    {
        // The flow objects draw with the colour scheme: its tables and the theme, as the start sets them (Program.InitStyles).
        static ExtensionHostTests()
        {
            try
            {
                StartSettingsTests.InitStyles();
            }
            catch (InvalidOperationException)
            {
                // the theme colours were registered already
            }
        }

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

        // An app opened through the opener chain, the IDE started with extension development on, with a broken
        // manifest in its extensions folder: the open's synchronize step loads the app's extensions before the app is the open one.
        [Fact]
        public void AnExtensionThatFailsToLoadAsItsAppOpensIsMarkedFailedForThatApp()
        {
            using var app = TestApps.Create(TestApps.Core, "Opened");
            var extensionDirectory = Path.Combine(app.Directory, "extensions", "Broken");
            Directory.CreateDirectory(extensionDirectory);
            File.WriteAllText(Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME), "{ \"type\": \"CSharp\" }");
            var filePath = app.Project.FilePath;
            app.ProjectManager.Project = null;
            app.ProjectManager.RaiseProjectClosed(app.Project, false);
            // The options the start's OptionProvider holds for a command line with the option.
            var provider = app.Container.Resolve<Utility.CommandLine.IOptionProvider>();
            var options = provider.GetType().GetField("<Options>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic);
            var started = options.GetValue(provider);
            var parser = typeof(Program).Assembly.GetType("Zenranix.Modeler.Utility.CommandLine.IOptionParser");
            options.SetValue(provider, parser.GetMethod("ParseOptions").Invoke(app.Container.Resolve(parser), new object[] { new List<string> { "--enable-extension-development" } }));
            try
            {
                using (StartTests.ClickWhenShown(form => form.Name == "DialogUtil", "Convert in-place"))
                    Assert.Equal(ProjectHandling.Openers.OpenProjectStatus.Success, app.Container.Resolve<ProjectHandling.Openers.IProjectOpenerUI>().OpenFileProject(filePath).Status);
            }
            finally
            {
                options.SetValue(provider, started);
            }

            var status = app.Container.Resolve<IExtensionStatusHandler>().GetExtensionStatuses(filePath).Values.Single();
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

        [Fact]
        public void TheBusinessEventsExtensionsCheckAndBuildStepFindAPublishedServiceInAnAppWithoutTheBusinessEventsModule()
        {
            using var app = TestApps.Create("Events", "Sales");
            LoadTheBusinessEventsExtension(app);

            // A published business event service with one message, in an app without the BusinessEvents module.
            AddAPublishedBusinessEventService(app);

            var problems = app.Container.Resolve<IProjectChecker>().Check(app.Project, CancellationToken.None).GetAllProblems().ToList();
            var missingModule = Assert.Single(problems, p => p.Message.ToString().Contains("couldn't find the Zenranix Business Events module"));
            Assert.Equal(ProblemSeverity.Error, missingModule.Severity);

            // The deployment's model transformation runs the extension's build step, which stops there too.
            var worker = app.Container.ResolveAll<Deployment.IDeploymentWorker>().OfType<ExtensionBuildDeploymentWorker>().Single();
            var stop = Assert.ThrowsAny<Exception>(() => worker.DoWork(Deployment.DeploymentPhase.TransformModel, app.Project, new Deployment.DeploymentSettings { Mode = Deployment.DeploymentMode.Package }, new SilentProgressInfo()));
            Assert.Contains("couldn't find the Zenranix Business Events module", stop.Message);
            Assert.Single(app.Project.GetDocuments<BusinessEventService>());
        }

        private static void LoadTheBusinessEventsExtension(TestApps app)
        {
            var extensionDirectory = Path.Combine(app.Directory, "extensions", "BusinessEvents");
            var built = Path.GetFullPath(Path.Combine(typeof(ExtensionHostTests).Assembly.Location, "../../../../../../053_ZenranixBusinessEvents/bin/Debug/net48"));
            Directory.CreateDirectory(extensionDirectory);
            foreach (var file in Directory.GetFiles(built, "*.dll"))
                File.Copy(file, Path.Combine(extensionDirectory, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME),
                "{ \"type\": \"CSharp\", \"assembly\": \"Zenranix.BusinessEvents.dll\" }");
            Assert.Single(app.Container.Resolve<IAppLevelDevExtensionLoader>()
                .LoadExtensions(app.Project, Path.Combine(app.Directory, "extensions"), LoadTrigger.ProjectOpened));
        }

        // The service "OrderEvents" in module Sales, whose one message "OrderPlaced" this app publishes (as the entity given).
        private static void AddAPublishedBusinessEventService(TestApps app, DomainModels.EntityIdentifier entity = null)
        {
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var events = new BusinessEventService(module, "OrderEvents");
            var definition = new BusinessEventDefinition(events) { ServiceName = "OrderEvents", EventNamePrefix = "Shop" };
            events.Definition = definition;
            var channel = new Channel(definition) { ChannelName = "orders" };
            definition.Channels.Add(channel);
            channel.Messages.Add(new Message(channel) { MessageName = "OrderPlaced", CanPublish = true });
            if (entity != null)
                events.OperationImplementations.Add(new ServiceOperation(events) { MessageName = "OrderPlaced", Operation = "publish", EntityId = entity });
            module.AddDocument(events, save: true, info: new SilentProgressInfo());
        }

        // The business events API visualizer's UsedInApp, over an app that consumes a service from its contract, gives
        // the service's API with its events through the IDE's integration overview builders; an event's details list its attributes.
        [Fact]
        public void TheBusinessEventsVisualizerGivesAConsumedServicesApiWithItsEventsAndTheirAttributesAsAnHtmlList()
        {
            using var app = TestApps.Create("Events", "Sales");
            var contract = Path.GetFullPath(Path.Combine(typeof(ExtensionHostTests).Assembly.Location, "../../../../../Zenranix.BusinessEvents.Tests/Contracts/OrderService.yaml"));
            var sales = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            sales.AddDocument(new BusinessEventService(sales, "OrderService") { Document = File.ReadAllText(contract) }, save: true, info: new SilentProgressInfo());
            LoadTheBusinessEventsExtension(app);
            var registry = app.Container.ResolveAll<IExtensionRegistry>().OfType<CSharpExtensionRegistry>().Single();
            var visualizer = ((CSharpExtensionInfo)registry.GetLoadedExtensions().Values.Single()).Extensions.OfType<StudioPro.ExtensionsAPI.UI.IntegrationOverview.ApiVisualizerExtension>().Single();

            var api = Assert.IsType<Extensibility.Services.ApiView>(Assert.Single(visualizer.UsedInApp().Apis));

            Assert.Equal(("Order Service", "Sales.OrderService"), (api.Title, api.UsedInAppTooltip));
            var events = Assert.Single(api.Groups);
            Assert.Equal("Events", events.Title);
            Assert.Equal(new[] { "OrderPlaced", "OrderShipped" }, events.Elements.Select(e => e.Title));
            Assert.Equal(new[] { ("PUB", false), ("SUB", true) }, events.Elements[0].Capabilities.Select(c => (c.Name, c.Active)));
            var image = app.Container.Resolve<WebServer.IModelerWebServer>().GetUrl("/integration-overview/business-events/attribute.png");
            Assert.Equal(string.Concat("<ul>", string.Concat(new[] { "OrderId (Long)", "PlacedAt (Date and time)", "Status (Enumeration)" }.Select(attribute =>
                $"<li><img src=\"{image}\" width=\"16\" height=\"16\" title=\"attribute\" alt=\"attribute\" style=\"vertical-align: text-bottom\" /> {attribute}</li>")), "</ul>"),
                events.Elements[0].Details);
        }

        // The deployment's build steps change the deployment's copy of the app, never the app. An app made with New App,
        // given what 053's step works on (a microflow that publishes an event through the module's placeholder Java action, the
        // service that publishes it) and what 057's and 061's do (the connector module's excluded service and Java action, its
        // init microflow; an importer template), with the three extensions loaded by the IDE's loader, is deployed twice as Run
        // builds it: each deployed model holds the steps' changes; the app, in the IDE and in its .mpr, stays as it was and
        // passes its check.
        [Fact]
        public void ADeploymentsBuildStepsChangeTheDeployedModelAndLeaveTheAppAsItWas()
        {
            using var app = TestApps.CreateNew(TestApps.Core, "Shop");
            var explorer = app.Container.Resolve<Projects.ProjectExplorers.IExplorerOperations>();
            var (sales, businessEvents, connector) = ((Projects.Module)explorer.AddModule(app.Project, "Sales"), (Projects.Module)explorer.AddModule(app.Project, "BusinessEvents"),
                (Projects.Module)explorer.AddModule(app.Project, "ExternalDatabaseConnector"));
            var published = businessEvents.DomainModel.AddEntity("PublishedBusinessEvent");
            var order = sales.DomainModel.AddEntity("OrderPlaced");
            order.SetGeneralization(published);
            var placeholder = AddPublishJavaAction(businessEvents, published, "PublishBusinessEvent_V2");
            AddPublishJavaAction(businessEvents, published, "PublishBusinessEvent", "EventName");
            var shutdown = new Microflows.Microflow(businessEvents, "BSd_ShutdownSubscribers");
            shutdown.Init();
            AddPublishingMicroflow(sales, "PlaceOrder", placeholder, order);
            // The module's version, as the Marketplace module has it.
            businessEvents.AddFolder(new Projects.Folder(businessEvents, "__Version 3.1.0"));
            AddAPublishedBusinessEventService(app, order.Identifier);
            var version = new Constants.Constant(connector, "ExternalDatabaseConnectorVersion");
            var service = new PublishedRestService(connector, "DbService");
            var register = new JavaActions.JavaAction(connector, "RegisterAdminAction");
            var init = new Microflows.Microflow(connector, "ACT_InitLivePreivew");
            init.Init();
            UndoManager.Do(version, "version", () => version.DefaultValue = "5.3.0");
            UndoManager.Do(service, "exclude", () => service.Excluded = true);
            UndoManager.Do(register, "exclude", () => register.Excluded = true);
            foreach (var document in new NamedDocument[] { new JavaActions.JavaAction(businessEvents, "StartupBusinessEvents"), shutdown, version, service, register, init, new ExcelDataImporter.Model.Template(sales, "Orders") })
                ((Projects.Module)document.GetModule()).AddDocument(document, save: true, info: new SilentProgressInfo());
            // As the explorer's operations end: the app's structure changed, upon which the IDE postprocesses it (the expressions
            // are then checked in their microflow's context) and its checks drop what they found before, then unpostprocessed.
            app.Project.RaiseStructureChanged();
            ExtensionModelWriteTests.LoadExtension(app, "053_ZenranixBusinessEvents", "Zenranix.BusinessEvents.dll");
            ExtensionModelWriteTests.LoadExtension(app, "057_ZenranixDatabaseConnectorBuildEx", "Zenranix.DatabaseConnector.BuildExtension.dll");
            ExtensionModelWriteTests.LoadExtension(app, "061_ZenranixDataImporterZenranixBuil", "Zenranix.DataImporter.ZenranixBuildExtension.dll");
            var (gradleHome, _) = DeploymentTests.GradleStandIn(app.Directory);
            app.Container.Resolve<Main.IModelerSettingsManager>().Settings.GradleLocation = gradleHome;
            // A model as a deployment writes it, as text; the app as the IDE holds it (so written, less the IDs and pointers that each
            // writing makes anew for the System module, and the ID each deployment gives the app) and as its .mpr holds it.
            static string Model(string file)
            {
                using var reader = new Newtonsoft.Json.Bson.BsonDataReader(File.OpenRead(file)) { SupportMultipleContent = true };
                var parts = new List<string>();
                while (reader.Read())
                    parts.Add(Newtonsoft.Json.Linq.JToken.ReadFrom(reader).ToString());
                return string.Join("\n", parts);
            }
            string App()
            {
                var file = Path.Combine(app.Directory, "app.mdp");
                new Storage.Operations.DeploymentModelWriter(Storage.Database.TypeCache).Deploy(app.Project, file, new SilentProgressInfo());
                return string.Join("\n", Model(file).Split('\n').Where(line => !System.Text.RegularExpressions.Regex.IsMatch(line, "^ *\"(\\$ID|\\w*Pointer|DeploymentID)\":")));
            }
            string Mpr() => Convert.ToBase64String(System.Security.Cryptography.MD5.Create().ComputeHash(File.ReadAllBytes(app.Project.FilePath)));
            var (inTheIde, inTheMpr) = (App(), Mpr());

            for (var deployment = 0; deployment < 2; deployment++)
            {
                var process = app.Container.Resolve<Deployment.IProcessFactory>().Create("Run Project", true);
                app.Container.Resolve<Deployment.IDeploymentProcessBuilder>().AddRunSteps(process, app.Project, Settings.Configuration.GetDefaultConfiguration(app.Project), false, false);
                app.Container.Resolve<IProcessRunnerFactory>().Create(process).Run();

                var deployed = Model(app.Project.MdpFilePath);
                foreach (var change in new[] { "\"JavaAction\": \"BusinessEvents.PublishBusinessEvent\"", "\"AfterStartupMicroflow\": \"BusinessEvents.ASu_BusinessEvents\"",
                             "\"JavaAction\": \"BusinessEvents.StartupBusinessEvents\"", "\"JavaAction\": \"ExternalDatabaseConnector.RegisterAdminAction\"" })
                    Assert.Contains(change, deployed);
                foreach (var taken in new[] { "BusinessEvents$BusinessEventService", "ExcelDataImporter$Template", "\"Excluded\": true" })
                    Assert.DoesNotContain(taken, deployed);
                Assert.Equal(inTheIde, App());
                Assert.Equal(inTheMpr, Mpr());
                Assert.DoesNotContain(app.Container.Resolve<IProjectChecker>().Check(app.Project, CancellationToken.None).GetAllProblems(), p => p.Severity == ProblemSeverity.Error);
            }
        }

        // A Java action of the BusinessEvents module that publishes an event: its BusinessEvent parameter (of the published
        // events' entity) and the given string parameters.
        internal static JavaActions.JavaAction AddPublishJavaAction(Projects.Module businessEvents, DomainModels.Entity published, string name, params string[] stringParameters)
        {
            var action = new JavaActions.JavaAction(businessEvents, name);
            UndoManager.Do(action, "parameters", () =>
            {
                action.Parameters.Add(new JavaActions.JavaActionParameter(action, "BusinessEvent", new CodeActions.BasicParameterType(type: new CodeActions.ConcreteEntityType(null, published.Identifier))));
                foreach (var parameter in stringParameters)
                    action.Parameters.Add(new JavaActions.JavaActionParameter(action, parameter, new CodeActions.BasicParameterType(type: new CodeActions.StringType())));
            });
            businessEvents.AddDocument(action, save: true, info: new SilentProgressInfo());
            return action;
        }

        // A microflow that publishes the event of the entity, e.g. Sales.PlaceOrder($Order): start, the Java action's call
        // with its parameter as the BusinessEvent, end.
        internal static Microflows.Microflow AddPublishingMicroflow(Projects.Module module, string name, JavaActions.JavaAction publish, DomainModels.Entity entity)
        {
            var microflow = new Microflows.Microflow(module, name);
            microflow.Init();
            UndoManager.Do(microflow, "build", () =>
            {
                microflow.ObjectCollection.AddMicroflowObject(new Microflows.MicroflowParameter(microflow.ObjectCollection, new Location(100, 0), entity.Name, DataType.Object(entity)));
                microflow.GetAll<Microflows.StartEvent>().Single().InsertMicroflowAction<JavaActions.CallActions.JavaActionCallAction>(call =>
                {
                    call.JavaActionId = publish.Identifier;
                    call.AddParameterMapping(call.CreateParameterMapping("BusinessEvent", new CodeActions.CallActions.BasicCodeActionParameterValue(null, MicroflowExpression.FromString("$" + entity.Name))));
                });
            });
            module.AddDocument(microflow, save: true, info: new SilentProgressInfo());
            return microflow;
        }

        // Sales.PlaceOrder($Order: Sales.Order, $Orders: list of Sales.Order, $Status: Sales.Status): the start, then a call of
        // Sales.Process with the given arguments of its parameters, whose result is $Result, then a call that passes $Result on.
        private static (Microflows.Microflow microflow, JavaActions.CallActions.JavaActionCallAction call) AddPlaceOrder(TestApps app, params string[] arguments)
        {
            var sales = (Projects.Module)app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var order = sales.DomainModel.AddEntity("Order");
            var status = new Enumerations.Enumeration(sales, "Status");
            var process = new JavaActions.JavaAction(sales, "Process");
            UndoManager.Do(process, "parameters", () =>
            {
                foreach (var parameter in new[] { "First", "Second", "Third" })
                    process.Parameters.Add(new JavaActions.JavaActionParameter(process, parameter, new CodeActions.BasicParameterType(type: new CodeActions.StringType())));
            });
            var microflow = new Microflows.Microflow(sales, "PlaceOrder");
            microflow.Init();
            JavaActions.CallActions.JavaActionCallAction call = null;
            UndoManager.Do(microflow, "build", () =>
            {
                var objects = microflow.ObjectCollection;
                objects.AddMicroflowObject(new Microflows.MicroflowParameter(objects, new Location(100, 0), "Order", DataType.Object(order)));
                objects.AddMicroflowObject(new Microflows.MicroflowParameter(objects, new Location(220, 0), "Orders", DataType.List(order)));
                objects.AddMicroflowObject(new Microflows.MicroflowParameter(objects, new Location(340, 0), "Status", DataType.FromEnumeration(status)));
                void Call(JavaActions.CallActions.JavaActionCallAction action, string[] values)
                {
                    action.JavaActionId = process.Identifier;
                    action.OutputVariableName = "Result";
                    for (var i = 0; i < values.Length; i++)
                        action.AddParameterMapping(action.CreateParameterMapping(process.Parameters[i].Name, new CodeActions.CallActions.BasicCodeActionParameterValue(null, MicroflowExpression.FromString(values[i]))));
                }
                var first = microflow.GetAll<Microflows.StartEvent>().Single().InsertMicroflowAction<JavaActions.CallActions.JavaActionCallAction>(action => Call(call = action, arguments));
                first.InsertMicroflowAction<JavaActions.CallActions.JavaActionCallAction>(action => Call(action, new[] { "$Result" }));
            });
            foreach (var document in new NamedDocument[] { status, process, microflow })
                sales.AddDocument(document, save: true, info: new SilentProgressInfo());
            return (microflow, call);
        }

        // What the business events build step rests on: an expression's type over the variables of the microflow that holds it,
        // none where the API has no such type (an enumeration) or the expression names no variable of the microflow.
        [Fact]
        public void AnExpressionsComputedTypeIsFoundOverItsMicroflowsVariablesAndNoneForAnEnumerationOrAnUnknownVariable()
        {
            using var app = TestApps.Create(TestApps.Core, "Types", "Sales");
            var (_, call) = AddPlaceOrder(app, "$Orders", "$Status", "$Customer");
            var model = new Extensibility.Model.ExtensionModel(app.Project);
            var expressions = app.Container.Resolve<StudioPro.ExtensionsAPI.Services.IMicroflowExpressionService>();
            var arguments = ((StudioPro.ExtensionsAPI.Model.Microflows.IJavaActionCallAction)model.Wrap(call, typeof(StudioPro.ExtensionsAPI.Model.Microflows.IJavaActionCallAction)))
                .GetParameterMappings().Select(m => ((StudioPro.ExtensionsAPI.Model.Microflows.IBasicCodeActionParameterValue)m.ParameterValue).Argument).ToList();

            Assert.True(expressions.TryGetComputedType(model, arguments[0], out var orders));
            Assert.Equal(StudioPro.ExtensionsAPI.Model.DataTypes.DataType.List(model.ToQualifiedName<StudioPro.ExtensionsAPI.Model.DomainModels.IEntity>("Sales.Order")), orders);
            Assert.False(expressions.TryGetComputedType(model, arguments[1], out _));
            Assert.False(expressions.TryGetComputedType(model, arguments[2], out _));
        }

        // What the database connector's and data importer's activities rest on: a name is in use whatever its case, among the
        // predefined variables too; renaming an action's output variable renames its uses, in a transaction of its own.
        [Fact]
        public void AVariableNameIsInUseWhateverItsCaseAndRenamingAnActionsOutputVariableRenamesItsUses()
        {
            using var app = TestApps.Create(TestApps.Core, "Names", "Sales");
            var (microflow, call) = AddPlaceOrder(app);
            var model = new Extensibility.Model.ExtensionModel(app.Project);
            var microflows = app.Container.Resolve<StudioPro.ExtensionsAPI.Services.IMicroflowService>();
            var apiMicroflow = (StudioPro.ExtensionsAPI.Model.Microflows.IMicroflow)model.Wrap(microflow, typeof(StudioPro.ExtensionsAPI.Model.Microflows.IMicroflow));

            Assert.True(microflows.IsVariableNameInUse(apiMicroflow, "oRDER"));
            Assert.True(microflows.IsVariableNameInUse(apiMicroflow, "CurrentUser"));
            Assert.False(microflows.IsVariableNameInUse(apiMicroflow, "Customer"));

            var apiCall = (StudioPro.ExtensionsAPI.Model.Microflows.IJavaActionCallAction)model.Wrap(call, typeof(StudioPro.ExtensionsAPI.Model.Microflows.IJavaActionCallAction));
            microflows.UpdateActionAfterRename(model, apiCall, () =>
            {
                var oldName = apiCall.OutputVariableName;
                apiCall.OutputVariableName = "Total";
                return (oldName, "Total");
            });
            Assert.Equal("Total", call.OutputVariableName);
            var passedOn = (JavaActions.CallActions.JavaActionCallAction)((Microflows.ActionActivity)microflow.GetSequenceFlows().Single(f => f.Origin == call.Container).Destination).Action;
            Assert.Equal("$Total", ((CodeActions.CallActions.BasicCodeActionParameterValue)passedOn.ParameterMappings.Single().Value).Argument.ToString());
        }

        // The first deployment of an app with a published business event and the extension loaded runs through:
        // the extension's build step finds the dependencies.json the deployment generated and lists the event's service
        // among the published ones, and the file keeps it.
        [Fact]
        public void AFirstDeploymentOfAnAppWithAPublishedBusinessEventListsItsServiceInDependenciesJson()
        {
            using var app = TestApps.Create(TestApps.Core, "Events", "Sales", "BusinessEvents");
            var businessEvents = (Projects.Module)app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "BusinessEvents");
            businessEvents.DomainModel.AddEntity("PublishedBusinessEvent");
            businessEvents.AddDocument(new JavaActions.JavaAction(businessEvents, "PublishBusinessEvent_V2"), save: true, info: new SilentProgressInfo());
            // The module's version, as the Marketplace module has it.
            businessEvents.AddFolder(new Projects.Folder(businessEvents, "__Version 3.1.0"));
            LoadTheBusinessEventsExtension(app);
            AddAPublishedBusinessEventService(app);
            var (gradleHome, _) = DeploymentTests.GradleStandIn(app.Directory);
            app.Container.Resolve<Main.IModelerSettingsManager>().Settings.GradleLocation = gradleHome;

            DeploymentTests.DeployForEclipse(app.Container, app.Project);

            var dependencies = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(app.Project.DeploymentDir, "model", "dependencies.json")));
            var published = Assert.Single(dependencies["published"]);
            Assert.Equal("OrderEvents", (string)published["name"]);
            Assert.Equal("BusinessEvents 2.0", (string)published["serviceType"]);
            Assert.Contains("OrderPlaced", (string)published["contracts"][0]["value"]);
        }

        [Fact]
        public void AChangedAddOnModulesExtensionIsUnloadedAndLoadedAgainAndARemovedOnesIsUnloaded()
        {
            using var app = TestApps.Create("AddOn");
            // An add-on module "Connector.mxmodule" with the extension "DatabaseConnector", extracted where the
            // protected modules importer puts it.
            var addOn = new ProtectedModule(Path.Combine(app.Directory, "Connector.mxmodule"), DateTime.UtcNow,
                new Projects.Module(app.Project, "Connector"), new Projects.Module(app.Project, "Connector"), new string[0], "DatabaseConnector");
            var extensionDirectory = Path.Combine(app.Directory, Locations.GetProtectedModuleDirectory(addOn), "extensions", "DatabaseConnector");
            var built = Path.GetFullPath(Path.Combine(typeof(ExtensionHostTests).Assembly.Location, "../../../../../../058_ZenranixDatabaseConnectorExtensi/bin/Debug/net48"));
            Directory.CreateDirectory(extensionDirectory);
            foreach (var file in Directory.GetFiles(built, "*.dll"))
                File.Copy(file, Path.Combine(extensionDirectory, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME),
                "{ \"type\": \"CSharp\", \"assembly\": \"Zenranix.DatabaseConnector.Extension.dll\" }");
            var loader = app.Container.Resolve<IAddOnModuleExtensionLoader>();
            var registry = app.Container.ResolveAll<IExtensionRegistry>().OfType<CSharpExtensionRegistry>().Single();
            ProtectedModulesChange Change(List<IProtectedModule> added = null, List<IProtectedModule> modified = null, List<IProtectedModule> removed = null) =>
                new(added ?? new List<IProtectedModule>(), modified ?? new List<IProtectedModule>(), removed ?? new List<IProtectedModule>(), app.Project);

            Assert.Single(loader.LoadExtensions(Change(added: new List<IProtectedModule> { addOn }), LoadTrigger.Other, new[] { addOn }));
            var first = (CSharpExtensionInfo)registry.GetLoadedExtensions().Values.Single();
            Assert.Equal("Connector.mxmodule/DatabaseConnector", registry.GetLoadedExtensions().Keys.Single().ExtensionKey);

            Assert.Single(loader.LoadExtensions(Change(modified: new List<IProtectedModule> { addOn }), LoadTrigger.Other, new[] { addOn }));
            var reloaded = (CSharpExtensionInfo)registry.GetLoadedExtensions().Values.Single();
            Assert.NotSame(first, reloaded);
            Assert.NotEqual(first.Directory, reloaded.Directory);

            Assert.Empty(loader.LoadExtensions(Change(removed: new List<IProtectedModule> { addOn }), LoadTrigger.Other, new IProtectedModule[0]));
            Assert.Empty(registry.GetLoadedExtensions());
        }

        // An add-on module holding the database connector (058) imported into an app, its extension loaded as
        // the add-on module extension manager loads a trusted one: its UI extensions have the app, its web server runs, and a
        // database connection's editor (the extension's web view tab, as the dock asks for it) goes to that server.
        // The server's root route ("/") answers every path under it.
        [Fact]
        public void AnAddOnModulesExtensionGetsItsAppAndItsWebServerWhoseAddressItsConnectionEditorGets()
        {
            using var vendor = TestApps.Create(TestApps.Core, "Vendor", "Connector");
            using var app = TestApps.Create(TestApps.Core, "Shop", "Main");
            app.Container.Resolve<Packages.IModulePackageImporter>().ImportModule(app.Project, DeploymentTests.ExportTheConnectorAddOn(vendor));
            var addOn = app.Project.GetProtectedModules().Single();
            app.Container.Resolve<IAddOnModuleExtensionLoader>().LoadExtensions(new ProtectedModulesChange(new List<IProtectedModule> { addOn },
                new List<IProtectedModule>(), new List<IProtectedModule>(), app.Project), LoadTrigger.Other, new[] { addOn });

            var extensions = app.Container.ResolveAll<IExtensionRegistry>().OfType<CSharpExtensionRegistry>().Single().LoadedExtensionsOf<StudioPro.ExtensionsAPI.UI.UIExtensionBase>().ToList();
            Assert.All(extensions, e => Assert.Equal("Shop", ((StudioPro.ExtensionsAPI.Model.IModel)typeof(StudioPro.ExtensionsAPI.UI.UIExtensionBase)
                .GetProperty("CurrentApp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(e))?.Root.Name));
            var address = ExtensionWebServer.BaseUrls[extensions.OfType<StudioPro.ExtensionsAPI.UI.WebServer.WebServerExtension>().Single()];
            var main = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var connection = new DatabaseConnector.DatabaseConnection(main, "Warehouse");
            main.AddDocument(connection, save: true, info: new SilentProgressInfo());
            var editor = (ExtensionDocumentTabbedEditor)app.Container.Resolve<Core.View.Common.IExtensionDocumentViewProvider>().CreateEditorFor(connection).Value;
            Assert.StartsWith(new Uri(address, "web-react/edit-document?").AbsoluteUri, ((WebViewAdapter)editor.Content).Address.AbsoluteUri);
            // The editor's address, and the page's own file, answer with the editor's page.
            using var client = new System.Net.Http.HttpClient();
            foreach (var page in new[] { ((WebViewAdapter)editor.Content).Address, new Uri(address, "web-react/index.html") })
            {
                var response = client.GetAsync(page).Result;
                Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
                Assert.Contains("<div id=\"editor\"", response.Content.ReadAsStringAsync().Result);
            }
        }

        // The program makes its core in one place: Program.RunMainWindow (015) resolves IModelerGui, whose constructor runs
        // ModelerCore.Init (ModelerCore.Instance, storage, every plug-in's Init, the system module); nothing calls ModelerCore.Create.
        [Fact]
        public void ALegacyExtensionIsComposedInitializedAndGivenTheOpenedAppThroughItsModelProxy()
        {
            // A legacy extension compiled for the test, where 037's composer looks for them: a *.SyviNor.dll in
            // the application's base directory.
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LegacyProbe.SyviNor.dll");
            var compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { typeof(Zenranix.Modeler.Extension.ExtensionBase).Assembly.Location, typeof(ExportAttribute).Assembly.Location }, path),
                "using System.ComponentModel.Composition; using Zenranix.Modeler.Extension; using Zenranix.Modeler.Extension.Model;\n" +
                "[Export(typeof(ExtensionBase))] public class LegacyProbe : ExtensionBase {\n" +
                "  public static bool Initialized; public static IModel Model;\n" +
                "  public override void Initialize() { Initialized = true; }\n" +
                "  public override void ProjectOpened(IModel model) { Model = model; } }");
            Assert.False(compiled.Errors.HasErrors, string.Join("; ", compiled.Errors.Cast<CompilerError>()));
            try
            {
                // The composer reads the base directory once, when the core is made: a core of its own, in a second domain.
                var failure = DeploymentTests.RunWithAppSettings(OpenAnAppWithTheLegacyExtension);
                Assert.True(failure == null, failure);
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static void OpenAnAppWithTheLegacyExtension()
        {
            try
            {
                // The core's plug-in init composed and initialised the extension; the opener hands it the opened app.
                using var app = TestApps.Create(TestApps.Core, "Legacy");
                app.Container.ResolveAll<IPlugin>().Single(p => p.GetType().Name == "ExtensionLoaderPlugin").HandleProjectOpened(app.Project);

                var probe = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LegacyProbe.SyviNor.dll")).GetType("LegacyProbe");
                Assert.True((bool)probe.GetField("Initialized").GetValue(null));
                var model = (Zenranix.Modeler.Extension.Model.IModel)probe.GetField("Model").GetValue(null);
                Assert.Equal(app.Project.Name, model.Root.Name);

                // Two changes to one value of a unit without undo support, rolled back: the value is the one before both.
                var module = model.Root.GetModules().Single(m => m.Name == "Main");
                var version = module.AppStoreVersion;
                using (model.StartTransaction("versions"))
                {
                    module.AppStoreVersion = "1.0.0";
                    module.AppStoreVersion = "2.0.0";
                }
                Assert.Equal(version, module.AppStoreVersion);
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }
    }
}
