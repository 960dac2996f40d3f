/*
 * Immutable pairing of an attribute reference and a sort direction, held by a document container;
 * OfflineObjectListValue exports each item as a name-and-direction pair.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.ListValues
{
    internal class ObjectListSortItem : DocumentObject<IDocumentObject>
    {
        public ObjectListSortItem(
            IDocumentObject container, 
            AttributeRef entityRef,
            SortDirection sortDirection
        ) : base(container)
        {
            AttributeRef = entityRef;
            SortDirection = sortDirection;
        }

        public AttributeRef AttributeRef { get; }

        public SortDirection SortDirection { get; }
    }
}
