namespace Zenranix.Modeler.Extension;

/// <summary>
/// Provides a generic interface to give access to the underlying object model of a Modeler extension.
/// </summary>
public interface IDependencyResolver
{
    /// <summary>
    /// Returns the instance of type T from the modeler's object model.
    /// </summary>
    T Resolve<T>();
}
