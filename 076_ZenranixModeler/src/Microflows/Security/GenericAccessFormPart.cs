/*
 * Access form part for module security over documents of a given type; its base constructor always
 * receives false as the last argument.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.Microflows.Security
{
    public class GenericAccessFormPart : AccessFormPartWithUsage
    {
        public GenericAccessFormPart(ModuleSecurity document, IEnumerable<ISecuredDocument> documents, string documentType)
            : base(document, documents, documentType, false)
        {
        }
    }
}
