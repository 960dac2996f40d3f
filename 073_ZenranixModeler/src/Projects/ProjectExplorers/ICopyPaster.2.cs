/*
 * Copies documents or a folder and pastes into a target folder, with CanPaste to test whether a
 * target can take the paste.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    public interface ICopyPaster
    {
        void CopyDocuments(IEnumerable<INamedDocument> documents);
        void CopyFolder(IConcreteFolder folder);

        bool CanPaste(IFolder target);
        void Paste(IFolder target);
    }
}
