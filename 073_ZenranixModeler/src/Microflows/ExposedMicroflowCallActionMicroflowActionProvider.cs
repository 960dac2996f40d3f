/*
 * Turns each exposed microflow into a toolbox action type that inserts a call to that microflow.
 * It takes the caption, category and icon from the microflow's action info. Each use of the action
 * asks the injected creator to build the call action.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [Service]
    internal class ExposedMicroflowCallActionMicroflowActionProvider : ExposedMicroflowActionProvider<Microflow>
    {
        private readonly IMicroflowCallActionCreator actionCreator;

        public ExposedMicroflowCallActionMicroflowActionProvider(
            [NotNull] IProjectManager projectManager, 
            IMicroflowCallActionCreator actionCreator) : base(projectManager)
        {
            this.actionCreator = actionCreator;
        }

        protected override IMicroflowActionType CreateMicroflowActionType(Microflow exposedAction)
        {
            // Every value here comes from the microflow's stored action info.
            var actionInfo = exposedAction.MicroflowActionInfo;
            var captionOverride = actionInfo.Caption;
            var categoryOverride = actionInfo.Category;
            var imageIdOverride = actionInfo.IconId;

            // With no icon identifier, both images stay null. The null-conditional operator skips
            // the conversions.
            var imageOverride = imageIdOverride?.ToImage(exposedAction);
            var etoImageOverride = imageIdOverride?.ToEtoImage(exposedAction);

            // The factory lambda keeps a reference to exposedAction. Each time the action is
            // placed, a call action is built for this microflow.
            var actionType = new MicroflowActionType<MicroflowCallAction>(captionOverride, categoryOverride, imageOverride, etoImageOverride,
                    actionActivity => actionCreator.CreateAction(actionActivity, exposedAction));
            return actionType;
        }
    }
}
