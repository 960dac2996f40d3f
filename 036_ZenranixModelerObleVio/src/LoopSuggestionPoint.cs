/*
 * Represents a suggestion point inside a looped activity. Its scope is the activity's own scope
 * variables plus the loop variable when one can be created, rebuilt as a new list on each read.
 * New objects are inserted into the looped activity itself. Two points are equal when they wrap
 * the same activity, with a null activity hashing as 0.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio
{
    public class LoopSuggestionPoint : ISuggestionPoint
    {
        private readonly LoopedActivity loopedActivity;
        public LoopSuggestionPoint(LoopedActivity loopedActivity)
        {
            this.loopedActivity = loopedActivity;
        }

        public IMicroflowObject OriginObject => loopedActivity;

        public IReadOnlyList<Variable> ScopeVariables => GetScopeVariables();

        private List<Variable> GetScopeVariables()
        {
            // Copying into a new list keeps the added loop variable out of the activity's own
            // collection.
            var variables = loopedActivity.ScopeVariables.ToList();
            var loopVariable = loopedActivity.CreateLoopVariable();
            // When no loop variable can be created, the scope is just the activity's variables.
            if (loopVariable != null)
            {
                variables.Add(loopVariable);
            }

            return variables;
        }

        public T InsertMicroflowObject<T>(Location suggestionPointLocation) where T : MicroflowObject
        {
            return loopedActivity.InsertMicroflowObject<T>((Point)suggestionPointLocation);
        }

        #region Equality

        protected bool Equals(LoopSuggestionPoint other)
        {
            return Equals(loopedActivity, other.loopedActivity);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so derived types never compare equal.
            if (obj.GetType() != GetType()) return false;
            return Equals((LoopSuggestionPoint)obj);
        }

        public override int GetHashCode()
        {
            return loopedActivity?.GetHashCode() ?? 0;
        }

        #endregion
    }
}
