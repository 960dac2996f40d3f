/*
 * Declares parsing expression text into an IMicroflowExpression and a Try-pattern lookup of that
 * expression's computed DataType within a model.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.StudioPro.ExtensionsAPI.Services;

public interface IMicroflowExpressionService
{
    IMicroflowExpression CreateFromString(string value);
    bool TryGetComputedType(IModel model, IMicroflowExpression microflowExpression, out DataType dataType);
}
