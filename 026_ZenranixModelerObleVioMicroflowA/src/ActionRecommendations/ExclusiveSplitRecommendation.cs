/*
 * Recommends a decision driven by a given expression. Apply inserts an exclusive split, attaches
 * an expression condition and sets its caption. MakeGeneric folds it into an "Other decision"
 * entry.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class ExclusiveSplitRecommendation : MicroflowObjectRecommendation<ExclusiveSplit>
    {
        private readonly string caption;
        private readonly MicroflowExpression microflowExpression;

        public ExclusiveSplitRecommendation(MicroflowExpression microflowExpression, string caption = null)
        {
            this.microflowExpression = microflowExpression;
            this.caption = caption;
        }

        /// <summary>
        /// Falls back to the expression's text when no caption was passed.
        /// </summary>
        public override string Description => caption ?? microflowExpression.ToString();

        /// <summary>
        /// Uses ToTopNWithGeneric with a maximum size of 5, which makes
        /// AlwaysHasGenericRecommendation true for this group.
        /// </summary>
        public override RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties(RecommendationTruncationMode.ToTopNWithGeneric,
                maximumSize: 5);

        public override string RecommendationGroup => "Add a decision";

        protected override bool NeedsUserInput => false;

        protected override bool ConfigureInsertedObject(ExclusiveSplit insertedObject)
        {
            insertedObject.SplitCondition = new ExpressionSplitCondition(insertedObject)
            {
                Expression = microflowExpression
            };
            // The caption reuses Description, so an uncaptioned recommendation labels the split
            // with its expression text.
            insertedObject.Caption = Description;

            // NeedsUserInput is false here, so the inserted split is reported as complete.
            return NeedsUserInput;
        }

        public override MicroflowRecommendation MakeGeneric()
        {
            return new FoldedExclusiveSplitRecommendation(this);
        }
    }
}
