/*
 * Supplies the factory for exposed JavaScript actions. Each action is wrapped in its own
 * JavaScriptActionCallActionType, and all of them share the single injected call-action creator.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.JavaScriptActions.CallActions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	internal class ExposedJavaScriptActionMicroflowActionProvider : ExposedMicroflowActionProvider<JavaScriptAction>
	{
		private readonly IJavaScriptActionCallActionCreator actionCreator;

		public ExposedJavaScriptActionMicroflowActionProvider(IProjectManager projectManager, IJavaScriptActionCallActionCreator actionCreator) : base(projectManager)
		{
			this.actionCreator = actionCreator;
		}

		protected override IMicroflowActionType CreateMicroflowActionType(JavaScriptAction exposedAction)
		{
			// Each call builds a new wrapper. Its caption and icons are therefore copied from the
			// action as it stands at that moment.
			return new JavaScriptActionCallActionType(exposedAction, actionCreator);
		}
	}
}
