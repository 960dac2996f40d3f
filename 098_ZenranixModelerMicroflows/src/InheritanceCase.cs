/*
 * Represents a sequence-flow case that matches on an entity identifier, which may be absent.
 * Equality and hashing rest on that identifier alone. CollectUsages hands the identifier to a
 * caller-supplied callback under the property name Value.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "InheritanceCase", SdkName = "Microflows$InheritanceCase")]
    public sealed class InheritanceCase : CaseValue, IHasUsages, IStorageObject
    {
        private EntityIdentifier valueId;

        public override string ToString()
        {
            return ValueId.Apply(v => v.ToString(), "(empty)");
        }

        private bool Equals(InheritanceCase other)
        {
            // object.Equals treats two null identifiers as equal, so two cases with no value
            // compare equal.
            return object.Equals(ValueId, other.ValueId);
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requiring the exact runtime type guarantees that the cast below succeeds.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((InheritanceCase)obj);
        }

        public override int GetHashCode()
        {
            // A missing identifier hashes to 0, which agrees with Equals treating two null
            // identifiers as equal.
            if (ValueId!=null)
                return ValueId.GetHashCode();
            else
                return 0;
        }

        /// <summary>
        /// The explicit interface member forwards to the public CollectUsages, so both routes
        /// report the same usage.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            CollectUsages(addUsage);
        }

        public InheritanceCase(SequenceFlow container, EntityIdentifier valueId)
            : base(container)
        {
            this.valueId = valueId;
        }
        /// <summary>
        /// Chains to the public constructor with a null identifier, so the case starts with no
        /// value.
        /// </summary>
        [UsedImplicitly]
        private InheritanceCase(SequenceFlow container)
            : this(container, null)
        {}

		[ModelProperty("Value", RetentionType.Stored, Optional = true, SdkName = "value")]
		public EntityIdentifier ValueId
		{
			get
			{
                return this.valueId;
			}
			private set
			{
                this.valueId = value;
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ValueId, "Value", null, null, true, false);
		}

		public override string GetHelpPageName()
        {
			return "sequence-flow";
		}
        
    }
}
