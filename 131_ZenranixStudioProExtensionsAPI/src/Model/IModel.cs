using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model;

/// <summary>
/// The model of one app. Implemented by the IDE.
/// </summary>
public interface IModel
{
    /// <summary>
    /// The project, the root of the model.
    /// </summary>
    IProject Root { get; }

    /// <summary>
    /// Creates a new, not yet attached structure of the given model interface.
    /// </summary>
    T Create<T>() where T : class;

    /// <summary>
    /// Creates a copy of a structure, to be attached elsewhere in the model.
    /// </summary>
    T Copy<T>(T structure) where T : class;

    /// <summary>
    /// Makes a qualified name of the given type from its full name; it may not resolve.
    /// </summary>
    IQualifiedName<T> ToQualifiedName<T>(string fullName) where T : class;

    /// <summary>
    /// Starts a transaction; every change to the model must happen inside one.
    /// </summary>
    ITransaction StartTransaction(string description);
}
