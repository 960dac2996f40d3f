/*
 * Common shape of the object descriptors: each exposes the document object it wraps.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public interface IObjectDescriptor
    {
        IDocumentObject DocumentObject { get; }
    }
}
