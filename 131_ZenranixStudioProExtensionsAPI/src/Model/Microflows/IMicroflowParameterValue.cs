/*
 * Code action parameter value, expression based through its base interface, that also names a
 * microflow by qualified name.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;

public interface IMicroflowParameterValue : IExpressionBasedCodeActionParameterValue, ICodeActionParameterValue, IElement, IStructure
{
    IQualifiedName<IMicroflow> Microflow { get; set; }
}
