/*
 * Storage model class for an enumeration data type, keeping the enumeration identifier in an
 * UndoAware field. ToDataType builds DataType.FromEnumerationId from it, and CollectUsages reports
 * it as an "Enumeration" usage. Null is rejected in the constructor and the setter, so
 * EnumerationId is never null.
 */
using System;

using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "EnumerationType", SdkName = "DataTypes$EnumerationType")]
    public sealed class EnumerationType : DataTypeStorage, IHasUsages
    {
        private readonly UndoAware<EnumerationIdentifier> _enumerationId;

        public override DataType ToDataType()
        {
            return DataType.FromEnumerationId(EnumerationId);
        }

        public EnumerationType(IDocumentObject container, [NotNull] EnumerationIdentifier enumerationId) : base(container)
        {
            if (enumerationId == null)
            {
                throw new ArgumentNullException("enumerationId");
            }
            _enumerationId = new UndoAware<EnumerationIdentifier>(this, enumerationId, false);
        }

        /// <summary>
        /// Marked UsedImplicitly, this constructor passes the fixed identifier "Dummy.Enumeration",
        /// so the public constructor's null check succeeds for objects created with only a
        /// container.
        /// </summary>
        [UsedImplicitly]
        private EnumerationType(IDocumentObject container) : this(container, EnumerationIdentifier.FromString("Dummy.Enumeration"))
        {
        }

        [ModelProperty(Container = "Enumeration", Retention = RetentionType.Full, SdkName = "enumeration", IsPublic = true)]
        public EnumerationIdentifier EnumerationId
        {
            get
            {
                return _enumerationId.Value;
            }

            set
            {
                if (value == null)
                {
                    // Rejecting null here keeps the invariant after construction.
                    throw new ArgumentNullException("value");
                }
                _enumerationId.Value = value;
            }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Registers exactly one usage, which points at the referenced enumeration.
            addUsage(this, EnumerationId, "Enumeration", null, null, true, false);
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
