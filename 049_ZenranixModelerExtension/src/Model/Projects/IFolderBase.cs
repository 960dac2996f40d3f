/*
 * Container unit whose documents and subfolders can be enumerated, added and removed through
 * paired get, add and remove methods.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Extension.Model.Projects;

public interface IFolderBase : IAbstractUnit
{
    IEnumerable<IDocument> GetDocuments();
        
    void RemoveDocument(IDocument document);

    void AddDocument(IDocument document);

    IEnumerable<IFolder> GetFolders();

    void RemoveFolder(IFolder folder);

    void AddFolder(IFolder folder);
}
