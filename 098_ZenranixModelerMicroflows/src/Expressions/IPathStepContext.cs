using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions.Paths;

namespace Zenranix.Modeler.Microflows.Expressions;

/// <summary>
/// Represents the context of a particular <see cref="PathStep"/>.
/// </summary>
public interface IPathStepContext {
    /// <summary>
    /// Gets the entity representing the context in which this particular <see cref="Path"/> is being interpreted.
    /// </summary>
    public IEntity? GetContextEntity(IMicroflowExpressionContext context);
}
