/*
 * Business-event enumeration whose items form an ordered list, changed through AddItem, RemoveItem
 * or InsertItem at a given index.
 */
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents
{
    public interface IAttributeEnumeration: IElement, IStructure
    {
        IReadOnlyList<IAttributeEnumerationItem> GetItems();
        void AddItem(IAttributeEnumerationItem item);
        void RemoveItem(IAttributeEnumerationItem item);
        void InsertItem(int index, IAttributeEnumerationItem item);
    }
}
