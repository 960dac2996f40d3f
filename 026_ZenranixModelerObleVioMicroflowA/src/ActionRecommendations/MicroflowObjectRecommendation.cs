/*
 * Base for recommendations that insert one microflow object. Apply inserts an object of the
 * generic type at the suggestion point and lets the subclass configure it, both inside one undo
 * step named by GetUndoMessage. It then returns the object together with whether the user still
 * has to fill in details. MakeGeneric wraps the recommendation in a folded one.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public abstract class MicroflowObjectRecommendation : MicroflowRecommendation
    {
        public abstract Type MicroflowObjectType { get; }
    }

    public abstract class MicroflowObjectRecommendation<TMfObject> : MicroflowObjectRecommendation
        where TMfObject : MicroflowObject
    {
        public override string Description => Utility.Description.Type(typeof(TMfObject));
        public override string RecommendationGroup => Utility.Description.Type(typeof(TMfObject));

        protected abstract bool ConfigureInsertedObject(TMfObject insertedObject);

        public override Type MicroflowObjectType => typeof(TMfObject);

        protected virtual string GetUndoMessage()
        {
            return "insert " + Utility.Description.Type(typeof(TMfObject), true);
        }

        private TMfObject InsertMicroflowObject(ISuggestionPointView suggestionPointView)
        {
            return suggestionPointView.InsertMicroflowObject<TMfObject>();
        }

        public override MicroflowRecommendation MakeGeneric()
        {
            return new FoldedMicroflowRecommendation<TMfObject>(this);
        }

        public override MicroflowRecommendationApplyResult Apply(ISuggestionPointView suggestionPointView)
        {
            TMfObject insertedObject = null;

            bool needsUserInput = false;
            // The undo step is registered on the suggestion point's origin object, and it groups
            // insertion and configuration into a single undoable change.
            UndoManager.Do(suggestionPointView.SuggestionPoint.OriginObject, GetUndoMessage(), () =>
            {
                insertedObject = InsertMicroflowObject(suggestionPointView);
                // Whatever the subclass returns becomes the needsUserInput flag of the result.
                needsUserInput = ConfigureInsertedObject(insertedObject);
            });

            return new ObjectCreatedRecommendationApplyResult(needsUserInput, insertedObject);
        }
    }
}
