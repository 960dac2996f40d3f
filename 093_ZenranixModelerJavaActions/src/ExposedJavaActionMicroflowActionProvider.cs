/*
 * Turns Java actions into microflow action types. For each JavaAction the base class passes in,
 * the override wraps it in a JavaActionCallActionType.
 */
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
    [Service]
    internal class ExposedJavaActionMicroflowActionProvider : ExposedMicroflowActionProvider<JavaAction>
    {
        private readonly IJavaActionCallActionCreator actionCreator;

        public ExposedJavaActionMicroflowActionProvider([NotNull] IProjectManager projectManager, IJavaActionCallActionCreator actionCreator)
            : base(projectManager)
        {
            this.actionCreator = actionCreator;
        }

        /// <summary>
        /// Returns a new type object on each call. All of them share the one injected action
        /// creator.
        /// </summary>
        protected override IMicroflowActionType CreateMicroflowActionType(JavaAction exposedAction)
        {
            return new JavaActionCallActionType(exposedAction, actionCreator);
        }
    }
}
