/*
 * Presents one specific JavaScript action as a microflow action entry. The constructor copies the
 * caption, icons and category from the action's MicroflowActionInfo once. Create hands the work of
 * building the call action to the injected creator, passing along the wrapped action.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.JavaScriptActions;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	internal class JavaScriptActionCallActionType : IMicroflowActionType
	{
		private readonly JavaScriptAction javaScriptAction;
		private readonly IJavaScriptActionCallActionCreator actionCreator;
		
		public JavaScriptActionCallActionType(JavaScriptAction javaScriptAction, IJavaScriptActionCallActionCreator actionCreator)
		{
			this.javaScriptAction = javaScriptAction;
			this.actionCreator = actionCreator;
			// These values are captured only at construction. If MicroflowActionInfo changes
			// later, this instance keeps the old caption, icons and category.
			Name = javaScriptAction.MicroflowActionInfo.Caption;
			// When IconId is null, the null-conditional operator leaves both custom icons null
			// instead of throwing.
			CustomIcon = javaScriptAction.MicroflowActionInfo.IconId?.ToImage(javaScriptAction);
            CustomEtoIcon = javaScriptAction.MicroflowActionInfo.IconId?.ToEtoImage(javaScriptAction);
            Category = javaScriptAction.MicroflowActionInfo.Category;
		}

		public string Name { get; }
		public System.Drawing.Image CustomIcon { get; }
        public Eto.Drawing.Image CustomEtoIcon { get; }
        public string Category { get; }
		/// <summary>
		/// Read from the attributes of JavaScriptActionCallAction itself. Every wrapped action
		/// therefore reports the same allowed flows.
		/// </summary>
		public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(typeof(JavaScriptActionCallAction));

		public MicroflowAction Create(ActionActivity actionActivity)
		{
			return actionCreator.CreateAction(actionActivity, javaScriptAction);
		}

		public Type ActionType => typeof(JavaScriptActionCallAction);
	}
}
