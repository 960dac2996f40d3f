/*
 * Contract for the user-facing action of sharing a non-null document.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing.Export
{
    internal interface ISharedDocumentExportUI
    {
        void Share([NotNull] INamedDocument document);
    }
}
