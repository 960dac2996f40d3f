/*
 * Describes a microflow call as a model object for the service: its activity type, the called
 * microflow's return type and its error handling. Create reads a MicroflowCallAction and returns
 * either a model or a failure with a message. Equals and GetHashCode let models built from similar
 * calls compare equal. The JSON converters write the enums as names.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class MicroflowCallActionModel : MxObject<MicroflowCallActionModel>
    {
        /// <summary>
        /// These are the result types passed to ConvertToMxType when the called microflow's return
        /// type is converted in Create.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.Boolean,
            MxType.DateTime,
            MxType.Enumeration,
            MxType.NPE,
            MxType.NPEList,
            MxType.Number,
            MxType.PE,
            MxType.PEList,
            MxType.String,
            MxType.Void
        };

        public override ActivityType ActivityType { get; } = ActivityType.MicroflowCallAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ReturnType { get; set; } = MxType.String;

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public MicroflowCallActionModel()
        {
        }

        public MicroflowCallActionModel(MxType returnType, MarsErrorHandlingType errorHandlingType)
        {
            ReturnType = returnType;
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(MicroflowCallActionModel other)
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
                   ReturnType == other.ReturnType &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            // Hashes only the two fields. ActivityType is fixed for this class and Equals checks
            // everything hashed here, so equal models still share a hash.
            return GetHashCode((int) ReturnType, (int) ErrorHandlingType);
        }

        public static Result<MxObject> Create(MicroflowCallAction microflowCallAction)
        {
            // A call that does not use a return variable is recorded as Void, without looking at
            // the called microflow.
            var returnType = MxType.Void;
            if (microflowCallAction.UseReturnVariable)
            {
                // When the return value is used, the called microflow must be resolvable, its
                // return type must be known, and that type must convert. Each check returns its
                // own failure message.
                var calledMicroflow = microflowCallAction.MicroflowCall.Microflow;
                if (calledMicroflow == null)
                    return Result.Failure<MxObject>("called microflow is unknown");
                if (calledMicroflow.ReturnType == Common.DataType.Unknown)
                    return Result.Failure<MxObject>("called microflow return type is unknown");

                var dataTypeResult = calledMicroflow.ReturnType.ConvertToMxType(supportedObjectTypes, microflowCallAction);
                if (dataTypeResult.Failed)
                {
                    return Result.Failure<MxObject>(dataTypeResult.ErrorMessage);
                }

                returnType = dataTypeResult.Value;
            }

            var errorHandlingType = microflowCallAction.ErrorHandlingType.GetMarsErrorHandlingType();
            var actionModel = new MicroflowCallActionModel(returnType, errorHandlingType);
            return Result.Success<MxObject>(actionModel);
        }
    }
}
