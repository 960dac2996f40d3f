using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

/// <summary>
/// Adapts untyped host calls to typed per-action metadata: caption, variables and expressions.
/// </summary>
public abstract class MicroflowActionExtension<TMicroflowAction> : ExtensionBase, IMicroflowActionExtension where TMicroflowAction : IMicroflowAction
{
    /// <summary>
    /// The host uses this type to match actions to this extension.
    /// </summary>
    System.Type IMicroflowActionExtension.MicroflowActionType =>
        typeof(TMicroflowAction);

    /// <summary>
    /// Each bridge uses a hard cast, so an action of the wrong type throws InvalidCastException.
    /// </summary>
    string IMicroflowActionExtension.GetCaptionInternal(IMicroflowAction action) =>
        GetCaption((TMicroflowAction) action);

    IEnumerable<VariableUsage> IMicroflowActionExtension.GetUsedVariablesInternal(IMicroflowAction action) =>
        GetUsedVariables((TMicroflowAction) action);

    IEnumerable<ExpressionWithContext> IMicroflowActionExtension.GetExpressionsInternal(IMicroflowAction action) =>
        GetExpressions((TMicroflowAction) action);

    /// <summary>
    /// Always returns a DefinedVariable object rather than an optional one; what counts as no
    /// variable is up to that type.
    /// </summary>
    DefinedVariable IMicroflowActionExtension.GetDefinedVariableInternal(IMicroflowAction action) =>
        GetDefinedVariable((TMicroflowAction) action);

    /// <summary>
    /// Gets the caption for the action.
    /// </summary>
    /// <param name="action">The action to inspect.</param>
    public abstract string GetCaption(TMicroflowAction action);

    /// <summary>
    /// Gets the variables (and details thereof) that the action uses.
    /// </summary>
    /// <param name="action">The action to inspect.</param>
    public abstract IEnumerable<VariableUsage> GetUsedVariables(TMicroflowAction action);

    /// <summary>
    /// Gets the expressions used in the action.
    /// </summary>
    /// <param name="action">The action to inspect.</param>
    public abstract IEnumerable<ExpressionWithContext> GetExpressions(TMicroflowAction action);

    /// <summary>
    /// Gets the variable that the action will define (see <see cref="DefinedVariable"/>).
    /// </summary>
    /// <param name="action">The action to inspect.</param>
    public abstract DefinedVariable GetDefinedVariable(TMicroflowAction action);
}
