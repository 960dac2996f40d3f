using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.ProtectedModules.Generators;

/// <summary>
/// Base for generators that copy model documents from a source module into its API module.
/// </summary>
internal abstract class ApiGeneratorBase : IModelElementApiGenerator
{
    public abstract void Generate(Module sourceModule, Module targetModule);

    /// <summary>
    /// Rebuilds the source folder path inside the target module, reusing folders already there, and
    /// returns the folder matching sourceContainer.
    /// </summary>
    protected static IFolder EnsureContainerExistsInApi(Module targetModule, IFolder sourceContainer)
    {
        // The root always needs to be output
        if (sourceContainer is Module)
        {
            return targetModule;
        }

        // First create the parent
        var targetContainer = EnsureContainerExistsInApi(targetModule, (IFolder)sourceContainer.StorageContainer);
            
        // Check if the folder already exists
        var folder = targetContainer.Folders.FirstOrDefault(f => f.Name == sourceContainer.Name);
        if (folder != null)
        {
            return folder;
        }

        // Not found, create it
        var newFolder = new Folder(targetContainer, sourceContainer.Name);
        targetContainer.AddFolder(newFolder);
        return newFolder;
    }

    /// <summary>
    /// Whether the document reaches the API module: its export level is not Hidden.
    /// </summary>
    protected static bool IsPublic(IHasExportLevel document)
    {
        return document.ExportLevel != ExportLevel.Hidden;
    }

    /// <summary>
    /// Clears the documentation of a copy in the API module; the source document keeps its own.
    /// </summary>
    protected static void CleanupDocumentation(IDocumentedObject document)
    {
        document.Documentation = "";
    }

    protected void GenerateReadonly<TDocument>(Module sourceModule, Module targetModule) where TDocument : INamedDocument, IHasExportLevel
    {
        // Only documents whose export level is not Hidden reach the API module.
        var exportedSourceDocuments = sourceModule.GetDocuments<TDocument>(false).Where(e => e.ExportLevel != ExportLevel.Hidden);
        foreach (var sourceDocument in exportedSourceDocuments)
        {
            // Ensure that the folder structure exists
            var targetContainer = EnsureContainerExistsInApi(targetModule, sourceDocument.Container);
                
            // Make a copy of the input document
            var targetDocument = sourceDocument.MakeCopy(targetContainer);
                    
            // Ensure that the container contains the new document
            targetContainer.AddDocument(targetDocument, false, false, true, true, false, null, default);
        }
    }
}
