/*
 * Defines the recommendation hierarchy. MicroflowRecommendation sets the contract: shown text,
 * group, Apply at a suggestion point, MakeGeneric for the folded form, and grouping properties.
 * MicroflowObjectRecommendation adds the type of object produced. Its generic subclass implements
 * Apply: it inserts a TMfObject at the suggestion point and lets ConfigureInsertedObject set it
 * up, both inside one UndoManager.Do call.
 */
using System;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public abstract class MicroflowRecommendation
    {
        public abstract String Description {get;}
        public abstract String RecommendationGroup {get;}

        public abstract MicroflowRecommendationApplyResult Apply(ISuggestionPointView suggestionPointView);



        /// <summary>
        /// Returns the entry that stands for this recommendation's whole group, such as an "Other
        /// ..." entry.
        /// </summary>
        public abstract MicroflowRecommendation MakeGeneric();

        /// <summary>
        /// Defaults to true; subclasses that fully configure their object override it with false.
        /// </summary>
        protected virtual Boolean NeedsUserInput => true;


        /// <summary>
        /// Default grouping is ToSingleGeneric with a maximum size of 5.
        /// </summary>
        public virtual RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties(RecommendationTruncationMode.ToSingleGeneric, 5);
    }

    public abstract class MicroflowObjectRecommendation : MicroflowRecommendation
    {
        public abstract Type MicroflowObjectType { get; }
    }

    public abstract class MicroflowObjectRecommendation<TMfObject> : MicroflowObjectRecommendation
        where TMfObject : MicroflowObject
    {
        public override String Description
            => Zenranix.Modeler.Utility.Description.Type(typeof(TMfObject));


        public override String RecommendationGroup
            => Zenranix.Modeler.Utility.Description.Type(typeof(TMfObject));


        public override Type MicroflowObjectType => typeof(TMfObject);


        protected virtual String GetUndoMessage()
            => "insert " + Zenranix.Modeler.Utility.Description.Type(typeof(TMfObject), true);


        private TMfObject InsertMicroflowObject(ISuggestionPointView suggestionPointView)
            => suggestionPointView.InsertMicroflowObject<TMfObject>();


        public override MicroflowRecommendation MakeGeneric()
            => new FoldedMicroflowRecommendation<TMfObject>(this);


        /// <summary>
        /// Insertion and configuration are passed together as one delegate to UndoManager.Do,
        /// registered on the suggestion point's origin object under GetUndoMessage.
        /// </summary>
        public override MicroflowRecommendationApplyResult Apply(ISuggestionPointView suggestionPointView)
        {
            // Captured locals set inside the delegate. If it never ran, the result would carry
            // null and false.
            TMfObject obj = null;
            var needsUserInput = false;
            Zenranix.Modeler.Undo.UndoManager.Do(
                suggestionPointView.SuggestionPoint.OriginObject, GetUndoMessage(), () =>
                {
                    obj = this.InsertMicroflowObject(suggestionPointView);
                    needsUserInput = this.ConfigureInsertedObject(obj);
                });
            // The result carries the inserted object and the flag returned by
            // ConfigureInsertedObject.
            return new ObjectCreatedRecommendationApplyResult(needsUserInput, obj);
        }


        /// <summary>
        /// Sets up a freshly inserted object and returns whether the user must still provide input.
        /// </summary>
        protected abstract Boolean ConfigureInsertedObject(TMfObject insertedObject);
    }
}
