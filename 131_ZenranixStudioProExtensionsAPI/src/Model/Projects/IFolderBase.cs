/*
 * Container contract shared by modules and folders. Documents and subfolders are read as read-only
 * lists and changed only through the matching add and remove methods.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

using System.Collections.Generic;

public interface IFolderBase : IAbstractUnit, IStructure
{
    IReadOnlyList<IDocument> GetDocuments();
    void RemoveDocument(IDocument document);
    void AddDocument(IDocument document);
    IReadOnlyList<IFolder> GetFolders();
    void RemoveFolder(IFolder folder);
    void AddFolder(IFolder folder);
}
