/*
 * Marks a spot inside a looped activity where a microflow object can be suggested, with the loop
 * itself as the origin. Insertion is handed to the loop. Equality and hash code depend only on the
 * wrapped loop, so points built for the same loop match as dictionary keys.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public class LoopSuggestionPoint : ISuggestionPoint
    {
        private readonly LoopedActivity loopedActivity;

        public LoopSuggestionPoint(LoopedActivity loopedActivity)
        {
            this.loopedActivity = loopedActivity;
        }

        public IMicroflowObject OriginObject => loopedActivity;
        /// <summary>
        /// Rebuilt on each read, so every access returns a new list.
        /// </summary>
        public IReadOnlyList<Variable> ScopeVariables => GetScopeVariables();

        private List<Variable> GetScopeVariables()
        {
            var variables = loopedActivity.ScopeVariables.ToList();

            // The loop variable is added only when the loop source is an iterable list and
            // CreateLoopVariable returns a Variable; otherwise the loop's own scope variables are
            // returned unchanged.
            if (loopedActivity.LoopSource is IterableList iterableList && iterableList.CreateLoopVariable() is Variable variable)
            {
                variables.Add(variable);
            }

            return variables;
        }

        public T InsertMicroflowObject<T>(Location suggestionPointLocation) where T : MicroflowObject
        {
            return loopedActivity.InsertMicroflowObject<T>(suggestionPointLocation);
        }

        protected bool Equals(LoopSuggestionPoint other)
        {
            return object.Equals(loopedActivity, other.loopedActivity);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((LoopSuggestionPoint) obj);
        }

        public override int GetHashCode()
        {
            return loopedActivity?.GetHashCode() ?? 0;
        }
    }
}
