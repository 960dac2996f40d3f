using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.StudioPro.ExtensionsAPI.UI;

/// <summary>
/// A structure shown in the App Explorer that context menu extensions can add menus to.
/// </summary>
public interface IContextMenuStructure : IStructure
{
}
