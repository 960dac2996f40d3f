using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

/// <summary>
/// The return type of a new microflow and the expression it returns.
/// </summary>
public sealed record MicroflowReturnValue(DataType DataType, IMicroflowExpression ReturnExpression);
