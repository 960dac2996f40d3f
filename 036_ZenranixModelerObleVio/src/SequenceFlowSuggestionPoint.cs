/*
 * Places a suggestion on one sequence flow. Its origin comes from the flow's origin object and its
 * scope variables from the flow's destination. Inserting a new object is handed to the flow, and
 * the location argument is not used.
 */
using System;

namespace Zenranix.Modeler.ObleVio
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Microflows;

    public class SequenceFlowSuggestionPoint : ISuggestionPoint
    {
        public SequenceFlowSuggestionPoint(SequenceFlow sequenceFlow)
        {
            this.SequenceFlow = sequenceFlow;
        }

        public IMicroflowObject OriginObject => this.SequenceFlow.Origin;

        public IReadOnlyList<Variable> ScopeVariables => this.SequenceFlow.Destination.ScopeVariables;

        public T InsertMicroflowObject<T>(Location suggestionPointLocation) where T : MicroflowObject
        {
            return this.SequenceFlow.InsertMicroflowObject<T>();
        }

        protected bool Equals(SequenceFlowSuggestionPoint other)
        {
            return object.Equals(SequenceFlow, other.SequenceFlow);
        }

        /// <summary>
        /// Equality is by the wrapped SequenceFlow and requires the exact same runtime type, so
        /// ModelWalker's dictionary treats two points on one flow as the same key.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((SequenceFlowSuggestionPoint)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the flow to match Equals; a null flow hashes to 0.
            return (this.SequenceFlow != null ? this.SequenceFlow.GetHashCode() : 0);
        }

        public SequenceFlow SequenceFlow { get; }
    }
}
