/*
 * A named document held in a module or folder, with a flag that marks it as excluded.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

using Zenranix.StudioPro.ExtensionsAPI.UI;

public interface IDocument : IAbstractUnit, IStructure, IReferableStructure, IContextMenuStructure
{
    string Name { get; set; }
    bool Excluded { get; set; }
}
