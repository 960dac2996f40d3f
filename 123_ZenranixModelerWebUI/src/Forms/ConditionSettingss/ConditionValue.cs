/*
 * Holds a string value together with named ConditionFunction objects that are looked up or created
 * on demand. Equality and hashing depend only on the string, so two instances with the same value
 * but different functions count as equal.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettingss
{
    internal class ConditionValue
    {
        private readonly string value;
        private readonly Dictionary<string, ConditionFunction> functions;

        public ConditionValue(string value)
        {
            this.value = value;
            // Function names are dictionary keys, so each name maps to at most one function.
            functions = new Dictionary<string, ConditionFunction>();
        }

        public string Value
        {
            get { return value; }
        }

        public IEnumerable<ConditionFunction> Functions
        {
            get { return functions.Values; }
        }

        public ConditionFunction GetFunction(string name)
        {
            // Goes through GetOrCreate, passing a factory that builds a ConditionFunction for the
            // requested name.
            return functions.GetOrCreate(name, () => new ConditionFunction(name));
        }

        public bool Equals(ConditionValue other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Uses the static object.Equals, so two instances whose values are both null compare
            // equal.
            return Equals(other.value, value);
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
            // An exact type check, so an instance of a derived type never equals a ConditionValue.
            if (obj.GetType() != typeof (ConditionValue))
            {
                return false;
            }
            return Equals((ConditionValue) obj);
        }

        public override int GetHashCode()
        {
            // A null value hashes to 0, consistent with Equals treating two null values as equal.
            return value == null ? 0 : value.GetHashCode();
        }
    }
}
