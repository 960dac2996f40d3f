/*
 * Service whose Update fills a JavaActionCallAction's parameter mappings from a JavaAction; all
 * behaviour comes from the generic code-action updater, which receives the postprocessor.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CallActions
{
    [Service]
    internal class JavaActionParameterMappingUpdater : CodeActionParameterMappingUpdater<JavaAction, JavaActionParameter, JavaActionParameterMapping>, IJavaActionParameterMappingUpdater, ICodeActionParameterMappingUpdater<JavaAction, JavaActionParameter, JavaActionParameterMapping>
    {
        public JavaActionParameterMappingUpdater(IPostprocessor postprocessor)
            : base(postprocessor)
        {
        }
    }
}
