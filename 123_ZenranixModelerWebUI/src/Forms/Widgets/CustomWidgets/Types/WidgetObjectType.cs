/*
 * Holds an ordered list of WidgetPropertyType children. The owner adds and removes entries through
 * AddPropertyType and RemovePropertyType, other code reads them through a read-only view, and the
 * SDK interface gets a ModelSdkList built over the same storage property. IsEqualTo compares two
 * object types entry by entry, in order.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
    [ModelClass("CustomWidgets", "WidgetObjectType", SdkName = "CustomWidgets$WidgetObjectType")]
    public sealed class WidgetObjectType : DocumentObject<IDocumentObject>, IWidgetObjectType
    {
        private readonly IList<WidgetPropertyType> propertyTypes;

        /// <summary>
        /// Builds a new read-only wrapper on each read.
        /// </summary>
        public ReadOnlyList<WidgetPropertyType> PropertyTypes => propertyTypes.ReadOnly();

        internal void AddPropertyType(WidgetPropertyType propertyType)
        {
            propertyTypes.Add(propertyType);
        }

        /// <summary>
        /// A new ModelSdkList is made on every access from PropertyTypesStorage and this object.
        /// </summary>
        IList<IWidgetPropertyType> IWidgetObjectType.PropertyTypes
        {
            get
            {
                return new ModelSdkList<IWidgetPropertyType, WidgetPropertyType, WidgetObjectType>(
                    this.PropertyTypesStorage,
                    this
                );
            }
        }

        /// <summary>
        /// Order matters: lists [A, B] and [B, A] are unequal even when the entries match in pairs.
        /// The propertyType comparer compares each pair deeply, value types included.
        /// </summary>
        internal bool IsEqualTo(WidgetObjectType that)
        {
            return this.PropertyTypes.SequenceEqual(that.PropertyTypes, WidgetTypeComparers.propertyType);
        }

        /// <summary>
        /// List.Remove drops only the first matching entry; an entry that is not in the list leaves
        /// it unchanged.
        /// </summary>
        public void RemovePropertyType(WidgetPropertyType type)
        {
            propertyTypes.Remove(type);
        }

        public WidgetObjectType(IDocumentObject container) : base(container)
        {
            this.propertyTypes = new List<WidgetPropertyType>();
        }

        /// <summary>
        /// Private, so other code can reach the raw list only through the members above.
        /// </summary>
        [ModelProperty("PropertyTypes", SdkName = "propertyTypes")]
        private IList<WidgetPropertyType> PropertyTypesStorage
        {
            get { return this.propertyTypes; }
        }
    }
}
