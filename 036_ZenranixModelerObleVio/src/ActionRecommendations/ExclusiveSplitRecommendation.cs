/*
 * Recommends adding a decision that branches on a given expression. The base Apply inserts the
 * split, and ConfigureInsertedObject attaches an expression split condition holding that
 * expression and sets the caption. The group uses ToTopNWithGeneric with a maximum size of 5.
 * MakeGeneric supplies the "Other decision" entry.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ExclusiveSplitRecommendation : MicroflowObjectRecommendation<ExclusiveSplit>
    {
        private readonly MicroflowExpression microflowExpression;
        private readonly String caption;


        public ExclusiveSplitRecommendation(MicroflowExpression microflowExpression, String caption = null)
        {
            this.microflowExpression = microflowExpression;
            this.caption = caption;
        }


        /// <summary>
        /// A given caption wins. A null caption falls back to the expression's ToString, so the
        /// shown text then is the expression itself.
        /// </summary>
        public override String Description
            => this.caption == null ? this.microflowExpression.ToString() : this.caption;


        public override RecommendationGroupProperties GroupProperties
            => new RecommendationGroupProperties(RecommendationTruncationMode.ToTopNWithGeneric, 5);


        public override String RecommendationGroup
            => "Add a decision";

        protected override Boolean NeedsUserInput => false;


        protected override Boolean ConfigureInsertedObject(ExclusiveSplit insertedObject)
        {
            // The condition is created with the split as its owner and holds the expression passed
            // to the constructor.
            insertedObject.SplitCondition = new ExpressionSplitCondition(insertedObject)
            {
                Expression = this.microflowExpression
            };
            // Follows the same rule as Description, so the caption is the given caption or the
            // expression text.
            insertedObject.Caption = this.Description;
            // NeedsUserInput is false here, so Apply reports the decision as complete.
            return this.NeedsUserInput;
        }


        public override MicroflowRecommendation MakeGeneric()
            => new FoldedExclusiveSplitRecommendation(this);
    }
}
