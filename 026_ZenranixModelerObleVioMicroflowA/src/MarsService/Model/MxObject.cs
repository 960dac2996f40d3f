/*
 * Base types for the activity models, and the item wrapper that carries them. MxObject exposes
 * activity type and id, both kept out of JSON. MxObject<T> adds value equality: it checks the
 * exact runtime type, then delegates to the virtual typed Equals, which subclasses override to
 * compare their settings. MxObjectItem compares items by activity type and wrapped value, ignoring
 * the id.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Storage;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public abstract class MxObject : IMxObject
    {
        [JsonIgnore] public abstract ActivityType ActivityType { get; }

        [JsonIgnore] public string Id { get; set; }
    }

    public abstract class MxObject<T> : MxObject, IEquatable<T> where T : MxObject
    {
        public virtual bool Equals(T other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Default for a subclass with no settings: the same activity type means equal.
            return ActivityType == other.ActivityType;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact runtime types must match, so instances of different model classes are never
            // equal.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((T) obj);
        }

        public override int GetHashCode() => (int) ActivityType;

        /// <summary>
        /// Folds props left to right onto a seed of the activity type, each step computing (current
        /// * 379) ^ p without overflow checks. Example: with an activity value of 3 and props (1,
        /// 0), 3 * 379 = 1137 and 1137 ^ 1 = 1136; then 1136 * 379 = 430544 and 430544 ^ 0 =
        /// 430544.
        /// </summary>
        protected int GetHashCode(params int[] props) =>
            props.Aggregate((int) ActivityType,
                (current, p) => unchecked(current * 379 ^ p));
    }

    [JsonConverter(typeof(JsonMxObjectItemConverter))]
    public class MxObjectItem : IEquatable<MxObjectItem>
    {
        [JsonProperty("id")] public string Id { get; set; }

        [JsonProperty("object")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ActivityType ActivityType { get; set; }

        [JsonProperty("properties")] public IMxObject Value { get; set; }

        /// <summary>
        /// Rejects null because the activity type and id are read from the object.
        /// </summary>
        public MxObjectItem(IMxObject @object)
        {
            if (@object == null)
            {
                throw new ArgumentNullException(nameof(@object));
            }

            ActivityType = @object.ActivityType;
            Id = @object.Id;
            Value = @object;
        }

        public bool Equals(MxObjectItem other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Static object.Equals handles a null Value on either side before calling the value's
            // own Equals.
            return ActivityType == other.ActivityType && Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((MxObjectItem) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((int) ActivityType * 397) ^ (Value != null ? Value.GetHashCode() : 0);
            }
        }
    }
}
