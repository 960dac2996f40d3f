/*
 * Runs the data importer build step over a fully mocked model. One module holds a CSV template and
 * a microflow whose single activity uses the import action. The test checks that the activity's
 * action is replaced by a call of the runtime Java action, with arguments taken from the import
 * action and the template, and that the template document is removed. The provider walks a chain
 * of mocks: model root to project modules, module documents, microflow activities through the
 * microflow service, then action, template, sheet and entity. The model's Create and
 * ToQualifiedName supply new objects and names. If a link in this chain is not set up, the mock
 * returns a default and the walk finds nothing.
 */
using System.Text.Json;
using Moq;
using Xunit;
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.DataImporter.ZenranixBuildExtension;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.DataImporter.Implementations.Tests;

public class BuildStepTests
{
    /// <summary>
    /// For example, "MyModule.Customer" gets Name "Customer", and Resolve returns the given target.
    /// </summary>
    private static IQualifiedName<T> Named<T>(string fullName, T target) where T : class
    {
        var name = new Mock<IQualifiedName<T>>();
        name.Setup(n => n.FullName).Returns(fullName);
        name.Setup(n => n.Name).Returns(fullName.Split('.').Last());
        name.Setup(n => n.Resolve()).Returns(target);
        return name.Object;
    }

    /// <summary>
    /// SetupAllProperties makes properties keep the values written to them, so the provider's
    /// assignments can be read back later.
    /// </summary>
    private static T Stub<T>() where T : class => new Mock<T>().SetupAllProperties().Object;

