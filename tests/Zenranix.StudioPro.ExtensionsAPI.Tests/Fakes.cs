/*
 * Test doubles for the model interfaces, so tests can build documents and qualified entity names
 * without a running IDE. FakeName compares by full name and resolves to nothing; Names.Entity
 * wraps it for entities.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Tests;

// Small test doubles for the interfaces the IDE implements.
class FakeDocument : IDocument
{
    public string Name { get; set; } = "Doc";
    public bool Excluded { get; set; }
    public string Id => "doc-1";
    public IAbstractUnit? Container => null;
    IStructure? IStructure.Container => null;
}

class FakeName<T>(string fullName) : IQualifiedName<T> where T : class
{
    /// <summary>
    /// The short name is the last dot-separated segment: "Shop.Order" gives "Order", and a name
    /// without dots comes back whole.
    /// </summary>
    public string Name => FullName.Split('.').Last();
    public string FullName { get; } = fullName;
    public T? Resolve() => null;
    public bool Equals(IQualifiedName? other) => other?.FullName == FullName;
}

static class Names
{
    public static IQualifiedName<IEntity> Entity(string fullName) => new FakeName<IEntity>(fullName);
}
