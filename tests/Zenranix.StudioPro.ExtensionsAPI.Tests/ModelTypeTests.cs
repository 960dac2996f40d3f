/*
 * Checks the value semantics and argument checks of model types. Data types compare by kind and
 * entity name, and primitive type names survive upper-casing. Selector dialog options are checked
 * for where they are placed. Consistency errors can be built with the document first or the
 * message first. FakeProject is an empty project whose document queries return empty collections
 * and whose domain-model lookup throws; that is enough to pass a non-null project to a
 * constructor.
 */
using Xunit;
using Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.StudioPro.ExtensionsAPI.Tests;

public class ModelTypeTests
{
    [Fact]
    public void DataTypesCompareByKindAndEntity()
    {
        // Each side builds its own FakeName, and those compare by full name, so object types must
        // match on the entity name rather than on the reference.
        Assert.Equal(DataType.Object(Names.Entity("Shop.Order")), DataType.Object(Names.Entity("Shop.Order")));
        Assert.NotEqual(DataType.Object(Names.Entity("Shop.Order")), DataType.List(Names.Entity("Shop.Order")));
        Assert.NotEqual(DataType.List(Names.Entity("Shop.Order")), DataType.List(Names.Entity("Shop.Line")));
        Assert.True(DataType.Integer == DataType.Integer);
        Assert.True(DataType.Integer != DataType.Decimal);
        // IsType also checks that List returns a ListType whose EntityName keeps the full dotted
        // name.
        Assert.Equal("Shop.Line", Assert.IsType<ListType>(DataType.List(Names.Entity("Shop.Line"))).EntityName.FullName);
    }

    [Fact]
    public void PrimitiveDataTypeNamesRoundTripUpperCased()
    {
        // The database connector sends ToString().ToUpper() and maps the names back.
        var names = new[] { DataType.Integer, DataType.Decimal, DataType.Boolean, DataType.DateTime, DataType.String }
            .Select(t => t.ToString().ToUpper());

        // Assert.Equal compares the sequences element by element, so the order of the five types
        // matters as well as their names.
        Assert.Equal(new[] { "INTEGER", "DECIMAL", "BOOLEAN", "DATETIME", "STRING" }, names);
    }

    [Fact]
    public void SelectorsArePlacedInADocumentFolderOrModule()
    {
        var options = new DocumentSelectorDialogOptions<IDocument>(new FakeDocument());

        Assert.True(options.AllowNone);
        Assert.Null(options.InitialSelection);
        Assert.Throws<ArgumentNullException>(() => new EntitySelectorDialogOptions(null!, null));
        // Assert.Throws matches the exact exception type. A null project must give
        // ArgumentNullException, while a project with a null second argument must give plain
        // ArgumentException.
        Assert.Throws<ArgumentException>(() => new EntitySelectorDialogOptions(new FakeProject(), null));
    }

    class FakeProject : IProject
    {
        public string Name => "App";
        public string DirectoryPath => "/tmp/app";
        public string Id => "project";
        public Model.IAbstractUnit? Container => null;
        Model.IStructure? Model.IStructure.Container => null;
        public IReadOnlyList<IModule> GetModules() => [];
        public Model.DomainModels.IDomainModel GetDomainModelOfEntity(Model.DomainModels.IEntity entity) => throw new NotSupportedException();
        public void AddModule(IModule module) { }
        public IReadOnlyList<IProjectDocument> GetProjectDocuments() => [];
        public Dictionary<IModule, IReadOnlyList<(IDocument Document, Type Type)>> GetDocuments() => [];
        public Dictionary<IModule, IReadOnlyList<TDocument>> GetDocuments<TDocument>() where TDocument : IDocument => [];
        public Dictionary<IModule, IReadOnlyList<IDocument>> GetDocuments(Type documentType) => [];
        public IReadOnlyList<(IDocument Document, Type Type)> GetModuleDocuments(IModule module) => [];
        public IReadOnlyList<TDocument> GetModuleDocuments<TDocument>(IModule module) where TDocument : IDocument => [];
        public IReadOnlyList<IDocument> GetModuleDocuments(IModule module, Type documentType) => [];
    }

    [Fact]
    public void ConsistencyErrorsNameTheirPropertyInEitherForm()
    {
        var document = new FakeDocument();
        // With the document first, the empty second string is expected to become a null
        // PropertyName, and the fourth string becomes Details.
        var byProperty = new ConsistencyError(document, "", "Sheets do not match.", "A sheet no longer exists.");

        Assert.Null(byProperty.PropertyName);
        Assert.Equal("A sheet no longer exists.", byProperty.Details);
        Assert.Equal(Severity.Error, byProperty.Severity);
        // In the other overload the message comes first and the property name last; here that is
        // "Query".
        Assert.Equal("Query", new ConsistencyError("No query", document, null, "Query").PropertyName);
    }
}
