/*
 * Registers, as a service, the parameter mapping updater for JavaScript actions; all of its
 * behaviour comes from the generic code action updater base, which receives the given
 * postprocessor.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	[Service]
	internal class JavaScriptActionParameterMappingUpdater : CodeActionParameterMappingUpdater<JavaScriptAction, JavaScriptActionParameter, JavaScriptActionParameterMapping>, IJavaScriptActionParameterMappingUpdater, ICodeActionParameterMappingUpdater<JavaScriptAction, JavaScriptActionParameter, JavaScriptActionParameterMapping>
	{
		public JavaScriptActionParameterMappingUpdater(IPostprocessor postprocessor)
			: base(postprocessor)
		{
		}
	}
}
