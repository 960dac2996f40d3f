/*
 * Navigates the project model and answers naming questions about it. It climbs containers to a
 * module, searches folders depth-first for a document of a given type and name, and generates
 * unused document names. It also finds modules by name, converts query parameters to DTOs, and
 * checks names against entities and associations. Lookups are case-sensitive, except the entity
 * and association check, which lowercases both sides.
 */
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Services.UI;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.DatabaseConnector.Extension.Utilities
{
    public static class ModelUtils
    {
        /// <summary>
        /// Climbs the Container chain until it reaches a module. The depth counter turns runaway
        /// recursion into an "E023" exception once it passes 1000.
        /// </summary>
        private static IModule FindModuleForDocument(IAbstractUnit document, int stackDepth = 0)
        {
            if (document is IModule module)
            {
                return module;
            }

            return stackDepth > 1000
                ? throw new InvalidOperationException("E023")
                : FindModuleForDocument(document.Container, stackDepth + 1);
        }

        /// <summary>
        /// Starts the climb at depth 0 and throws "E024" if no module comes back.
        /// </summary>
        public static IModule GetModuleFromFolderBase(IFolderBase folderBase)
        {
            return FindModuleForDocument(folderBase, 0) is not { } module
                ? throw new InvalidOperationException("E024")
                : module;
        }


        /// <summary>
        /// Tries the proposed name, then name_2, name_3 and so on; with "Query" and "Query_2" taken
        /// it returns "Query_3". The suffix _1 is never produced. Each try searches the whole
        /// module tree, and each taken name adds one recursion frame.
        /// </summary>
        public static string GetUniqueDocumentName<T>(string proposedName, IModule module, int counter = 1)
            where T : class, IDocument
        {
            var name = counter == 1 ? proposedName : $"{proposedName}_{counter}";

            if (GetDocumentOfTypeRecursive<T>(module, name) == default)
            {
                return name;
            }

            counter++;
            return GetUniqueDocumentName<T>(proposedName, module, counter);
        }

        /// <summary>
        /// Depth-first search: documents directly in this folder are checked before any subfolder,
        /// and subfolders are searched in order until one yields a match. Name matching is exact
        /// and case-sensitive.
        /// </summary>
        public static T? GetDocumentOfTypeRecursive<T>(IFolderBase folderBase, string documentName)
            where T : class, IDocument
        {
            var documentStructure = folderBase.GetDocuments().OfType<T>().FirstOrDefault(d => d.Name == documentName);
            if (documentStructure != default)
            {
                return documentStructure;
            }

            return folderBase.GetFolders()
                .Select(folder => GetDocumentOfTypeRecursive<T>(folder, documentName))
                .FirstOrDefault(d => d != default);
        }


        /// <summary>
        /// Module names are compared case-sensitively; null is returned when no module matches.
        /// </summary>
        public static IModule? GetModule(IModel aModel, string aModuleName)
        {
            foreach (var letModule in aModel.Root.GetModules().ToList())
            {
                if (letModule.Name.Equals(aModuleName))
                {
                    return letModule;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps each parameter of the query to a DTO, keeping the query's order. A null query gives
        /// null rather than an empty list.
        /// </summary>
        public static IList<QueryParameterDto>? GetQueryParameterList(IDatabaseQuery? aDatabaseQuery)
        {
            if (aDatabaseQuery == null)
            {
                return null;
            }

            var queryParameterDtoList = new List<QueryParameterDto>();
            var databaseQueryParameters = aDatabaseQuery.GetParameters();
            foreach (var queryParameter in databaseQueryParameters)
            {
                // The data type enum name is uppercased, and the model mode is translated to the
                // library's parameter mode.
                var queryParameterDto = new QueryParameterDto
                {
                    Name = queryParameter.ParameterName,
                    DataType = queryParameter.DataType.ToString().ToUpper(),
                    SqlDataType = queryParameter.SqlDataType.DataTypeName,
                    TestValue = queryParameter.DefaultValue,
                    ParameterMode = MxParameterModeUtils.GetParameterMode(queryParameter.Mode),
                    DatabaseParameterName = queryParameter.DatabaseParameterName,
                    IsNull = queryParameter.EmptyValueBecomesNull
                };
                queryParameterDtoList.Add(queryParameterDto);
            }

            return queryParameterDtoList;
        }

        /// <summary>
        /// Only database connection documents anywhere in the folder tree count as a clash. When
        /// one is found, the user sees an error and false is returned.
        /// </summary>
        public static bool IsDocumentNameAvailable(string aDocumentName, IFolderBase aModule)
        {
            var existingDocument = GetDocumentOfTypeRecursive<IDatabaseConnection>(aModule, aDocumentName);
            if (existingDocument == null)
            {
                return true;
            }

            var message = $"The Document name '{aDocumentName}' is already in use";
            StudioProUiServices.MessageBoxService.ShowError(message);
            return false;
        }

        public static bool IsModulePresent()
        {
            // Resolves the module by the fixed name "ExternalDatabaseConnector" through the shared
            // extension state's model.
            var dbcModuleName = ExtensionState.GetInstance.Model.ToQualifiedName<IModule>("ExternalDatabaseConnector");
            var module = dbcModuleName.Resolve();
            return module != null;
        }

        /// <summary>
        /// The lowercase name is checked against every entity in the module's domain model and
        /// every association of those entities, so "Order" clashes with "order". A null module
        /// means no clash.
        /// </summary>
        public static bool CheckIfNameAlreadyInUse(string aName, IModule? aModule)
        {
            if (aModule == null)
            {
                return false;
            }

            ISet<string> existingNames = new SortedSet<string>();
            foreach (var entity in aModule.DomainModel.GetEntities())
            {
                existingNames.Add(entity.Name.ToLower());
                // Associations in both directions are gathered, and the set absorbs any name seen
                // from both ends.
                var associations = entity.GetAssociations(AssociationDirection.Both, null);
                foreach (var association in associations)
                {
                    existingNames.Add(association.Association.Name.ToLower());
                }
            }

            return existingNames.Contains(aName.ToLower());
        }
    }
}
