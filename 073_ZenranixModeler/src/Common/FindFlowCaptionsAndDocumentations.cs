/*
 * Searches the objects of every MicroflowBase document in each module for captions, documentation
 * and variable names, and reports each text with the object that holds it. For every visited
 * object it first offers the name of the variable that object defines, if there is one. It then
 * chooses more texts by the object's concrete type. Types not listed in the switch contribute only
 * that variable name. Action activities also go through SearchAction, which reports the texts of
 * the inner action against the action itself.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using System;

namespace Zenranix.Modeler.Common
{
    [Utility.Service]
    public class FindFlowCaptionsAndDocumentations : IFindTextQuery
    {
        public string Name => "Microflow, nanoflow or rule captions and documentation";

        public void PerformQuery(IProject project,
            Action<IDocumentObject, string> match)
        {
            foreach (var module in project.GetModules())
            {
                foreach (var document in module.GetDocuments<MicroflowBase>())
                {
                    document.ForeachObjectDo(null, mfo =>
                    {
                        // When no variable definition comes back, the name match is skipped and
                        // the object goes straight to the type switch.
                        var vd = VariableSourceUtil.GetVariableDefinition(mfo);
                        if (vd != null)
                        {
                            match(mfo, vd.Name);
                        }
                        switch (mfo)
                        {
                            case ActionActivity actionActivity:
                                match(actionActivity, actionActivity.Caption);
                                match(actionActivity, actionActivity.Documentation);
                                SearchAction(actionActivity, match);
                                break;
                            case Annotation annotation:
                                match(annotation, annotation.Caption);
                                break;
                            case ExclusiveSplit exclusiveSplit:
                                match(exclusiveSplit, exclusiveSplit.Caption);
                                match(exclusiveSplit, exclusiveSplit.Documentation);
                                break;
                            case InheritanceSplit inheritanceSplit:
                                match(inheritanceSplit, inheritanceSplit.Caption);
                                match(inheritanceSplit, inheritanceSplit.Documentation);
                                break;
                            case MicroflowParameter microflowParameter:
                                match(microflowParameter, microflowParameter.Documentation);
                                break;
                            case LoopedActivity loopedActivity:
                                // Only a while loop condition has a caption to search. Other loop
                                // sources add nothing beyond the loop's own documentation.
                                if (loopedActivity.LoopSource is WhileLoopCondition wlc)
                                {
                                    match(loopedActivity, wlc.Caption);
                                }
                                match(loopedActivity, loopedActivity.Documentation);
                                break;
                            case EndEvent endEvent:
                                match(endEvent, endEvent.Documentation);
                                break;
                        }
                    });
                }
            }
        }

        public float Weight => 3f;

        /// <summary>
        /// Offers every text of an action that implements ISearchableAction. Matches are attributed
        /// to the inner action, not to the surrounding activity. Actions without that interface
        /// yield nothing.
        /// </summary>
        private static void SearchAction(ActionActivity actionActivity, Action<IDocumentObject, string> match)
        {
            var action = actionActivity.Action;
            if (action is ISearchableAction searchable)
            {
                foreach (var ss in searchable.Texts)
                {
                    match(action, ss);
                }
            }
        }
    }
}
