/*
 * Integration tests that build a throwaway app and add integration documents to its Sales module,
 * then check the results: element trees, domain-model entities, generated contracts and deployment
 * files. The documents covered are JSON structures, import and export mappings, XML schemas,
 * WSDL-imported web services, REST and OData services, business events and Kafka services. Most
 * facts follow the same order: construct a document, add it with AddDocument, then run the
 * operation under test, wrapping model edits in UndoManager.Do or JustDo. The Data Hub fact runs
 * its body in SearchAndConsume through DeploymentTests.RunWithAppSettings. SearchAndConsume
 * reports an exception by storing its text in AppDomain data rather than throwing. Process-wide
 * state is touched in places: ColorScheme is initialised once, and Integration.Log.Logger is
 * swapped and restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using Xunit;
using Zenranix.Modeler.BusinessEvents.Model;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataBroker;
using Zenranix.Modeler.DataBroker.Deployment;
using Zenranix.Modeler.DataBroker.Utils;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Rest;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Most facts create their app with "using var", so the app is disposed when the fact returns
    /// even if an assertion throws; the JSON snippet fact and the package fact set up their own
    /// container or temp folder instead.
    /// </summary>
    public class IntegrationTests
    {
        [Fact]
        public void AJsonSnippetGivesItsElementTreeAndAnInvalidSnippetTheCodesError()
        {
            // The structure below is built with a null module and no TestApps app, so this fact
            // builds the container itself from the types of the Program assembly before any model
            // object is created.
            Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly));
            var structure = new JsonStructure(null, "Order", false)
            {
                JsonSnippet = "{\"id\": 7, \"customer\": {\"name\": \"Ann\", \"vip\": true}, \"lines\": [{\"price\": 2.5}]}"
            };
            // RefreshElements parses JsonSnippet into the element tree that RootElement exposes;
            // reading RootElement before this call would not reflect the snippet.
            structure.RefreshElements();

            var root = structure.RootElement;
            Assert.Equal(ElementType.Object, root.ElementType);
            // ToDictionary throws on a repeated key, so the snippet's top-level names id, customer
            // and lines must stay distinct.
            var children = root.CachedChildren.ToDictionary(element => element.LocalName);
            // The literal 7 is read as Integer, while 2.5 in the lines array is read as Decimal
            // below.
            Assert.Equal(PrimitiveType.Integer, children["id"].PrimitiveType);
            Assert.Equal(ElementType.Object, children["customer"].ElementType);
            Assert.Equal(PrimitiveType.Boolean, children["customer"].CachedChildren.Single(element => element.LocalName == "vip").PrimitiveType);
            Assert.Equal(ElementType.Array, children["lines"].ElementType);
            // The array [{"price": 2.5}] gives one child node describing its item, an object with
            // the single child price.
            var line = children["lines"].CachedChildren.Single();
            Assert.Equal(ElementType.Object, line.ElementType);
            Assert.Equal(PrimitiveType.Decimal, line.CachedChildren.Single().PrimitiveType);
            // The tree was refreshed from this exact snippet, so the consistency check holds here.
            Assert.True(structure.CheckSnippetConsistency());

            // A truncated object that the parser cannot read.
            structure.JsonSnippet = "{\"id\": 7,";
            var messages = new List<ProblemDescription>();
            // Validation returns false and adds exactly one problem to the list; Single throws if
            // it adds none or several.
            Assert.False(structure.ValidateJsonSnippet(messages));
            Assert.Equal("CE6533", messages.Single().ErrorCode);
            // The element tree of the last readable snippet stays.
            structure.RefreshElements();
            Assert.Same(root, structure.RootElement);
        }


        /// <summary>
        /// A JSON structure feeds an import mapping. The generated domain model is then checked, an
        /// export mapping over the same structure is bound to the same entity, and
        /// DomainModelFinder is checked against a nested structure.
        /// </summary>
        [Fact]
        public void AnImportMappingFromAJsonStructureMapsToEntitiesAndAnExportMappingMapsThemBack()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var structure = new JsonStructure(module, "Order", false) { JsonSnippet = "{\"id\": 7, \"customer\": \"Ann\"}" };
            structure.RefreshElements();
            // The structure is added to the module before any mapping refers to it.
            module.AddDocument(structure, save: true, info: new SilentProgressInfo());

            var import = new ImportMapping(module, "ImportOrder") { JsonStructure = structure };
            module.AddDocument(import, save: true, info: new SilentProgressInfo());
            var importElements = import.GetRootElementNode();
            // Each top-level element node is checked before MappingElementGenerator runs, the same
            // step that CheckAll performs in the later facts.
            foreach (var element in importElements.CachedChildren)
                element.Check();
            new MappingElementGenerator(import).CreateMappingElements(importElements);
            var problems = new Problems(null);
            import.Check(problems);
            // No entities exist yet, so the mapping check reports CE0272; the same check after
            // GenerateDomainModel must not.
            Assert.Contains(problems.GetAllProblems(), p => p.ErrorCode == "CE0272");

            import.GenerateDomainModel(new MapAutomaticallySettings(), null);
            var order = import.RootMappingElements.Single().Entity;
            Assert.Same(order, module.DomainModel.Entities.Single());
            // Attribute names follow from the JSON keys: "id" becomes "_id" and "customer" becomes
            // "Customer", in snippet order.
            Assert.Equal(new[] { "_id", "Customer" }, order.Attributes.Select(attribute => attribute.Name).ToArray());
            problems = new Problems(null);
            import.Check(problems);
            Assert.DoesNotContain(problems.GetAllProblems(), p => p.ErrorCode == "CE0272");

            var export = new ExportMapping(module, "ExportOrder") { JsonStructure = structure };
            module.AddDocument(export, save: true, info: new SilentProgressInfo());
            var exportElements = export.GetRootElementNode();
            foreach (var element in exportElements.CachedChildren)
                element.Check();
            new MappingElementGenerator(export).CreateMappingElements(exportElements);
            // The export mapping's domain-model generation binds to the existing Order entity
            // instead of adding a second one, as the Same assertion shows.
            export.GenerateDomainModel(new MapAutomaticallySettings(), null);
            Assert.Same(order, export.RootMappingElements.Single().Entity);
            // The value children bind to the same attributes in the same order, _id then Customer.
            Assert.Equal(order.Attributes, export.RootMappingElements.Single().ValueChildren.Select(value => value.Attribute).ToArray());

            // As a web service connector binds a mapping to its domain model: a nested object with no entity of its name stays unmapped.
            var nested = new JsonStructure(module, "Nested", false) { JsonSnippet = "{\"id\": 7, \"buyer\": {\"name\": \"Ann\"}}" };
            nested.RefreshElements();
            module.AddDocument(nested, save: true, info: new SilentProgressInfo());
            var found = new ImportMapping(module, "FindOrder") { JsonStructure = nested };
            module.AddDocument(found, save: true, info: new SilentProgressInfo());
            var nestedElements = found.GetRootElementNode();
            foreach (var element in nestedElements.CachedChildren)
                element.Check();
            new MappingElementGenerator(found).CreateMappingElements(nestedElements);
            // The dictionary binds the root element, keyed "(Object)", to Order, and Map returns
            // that entity; the domain model has no entity named after the nested buyer object.
            Assert.Same(order, new DomainModelFinder().Map(found.RootMappingElements.ToList(), module.DomainModel, new Dictionary<string, IEntity> { ["(Object)"] = order }));
            // The buyer object is the root's single object child, and its entity stays null.
            Assert.Null(found.RootMappingElements.Single().ObjectChildren.Single().Entity);
        }

        /// <summary>
        /// Collapsing a mapping view group must move the visible groups into the freed space so
        /// that hit tests find them, not the hidden children still recorded at the old coordinates.
        /// </summary>
        [Fact]
        public void AfterACollapseTheMappingCanvasHitsTheVisibleGroupNotAHiddenOneAtItsOldPlace()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var structure = new JsonStructure(module, "Order", false)
            {
                JsonSnippet = "{\"a\": {\"v\": 1, \"a1\": {\"v\": 1}, \"a2\": {\"v\": 1}}, \"b\": {\"v\": 1, \"b1\": {\"v\": 1}}}"
            };
            structure.RefreshElements();
            module.AddDocument(structure, save: true, info: new SilentProgressInfo());
            var import = new ImportMapping(module, "ImportOrder") { JsonStructure = structure };
            module.AddDocument(import, save: true, info: new SilentProgressInfo());
            var elements = import.GetRootElementNode();
            // CheckAll checks the element nodes in one call before generation, as the generator
            // expects checked nodes.
            elements.CheckAll();
            new MappingElementGenerator(import).CreateMappingElements(elements);
            try
            {
                // ColorScheme holds process-wide theme colours, so whichever fact initialises it
                // first wins and a later Init throws.
                ColorScheme.Init();
            }
            catch (InvalidOperationException)
            {
                // the theme colours were registered already
            }
            var calculator = new MappingViewCalculator(import);
            calculator.CreateMappingViewGroups();
            // Groups are keyed by ExposedName, which capitalises the JSON keys: "a" is "A", "b1"
            // is "B1".
            var groups = calculator.MappingViewGroups.OfType<ObjectMappingViewGroup>().ToDictionary(group => group.ObjectMappingElement.ExposedName);

            // Collapsing A hides A1 and A2; B and B1 move up into their places.
            groups["A"].Collapsed = true;
            // The order matters: Collapsed is set first, SetChildrenVisible then hides A1 and A2,
            // and AlignMappingViewGroups recomputes every rectangle that the hit tests read.
            calculator.SetChildrenVisible(groups["A"]);
            calculator.AlignMappingViewGroups();
            // Centre of a rectangle with X 10, Y 20, width 100 and height 40 is (10 + 50, 20 + 20)
            // = (60, 40); integer division rounds odd sizes down.
            System.Drawing.Point Centre(System.Drawing.Rectangle r) => new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            // The entity rectangle's centre after realignment must hit B itself.
            Assert.Same(groups["B"], calculator.FindMappingViewGroupAtEntity(Centre(groups["B"].EntityRect)));
            // B1's collapse icon must hit B1, not a hidden A group that used to sit there.
            Assert.Same(groups["B1"], calculator.FindMappingViewGroupAtCollapseIcon(Centre(groups["B1"].CollapseIconRect)));
        }

        /// <summary>
        /// A document/literal SOAP WSDL with one service, one port, one binding, one port type and
        /// a single GetLevel operation whose request and response elements are declared in the
        /// inline schema.
        /// </summary>
        private const string StockWsdl = @"<?xml version=""1.0"" encoding=""utf-8""?>
<definitions name=""Stock"" targetNamespace=""http://example.org/stock"" xmlns:tns=""http://example.org/stock""
    xmlns:soap=""http://schemas.xmlsoap.org/wsdl/soap/"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns=""http://schemas.xmlsoap.org/wsdl/"">
  <types>
    <xsd:schema targetNamespace=""http://example.org/stock"" elementFormDefault=""qualified"">
      <xsd:element name=""GetLevel""><xsd:complexType><xsd:sequence><xsd:element name=""Sku"" type=""xsd:string"" /></xsd:sequence></xsd:complexType></xsd:element>
      <xsd:element name=""GetLevelResponse""><xsd:complexType><xsd:sequence><xsd:element name=""Level"" type=""xsd:int"" /></xsd:sequence></xsd:complexType></xsd:element>
    </xsd:schema>
  </types>
  <message name=""GetLevelIn""><part name=""parameters"" element=""tns:GetLevel"" /></message>
  <message name=""GetLevelOut""><part name=""parameters"" element=""tns:GetLevelResponse"" /></message>
  <portType name=""StockPortType""><operation name=""GetLevel""><input message=""tns:GetLevelIn"" /><output message=""tns:GetLevelOut"" /></operation></portType>
  <binding name=""StockBinding"" type=""tns:StockPortType"">
    <soap:binding style=""document"" transport=""http://schemas.xmlsoap.org/soap/http"" />
    <operation name=""GetLevel""><soap:operation soapAction=""urn:GetLevel"" /><input><soap:body use=""literal"" /></input><output><soap:body use=""literal"" /></output></operation>
  </binding>
  <service name=""StockService""><port name=""StockPort"" binding=""tns:StockBinding""><soap:address location=""http://localhost/stock"" /></port></service>
</definitions>";

        /// <summary>
        /// A schema with one root element, Customer, holding a Name and an optional Age.
        /// </summary>
        private const string CustomerXsd = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"" targetNamespace=""http://example.org/customer"" elementFormDefault=""qualified"">
  <xs:element name=""Customer""><xs:complexType><xs:sequence>
    <xs:element name=""Name"" type=""xs:string"" /><xs:element name=""Age"" type=""xs:int"" minOccurs=""0"" />
  </xs:sequence></xs:complexType></xs:element>
</xs:schema>";

        [Fact]
        public void AnImportedWsdlGivesItsOperationsAnXmlSchemaItsElementsAndAnEntityAMessageDefinition()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            // The schema is written into the app's directory and imported from its file URI; the
            // resolver gathers the imported schemas into its SchemaMap.
            var xsdFile = Path.Combine(app.Directory, "customer.xsd");
            File.WriteAllText(xsdFile, CustomerXsd);
            var resolver = new BuildSchemaMapXmlResolver();
            new SchemaImporter().ImportSchemas(new Uri(xsdFile), resolver, app.Container.Resolve<IUriValidator>());
            var schema = new MxXmlSchema(module, "Customer");
            // The schema document reads its root elements from the map it is given, so
            // SetSchemaMap comes before RootElements.
            schema.SetSchemaMap(resolver.SchemaMap);
            var customer = schema.RootElements.Single();
            Assert.Equal("Customer", customer.LocalName);
            // An extension type holds its base type's members before its own.
            File.WriteAllText(xsdFile, @"<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"" xmlns:c=""urn:c"" targetNamespace=""urn:c"">
  <xs:complexType name=""Party""><xs:sequence><xs:element name=""Name"" type=""xs:string"" /></xs:sequence></xs:complexType>
  <xs:element name=""Buyer""><xs:complexType><xs:complexContent><xs:extension base=""c:Party"">
    <xs:sequence><xs:element name=""Age"" type=""xs:int"" /></xs:sequence></xs:extension></xs:complexContent></xs:complexType></xs:element>
</xs:schema>");
            // A new resolver for the rewritten file, so the Buyer schema's map is built apart from
            // the Customer one.
            resolver = new BuildSchemaMapXmlResolver();
            new SchemaImporter().ImportSchemas(new Uri(xsdFile), resolver, app.Container.Resolve<IUriValidator>());
            var buyer = new MxXmlSchema(module, "Buyer");
            buyer.SetSchemaMap(resolver.SchemaMap);
            // Buyer extends Party, so Party's Name comes before Buyer's own Age.
            Assert.Equal(new[] { "Name", "Age" }, buyer.RootElements.Single().CachedChildren.Select(element => element.LocalName).ToArray());

            var webService = new ImportedWebService(module, "Stock");
            module.AddDocument(webService, save: true, info: new SilentProgressInfo());
            // As the WSDL source selector imports a chosen file: through its file URL.
            var wsdlFile = Path.Combine(app.Directory, "stock.wsdl");
            File.WriteAllText(wsdlFile, StockWsdl);
            // The WSDL is passed as an absolute file URI string; the result reports success and
            // carries the parsed description in Value.
            var imported = webService.ImportWsdl(new Uri(wsdlFile).AbsoluteUri, null, new List<string>());
            Assert.True(imported.Successful, imported.ToString());
            // FindOperation searches the document's Description, so the imported description is
            // assigned first.
            webService.Description = imported.Value;
            var service = webService.Description.Services.Single();
            Assert.Equal("StockService", service.Name);
            Assert.Equal(new[] { "GetLevel" }, service.Operations.Select(operation => operation.Name).ToArray());
            Assert.NotNull(webService.FindOperation("StockService", "GetLevel"));
            // A binding whose port type the WSDL lacks gives its service without operations, and says so.
            var noPortTypeFile = Path.Combine(app.Directory, "stock-no-port-type.wsdl");
            // Replace only takes effect if the text matches the binding's type attribute exactly;
            // otherwise the WSDL would be unchanged and the empty-operations assertion would fail.
            File.WriteAllText(noPortTypeFile, StockWsdl.Replace("type=\"tns:StockPortType\"", "type=\"tns:NoSuchPortType\""));
            var importMessages = new List<string>();
            var noPortType = webService.ImportWsdl(new Uri(noPortTypeFile).AbsoluteUri, null, importMessages);
            // A missing port type doesn't fail the import; the service is still returned, and the
            // problem appears in the messages list.
            Assert.True(noPortType.Successful, noPortType.ToString());
            Assert.Empty(noPortType.Value.Services.Single().Operations);
            Assert.Contains("Port type 'NoSuchPortType' does not exist.", importMessages);

            // As an entity dropped on a message definition collection's editor.
            var entity = ((DomainModel)module.DomainModel).AddEntity("Customer");
            // The attribute is added inside an undo action on the entity.
            UndoManager.Do(entity, "add attribute", () => entity.AddAttribute("Name", new StringAttributeType()));
            var messages = new MessageDefinitionCollection(module, "Messages");
            module.AddDocument(messages, save: true, info: new SilentProgressInfo());
            // The generated message definition is added to the collection inside an undo action on
            // the collection.
            UndoManager.Do(messages, "generate", () => messages.MessageDefinitions.Add(EntityMessageDefinitionGenerator.Generate(entity, messages)));
            var message = messages.MessageDefinitions.Single();
            Assert.Equal("Customer", message.Name);
            // The message's root element has one child per entity attribute, here only Name.
            Assert.Equal(new[] { "Name" }, message.RootElement.CachedChildren.Select(element => element.LocalName).ToArray());
        }

        /// <summary>
        /// A consumed REST operation's path yields its parameters and a mock HTTP response yields
        /// its response mapping, while a published REST service produces an OpenAPI 2 document and
        /// accepts a file-document body parameter.
        /// </summary>
        [Fact]
        public void AConsumedRestOperationTakesItsParametersAndResponseAndAPublishedRestServiceWritesItsOpenApiDocument()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var consumed = new ConsumedRestService(module, "Stock", new ValueTemplate(null, "http://localhost:8080/api"));
            module.AddDocument(consumed, save: true, info: new SilentProgressInfo());
            var operation = consumed.AddOperation("GetLevel");
            // The path is padded with spaces and still yields a single path parameter, sku, from
            // its {sku} placeholder.
            operation.SetPathValue(" levels/{sku} ");
            // The path's parameters become the operation's own parameters; without this call the
            // operation would have none.
            operation.AddParameters(operation.Path.Parameters);
            Assert.Equal(new[] { "sku" }, operation.Parameters.Select(parameter => parameter.Name).ToArray());

            var microflow = new Microflow(module, "GetOrder");
            module.AddDocument(microflow, save: true, info: new SilentProgressInfo());
            var published = new PublishedRestService(module, "OrderService");
            module.AddDocument(published, save: true, info: new SilentProgressInfo());
            var resource = new PublishedRestServiceResource(published) { Name = "orders" };
            published.Resources.Add(resource);
            // The operation is bound to the microflow by identifier and its path {id} is relative
            // to the resource "orders".
            resource.Operations.Add(new PublishedRestServiceOperation(resource, microflow.Identifier) { Path = "{id}" });

            var document = Newtonsoft.Json.Linq.JObject.Parse(published.GetOpenApi2Schema());
            // The basePath is the service's Path with a leading slash.
            Assert.Equal("/" + published.Path, (string)document["basePath"]);
            // The resource name and the operation path combine into /orders/{id}; with no method
            // set here, the operation appears under get.
            Assert.NotNull(document["paths"]["/orders/{id}"]["get"]);
            // A body parameter may be a file document, as the operation's body check expects.
            var body = new RestOperationParameter(resource.Operations.Single()) { ParameterType = RestOperationParameterType.Body, DataType = DataType.Object(SystemModule.FileDocumentId) };
            // CheckDataType returns an empty result, meaning no problem, for a body of the System
            // FileDocument type.
            Assert.False(body.CheckDataType().HasValue);

            // A 200 response whose body is a JSON object with two fields, sku and level.
            operation.SetHttpResponse(new CompletedResponse(200, "OK", Option.Some("{\"sku\": \"A1\", \"level\": 4}"), true));
            Assert.True(operation.CanGenerateResponseEntities);
            // The response root mapping element gets one value child per JSON field, so 2; if no
            // root element is produced, ValueOrElse gives null and reading ValueChildren throws.
            Assert.Equal(2, operation.ResponseRootMappingElementFromHttpResponse.ValueOrElse(() => null).ValueChildren.Count());
        }

        // A body parameter's dialog (040's RestOperationParameterEditor): picking another import mapping takes that mapping's
        // "if no object was found" choice, which OK writes to the operation.
        [Fact]
        public void PickingAnotherImportMappingForABodyParameterTakesThatMappingsObjectHandling()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var structure = new JsonStructure(module, "Order", false) { JsonSnippet = "{\"id\": 7}" };
            structure.RefreshElements();
            module.AddDocument(structure, save: true, info: new SilentProgressInfo());
            // Builds an import mapping over the shared structure in the order the other facts use:
            // add it, check its element nodes, then generate its mapping elements.
            ImportMapping AddMapping(string name)
            {
                var mapping = new ImportMapping(module, name) { JsonStructure = structure };
                module.AddDocument(mapping, save: true, info: new SilentProgressInfo());
                var elements = mapping.GetRootElementNode();
                elements.CheckAll();
                new MappingElementGenerator(mapping).CreateMappingElements(elements);
                return mapping;
            }
            var committed = AddMapping("ImportOrder");
            var picked = AddMapping("FindOrder");
            var root = picked.RootMappingElements.Single();
            // ObjectHandling and ObjectHandlingBackup are set through reflection by property name
            // inside an undo action, so renaming either property breaks this fact at run time
            // rather than at compile time.
            UndoManager.Do(picked, "find", () =>
            {
                root.GetType().GetProperty("ObjectHandling").SetValue(root, ObjectHandlingEnum.Find);
                root.GetType().GetProperty("ObjectHandlingBackup").SetValue(root, ObjectHandlingBackupEnum.Ignore);
            });

            var microflow = new Microflow(module, "PostOrder");
            module.AddDocument(microflow, save: true, info: new SilentProgressInfo());
            var published = new PublishedRestService(module, "OrderService");
            module.AddDocument(published, save: true, info: new SilentProgressInfo());
            var resource = new PublishedRestServiceResource(published) { Name = "orders" };
            published.Resources.Add(resource);
            // The operation starts out using the first mapping, so choosing the second one in the
            // editor is a real change.
            var operation = new PublishedRestServiceOperation(resource, microflow.Identifier) { ImportMappingId = committed.Identifier };
            resource.Operations.Add(operation);
            var parameter = new RestOperationParameter(operation) { ParameterType = RestOperationParameterType.Body, Name = "order", DataType = DataType.Object(SystemModule.FileDocumentId) };
            operation.Parameters.Add(parameter);

            // The editor allows only Object data types; the last argument is passed as the
            // editor's context string.
            var editor = new Integration.View.Rest.RestOperationParameterEditor(parameter, new[] { DataTypeKind.Object }, "published-rest-operation");
            UIFramework.IGroup form = new UIFramework.GroupBoxSpec("Parameter");
            // CollectControls fills the form with the editor's controls, and the following lookup
            // walks that form.
            editor.CollectControls(form, null);
            // Finds the group box captioned "Mapping", its single group and its single
            // import-mapping property, then calls its Setter as a user's choice would; each Single
            // throws if the form's layout changes.
            form.Elements.OfType<UIFramework.GroupBoxSpec>().Single(box => box.Caption.OriginalValue == "Mapping")
                .Groups.Single().Elements.OfType<UIFramework.PropertySpec<ImportMappingIdentifier>>().Single().Setter(picked.Identifier);
            // OnOKPressed returns true when it accepts the edit and writes the chosen mapping and
            // its object handling to the operation.
            Assert.True(editor.OnOKPressed());
            Assert.Equal(picked.Identifier, operation.ImportMappingId);
            // The backup value Ignore comes from the picked mapping's root element, set above.
            Assert.Equal(ObjectHandlingBackupEnum.Ignore, operation.ObjectHandlingBackup);
        }

        [Fact]
        public void TheDeploymentsFileGenerationWritesDependenciesJsonWithThePublishedRestServicesOpenApi3Contract()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var microflow = new Microflow(module, "GetOrder");
            module.AddDocument(microflow, save: true, info: new SilentProgressInfo());
            var published = new PublishedRestService(module, "OrderService");
            module.AddDocument(published, save: true, info: new SilentProgressInfo());
            var resource = new PublishedRestServiceResource(published) { Name = "orders" };
            published.Resources.Add(resource);
            resource.Operations.Add(new PublishedRestServiceOperation(resource, microflow.Identifier) { Path = "{id}" });

            // Exactly one registered deployment worker is the dependencies worker; Single fails if
            // it is missing or registered twice.
            var worker = app.Container.ResolveAll<IDeploymentWorker>().OfType<Zenranix.Modeler.Integration.Dependencies.DependenciesDeploymentWorker>().Single();
            // Only the GenerateFiles phase runs, which writes model/dependencies.json under the
            // project's deployment directory.
            worker.DoWork(DeploymentPhase.GenerateFiles, app.Project, new DeploymentSettings(), new SilentProgressInfo());

            var dependencies = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(app.Project.DeploymentDir, "model", "dependencies.json")));
            // The single published entry carries a contracts array; its first entry is the OpenAPI
            // 3 contract.
            var contracts = dependencies["published"].Single()["contracts"];
            Assert.Equal("OpenAPI 3.0", (string)contracts[0]["type"]);
            // The contract's value is a JSON string nested inside the JSON file, so it is parsed a
            // second time.
            var openApi3 = Newtonsoft.Json.Linq.JObject.Parse((string)contracts[0]["value"]);
            Assert.Equal("OrderService", (string)openApi3["info"]["title"]);
            Assert.NotNull(openApi3["paths"]["/orders/{id}"]["get"]);
        }

        // A published app service version's definition, as the deployment's integration files build it: the definition
        // being built is the container of its metadata and domain model.
        [Fact]
        public void AnAppServiceVersionsDefinitionHoldsItsMetadataAndDomainModel()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var service = new PublishedAppService(module, "OrderService");
            module.AddDocument(service, save: true, info: new SilentProgressInfo());
            // The version is created inside an undo action on the service.
            UndoManager.Do(service, "add version", () => service.CreateVersion(false));
            var version = service.VersionedServices.Single();

            // The build runs inside JustDo on the version, and its result is returned out of the
            // lambda.
            var msd = UndoManager.JustDo(version, () => app.Container.Resolve<IMsdBuilder>().Build(version));
            // The built definition is the Container of both its Metadata and its DomainModel, as
            // the deployment's integration files expect.
            Assert.Same(msd, msd.Metadata.Container);
            Assert.Same(msd, msd.DomainModel.Container);
        }

        // A service definition package loaded (with its version.json) and saved again, as a package is re-saved.
        [Fact]
        public void AServiceDefinitionPackageLoadedWithItsVersionSavesAgain()
        {
            // A unique temp folder per run, named from a GUID in "N" format (32 hex digits, no
            // dashes).
            var folder = Path.Combine(Path.GetTempPath(), "zx-msd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The finally block deletes the folder recursively even when an assertion fails.
            try
            {
                var first = Path.Combine(folder, "first.msd");
                var written = new MsdFile();
                written.FileContents.Add("metadata.json", "{\"Name\":\"Orders\"}");
                // Only metadata.json is added before the first save.
                written.Save(first);

                var loaded = new MsdFile();
                // Load returns true for a valid package, and the version it reports is the latest
                // one.
                Assert.True(loaded.Load(first));
                Assert.Equal(MsdFile.MSD_LATEST_VERSION, loaded.Version);
                var second = Path.Combine(folder, "second.msd");
                loaded.Save(second);

                var reloaded = new MsdFile();
                Assert.True(reloaded.Load(second));
                // After the round trip the package holds version.json next to metadata.json,
                // although only metadata.json was added.
                Assert.Equal(new[] { "metadata.json", "version.json" }, reloaded.FileContents.Keys.OrderBy(key => key).ToArray());
                // The metadata content passes through both saves and loads unchanged.
                Assert.Equal("{\"Name\":\"Orders\"}", reloaded.FileContents["metadata.json"]);

                // A file that is no package at all is reported as such, not thrown.
                var text = Path.Combine(folder, "notes.txt");
                File.WriteAllText(text, "not a package");
                var logger = new RecordingLogger();
                // The process-wide logger is replaced for the duration of this one Load and
                // restored in the finally block, so later facts keep the previous logger even if
                // Load throws.
                var shown = Integration.Log.Logger;
                Integration.Log.Logger = logger;
                try
                {
                    // Load on a plain text file returns false instead of throwing.
                    Assert.False(new MsdFile().Load(text));
                }
                finally
                {
                    Integration.Log.Logger = shown;
                }
                // The failed load logs exactly one error.
                Assert.Single(logger.Errors);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A logger that ignores Info and keeps only the message argument of each Error call, so a
        /// fact can count the errors logged.
        /// </summary>
        private sealed class RecordingLogger : ILogger
        {
            public List<string> Errors { get; } = new List<string>();

            public void Info(string message, string details = null) { }

            public void Error(string message, string details = null) => Errors.Add(message);
        }

        // The registered services of the Data Hub catalogue stand-in (stubs/DataHubCatalogServer), each an OData contract.
        private static readonly string CatalogFolder = Path.Combine(Path.GetDirectoryName(typeof(IntegrationTests).Assembly.Location), "DataHub");

        /// <summary>
        /// Read when the class is initialised; if the file is missing, the static initialiser
        /// throws and every fact in this class fails, not only those using it.
        /// </summary>
        private static readonly string ShopMetadata = File.ReadAllText(Path.Combine(CatalogFolder, "Shop", "ShopService", "1.0.0", "$metadata"));

        // Through the Data Hub catalogue stand-in: the Data Hub pane's search (023's data manager, for a
        // signed-in user) finds the registered service by a word of one of its entities, its "Show all" reads the entities
        // from the service's contract, and an entity dropped on a domain model (the drag's DataHubEntitiesSource, as
        // DataHubDragDropHandler makes it) consumes the service: the consumed OData service with its contract and the
        // external entity are made.
        [Fact]
        public void ADataHubSearchFindsARegisteredServiceAndConsumingItMakesItsExternalEntities()
        {
            // The catalogue server listens on a free local port and serves the services stored
            // under CatalogFolder; "using" stops it at the end of the fact.
            using var catalog = new DataHubCatalogServer.DataHubCatalogServer($"http://localhost:{TestApps.FreeLocalPort()}/", CatalogFolder);

            using var signIn = new SignInServer.SignInServer($"http://localhost:{TestApps.FreeLocalPort()}/");

            // The app settings DataHubCatalog and MxId3 are pointed at the two local servers while
            // SearchAndConsume runs; the result is the failure text, or null when nothing failed.
            var failure = DeploymentTests.RunWithAppSettings(SearchAndConsume, ("DataHubCatalog", catalog.Address), ("MxId3", signIn.Address));

            // The failure text serves as the assertion message, so an exception inside
            // SearchAndConsume shows in the test output.
            Assert.True(failure == null, failure);
            // Every request the catalogue received must carry a bearer for the user that
            // SearchAndConsume signs in.
            Assert.All(catalog.Requests, r => Assert.Equal("tester@example.com", SignInTests.BearerUser(r)));
        }

        /// <summary>
        /// Runs the search and the consume steps without letting exceptions escape: any exception's
        /// text is stored under the "failure" key of the current AppDomain, and the app is always
        /// signed out and disposed.
        /// </summary>
        private static void SearchAndConsume()
        {
            // Stays null if Create throws, so the finally block only signs out and disposes an app
            // that exists.
            TestApps app = null;
            try
            {
                app = TestApps.Create("Orders", "Sales");
                var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
                // The sign-in comes before any Data Hub call, since the catalogue requests are
                // checked for the signed-in user's bearer.
                SignInTests.SignIn(app.Container, "tester@example.com");
                var dataHub = app.Container.Resolve<IDataHubDataManager>();

                // GetAwaiter().GetResult() blocks on the task and rethrows its exception directly
                // rather than wrapped in an AggregateException.
                var found = dataHub.SearchAsync("customer", true).GetAwaiter().GetResult();
                Assert.True(found.Successful, found.ToString());
                var service = found.Value.Single();
                // Compared as a tuple, so a mismatch shows all three of name, version and contract
                // type at once.
                Assert.Equal(("ShopService", "1.0.0", "OData_4_0_Xml"), (service.Name, service.Version, service.ContractType));
                // A word found in none of the registered services returns an empty list, not a
                // failure.
                Assert.Empty(dataHub.SearchAsync("invoice", true).GetAwaiter().GetResult().Value);
                // The pane (its tool window's Init) makes first its no-access view model, with the picture it
                // loads by name (its close action, not taken here, hides the pane). Under Mono the pane stops next at its project
                // view's expander and its results list, whose handlers are WPF: the search is followed as the results' view model
                // runs it, up to that list: the data manager's search above, then a service view model of each service found.
                var noAccess = new Integration.View.DataHub.DataHubNoAccessViewModel(app.Container.Resolve<Integration.View.DataHub.IDataHubNoAccessViewFactory>(), null);
                // The no-access view model loads its view on construction, so NoAccessView is
                // already set.
                Assert.NotNull(noAccess.NoAccessView);
                // Select is lazy: the factory's Create runs only when the ToArray below enumerates
                // the rows.
                var rows = found.Value.Select(s => app.Container.Resolve<Integration.View.DataHub.IDataHubServiceViewModelFactory>().Create(s, "Show details", true, false, false, false, false));
                Assert.Equal(new[] { "ShopService" }, rows.Select(row => row.Name).ToArray());

                // The entities are read through the service's details URL.
                var entities = dataHub.GetAllEntitiesAsync(service.ServiceDetailsUrl.AbsoluteUri).GetAwaiter().GetResult();
                Assert.True(entities.Successful, entities.ToString());
                var customer = entities.Value.Single(entity => entity.RemoteName == "Customer");
                var handlers = app.Container.ResolveAll<IDataHubEntitySourceServiceHandler>().ToList();
                // A service without an application icon gets the placeholder service icon.
                var source = new EntitySourceInfo(customer.RemoteName, customer.RemoteId, service.Description, customer.ServiceName, customer.ServiceVersion,
                    service.ApplicationId, service.ApplicationIcon ?? Zenranix.Modeler.Theming.EtoIcons.ServiceIconPlaceholder, service.ServiceDetailsUrl, service.EndpointId, service.EnvironmentType,
                    new DataHubServiceSupport(app.Container.Resolve<IModelerVersionProvider>(), handlers, service));
                // Consuming the entity places it on the domain model at (10, 10).
                var consumed = new DataHubEntitiesSource(source, handlers, dataHub)
                    .FromServiceAsync(module.DomainModel, new Location(10, 10), new SilentProgressInfo()).GetAwaiter().GetResult();

                Assert.True(consumed.Successful, consumed.ToString());
                // The consumed OData service stores the contract text exactly as the catalogue
                // served it.
                Assert.Equal(ShopMetadata, app.Project.GetDocuments<ConsumedODataService>().Single().Metadata);
                // The new entity takes the entity set name, Customers, rather than the remote name
                // Customer.
                var entity = module.DomainModel.Entities.Single(e => e.Name == "Customers");
                Assert.True(entity.IsRemote);
                Assert.Equal(new[] { "Number", "Name" }, entity.Attributes.Select(attribute => attribute.Name).ToArray());
            }
            catch (Exception e)
            {
                // The full exception text, stack trace included, is what the calling fact reports
                // as its failure.
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
            finally
            {
                if (app != null)
                {
                    // Signing out and saving settings comes before Dispose.
                    DeploymentTests.SignOutAndSaveSettings(app.Container);
                    app.Dispose();
                }
            }
        }

        [Fact]
        public void AnODataMetadataDocumentGivesAConsumedServiceWhoseEntitySetsBecomeExternalEntitiesAndAPublishedEntityBecomesAnEntitySet()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");

            // The contract is read with no extra metadata references.
            var metadata = app.Container.Resolve<IODataMetadataReader>().Read(ShopMetadata, new List<MetadataReference>());
            var entities = metadata.Schema.Entities.OrderBy(entity => entity.Name).ToList();
            // Entities are sorted by name before comparing; an entity without an entity set would
            // show as an empty string.
            Assert.Equal(new[] { "Customers", "Orders" }, entities.Select(entity => entity.EntitySet.ValueOrElse(() => "")).ToArray());
            // The first entity after sorting, the one behind Customers, has the single key Number.
            Assert.Equal(new[] { "Number" }, entities[0].Key.ToArray());

            var api = new Api("ShopService", "OData") { Version = "1.0.0" };
            api.SetLocation("http://localhost:8080/odata/shop/v1/");
            // as the catalog's Api: the entity sets it validated (none here)
            api.SetValidatedEntities(new string[0]);
            var service = app.Container.Resolve<IConsumedODataServiceFactory>().Create(module, api, metadata, new SilentProgressInfo());
            // The factory also adds the new service to the project, so the project's single
            // consumed OData service is the same instance.
            Assert.Same(service, app.Project.GetDocuments<ConsumedODataService>().Single());
            Assert.Equal(ShopMetadata, service.Metadata);

            var creator = app.Container.Resolve<IExternalEntityCreatorFactory>().Create(service);
            // The creator makes a remote entity from the Customers entity type in the given domain
            // model.
            var customer = creator.CreateEntity(entities[0], module.DomainModel);

            Assert.Equal("Customers", customer.Name);
            Assert.IsAssignableFrom<RemoteEntitySource>(customer.Source);
            Assert.Equal(new[] { "Number", "Name" }, customer.Attributes.Select(attribute => attribute.Name).ToArray());

            // Publish an entity as the entity's "Expose as OData resource..." does: its entity set is in the service's CSDL.
            var order = ((DomainModel)module.DomainModel).AddEntity("Order");
            UndoManager.Do(order, "add attribute", () => order.AddAttribute("Code", new StringAttributeType()));
            // The order refers to one main tag and owns a reference set of tags.
            var tag = ((DomainModel)module.DomainModel).AddEntity("Tag");
            // Assigned inside the undo action below and used after it, so it is declared outside
            // the lambda.
            AbstractAssociation tags = null;
            UndoManager.Do(order, "add associations", () =>
            {
                order.AddAssociation(tag, "Order_MainTag");
                tags = order.AddAssociation(tag, "Order_Tags");
                // Order_Tags starts as a plain association and is turned into a reference set
                // inside the same undo action.
                tags.Type = AssociationType.ReferenceSet;
            });
            var published = new PublishedODataService(module, "ShopApi");
            module.AddDocument(published, save: true, info: new SilentProgressInfo());
            // The resource is added through an updater action on the document, with association
            // publishing switched off first.
            app.Container.Resolve<IUpdaterFactory>().Create(app.Project).UpdateDocument(published, "add resource", () =>
            {
                published.PublishAssociations = false;
                published.Resources.Add(new PublishedODataResource(published, order.Identifier, order.Name));
            });
            // Without linked associations only the single reference is published, as one object; the reference set is a list.
            var mainTag = published.Resources.Single().DataEntity.ChildMembers.OfType<DataAssociation>().Single();
            Assert.Equal("Order_MainTag", mainTag.AssociationId.Name);
            Assert.True(mainTag.DataType.IsObject);
            // Built directly with the factory, the reference-set association has a list data type.
            Assert.True(DataAssociationFactory.Create(published.Resources.Single().DataEntity, tags.Identifier, tag.Identifier, true).DataType.IsList);
            var csdl = System.Xml.Linq.XDocument.Parse(published.GetODataMetadataString());
            // Exactly one EntitySet element appears in the CSDL, named Orders after the published
            // Order entity.
            var entitySet = csdl.Descendants().Single(element => element.Name.LocalName == "EntitySet");
            Assert.Equal("Orders", (string)entitySet.Attribute("Name"));
            Assert.Contains(csdl.Descendants(), element => element.Name.LocalName == "Property" && (string)element.Attribute("Name") == "Code");

            // An OData V3 entity type has the properties of its base type too.
            var derived = app.Container.Resolve<IODataMetadataReader>().Read(DerivedV3Metadata, new List<MetadataReference>());
            // Order derives from Thing, so Thing's Id comes before Order's own Total.
            Assert.Equal(new[] { "Id", "Total" }, derived.Schema.Entities.Single(entity => entity.Name == "Order").Attributes.Select(attribute => attribute.Name).ToArray());
        }

        // A published OData service's contract: an association to a type published without an entity set has no GraphQL
        // type to refer to, and a paged set's collection response names its next link as responses carry it.
        [Fact]
        public void APublishedODataServicesGraphQLSchemaAndOpenApiCoverAnAssociationToATypeWithoutASetAndAPagedSet()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var domainModel = (DomainModel)module.DomainModel;
            // Assigned inside the undo action and read afterwards.
            Entity customer = null, order = null;
            UndoManager.Do(domainModel, "add entities", () =>
            {
                customer = domainModel.AddEntity("Customer");
                customer.AddAttribute("Name", new StringAttributeType());
                order = domainModel.AddEntity("Order");
                order.AddAttribute("Code", new StringAttributeType());
                // The association from Order to Customer is added without a name argument.
                order.AddAssociation(customer);
            });
            var service = new Integration.ODataServices.Publish.PublishedODataService(module, "ShopApi");
            module.AddDocument(service, save: true, info: new SilentProgressInfo());
            var types = app.Container.Resolve<Integration.ODataServices.Publish.IEntityTypeFactory>();
            UndoManager.Do(service, "publish", () =>
            {
                service.PublishAssociations = true;
                service.SupportsGraphQL = true;
                // Customer is published as an entity type only, with no entity set.
                service.AddEntityTypes(types.CreateWithoutEntitySet(service, customer.Identifier));
                // Create returns a pair; Item2 is the entity set, which is switched to paging
                // before it is added.
                var orders = types.Create(service, order).Item2;
                orders.UsePaging = true;
                service.AddEntitySets(orders);
            });
            // Order's published type keeps exactly one association end, the one to Customer.
            Assert.Single(service.EntityTypes.Single(type => type.Entity == order).ChildMembers.OfType<Integration.ODataServices.Publish.PublishedAssociationEnd>());

            var contract = app.Container.Resolve<Integration.ODataServices.Publish.IODataContractGenerator>();
            // The match is exact, including the two-space indent and "\n" line breaks: Order's
            // GraphQL type has only its code field.
            Assert.Contains("type Order {\n  code: String\n}", contract.GraphQL(service));
            // With paging on, the OpenAPI text names the next link property of a collection
            // response.
            Assert.Contains("\"@odata.nextLink\"", contract.OpenApi(service, Option.None));

            // With the namespace cleared the CSDL can't be written: the metadata is empty.
            UndoManager.Do(service, "clear namespace", () => service.NamespaceName = "");
            // The metadata for a service without a namespace is the empty string, not an
            // exception.
            Assert.Equal("", contract.Metadata(service));
        }

        /// <summary>
        /// OData V3 metadata in which Order has BaseType Shop.Thing and declares only Total, while
        /// Thing holds the key Id.
        /// </summary>
        private const string DerivedV3Metadata = @"<edmx:Edmx Version=""1.0"" xmlns:edmx=""http://schemas.microsoft.com/ado/2007/06/edmx"">
<edmx:DataServices m:DataServiceVersion=""3.0"" xmlns:m=""http://schemas.microsoft.com/ado/2007/08/dataservices/metadata""><Schema Namespace=""Shop"" xmlns=""http://schemas.microsoft.com/ado/2009/11/edm"">
<EntityType Name=""Thing""><Key><PropertyRef Name=""Id"" /></Key><Property Name=""Id"" Type=""Edm.Int32"" Nullable=""false"" /></EntityType>
<EntityType Name=""Order"" BaseType=""Shop.Thing""><Property Name=""Total"" Type=""Edm.Decimal"" /></EntityType>
<EntityContainer Name=""Shop"" m:IsDefaultEntityContainer=""true""><EntitySet Name=""Orders"" EntityType=""Shop.Order"" /></EntityContainer>
</Schema></edmx:DataServices></edmx:Edmx>";

        [Fact]
        public void ABusinessEventServiceKeepsItsMessageAndAConsumedKafkaServiceGivesItsDeploymentFeed()
        {
            // The business event service is built in full before being added, and the Kafka
            // service's feed is then written by the package phase.
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");

            var events = new BusinessEventService(module, "OrderEvents");
            var definition = new BusinessEventDefinition(events) { ServiceName = "OrderEvents", EventNamePrefix = "Shop" };
            events.Definition = definition;
            var channel = new Channel(definition) { ChannelName = "orders" };
            definition.Channels.Add(channel);
            channel.Messages.Add(new Message(channel) { MessageName = "OrderPlaced", CanPublish = true });
            // The definition, channel and message are attached before AddDocument, so they are
            // saved with the document and read back below.
            module.AddDocument(events, save: true, info: new SilentProgressInfo());

            // The feed text is written verbatim to the deployment directory.
            var orders = new ConsumedKafkaService(module, "Orders") { ServiceFeed = "<feed name=\"Orders\" />", Version = "1" };
            module.AddDocument(orders, save: true, info: new SilentProgressInfo());
            // Only the data broker worker runs, in the Package phase and with Mode set to Package.
            var worker = app.Container.ResolveAll<IDeploymentWorker>().OfType<DataBrokerDeploymentWorker>().Single();
            worker.DoWork(DeploymentPhase.Package, app.Project, new DeploymentSettings { Mode = DeploymentMode.Package }, new SilentProgressInfo());

            // The file name is built from the module name, the document name and the version:
            // Sales, Orders and 1 give Sales_Orders_1.xml.
            var feed = Path.Combine(app.Project.DeploymentDir, "model", "service_feeds", "Sales_Orders_1.xml");
            Assert.Equal("<feed name=\"Orders\" />", File.ReadAllText(feed));

            // The message is read back through the project's documents, not through the local
            // variables above.
            var message = app.Project.GetDocuments<BusinessEventService>().Single().Definition.Channels.Single().Messages.Single();
            Assert.Equal("OrderPlaced", message.MessageName);
            Assert.True(message.CanPublish);

            // An entity consumed from a Kafka service whose document is gone is reported as removed from it.
            var order = ((DomainModel)module.DomainModel).AddEntity("Order");
            KafkaRemoteEntitySource source = null;
            // The source points at a Kafka service named Gone that is never added to the module.
            UndoManager.Do(order, "set source", () => source = new KafkaRemoteEntitySource(order) { RemoteName = "Order", SourceDocumentId = new ConsumedKafkaServiceIdentifier(module.Identifier, "Gone") });
            var problems = new Problems(null);
            source.Check(problems);
            // The check reports CE3243 for a source whose document can't be found.
            Assert.Contains(problems.GetAllProblems(), p => p.ErrorCode == "CE3243");

            // A Kafka contract that documents a property of a complex type is read, with its entity's documentation.
            var contract = app.Container.Resolve<IDataBrokerODataMetadataReader>().Read(DocumentedContract, new List<MetadataReference>());
            // The description annotation on the complex type's property doesn't stop the entity's
            // own description from being read.
            Assert.Equal("A placed order", contract.Schema.Entities.Single().Documentation.Description);
        }

        /// <summary>
        /// An OData V4 contract with description annotations on both a complex-type property and
        /// the Order entity type.
        /// </summary>
        private const string DocumentedContract = @"<edmx:Edmx Version=""4.0"" xmlns:edmx=""http://docs.oasis-open.org/odata/ns/edmx""><edmx:DataServices>
  <Schema Namespace=""DefaultNamespace"" xmlns=""http://docs.oasis-open.org/odata/ns/edm"">
    <ComplexType Name=""Address""><Property Name=""Street"" Type=""Edm.String"" /></ComplexType>
    <EntityType Name=""Order""><Key><PropertyRef Name=""Code"" /></Key><Property Name=""Code"" Type=""Edm.String"" Nullable=""false"" /></EntityType>
    <Annotations Target=""DefaultNamespace.Address/Street""><Annotation Term=""DefaultNamespace.Description"" String=""The street"" /></Annotations>
    <Annotations Target=""DefaultNamespace.Order""><Annotation Term=""DefaultNamespace.Description"" String=""A placed order"" /></Annotations>
    <EntityContainer Name=""Container""><EntitySet Name=""Orders"" EntityType=""DefaultNamespace.Order"" /></EntityContainer>
  </Schema>
</edmx:DataServices></edmx:Edmx>";
    }
}
