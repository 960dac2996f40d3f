/*
 * Copies documents or a folder, and checks and performs pasting into a target folder.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Projects.ProjectExplorers;

public interface ICopyPaster
{
    void CopyDocuments(IEnumerable<INamedDocument> documents);
    void CopyFolder(IConcreteFolder folder);
    bool CanPaste(IFolder target);
    void Paste(IFolder target);
}
