namespace Zenranix.StudioPro.ExtensionsAPI.Model;

/// <summary>
/// The name by which a referable structure is found, e.g. "MyModule.MyEntity".
/// </summary>
public interface IQualifiedName : IEquatable<IQualifiedName>
{
    /// <summary>
    /// The last part of the name, e.g. "MyEntity".
    /// </summary>
    string Name { get; }

    /// <summary>
    /// The full name, e.g. "MyModule.MyEntity".
    /// </summary>
    string FullName { get; }
}

public interface IQualifiedName<out T> : IQualifiedName where T : class
{
    /// <summary>
    /// Looks the structure up in the model; null when nothing of that name and type exists.
    /// </summary>
    T? Resolve();
}
