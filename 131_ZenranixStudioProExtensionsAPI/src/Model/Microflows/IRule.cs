/*
 * A rule document: it shares the microflow base with IMicroflow, but its qualified name is typed
 * to IRule.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI;

public interface IRule : IServerSideMicroflow, IMicroflowBase, IDocument, IAbstractUnit, IStructure, IReferableStructure, IContextMenuStructure
{
    IQualifiedName<IRule> QualifiedName { get; }
}
