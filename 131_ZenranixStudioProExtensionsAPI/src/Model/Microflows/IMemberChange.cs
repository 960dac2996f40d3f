/*
 * One change to a member of an object in a microflow: which member it is, the expression giving
 * the value, and whether that value is set, added or removed.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.Actions;

[CodeGeneration(ExcludeInherited = true, ExcludeProperties = [
	"associationId",
	"association",
	"attribute",
	"attributeId",
	"value",
])]
public interface IMemberChange : IElement, IStructure
{
    IMemberChangeType MemberType { get; set; }
    IMicroflowExpression Value { get; set; }

    ChangeActionItemType Type { get; set; }
}
