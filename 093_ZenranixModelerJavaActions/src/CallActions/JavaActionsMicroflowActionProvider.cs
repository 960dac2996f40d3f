/*
 * Registers the Java action call as one microflow action type in the shared action-call category,
 * with a localized name and a factory that creates an empty JavaActionCallAction for an activity.
 * It adds no categories of its own.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CallActions
{
    [Service]
    internal class JavaActionsMicroflowActionProvider : MicroflowActionProvider
    {
        protected override IList<IMicroflowActionType> CreateTypes()
        {
            return new IMicroflowActionType[1]
            {
                new MicroflowActionType<JavaActionCallAction>((string)Localizations.I18n("Java action call"), CoreMicroflowActionProvider.ACTION_CALL_CATEGORY_NAME,
                                                              (ActionActivity a) => new JavaActionCallAction(a))
            };
        }


        protected override IList<IMicroflowActionCategory> CreateCategories()
        {
            return new List<IMicroflowActionCategory>();
        }
    }
}
