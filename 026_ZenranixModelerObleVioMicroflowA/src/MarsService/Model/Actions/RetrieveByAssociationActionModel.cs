/*
 * Describes a retrieve-over-association action as a MARS model object made of return type,
 * association multiplicity and error handling. Create first converts the action's variable type
 * into one of four supported MxTypes, then resolves the association to derive its multiplicity.
 * Either step can fail, and each failure is returned as a failure result with a message. Equals
 * and GetHashCode compare by the three values.
 */
#region Using directives

using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion Using directives

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class RetrieveByAssociationActionModel
        : MxObject<RetrieveByAssociationActionModel>, IRetrieveByAssociationAction
    {
        /// <summary>
        /// The only MxTypes the return type may convert to: single or list forms of NPE and PE.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.NPE,
            MxType.NPEList,
            MxType.PE,
            MxType.PEList
        };

        public override ActivityType ActivityType { get; } = ActivityType.RetrieveByAssociationAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MultiplicityType Multiplicity { get; set; } = MultiplicityType.OneToMany;

        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ReturnType { get; set; } = MxType.PEList;

        public RetrieveByAssociationActionModel()
        {
        }

        public RetrieveByAssociationActionModel(
            MxType returnType,
            MultiplicityType multiplicity,
            MarsErrorHandlingType errorHandlingType)
        {
            ReturnType = returnType;
            Multiplicity = multiplicity;
            ErrorHandlingType = errorHandlingType;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(RetrieveByAssociationActionModel other)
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
                   && Multiplicity == other.Multiplicity
                   && ReturnType == other.ReturnType
                   && ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            // Combines the three values; ActivityType is constant for this class and is left out.
            var hashCode = GetHashCode(
                (int)Multiplicity,
                (int)ReturnType,
                (int)ErrorHandlingType);

            return hashCode;
        }

        public static Utility.Result<MxObject> Create(
            RetrieveAction retrieveAction,
            AssociationRetrieveSource associationRetrieveSource)
        {
            // The type conversion runs first, so if both it and the association lookup would fail,
            // the conversion's message is the one returned.
            var returnTypeResult = retrieveAction.VariableDataType.ConvertToMxType(
                supportedObjectTypes,
                retrieveAction);
            if (returnTypeResult.Failed)
            {
                return Utility.Result.Failure<MxObject>(returnTypeResult.ErrorMessage);
            }

            // Resolves the stored identifier in the context of the action; a null result becomes a
            // failure with a fixed message.
            var association = IdentifierUtil.Resolve(associationRetrieveSource.AssociationId, retrieveAction);
            if (association == null)
            {
                return Utility.Result.Failure<MxObject>("Association is null");
            }

            var returnType = returnTypeResult.Value;
            // Multiplicity depends on both the association's type and its owner.
            var multiplicity = MicroflowObjectsExtensions.GetMultiplicityType(association.Type, association.Owner);
            var errorHandlingType = retrieveAction.ErrorHandlingType.GetMarsErrorHandlingType();
            return Utility.Result.Success<MxObject>(
                new RetrieveByAssociationActionModel(returnType, multiplicity, errorHandlingType));
        }
    }
}
