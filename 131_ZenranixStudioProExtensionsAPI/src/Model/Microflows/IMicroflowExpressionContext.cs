namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

/// <summary>
/// The place an expression is edited in: the variables in scope and the types it may have.
/// Made by IMicroflowAction.CreateExpressionContext.
/// </summary>
public interface IMicroflowExpressionContext
{
}
