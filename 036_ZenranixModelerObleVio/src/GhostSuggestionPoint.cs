/*
 * Represents a suggestion point at a missing outgoing flow of an existing microflow object. Scope
 * variables are recalculated from the origin object on each read, using error-handler scope when
 * the missing flow is an error handler. New objects are inserted into the container two levels
 * above the origin. Equality and hashing use the origin object and the missing flow, so separate
 * instances for the same spot match as dictionary keys, as in the caller's suggestion maps.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio
{
    public class GhostSuggestionPoint : ISuggestionPoint
    {
        public IMicroflowObject OriginObject { get; }

        /// <summary>
        /// Recomputed on every access; nothing is cached.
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
            // Objects are placed two container levels up from the origin, at the given location
            // converted to a point.
            var collection = OriginObject.Container.Container;
            return collection.InsertMicroflowObject<T>((Point)suggestionPointLocation);
        }

        protected bool Equals(GhostSuggestionPoint other)
        {
            // Two ghost points are equal when their origin objects and missing flows are equal.
            return Equals(OriginObject, other.OriginObject) && Equals(MissingMicroflowObjectFlow, other.MissingMicroflowObjectFlow);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so instances of derived types are never equal to
            // this type.
            if (obj.GetType() != GetType()) return false;
            return Equals((GhostSuggestionPoint)obj);
        }

        public override int GetHashCode()
        {
            // A null origin hashes as 0, matching the null-tolerant equality above.
            return HashUtil.Combine(OriginObject != null ? OriginObject.GetHashCode() : 0, MissingMicroflowObjectFlow.GetHashCode());
        }
    }
}
