/*
 * Describes an aggregate-list activity by its aggregate function and error handling, built from a
 * modeler AggregateAction by the static Create factory. Equality compares activity type, function
 * and error handling. The hash mixes function and error handling into a seed taken from the
 * activity type.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class AggregateListActionModel : MxObject<AggregateListActionModel>
    {
        public AggregateListActionModel()
        {
        }

        public AggregateListActionModel(
            AggregateFunctionType aggregateFunctionType,
            MarsErrorHandlingType errorHandlingType)
        {
            AggregateFunction = aggregateFunctionType;
            ErrorHandlingType = errorHandlingType;
        }

        public override ActivityType ActivityType => ActivityType.AggregateListAction;
        
        /// <summary>
        /// Serialized as the enum member name rather than its number; an instance made with the
        /// parameterless constructor starts at Count.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public AggregateFunctionType AggregateFunction { get; set; }  = AggregateFunctionType.Count;
        
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; } 

        public override bool Equals(AggregateListActionModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ActivityType == other.ActivityType &&
                   AggregateFunction == other.AggregateFunction &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }
        
        /// <summary>
        /// ActivityType is not passed as a prop, but the base helper still uses it as the seed, so
        /// it is part of the hash.
        /// </summary>
        public override int GetHashCode() 
            => GetHashCode((int) AggregateFunction, (int) ErrorHandlingType);

        /// <summary>
        /// Both enums are only converted from the action, so this returns a success on every path.
        /// </summary>
        public static Result<MxObject> Create(Zenranix.Modeler.Microflows.Actions.AggregateAction aggregateAction)
        {
            AggregateFunctionType aggregateFunctionType = aggregateAction.AggregateFunction.GetAggregateFunctionType();
            var errorHandlingType = aggregateAction.ErrorHandlingType.GetMarsErrorHandlingType();
            return Result.Success((MxObject)new AggregateListActionModel(aggregateFunctionType, errorHandlingType));
        }
    }
}
