/*
 * Models a database retrieve for the service as a few coarse features: the range, whether an XPath
 * constraint exists, whether any sort items exist, and the error handling. Create derives these
 * from the action and its database source and always succeeds. Equals compares them together with
 * the activity type.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class RetrieveActionModel : MxObject<RetrieveActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.RetrieveAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public RangeType Range { get; set; }
        /// <summary>
        /// True when the source has an XPath constraint. The constraint itself is not kept.
        /// </summary>
        public bool Constrained { get; set; }
        /// <summary>
        /// True when at least one sort item exists. The number and order of sort items are not
        /// kept.
        /// </summary>
        public bool Sorted { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public RetrieveActionModel()
        {
        }

        public RetrieveActionModel(RangeType range, bool constrained, bool sorted, MarsErrorHandlingType errorHandlingType)
        {
            Range = range;
            Constrained = constrained;
            Sorted = sorted;
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(RetrieveActionModel other)
        {
            if (other == null) // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ActivityType == other.ActivityType &&
                   Range == other.Range &&
                   Constrained == other.Constrained &&
                   Sorted == other.Sorted &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            // bool.GetHashCode yields 1 for true and 0 for false, so both flags enter the
            // combination as ints.
            return GetHashCode((int) Range, 
                Constrained.GetHashCode(), // prevent compiler conversion warnings 
                Sorted.GetHashCode(),  // prevent compiler conversion warnings
                (int) ErrorHandlingType);
        }

        public static Result<MxObject> Create(RetrieveAction retrieveAction,
                                              DatabaseRetrieveSource databaseRetrieveSource)
        {
            var rangeType = databaseRetrieveSource.Range.GetMxRange();
            var constrained = databaseRetrieveSource.XPathConstraint != null;
            // For example, a source with two sort items and no constraint gives sorted true and
            // constrained false.
            var sorted = databaseRetrieveSource.SortItemList.Items.Any();
            var errorHandlingType = retrieveAction.ErrorHandlingType.GetMarsErrorHandlingType();
            var actionModel = new RetrieveActionModel(rangeType, constrained, sorted, errorHandlingType);
            return Result.Success<MxObject>(actionModel);
        }

    }
}
