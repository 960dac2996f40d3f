/*
 * Holds the list of enumeration items that one MessageAttribute can define, and exposes that list
 * as a stored model property.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;

namespace Zenranix.Modeler.BusinessEvents.Model
{
    [ModelClass("BusinessEvents", "AttributeEnumeration", SdkName = "BusinessEvents$AttributeEnumeration")]
    public sealed class AttributeEnumeration : DocumentObject<MessageAttribute>
    {
        #region Fields
        readonly UndoAwareList<AttributeEnumerationItem> items;
        #endregion

        #region Construction
        public AttributeEnumeration(MessageAttribute container) : base(container)
        {

            // The list is built with this enumeration passed in, as every wrapper in these model
            // classes is; Items hands out this same list instance on every call.
            items = new UndoAwareList<AttributeEnumerationItem>(this);
        }
        #endregion

        #region Properties
        [ModelProperty("Items", RetentionType.Document, SdkName = "items")]
        public IList<AttributeEnumerationItem> Items
        {
            get { return items; }
        }
        #endregion
    }
}
