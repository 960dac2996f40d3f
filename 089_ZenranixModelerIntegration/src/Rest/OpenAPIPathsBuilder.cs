/*
 * Builds the paths section of an OpenAPI document from a published REST service. Paths walks each
 * resource, groups its operations by relative path, and turns each operation into an
 * OpenApiOperation with parameters, a request body and responses. The media types listed for a
 * body or response come from SupportedContentTypes, which looks at the data type and at the import
 * or export mapping. The schema for each media type is either a reference to a named schema found
 * in the shared SchemaCollection or a generic schema from OpenApiSchemaBuilder. Only the XML media
 * type gets an XML element name, and only on list schemas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.OpenApi.Models;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.OpenApi;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using ParameterLocation = Microsoft.OpenApi.Models.ParameterLocation;

namespace Zenranix.Modeler.Integration.Rest
{
    internal static class OpenApiPathsBuilder
    {
        /// <summary>
        /// Media type strings used as keys in request and response content; NeedsXmlInfo compares
        /// against the XML one.
        /// </summary>
        private const string APPLICATION_JSON_MEDIA_TYPE = "application/json";
        private const string APPLICATION_XML_MEDIA_TYPE = "application/xml";
        private const string APPLICATION_OCTET_STREAM_MEDIA_TYPE = "application/octet-stream";
        private const string MULTIPART_FORM_DATA_MEDIA_TYPE = "multipart/form-data";
        private const string TEXT_PLAIN_MEDIA_TYPE = "text/plain";

        /// <summary>
        /// Returns a map from relative path to path item over all resources of the service; the
        /// schema collection turns mapping ids into schema names for every operation. If two
        /// resources produce the same relative path, Add throws because the key is already present.
        /// </summary>
        internal static OpenApiPaths Paths(
            this PublishedRestService service,
            SchemaCollection<OpenApiSchema> schemaCollection)
        {
            var pathItems = new OpenApiPaths();
            foreach (
                var (servicePath, pathItem) in
                    service.Resources.SelectMany(r => PathItems(r, schemaCollection, service.BasicSecurityEnabled)))
            {
                pathItems.Add(servicePath, pathItem);
            }

            return pathItems;
        }

        /// <summary>
        /// GenerateOperation tags every operation with its container resource through this method,
        /// using the resource name and documentation.
        /// </summary>
        internal static OpenApiTag Tag(this PublishedRestServiceResource resource)
        {
            return new OpenApiTag
            {
                Name = resource.Name,
                Description = resource.Documentation
            };
        }

        private static IEnumerable<(string, OpenApiPathItem)> PathItems(
            this PublishedRestServiceResource resource,
            SchemaCollection<OpenApiSchema> schemaCollection,
            bool basicSecurityEnabled)
        {
            // Operations that share a relative path become one path item, with one entry per HTTP
            // method; grouping is done per resource, so equal paths in different resources are not
            // merged here.
            return resource.Operations
                .GroupBy(op => op.RelativeServicePath)
                .Select(g => PathItem(g, schemaCollection, basicSecurityEnabled));
        }

        private static (string, OpenApiPathItem) PathItem(
            this IGrouping<string, PublishedRestServiceOperation> operationsForPath,
            SchemaCollection<OpenApiSchema> schemaCollection,
            bool basicSecurityEnabled)
        {
            var key = operationsForPath.Key;
            var pathItem = new OpenApiPathItem();
            foreach (var pathOperation in operationsForPath)
            {
                var openApiOperation = GenerateOperation(pathOperation, schemaCollection, basicSecurityEnabled);
                var operationType = ToOpenApiOperationType(pathOperation.HttpMethod);
                pathItem.AddOperation(operationType, openApiOperation);
            }

            return (key, pathItem);
        }

        private static OperationType ToOpenApiOperationType(this HttpMethod method)
        {
            switch (method)
            {
                case HttpMethod.Get:
                    return OperationType.Get;
                case HttpMethod.Post:
                    return OperationType.Post;
                case HttpMethod.Put:
                    return OperationType.Put;
                case HttpMethod.Patch:
                    return OperationType.Patch;
                case HttpMethod.Delete:
                    return OperationType.Delete;
                case HttpMethod.Head:
                    return OperationType.Head;
                case HttpMethod.Options:
                    return OperationType.Options;
                default:
                    // Any HttpMethod value outside the seven handled ones stops generation with an
                    // exception instead of being skipped.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static OpenApiOperation GenerateOperation(
            this PublishedRestServiceOperation operation,
            SchemaCollection<OpenApiSchema> schemaCollection,
            bool basicSecurityEnabled)
        {
            // The import mapping supplies the request body schema and the export mapping the
            // response schema; a null name from the lookup means there is no named schema, and the
            // builders then fall back to a schema derived from the data type.
            var importSchemaName = schemaCollection.FindName(operation.ImportMappingId);
            var importSchemaExposedName = schemaCollection.FindExposedName(operation.ImportMappingId);
            var exportSchemaName = schemaCollection.FindName(operation.ExportMappingId);
            var exportSchemaExposedName = schemaCollection.FindExposedName(operation.ExportMappingId);
            return new OpenApiOperation
            {
                Tags = { Tag(operation.Container) },
                Summary = operation.Summary.NullWhenEmpty(),
                Description = operation.Documentation.NullWhenEmpty(),
                Parameters = GenerateParameters(operation),
                RequestBody = GenerateRequestBody(operation, importSchemaName, importSchemaExposedName),
                Responses = GenerateResponses(operation, exportSchemaName, exportSchemaExposedName, basicSecurityEnabled),
                Deprecated = operation.Deprecated
            };
        }

        private static List<OpenApiParameter> GenerateParameters(this PublishedRestServiceOperation operation)
        {
            // Body and form parameters are left out here because GenerateRequestBody places them
            // in the request body.
            var parameters = operation.Parameters
                .Where(p => !IsBodyParameter(p))
                .Select(p => GenerateParameter(p, operation))
                .ToList();
            // Returns null instead of an empty list when no path, query or header parameter
            // remains.
            if (!parameters.Any()) {
                return null;
            }
            return parameters;
        }

        private static OpenApiParameter GenerateParameter(this RestOperationParameter operationParameter, IHasContext context)
        {
            var type = operationParameter.ParameterType.GenerateParameterLocation();
            var schema = OpenApiSchemaBuilder.PrimitiveDataTypeSchema(operationParameter.DataType, context);
            // Only path parameters are marked required, so query and header parameters come out
            // optional; blank or whitespace descriptions become null.
            return new OpenApiParameter
            {
                Name = operationParameter.Name,
                In = type,
                Schema = schema,
                Required = type == ParameterLocation.Path,
                Description = string.IsNullOrWhiteSpace(operationParameter.Description) ? null : operationParameter.Description,
            };
        }

        private static bool IsBodyParameter(this RestOperationParameter operationParameter)
        {
            var parameterType = operationParameter.ParameterType;
            // Form parameters count as body parameters because they are sent as
            // multipart/form-data content.
            return parameterType == RestOperationParameterType.Body || parameterType ==RestOperationParameterType.Form;
        }

        private static ParameterLocation GenerateParameterLocation(this RestOperationParameterType operationParameterType)
        {
            // Anything other than Path or Query maps to Header; Body and Form never reach this
            // switch because GenerateParameters filters them out.
            switch (operationParameterType)
            {
                case RestOperationParameterType.Path:
                    return ParameterLocation.Path;
                case RestOperationParameterType.Query:
                    return ParameterLocation.Query;
                default:
                    return ParameterLocation.Header;
            }
        }

        private static OpenApiRequestBody GenerateRequestBody(
            this PublishedRestServiceOperation operation,
            string schemaName,
            string exposedName)
        {

            // Only the first Body parameter is used, and when one exists any Form parameters are
            // ignored.
            var bodyParameter = operation.Parameters.FirstOrDefault(p => p.ParameterType == RestOperationParameterType.Body);
            if (bodyParameter != null)
            {
                var body = new OpenApiRequestBody
                {
                    Description = string.IsNullOrWhiteSpace(bodyParameter.Description) ? null : bodyParameter.Description,
                    Content = new Dictionary<string, OpenApiMediaType>()
                };
                
                // Adds one media type per accepted content type; the content types come from
                // separate yields of distinct constants, so Add never sees the same key twice. If
                // no content type is accepted, the body is returned with empty content.
                EnumerableUtil.ForEach(
                    bodyParameter.AcceptedContentTypes(),
                    contentType =>
                    {
                        // The exposed name is passed only for application/xml and only when the
                        // mapping has one; for every other media type the option is empty.
                        var schema = GetBodySchema(bodyParameter.DataType,
                            schemaName,
                            Option.When(contentType.NeedsXmlInfo() && exposedName != null, exposedName),
                            operation);
                        body.Content.Add(contentType, new OpenApiMediaType { Schema = schema });
                    });
                
                return body;
            }

            var formParameters = operation.Parameters
                .Where(p => p.ParameterType == RestOperationParameterType.Form)
                .ToList();
            // Without a Body parameter, all form parameters together become a single
            // multipart/form-data object schema.
            if (formParameters.Any())
            {
                var schema = SchemaFromFormParameters(formParameters);
                return new OpenApiRequestBody
                {
                    Content = new Dictionary<string, OpenApiMediaType>
                    {
                        {MULTIPART_FORM_DATA_MEDIA_TYPE, new OpenApiMediaType {Schema = schema}}
                    }
                };
            }

            // With neither body nor form parameters the operation has no request body.
            return null;
        }

        private static OpenApiSchema GetBodySchema(
            DataType dataType,
            string exportSchemaName,
            Option<string> xmlName,
            IHasContext context)
        {
            // A named schema from the mapping takes precedence; otherwise the schema is built from
            // the parameter's data type alone.
            if (exportSchemaName != null)
            {
                return SchemaFromReference(dataType, exportSchemaName, xmlName);
            }
            return OpenApiSchemaBuilder.DataTypeSchema(dataType, context);
        }

        private static OpenApiSchema SchemaFromReference(DataType dataType, string schemaName, Option<string> xmlName)
        {
            var openApiReference = new OpenApiReference
            {
                Type = ReferenceType.Schema, Id = schemaName,
            };

            // A single object refers to the named schema directly; anything else is treated as a
            // list, so the named schema becomes the item type of an array.
            if (dataType.IsObject)
            {
                return openApiReference.ToObjectSchema();
            }

            var schema = openApiReference.ToListSchema();
            // The XML name applies only in the list case, where it names the wrapping element;
            // object references never receive it.
            xmlName.Do(name =>
            {
                schema.Xml = new OpenApiXml { Wrapped = true, Name = name };
            });

            return schema;
        }

        private static OpenApiSchema SchemaFromFormParameters(List<RestOperationParameter> formParameters)
        {
            // Each form parameter becomes a property keyed by its name, and ToDictionary throws if
            // two form parameters share a name. The description is copied as it is, null included.
            return new OpenApiSchema
            {
                Type = OpenApiSchemaType.Object,
                Properties = formParameters.ToDictionary(p => p.Name, p =>
                {
                    var s = OpenApiSchemaBuilder.DataTypeSchema(p.DataType, p);
                    s.Description = p.Description;
                    return s;
                })
            };
        }

        private static OpenApiResponses GenerateResponses(
            this PublishedRestServiceOperation operation,
            string schemaName,
            string exposedName,
            bool basicSecurityEnabled
            )
        {
            var responses = new OpenApiResponses();
            // Every operation gets exactly one 200 response, whose content depends on the HTTP
            // method and the return type.
            var okResponse = new OpenApiResponse
            {
                Description = "successful operation",
            };

            // HEAD operations can return a body (GetHead procedures), but the resource should not return a message-body
            if (operation.HttpMethod != HttpMethod.Head)
            {
                // Adds one media type per returned content type; when the return type yields none,
                // the 200 response has no content.
                EnumerableUtil.ForEach(
                    operation.ReturnedContentTypes(),
                    contentType =>
                    {
                        var schema = GenerateReturnSchema(operation, schemaName, Option.When(contentType.NeedsXmlInfo() && exposedName != null, exposedName));
                        okResponse.Content.Add(contentType, new OpenApiMediaType { Schema = schema });
                    });
            }

            responses.Add("200", okResponse);

            if (basicSecurityEnabled)
            {
                // With basic security on, a 401 response is added that refers to a response
                // component with the id UnauthorizedError instead of defining it inline.
                responses.Add("401", new OpenApiResponse { Reference = new OpenApiReference { Type = ReferenceType.Response, Id = "UnauthorizedError" } });
            }

            return responses;
        }

        private static IEnumerable<string> AcceptedContentTypes(this RestOperationParameter parameter)
        {
            var dataType = parameter.DataType;
            // Request content types depend on the import mapping of the operation the parameter
            // belongs to.
            var mappingDocument = parameter.Operation.ImportMapping;
            return SupportedContentTypes(parameter.Operation, dataType, mappingDocument);
        }

        private static IEnumerable<string> ReturnedContentTypes(this PublishedRestServiceOperation operation)
        {
            // Response content types come from the microflow's return type and the export mapping.
            var dataType = operation.Microflow.ReturnType;
            var mappingDocument = operation.ExportMapping;
            return SupportedContentTypes(operation, dataType, mappingDocument);
        }

        /// <summary>
        /// Yields media types in a fixed order: text/plain for primitives, then, for objects and
        /// lists only, application/octet-stream when the type can be used as a file document, then
        /// JSON and XML as the mapping allows. For example, a list that is not usable as a file
        /// document, with an export mapping allowing JSON and XML, yields application/json then
        /// application/xml; a primitive yields only text/plain.
        /// </summary>
        private static IEnumerable<string> SupportedContentTypes(IHasContext context,
            DataType dataType,
            IMappingDocument mappingDocument)
        {
            if (dataType.IsPrimitive)
            {
                yield return TEXT_PLAIN_MEDIA_TYPE;
            }
            if (!dataType.IsObjectOrList)
            {
                yield break;
            }
            if (dataType.CanBeUsedAs(context, DataType.Object(SystemModule.FileDocumentId)))
            {
                yield return APPLICATION_OCTET_STREAM_MEDIA_TYPE;
            }

            // Without a mapping, objects and lists get no JSON or XML media type, only
            // octet-stream where it applies.
            if (mappingDocument == null)
            {
                yield break;
            }

            if (mappingDocument.AllowedContentTypes.Contains(ContentType.Json))
            {
                yield return APPLICATION_JSON_MEDIA_TYPE;
            }
            if (mappingDocument.AllowedContentTypes.Contains(ContentType.Xml))
            {
                yield return APPLICATION_XML_MEDIA_TYPE;
            }
        }

        private static OpenApiSchema GenerateReturnSchema(
            this PublishedRestServiceOperation operation,
            string schemaName,
            Option<string> xmlName
            )
        {
            var dataType = operation.Microflow.ReturnType;
            // Primitive return types get an inline primitive schema; a named mapping schema is
            // used only for objects and lists.
            if (dataType.IsPrimitive)
            {
                return OpenApiSchemaBuilder.PrimitiveDataTypeSchema(dataType, operation);
            }

            if (schemaName != null)
            {
                return SchemaFromReference(dataType, schemaName, xmlName);
            }

            // With no mapping schema, the data type alone decides between a generic object, an
            // array of objects or a binary string.
            return OpenApiSchemaBuilder.ObjectOrListDataTypeSchema(dataType, operation);
        }

        /// <summary>
        /// Only application/xml triggers XML naming; JSON, text and binary media types never do.
        /// </summary>
        private static bool NeedsXmlInfo(this string mediaType)
        {
            return mediaType == APPLICATION_XML_MEDIA_TYPE;
        }
    }
}
