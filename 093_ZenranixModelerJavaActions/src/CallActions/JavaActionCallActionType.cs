/*
 * Presents one Java action as an action type that can be placed in a microflow. Its caption, icons
 * and category are copied once from the Java action's microflow action info when it is
 * constructed. Create hands the activity and this Java action to the injected creator.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Common;


namespace Zenranix.Modeler.JavaActions.CallActions
{
    internal class JavaActionCallActionType : IMicroflowActionType
    {
        private readonly JavaAction javaAction;
        private readonly IJavaActionCallActionCreator actionCreator;

        public JavaActionCallActionType(JavaAction javaAction, IJavaActionCallActionCreator actionCreator)
        {
            this.javaAction = javaAction;
            this.actionCreator = actionCreator;

            Name = javaAction.MicroflowActionInfo.Caption;
            // Both icons are null when no IconId is set, because of the null-conditional calls.
            CustomIcon = javaAction.MicroflowActionInfo.IconId?.ToImage(javaAction);
            CustomEtoIcon = javaAction.MicroflowActionInfo.IconId?.ToEtoImage(javaAction);
            Category = javaAction.MicroflowActionInfo.Category;
        }

        public string Name { get; }
        public Image CustomIcon { get; }
        public Eto.Drawing.Image CustomEtoIcon { get; }
        public string Category { get; }

        public AllowedIn AllowedIn
        {
            // The allowed flows are read from an attribute on JavaActionCallAction, so they are
            // the same for every Java action.
            get { return AllowedFlowsAttribute.GetAllowedFlows(typeof(JavaActionCallAction)); }
        }

        public MicroflowAction Create(ActionActivity actionActivity)
        {
            return actionCreator.CreateAction(actionActivity, javaAction);
        }

        public Type ActionType => typeof(JavaActionCallAction);
    }
}
