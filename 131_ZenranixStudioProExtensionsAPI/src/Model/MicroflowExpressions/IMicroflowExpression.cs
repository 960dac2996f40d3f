namespace Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

/// <summary>
/// A microflow expression, e.g. "$Order/Amount * 2". Made by IMicroflowExpressionService.CreateFromString.
/// </summary>
public interface IMicroflowExpression
{
    string Text { get; }
}
