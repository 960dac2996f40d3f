/*
 * Renames a NamedDocument by calling its Rename with ActionMode.CheckAndDo, returning whether that
 * succeeded.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.ModelServer
{
    [Service]
    public class NamedDocumentRenameHandler : SdkRenameHandler<NamedDocument>
    {
        protected override bool Rename(NamedDocument element, string newName)
        {
            return element.Rename(ActionMode.CheckAndDo, newName, true);
        }
    }
}
