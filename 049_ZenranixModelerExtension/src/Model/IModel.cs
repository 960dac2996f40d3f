using Zenranix.Modeler.Extension.Model.Projects;

namespace Zenranix.Modeler.Extension.Model;

/// <summary>
/// Provides an abstract access to the model in Modeler.
/// </summary>
public interface IModel
{
    /// <summary>
    /// The project is the top of the unit tree.
    /// </summary>
    IProject Root { get; }

    /// <summary>
    /// Creates a new <see cref="IElement"/> that's mutable using the provided interface.
    /// </summary>
    T CreateElement<T>() where T : class, IElement;

    /// <summary>
    /// Create a new <see cref="IAbstractUnit"/> that's mutable using the provided interface.
    /// </summary>
    T CreateUnit<T>() where T : class, IAbstractUnit;

    /// <summary>
    /// Tries to return a unit by its <see cref="IAbstractUnit.Id"/>.
    /// </summary>
    /// <param name="abstractUnitId">The identifier of the unit to look for.</param>
    /// <param name="abstractUnit">An <see cref="IAbstractUnit"/> instance that matches <paramref name="abstractUnitId"/> if found.
    /// Otherwise, a default value.</param>
    /// <returns><i>true</i> if <paramref name="abstractUnit"/> is an <see cref="IAbstractUnit"/>.
    /// Otherwise, <i>false</i>.</returns>
    bool TryGetAbstractUnitById(string abstractUnitId, out IAbstractUnit abstractUnit);

    /// <summary>
    /// Starts a transaction on the <see cref="IModel"/>, so that any change that should go into the modeler's undo stack
    /// should be done within a transaction.
    /// </summary>
    /// <param name="description">An user-friendly description of the changes to be made. Should be human-readable, because
    /// it's going to be used for the undo feature (e.g. "Added a new folder").</param>
    /// <returns>A <see cref="ITransaction"/> that denotes the transaction.</returns>
    ITransaction StartTransaction(string description);
}
