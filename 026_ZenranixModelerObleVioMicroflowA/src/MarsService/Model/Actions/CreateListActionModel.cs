/*
 * Models a create-list activity by the kind of list it creates and its error handling. Create
 * rejects an action whose variable data type is unknown. It then converts that type to an MxType,
 * limited to the two list kinds, and forwards the message of a failed conversion. On success the
 * model is made from the converted kind and the mapped error handling.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class CreateListActionModel : MxObject<CreateListActionModel>
    {
        /// <summary>
        /// The list kinds this activity accepts, handed to ConvertToMxType; a static array shared
        /// by all instances.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.NPEList,
            MxType.PEList,
        };
        
        public override ActivityType ActivityType { get; } = ActivityType.CreateListAction;

        /// <summary>
        /// PEList unless a constructor or setter supplies another kind.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ObjectType { get; set; } = MxType.PEList;

        public CreateListActionModel()
        {
        }

        public CreateListActionModel(MxType objectType, MarsErrorHandlingType errorHandlingType)
        {
            ObjectType = objectType;
            ErrorHandlingType = errorHandlingType;
        }
        
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(CreateListActionModel other)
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
                   ObjectType == other.ObjectType &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }
        
        /// <summary>
        /// Seeded with the activity type by the base helper, then mixed with list kind and error
        /// handling.
        /// </summary>
        public override int GetHashCode() 
            => GetHashCode((int) ObjectType, (int) ErrorHandlingType);

        public static Result<MxObject> Create(CreateListAction createListAction)
        {
            // Checked before conversion, so an unknown type fails with its own message.
            if (createListAction.VariableDataType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("variable data type is unknown");
            }

            Result<MxType> mxTypeResult = createListAction.VariableDataType.ConvertToMxType(supportedObjectTypes, createListAction);

            if (mxTypeResult.Failed)
            {
                // Only the message is kept; the failure is rewrapped as Result<MxObject>.
                return Result.Failure<MxObject>(mxTypeResult.ErrorMessage);
            }

            MarsErrorHandlingType errorHandlingType =
                createListAction.ErrorHandlingType.GetMarsErrorHandlingType();
            return Result.Success((MxObject) new CreateListActionModel(mxTypeResult.Value, errorHandlingType));
        }
    }
}
