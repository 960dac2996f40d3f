/*
 * Internal contract that yields context menu view models for an element, tied to StructureType.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Menu;

interface IContextMenuExtension
{
    Type StructureType { get; }

    IEnumerable<MenuViewModel> GetContextMenusInternal(object element);
}
