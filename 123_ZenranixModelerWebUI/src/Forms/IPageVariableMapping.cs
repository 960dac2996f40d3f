/*
 * Maps a page variable to a callable document parameter; the generic form redeclares ParameterId
 * with new, so access through it yields a typed identifier in place of the untyped one.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.CallableDocument;

namespace Zenranix.Modeler.WebUI.Forms
{
    public interface IPageVariableMapping : IPageVariableContainer, IDocumentObject
    {
        PageVariable Variable { get; set; }
        IIdentifier ParameterId { get; }
    }

    public interface IPageVariableMapping<TParameter> : IPageVariableMapping where TParameter : class, ICallableDocumentParameter
    {
        new Identifier<TParameter> ParameterId { get; }
    }
}
