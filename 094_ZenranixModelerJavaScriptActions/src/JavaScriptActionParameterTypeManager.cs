/*
 * Specializes the shared parameter type manager for JavaScript actions by passing it every
 * injected JavaScript parameter type definition provider.
 */
using System.Collections.Generic;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
    [Service]
    internal class JavaScriptActionParameterTypeManager : ParameterTypeManager, IJavaScriptActionParameterTypeManager
    {
        public JavaScriptActionParameterTypeManager(IEnumerable<IJavaScriptActionParameterTypeDefinitionProvider> typeProviders) : base(typeProviders)
        {
        }
    }
}
