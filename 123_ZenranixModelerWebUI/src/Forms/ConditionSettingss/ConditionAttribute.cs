/*
 * Groups the condition values of one attribute, keyed by value string. GetValue hands out one
 * ConditionValue per distinct string, and equality and hashing rest only on the attribute
 * identifier, so two instances for the same attribute count as equal whatever values they hold.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettingss
{
	internal class ConditionAttribute
	{
		private readonly DomainModels.AttributeIdentifier attributeId;
		private readonly Dictionary<string, ConditionValue> values;

		public ConditionAttribute(DomainModels.AttributeIdentifier attributeId)
		{
			this.attributeId = attributeId;
			values = new Dictionary<string, ConditionValue>();
		}

		public DomainModels.AttributeIdentifier AttributeId
		{
			get { return attributeId; }
		}

		public IEnumerable<ConditionValue> Values
		{
			get { return values.Values; }
		}

		/// <summary>
		/// Goes through GetOrCreate with a factory that builds a ConditionValue for the given
		/// string when no entry for that key is present.
		/// </summary>
		public ConditionValue GetValue(string value)
		{
			return values.GetOrCreate(value, () => new ConditionValue(value));
		}

		public bool Equals(ConditionAttribute other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return Equals(other.attributeId, attributeId);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// An exact type match is required, so an instance of a derived class never compares
			// equal to a ConditionAttribute.
			if (obj.GetType() != typeof (ConditionAttribute))
			{
				return false;
			}
			return Equals((ConditionAttribute) obj);
		}

		public override int GetHashCode()
		{
			return attributeId == null ? 0 : attributeId.GetHashCode();
		}
	}
}
