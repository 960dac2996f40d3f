/*
 * Describes a database retrieve action as a MARS model object made of range, whether an XPath
 * constraint exists, whether any sorting is set, and error handling. Create derives these values
 * from a modeler RetrieveAction and its database source and always succeeds. Equals and
 * GetHashCode compare by these values, and the enums are serialized by name.
 */
#region Using directives

using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Microflows.Actions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion Using directives

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class RetrieveActionModel : MxObject<RetrieveActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.RetrieveAction;

        public RetrieveActionModel()
        {
        }

        public RetrieveActionModel(
            RangeType range,
            bool constrained,
            bool sorted,
            MarsErrorHandlingType errorHandlingType)
        {
            Range = range;
            Constrained = constrained;
            Sorted = sorted;
            ErrorHandlingType = errorHandlingType;
        }

        /// <summary>
        /// StringEnumConverter writes this enum to JSON as its name rather than its numeric value.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public RangeType Range { get; set; }

        public bool Constrained { get; set; }

        public bool Sorted { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }  

        /// <summary>
        /// A null argument gives false and the same reference gives true; otherwise ActivityType
        /// and all four properties must match.
        /// </summary>
        public override bool Equals(
            RetrieveActionModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ActivityType == other.ActivityType
                   && Range == other.Range
                   && Constrained == other.Constrained
                   && Sorted == other.Sorted
                   && ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            // ActivityType is left out of the hash; it is fixed for this class, so equal objects
            // still hash alike.
            var hashCode = GetHashCode(
                (int)Range,
                Constrained.GetHashCode(),
                Sorted.GetHashCode(),
                (int)ErrorHandlingType);

            return hashCode;
        }

        public static Utility.Result<MxObject> Create(
            RetrieveAction retrieveAction,
            DatabaseRetrieveSource databaseRetrieveSource)
        {
            var range = databaseRetrieveSource.Range.GetMxRange();
            // Only the presence of a constraint is recorded, not its text.
            var constrained = databaseRetrieveSource.XPathConstraint != null;
            // True as soon as the sort list has one item. For example, no XPath and two sort items
            // give Constrained false and Sorted true.
            var sorted = databaseRetrieveSource.SortItemList.Items.Any();
            var errorHandlingType = retrieveAction.ErrorHandlingType.GetMarsErrorHandlingType();
            // No path here returns a failure.
            return Utility.Result.Success<MxObject>(
                new RetrieveActionModel(
                    range,
                    constrained,
                    sorted,
                    errorHandlingType));
        }
    }
}
