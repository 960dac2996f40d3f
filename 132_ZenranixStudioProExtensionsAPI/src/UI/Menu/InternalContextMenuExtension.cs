using Zenranix.StudioPro.ExtensionsAPI.UI.Menu;
using System;
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Menu;

/// <summary>
/// Adapts the untyped host call to a context menu for one structure type TElement.
/// </summary>
public abstract class InternalContextMenuExtension<TElement> : Zenranix.StudioPro.ExtensionsAPI.UI.UIExtensionBase, IInternalContextMenuExtension where TElement : IContextMenuStructure
{
    /// <summary>
    /// The type of the context menu structure that this extension handles.
    /// </summary>
    public Type StructureType => typeof(TElement);

    /// <summary>
    /// The element is cast directly, so passing a structure that is not a TElement throws
    /// InvalidCastException.
    /// </summary>
    IEnumerable<MenuViewModelBase> IInternalContextMenuExtension.GetContextMenusInternal(object element) =>
        GetContextMenus((TElement) element);

    /// <summary>
    /// Gets the list of menus to show on the context menu
    /// </summary>
    /// <param name="element">The structure (e.g. document or element) of the context of the menu extension.</param>
    public abstract IEnumerable<MenuViewModelBase> GetContextMenus(TElement element);
}
