using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Emd = Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;
using Zenranix.StudioPro.ExtensionsAPI.UI.Microflows;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// High-level operations on the IMicroflowExpression object. Can open an editor for the user to change the expression.
/// </summary>
public interface IMicroflowExpressionEditorService
{
    /// <summary>
    /// Opens a modal editor; the returned result carries the outcome of the user's editing. The
    /// context supplies the variables that are in scope.
    /// </summary>
    EditMicroflowExpressionResult ShowExpressionEditor(string title, Emd.IMicroflowExpression expression, IMicroflowExpressionContext expressionContext);
}
