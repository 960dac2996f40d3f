/*
 * A suggestion point on an existing sequence flow. Its origin is the flow's origin, its variables
 * come from the scope at the flow's destination, and inserting an object is handed to the flow.
 * Equality and hash code depend only on the wrapped flow, so two points built from the same flow
 * match as dictionary keys.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public class SequenceFlowSuggestionPoint : ISuggestionPoint
    {
        public SequenceFlowSuggestionPoint(Microflows.SequenceFlow sequenceFlow)
        {
            SequenceFlow = sequenceFlow;
        }

        public IMicroflowObject OriginObject => SequenceFlow.Origin;
        public IReadOnlyList<Variable> ScopeVariables => SequenceFlow.Destination.ScopeVariables;

        public Microflows.SequenceFlow SequenceFlow { get; }

        /// <summary>
        /// The location argument is not used; placement is left to
        /// SequenceFlow.InsertMicroflowObject.
        /// </summary>
        public T InsertMicroflowObject<T>(Location suggestionPointLocation)
            where T : MicroflowObject => SequenceFlow.InsertMicroflowObject<T>();

        protected bool Equals(SequenceFlowSuggestionPoint other) => Equals(SequenceFlow, other.SequenceFlow);

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact type check means a subclass instance never equals this type, which keeps
            // Equals symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SequenceFlowSuggestionPoint) obj);
        }

        /// <summary>
        /// A null flow hashes to 0, which matches Equals treating two null flows as equal.
        /// </summary>
        public override int GetHashCode() => SequenceFlow?.GetHashCode() ?? 0;
    }
}
