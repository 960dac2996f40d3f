/*
 * Model navigation helpers. They climb a unit's container chain to its module, find modules and
 * documents by name, and produce a free document name. GetDocumentOfType resolves a
 * module-qualified name and is the lookup behind both uniqueness helpers, the one here and the one
 * in EntityUtils. GetDocumentOfTypeRecursive instead searches a folder tree.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using System;
using System.Linq;

namespace Zenranix.DataImporter.Implementations.Utils
{
    public static class ModelUtils
    {
        /// <summary>
        /// Recurses through Container until it meets an IModule. stackDepth counts the steps, and
        /// once it passes 1000 an InvalidOperationException stops a cyclic chain. Callers normally
        /// leave it at 0.
        /// </summary>
        public static IModule FindModuleForDocument(IAbstractUnit document, int stackDepth = 0)
        {
            if (document is IModule module)
            {
                return module;
            }

            if (stackDepth > 1000)
            {
                throw new InvalidOperationException("Circular ref in container");
            }

            return FindModuleForDocument(document.Container, stackDepth + 1);
        }

        /// <summary>
        /// The default check turns a null module into an InvalidOperationException with a
        /// descriptive message.
        /// </summary>
        public static IModule GetModuleFromFolderBase(IFolderBase folderBase)
        {
            var module = FindModuleForDocument(folderBase);
            if (module == default)
            {
                throw new InvalidOperationException("Module not found for provided folderBase");
            }

            return module;
        }

        /// <summary>
        /// Uses the same suffix scheme as EntityUtils.CheckDuplicateAndResolveSharedDocName but
        /// checks only type T. If Report is taken it gives Report_2, and Report_3 if that is taken
        /// too.
        /// </summary>
        public static string GetUniqueDocumentName<T>(string proposedName, IModel model, IModule module)
            where T : class, IDocument
        {
            var counter = 1;
            var newName = proposedName;

            while (GetDocumentOfType<T>(model, module, newName) != null)
            {
                counter++;
                newName = $"{proposedName}_{counter}";
            }
            return newName;
        }

        /// <summary>
        /// Searches depth-first: the current folder's documents are checked before descending,
        /// subfolders are tried in order, and the first hit is returned. Names must match exactly,
        /// including case, and null means nothing was found.
        /// </summary>
        public static T GetDocumentOfTypeRecursive<T>(
        IFolderBase folderBase,
        string documentName)
        where T : class, IDocument
        {
            // Check documents in the current folder
            var document = folderBase
                .GetDocuments()
                .OfType<T>()
                .FirstOrDefault(d => d.Name == documentName);
            if (document != null)
            {
                return document;
            }

            // Recursively check documents in the subfolders
            return folderBase
                .GetFolders()
                .Select(folder => GetDocumentOfTypeRecursive<T>(folder, documentName))
                .FirstOrDefault(d => d != null);
        }


        /// <summary>
        /// Uses an ordinal, case-sensitive name match and returns null when no module has that
        /// name.
        /// </summary>
        public static IModule GetModule(IModel aModel, string aModuleName)
        {
            foreach (var aModule in aModel.Root.GetModules().ToList<IModule>())
            {

                if (aModule.Name.Equals(aModuleName))
                {
                    return aModule;
                }
            }
            return null;
        }

        /// <summary>
        /// Joins the module and document names, so MyModule and Customer give MyModule.Customer,
        /// then resolves that qualified name in the model.
        /// </summary>
        public static T GetDocumentOfType<T>(IModel Model, IModule Module, string DocumentName) where T : class
        {
            var qualifiedDocumentName = $"{Module.Name}.{DocumentName}";
            return Model.ToQualifiedName<T>(qualifiedDocumentName).Resolve();
        }
    }

    }
