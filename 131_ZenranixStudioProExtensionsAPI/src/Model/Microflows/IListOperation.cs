/*
 * Base for list operations; ListVariableName names the variable that holds the input list.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;

public interface IListOperation : IElement, IStructure
{
    string ListVariableName { get; set; }
}
