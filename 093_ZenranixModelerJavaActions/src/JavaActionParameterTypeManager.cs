/*
 * Adds nothing to ParameterTypeManager; it passes the injected Java action type definition
 * providers to the base constructor.
 */
using System.Collections.Generic;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
    [Service]
    internal class JavaActionParameterTypeManager : ParameterTypeManager, IJavaActionParameterTypeManager
    {
        public JavaActionParameterTypeManager(IEnumerable<IJavaActionParameterTypeDefinitionProvider> typeProviders) : base(typeProviders)
        {
        }
    }
}
