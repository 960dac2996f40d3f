/*
 * Models a retrieve over an association for the service by return type, association multiplicity
 * and error handling, and exposes these through IRetrieveByAssociationAction. Create converts the
 * retrieved variable's data type, then resolves the association from the source. It maps the
 * association's type and owner to a multiplicity, stopping at the first failure with a message.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class RetrieveByAssociationActionModel : MxObject<RetrieveByAssociationActionModel>, IRetrieveByAssociationAction
    {
        /// <summary>
        /// These are the result types passed to ConvertToMxType: single objects and object lists
        /// only.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.NPE,
            MxType.NPEList,
            MxType.PE,
            MxType.PEList,
        };

        public override ActivityType ActivityType { get; } = ActivityType.RetrieveByAssociationAction;

        /// <summary>
        /// These defaults matter only for instances made with the parameterless constructor. Create
        /// always sets all three values.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MultiplicityType Multiplicity { get; set; } = MultiplicityType.OneToMany;

        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ReturnType { get; set; } = MxType.PEList;

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public RetrieveByAssociationActionModel()
        {
        }

        public RetrieveByAssociationActionModel(MxType returnType, MultiplicityType multiplicity, MarsErrorHandlingType errorHandlingType)
        {
            ReturnType = returnType;
            Multiplicity = multiplicity;
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(RetrieveByAssociationActionModel other)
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
                   Multiplicity == other.Multiplicity &&
                   ReturnType == other.ReturnType &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            return GetHashCode((int) Multiplicity, (int) ReturnType, (int) ErrorHandlingType);
        }

        public static Result<MxObject> Create(RetrieveAction retrieveAction,
                                              AssociationRetrieveSource associationRetrieveSource)
        {
            // The type conversion runs first, so when both the type and the association are bad,
            // the type's error message is the one returned.
            var dataTypeResult =
                retrieveAction.VariableDataType.ConvertToMxType(supportedObjectTypes, retrieveAction);

            if (dataTypeResult.Failed)
            {
                return Result.Failure<MxObject>(dataTypeResult.ErrorMessage);
            }

            // The id is resolved in the context of the retrieve action. An unresolved id gives the
            // fixed message "Association is null".
            var association = associationRetrieveSource.AssociationId.Resolve(retrieveAction);
            if (association == null)
            {
                return Result.Failure<MxObject>("Association is null");
            }

            // The multiplicity is taken from both the association's type and its owner setting.
            var multiplicity = association.Type.GetMultiplicityType(association.Owner);
            var errorHandlingType = retrieveAction.ErrorHandlingType.GetMarsErrorHandlingType();
            var actionModel = new RetrieveByAssociationActionModel(dataTypeResult.Value, multiplicity, errorHandlingType);
            return Result.Success<MxObject>(actionModel);
        }
    }
}
