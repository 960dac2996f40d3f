/*
 * Root of all recommendations. Each one supplies a label, a group, an Apply that changes the
 * microflow and a folded generic form. By default a recommendation needs user input and uses
 * default group properties.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public abstract class MicroflowRecommendation
    {
        public abstract string Description { get; }

        public abstract string RecommendationGroup { get; }

        protected virtual bool NeedsUserInput => true;

        public virtual RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties();

        public abstract MicroflowRecommendationApplyResult Apply(ISuggestionPointView suggestionPointView);
        public abstract MicroflowRecommendation MakeGeneric();
    }
}
