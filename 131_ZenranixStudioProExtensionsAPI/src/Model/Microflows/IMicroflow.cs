/*
 * A microflow document that pairs the shared microflow base with a qualified name typed to
 * IMicroflow, and a URL. The camelCase names given to CodeGeneration, such as the concurrency
 * settings, have no member on this interface.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI;

[CodeGeneration(ExcludeProperties = [
	"allowedModuleRoles",
	"microflowActionInfo",
	"workflowActionInfo",
	"allowConcurrentExecution",
	"concurrencyErrorMessage",
	"concurrencyErrorMicroflow",
	"urlSearchParameters",
])]
public interface IMicroflow : IServerSideMicroflow, IMicroflowBase, IDocument, IAbstractUnit, IStructure, IReferableStructure, IContextMenuStructure
{
    IQualifiedName<IMicroflow> QualifiedName { get; }
    string Url { get; set; }
}
