/*
 * Binds one parameter of the called Java action, by qualified name, to the value supplied for it
 * in the call.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;

public interface IJavaActionParameterMapping : ICodeActionParameterMapping, IElement, IStructure
{
    IQualifiedName<IJavaActionParameter> Parameter { get; set; }
    ICodeActionParameterValue ParameterValue { get; set; }
}