    [Fact]
    public void ImportActionBecomesACallOfTheRuntimeJavaActionAndTheTemplateIsRemoved()
    {
        var model = new Mock<IModel>();
        // Opening a transaction gives the provider a non-null transaction mock to work with.
        model.Setup(m => m.StartTransaction(It.IsAny<string>())).Returns(Mock.Of<ITransaction>());
        // Each Create call builds a fresh call action. Its mappings list is captured by that
        // action's own setups, so AddParameterMapping and GetParameterMappings share state per
        // call.
        model.Setup(m => m.Create<IJavaActionCallAction>()).Returns(() =>
        {
            var call = new Mock<IJavaActionCallAction>().SetupAllProperties();
            var mappings = new List<IJavaActionParameterMapping>();
            call.Setup(c => c.AddParameterMapping(It.IsAny<IJavaActionParameterMapping>())).Callback<IJavaActionParameterMapping>(mappings.Add);
            call.Setup(c => c.GetParameterMappings()).Returns(mappings);
            return call.Object;
        });
        // Passing the method group makes the factory run on every call, so each mapping and value
        // is a separate stub.
        model.Setup(m => m.Create<IJavaActionParameterMapping>()).Returns(Stub<IJavaActionParameterMapping>);
        model.Setup(m => m.Create<IBasicCodeActionParameterValue>()).Returns(Stub<IBasicCodeActionParameterValue>);

        // The app: module MyModule holds a CSV template for entity Customer and a microflow with
        // the import action; the DataImporter Marketplace module holds the runtime Java action.
        var module = new Mock<IModule>();
        var customer = new Mock<IEntity>();
        customer.Setup(e => e.Name).Returns("Customer");
        customer.Setup(e => e.QualifiedName).Returns(Named("MyModule.Customer", customer.Object));
        var domainModel = new Mock<IDomainModel>();
        domainModel.Setup(d => d.GetEntities()).Returns(new List<IEntity> { customer.Object });
        module.Setup(m => m.DomainModel).Returns(domainModel.Object);

        var sheet = new Mock<ICSVSheet>().SetupAllProperties();
        // This delimiter is expected again in the template JSON's CsvMapping.
        sheet.Object.Delimiter = ";";
        sheet.Object.Entity = Named("MyModule.Customer", customer.Object);
        // An empty list means the template has no column mappings.
        sheet.Setup(s => s.GetColumnAttributeMappings()).Returns(new List<IColumnAttributeMapping>());
        var contents = new Mock<ICSVTemplateContents>();
        contents.Setup(c => c.Sheet).Returns(sheet.Object);
        var template = new Mock<ITemplate>().SetupAllProperties();
        template.Object.Contents = contents.Object;
        template.Object.FileName = "customers.csv";
        template.Setup(t => t.Container).Returns(module.Object);
        template.Setup(t => t.QualifiedName).Returns(Named("MyModule.Customers", template.Object));

        var action = new Mock<IImportExcelDataAction>().SetupAllProperties();
        // The expected argument "$MyFile" shows that only the part before the hyphen is used as
        // the variable, with a $ in front.
        action.Object.FileVariableName = "MyFile-MyModule.Document";
        action.Object.OutputVariableName = "Rows";
        action.Object.Template = Named("MyModule.Customers", template.Object);
        var activity = new Mock<IActionActivity>().SetupAllProperties();
        activity.Object.Action = action.Object;
        var microflow = new Mock<IMicroflow>();
        module.Setup(m => m.GetFolders()).Returns(new List<IFolder>());
        // The documents hold the template (to be removed) and the microflow (to be scanned).
        // GetFolders is empty, so there is nothing nested to search.
        module.Setup(m => m.GetDocuments()).Returns(new List<IDocument> { template.Object, microflow.Object });

        var runtimeAction = new Mock<IJavaAction>();
        runtimeAction.Setup(j => j.QualifiedName).Returns(Named("DataImporter.DataImport", runtimeAction.Object));
        // Resolving the DataImporter module tells the provider that the runtime module is present.
        model.Setup(m => m.ToQualifiedName<IModule>("DataImporter")).Returns(Named("DataImporter", Mock.Of<IModule>()));
        model.Setup(m => m.ToQualifiedName<IJavaAction>("DataImporter.DataImport")).Returns(runtimeAction.Object.QualifiedName);
        // Any parameter name resolves to a qualified name that carries that same key, so
        // Parameter.FullName later equals the exact key the provider asked for.
        model.Setup(m => m.ToQualifiedName<IJavaActionParameter>(It.IsAny<string>())).Returns<string>(key =>
        {
            var parameter = new Mock<IJavaActionParameter>();
            parameter.Setup(p => p.QualifiedName).Returns(Named(key, parameter.Object));
            return Named(key, parameter.Object);
        });
        var project = new Mock<IProject>();
        project.Setup(p => p.GetModules()).Returns(new List<IModule> { module.Object });
        model.Setup(m => m.Root).Returns(project.Object);

        var microflowService = new Mock<IMicroflowService>();
        microflowService.Setup(s => s.GetAllMicroflowActivities(microflow.Object)).Returns(new List<IActivity> { activity.Object });
        var expressionService = new Mock<IMicroflowExpressionService>();
        // Each expression carries the text it was made from, so arguments can be read back as the
        // strings the provider built.
        expressionService.Setup(s => s.CreateFromString(It.IsAny<string>())).Returns<string>(text => Mock.Of<IMicroflowExpression>(e => e.Text == text));
        var services = new StudioProServices(Mock.Of<ILogService>(), microflowService.Object, expressionService.Object,
            Mock.Of<IAnalyticsService>(), Mock.Of<IConfigurationService>(), Mock.Of<IExtensionFeaturesService>(),
            Mock.Of<IExtensionFileService>(), Mock.Of<INameValidationService>(), Mock.Of<IDataImporterElementService>());

        new DataImporterBuildProvider(services).ProcessModelBeforeBuild(model.Object);

        // The new action is readable here because SetupAllProperties stored the provider's
        // assignment to Action.
        var call = Assert.IsAssignableFrom<IJavaActionCallAction>(activity.Object.Action);
        Assert.Equal("DataImporter.DataImport", call.JavaAction.FullName);
        Assert.Equal("Rows", call.OutputVariableName);
        var arguments = call.GetParameterMappings().ToDictionary(
            mapping => mapping.Parameter.FullName, mapping => ((IBasicCodeActionParameterValue)mapping.ParameterValue).Argument.Text);
        Assert.Equal("$MyFile", arguments["DataImporter.DataImport.DataFile"]);
        var mappingTemplate = arguments["DataImporter.DataImport.MappingTemplate"];
        // The template is passed as a quoted string literal. Trim removes the surrounding single
        // quotes so the JSON inside can be parsed.
        Assert.StartsWith("'", mappingTemplate);
        var templateJson = JsonDocument.Parse(mappingTemplate.Trim('\'')).RootElement;
        Assert.Equal("customers.csv", templateJson.GetProperty("FileName").GetString());
        // The template travels with fully qualified names.
        Assert.Equal("MyModule.Customer", templateJson.GetProperty("EntityMetaData")[0].GetProperty("EntityName").GetString());
        Assert.Equal(";", templateJson.GetProperty("EntityMetaData")[0].GetProperty("CsvMapping").GetProperty("Delimiter").GetString());
        // For the Entity parameter, only its presence is checked, not its value.
        Assert.Contains("DataImporter.DataImport.Entity", arguments.Keys);
        // Passes if RemoveDocument was called with the template at least once.
        module.Verify(m => m.RemoveDocument(template.Object));
    }
}
