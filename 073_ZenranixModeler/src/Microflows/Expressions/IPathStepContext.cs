/*
 * Gives the entity a path step works in, given the expression context.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public interface IPathStepContext
    {
        IEntity GetContextEntity(IMicroflowExpressionContext context);
    }
}
