/*
 * Runs a JSON query against a project's model, where each entry of the query object gives a model
 * type and a filter, and returns the matching document objects under that entry's key. QueryModel
 * looks the type up in the type cache, gathers every object of that type from the modules and
 * project documents, then narrows them with either a reference filter or a property filter.
 * Property filters are matched recursively through nested objects and resolved identifiers.
 * SimpleWildcardMatch supplies the name matching for reference filters.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebEditors.Common;
using Zenranix.Modeler.WebEditors.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Zenranix.Modeler.WebEditors.Model
{
    public class ModelQuery
    {
        private readonly ITypeCache _typeCache;

        public ModelQuery(ITypeCache typeCache)
        {
            _typeCache = typeCache;
        }

        /// <summary>
        /// Throws InvalidOperationException when an entry has no type, names an unknown type, or
        /// has a filter that is neither a JSON value nor a JSON object.
        /// </summary>
        public Dictionary<string, List<IDocumentObject>> QueryModel(JsonObject jsonObject, IProject project)
        {
            var result = new Dictionary<string, List<IDocumentObject>>();
            var allObjectsPerType = new Dictionary<string, List<IDocumentObject>>();

            foreach (var (id, jsonNode) in jsonObject)
            {
                var modelType = jsonNode?["type"]?.ToString();
                if (modelType == null)
                {
                    throw new InvalidOperationException("Model type not specified for query: " + id);
                }

                var cachedType = _typeCache.GetCachedTypeFromSdkName(modelType);
                if (cachedType == null)
                {
                    throw new InvalidOperationException("Unknown model type: " + modelType);
                }

                // Objects are gathered once per type name within a call, so several entries of the
                // same type walk the project only once and then filter the shared list.
                if (!allObjectsPerType.ContainsKey(modelType))
                {
                    allObjectsPerType.Add(modelType, GetAllDocumentObjectsOfType(project,  cachedType));
                }

                var objects = allObjectsPerType[modelType];

                // The null-forgiving access holds because a type could only be read from a
                // non-null node.
                var filter = jsonNode!["query"];
                switch (filter)
                {
                    case JsonValue filterReference:
                        objects = objects.Where(storageObject => FilterByRef(filterReference, storageObject)).ToList();
                        break;
                    case JsonObject filterJson:
                        objects = objects.Where(storageObject => FilterByProperties(filterJson, storageObject, cachedType)).ToList();
                        break;
                    default:
                        throw new InvalidOperationException($"Invalid filter: {filter?.ToJsonString() ?? "null"}");
                }

                result.Add(id, objects);
            }

            return result;
        }

        /// <summary>
        /// Modules are cast so they can be joined with the project documents as roots for the type
        /// walk, and any collected object that is not a document object is dropped.
        /// </summary>
        private List<IDocumentObject> GetAllDocumentObjectsOfType(IProject project, ICachedType cachedType)
        {
            var typeWalk = _typeCache.GetTypeEqualsTypeWalk(cachedType.Type);
            return project.GetModules().Cast<IStorageObject>().Concat(project.ProjectDocuments)
                .SelectMany(s => typeWalk.CollectObjects(s))
                .OfType<IDocumentObject>()
                .ToList();
        }

        private bool FilterByRef(JsonValue filterValue, IStorageObject refOrObject)
        {
            // A GUID is tried first and compared with the object's ID. Any other string is matched
            // against the identifier's full name, so "Pkg.*" selects by name prefix. Numbers, or
            // objects without an identifier, never match.
            if (filterValue.TryParseGuid(out var asGuid))
            {
                return refOrObject.ID == asGuid;
            }

            if (filterValue.TryGetValue(out string? asString) && refOrObject is IIdentifiable identifiable)
            {
                return ModelQueryHelpers.SimpleWildcardMatch(identifiable.Identifier.FullName, asString);
            }

            return false;
        }

        /// <summary>
        /// Every listed property must match, and an empty filter object accepts every object.
        /// </summary>
        private bool FilterByProperties(JsonObject objectFilter, IDocumentObject storageObject, ICachedType cachedType)
        {
            foreach (var (name, node) in objectFilter)
            {
                if (!FilterByProperty(name, node, cachedType, storageObject))
                {
                    return false;
                }
            }

            return true;
        }

        private bool FilterByProperty(string propertyName, JsonNode? value, ICachedType cachedType, IDocumentObject storageObject)
        {
            // The property is found by its SDK name among the loaded content properties, including
            // inherited ones. An unknown name fails the filter instead of throwing.
            var property =
                cachedType.GetProperties(StoragePropertyType.Contents, StorageMoment.Load,
                    includeInherited: true).SingleOrDefaultSafe(p => p.Attribute.SdkName == propertyName);

            var actualValue = property?.Property.GetValue(storageObject);

            if (property == null)
            {
                return false;
            }

            // A null value only matches a JSON null in the filter.
            if (actualValue == null)
            {
                return value == null;
            }

            switch (value)
            {
                case JsonValue filterValue:
                {
                    // Identifiers are resolved relative to the owning object, so references are
                    // compared by ID or name, while plain values are converted to the property's
                    // type and compared with Equals.
                    var resolvedIdentifier = 
                        actualValue is Identifier identifier ? identifier.ResolveUntyped(storageObject) :
                        actualValue is IStorageObject storage ? storage :
                        null;

                    if (resolvedIdentifier == null)
                    { 
                        var propertyValue = ModelSerializationHelpers.ConvertJsonToPropertyValue(_typeCache, storageObject, property, filterValue);
                        return propertyValue?.Equals(actualValue) ?? false;
                    }
                    else
                    {
                        return FilterByRef(filterValue, resolvedIdentifier);
                    }
                }
                case JsonObject:
                {
                    // An empty object accepts any non-null value, which works as a "has a value"
                    // test.
                    if (value.AsObject().Count == 0)
                    {
                        return true;
                    }

                    var actualObject =
                        actualValue is IDocumentObject actualDoc ? actualDoc :
                        actualValue is Identifier identifier ? (IDocumentObject?)identifier.ResolveUntyped(storageObject) :
                        null;

                    // The nested filter uses the cached type of the object's runtime type, so
                    // properties declared on derived types can be queried.
                    return actualObject is not null ?
                        FilterByProperties(value.AsObject(), actualObject, _typeCache.FindCachedType(actualObject.GetType())) :
                        false;
                }
            }

            return false;
        }
    }

    public static class ModelQueryHelpers
    {
        /// <summary>
        /// For example, "Foo*Bar" becomes ^Foo.+Bar$, which matches "FooXBar" but not "FooBar",
        /// because each '*' needs at least one character. Without a '*', only an exact match is
        /// accepted.
        /// </summary>
        public static bool SimpleWildcardMatch(string input, string pattern)
        {
            if (!pattern.Contains('*'))
            {
                return input == pattern;
            }

            var patterns = pattern.Split('*');

            // Multiple "*" = .+ in regex keeps it simple
            var asRegex = $"^{patterns.Select(System.Text.RegularExpressions.Regex.Escape).Separated(".+")}$";

            return System.Text.RegularExpressions.Regex.IsMatch(input, asRegex);
        }
    }
}
