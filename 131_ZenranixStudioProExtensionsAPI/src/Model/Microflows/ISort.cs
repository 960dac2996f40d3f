/*
 * List operation that sorts the list named in ListVariableName by the given attribute sortings.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;

[CodeGeneration(ExcludeProperties = [
	"sortItemList"
])]
public interface ISort : IListOperation, IElement, IStructure
{
    AttributeSorting[] AttributesToSortBy { get; set; }
}
