/*
 * Declares a callable document that has a settable URL and exposes that URL in parsed form.
 */
using Zenranix.Modeler.CallableDocument;

namespace Zenranix.Modeler.Url
{
    public interface IHasUrl : ICallableDocument
    {
        string Url { get; set; }

        ParsedUrlContainer ParsedUrlContainer { get; }
    }
}
