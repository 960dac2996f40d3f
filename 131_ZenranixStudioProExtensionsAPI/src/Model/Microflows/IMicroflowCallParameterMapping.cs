/*
 * Pairs one parameter of the called microflow, by qualified name, with the expression passed as
 * its argument.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

public interface IMicroflowCallParameterMapping : IElement, IStructure
{
    IQualifiedName<IMicroflowParameterObject> Parameter { get; set; }
    IMicroflowExpression Argument { get; set; }
}
