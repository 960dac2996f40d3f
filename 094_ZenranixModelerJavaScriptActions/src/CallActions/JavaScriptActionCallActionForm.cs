/*
 * Binds the generic code-action call form to JavaScript actions, and takes its parameter mapping
 * updater and parameter type manager from the service locator instead of from the caller.
 */
using Zenranix.Modeler.CodeActions;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	public class JavaScriptActionCallActionForm : CodeActionCallActionForm<JavaScriptAction, JavaScriptActionParameter, JavaScriptActionParameterMapping>
    {
		/// <summary>
		/// Both services are resolved when the form is constructed, so they must be registered
		/// before any form is built.
		/// </summary>
		public JavaScriptActionCallActionForm(JavaScriptActionCallAction javaScriptActionCallAction) :
			base(javaScriptActionCallAction, DIContainer.ServiceLocator.Resolve<IJavaScriptActionParameterMappingUpdater>(), DIContainer.ServiceLocator.Resolve<IJavaScriptActionParameterTypeManager>())
		{
        }
    }
}
