/*
 * Typed page call to a callable document: it names the callee by a typed identifier, holds the
 * parameter mappings and gives the allowed callee type, while the constraints tie callee and
 * mappings to one parameter type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CallableDocument;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Forms
{
    public interface IPageDocumentCall<out TCallee, TParameter, TMapping>
        : IPageDocumentCall
        where TCallee : class, ICallableDocument<TParameter>
        where TParameter : class, ICallableDocumentParameter
        where TMapping : class, IPageVariableMapping<TParameter>
    {
        IIdentifier<TCallee> CalleeId { get; }

        IList<TMapping> ParameterMappings { get; }

        IDocumentType AllowedCalleeType { get; }
    }
}
