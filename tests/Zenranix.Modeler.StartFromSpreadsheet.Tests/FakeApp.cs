/*
 * Builds Moq mocks of the IDE model API that keep real state. The module's domain model stores
 * entities in Entities and returns copies of that list, and the module does the same for
 * Documents. Every entity made by NewEntity keeps its own attribute list and records each
 * AddAssociation call with its parent and child. Model.Create hands out such entities for IEntity
 * and property-tracking mocks for IAttribute. StartTransaction always returns the same
 * transaction, whose Commit counts up Commits.
 */
using Moq;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.Modeler.StartFromSpreadsheet.Tests;

/// <summary>
/// An app with one module, standing in for the IDE's model: entities, attributes, associations and
/// documents are kept in lists; every other model element is a plain Moq stub.
/// </summary>
internal class FakeApp
{
    public List<IEntity> Entities { get; } = new();
    public List<IDocument> Documents { get; } = new();
    public List<(IEntity Parent, IEntity Child, IAssociation Association)> Associations { get; } = new();
    public Mock<IModel> Model { get; } = new();
    public Mock<IModule> Module { get; } = new();
    public int Commits { get; private set; }

    public FakeApp()
    {
        var domainModel = new Mock<IDomainModel>();
        // ToList gives a snapshot, so entities added later do not appear in it and adding while
        // looping over it does not throw.
        domainModel.Setup(d => d.GetEntities()).Returns(() => Entities.ToList());
        domainModel.Setup(d => d.AddEntity(It.IsAny<IEntity>())).Callback<IEntity>(Entities.Add);
        // SetupProperty lets both the code under test and the tests change the module name and
        // read it back.
        Module.SetupProperty(m => m.Name, "MyFirstModule");
        Module.Setup(m => m.DomainModel).Returns(domainModel.Object);
        Module.Setup(m => m.GetDocuments()).Returns(() => Documents.ToList());
        Module.Setup(m => m.AddDocument(It.IsAny<IDocument>())).Callback<IDocument>(Documents.Add);

        var transaction = new Mock<ITransaction>();
        transaction.Setup(t => t.Commit()).Callback(() => Commits++);
        Model.Setup(m => m.StartTransaction(It.IsAny<string>())).Returns(transaction.Object);
        // The last matching setup wins, so the catch-all comes first.
        Model.Setup(m => m.Create<It.IsAnyType>()).Returns(new InvocationFunc(invocation =>
            typeof(Mock).GetMethod(nameof(Mock.Of), Type.EmptyTypes)!
                .MakeGenericMethod(invocation.Method.GetGenericArguments()[0]).Invoke(null, null)));
        // Overrides the catch-all for IEntity; NewEntity is passed as a method, so every Create
        // call builds a fresh entity.
        Model.Setup(m => m.Create<IEntity>()).Returns(NewEntity);
        // Attributes track all their properties, so a Name or Type set by the generator reads
        // back.
        Model.Setup(m => m.Create<IAttribute>()).Returns(() => WithId(new Mock<IAttribute>()).Object);
    }

    public IEntity NewEntity()
    {
        var entity = WithId(new Mock<IEntity>());
        var attributes = new List<IAttribute>();
        // Returns the live list rather than a copy, unlike the domain model's entity list, so
        // attributes added later show through.
        entity.Setup(e => e.GetAttributes()).Returns(attributes);
        entity.Setup(e => e.AddAttribute(It.IsAny<IAttribute>())).Callback<IAttribute>(attributes.Add);
        entity.Setup(e => e.AddAssociation(It.IsAny<IEntity>())).Returns<IEntity>(child =>
        {
            // Each association gets its own Id, so the response can report it by association name.
            var association = WithId(new Mock<IAssociation>()).Object;
            Associations.Add((entity.Object, child, association));
            return association;
        });
        return entity.Object;
    }

    /// <summary>
    /// The Id is fixed once per mock: Guid.NewGuid runs when the setup is made, not on every read,
    /// so the same Id is seen throughout.
    /// </summary>
    private static Mock<T> WithId<T>(Mock<T> mock) where T : class, IStructure
    {
        mock.SetupAllProperties();
        mock.Setup(s => s.Id).Returns(Guid.NewGuid().ToString());
        return mock;
    }
}
