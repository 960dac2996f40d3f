/*
 * Describes a place to suggest an action where an outgoing flow from OriginObject is missing.
 * Scope variables are computed on each read, using the error-handler scope when the missing flow
 * is an error handler. Equality and the hash code combine the origin and the missing flow, so two
 * separately created points for the same spot match as dictionary keys, such as in the
 * point-to-flow mappings.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public class GhostSuggestionPoint : ISuggestionPoint
    {
        public IMicroflowObject OriginObject { get; }

        /// <summary>
        /// Recomputed on every access rather than stored.
        /// </summary>
        public IReadOnlyList<Variable> ScopeVariables => GetScopeVariables();

        private IReadOnlyList<Variable> GetScopeVariables()
        {
            return MissingMicroflowObjectFlow.IsErrorHandler 
                ? ScopeAlgorithm.CalculateOutgoingErrorHandlerScope(OriginObject) 
                : ScopeAlgorithm.CalculateOutgoingScopeVariables(OriginObject);
        }

        public MissingMicroflowObjectFlow MissingMicroflowObjectFlow { get; }

        public GhostSuggestionPoint(IMicroflowObject originObject, MissingMicroflowObjectFlow missingMicroflowObjectFlow)
        {
            MissingMicroflowObjectFlow = missingMicroflowObjectFlow;
            OriginObject = originObject;
        }

        public T InsertMicroflowObject<T>(Location suggestionPointLocation) where T : MicroflowObject
        {
            // Inserts into the container two levels above the origin object, at the given
            // location.
            return OriginObject.Container.Container.InsertMicroflowObject<T>(suggestionPointLocation);
        }

        /// <summary>
        /// Two points are equal when their OriginObject and MissingMicroflowObjectFlow are equal.
        /// </summary>
        protected bool Equals(GhostSuggestionPoint other)
        {
            return Equals(OriginObject, other.OriginObject) && Equals(MissingMicroflowObjectFlow, other.MissingMicroflowObjectFlow);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so an instance of a subclass never equals a
            // GhostSuggestionPoint.
            if (obj.GetType() != GetType()) return false;
            return Equals((GhostSuggestionPoint)obj);
        }

        public override int GetHashCode()
        {
            // A null origin contributes 0 to the hash.
            return HashUtil.Combine(OriginObject != null ? OriginObject.GetHashCode() : 0, MissingMicroflowObjectFlow.GetHashCode());
        }

    }
}
