/*
 * Turns the operations of a published REST service into OpenAPI path items and operations.
 * Operations that share a relative path arrive as one group, and each one is converted by
 * GenerateOperation. GenerateOperation looks up the names a SchemaCollection registered for the
 * operation's import and export mappings, so that collection must be filled before paths are
 * generated. A response schema either references a registered definition or is derived from the
 * microflow's return type.
 */
namespace Zenranix.Modeler.Integration.OpenApi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JsonSchema;
    using Zenranix.Modeler.Integration.JsonSchema;

    public static class PublishedRestServiceOperationExtensions
    {
        /// <summary>
        /// Returns the group's path as key and a PathItem holding one operation per HTTP method; if
        /// two operations in the group use the same method, the later one overwrites the earlier.
        /// </summary>
        public static KeyValuePair<string, PathItem> GeneratePath(this IGrouping<string, PublishedRestServiceOperation> operationGroup, SchemaCollection<JSchema> definitions, bool basicSecurityEnabled)
        {
            var path = operationGroup.Key;
            var item = new PathItem();

            foreach (var operation in operationGroup)
            {
                var definition = operation.GenerateOperation(definitions);

                if (basicSecurityEnabled)
                {
                    // With basic security on, every operation also references the shared
                    // UnauthorizedError response for status 401.
                    definition.Responses.Add("401", new ResponseReference("UnauthorizedError"));
                }

                // A single form parameter is enough to make the whole operation consume
                // multipart/form-data.
                if (operation.Parameters.Any(p => p.ParameterType == RestOperationParameterType.Form))
                {
                    definition.Consumes = new List<string> { "multipart/form-data" };
                }

                switch (operation.HttpMethod)
                {
                    case HttpMethod.Get:
                        item.Get = definition;
                        break;
                    case HttpMethod.Post:
                        item.Post = definition;
                        break;
                    case HttpMethod.Put:
                        item.Put = definition;
                        break;
                    case HttpMethod.Patch:
                        item.Patch = definition;
                        break;
                    case HttpMethod.Delete:
                        item.Delete = definition;
                        break;
                    case HttpMethod.Head:
                        item.Head = definition;
                        break;
                    case HttpMethod.Options:
                        item.Options = definition;
                        break;
                    default:
                        // An HTTP method outside the seven handled ones aborts generation of the
                        // whole path.
                        throw new ArgumentOutOfRangeException();
                }
            }

            return new KeyValuePair<string, PathItem>(path, item);
        }

        private static Operation GenerateOperation(this PublishedRestServiceOperation operation, SchemaCollection<JSchema> definitions)
        {
            var importDefinitionName = definitions.FindName(operation.ImportMappingId);
            var exportDefinitionName = definitions.FindName(operation.ExportMappingId);
            // The exposed name is looked up by the export mapping only, and SchemaFromDefinition
            // uses it only for list return types.
            var exposedName = definitions.FindExposedName(operation.ExportMappingId);

            var definition = new Operation
            {
                Tags = {operation.Container.Name},
                Summary = operation.Summary.NullWhenEmpty(),
                Description = operation.Documentation.NullWhenEmpty(),
                Parameters = operation.GenerateParameters(importDefinitionName)
            };

            definition.Responses.Add("200", new Response
            {
                Description = "successful operation",
                Schema = operation.GenerateReturnSchema(exportDefinitionName, exposedName)
            });
            // Operations that are not deprecated get null rather than false.
            definition.Deprecated = operation.Deprecated ? true : null;

            return definition;
        }

        private static OpenApiJsonSchema? GenerateReturnSchema(this PublishedRestServiceOperation operation, string definitionName, string exposedName)
        {
            // HEAD responses carry no body, so the 200 response gets no schema.
            if (operation.HttpMethod == HttpMethod.Head)
            {
                return null;
            }

            var returnType = operation.Microflow.ReturnType;

            // A registered export definition name takes precedence over the microflow's return
            // type; without one, a void return type yields a null schema.
            if (definitionName != null)
            {
                return SchemaFromDefinition(returnType, definitionName, exposedName);
            }

            return returnType.GenerateOpenApiJsonSchema(operation);
        }

        private static OpenApiJsonSchema SchemaFromDefinition(Zenranix.Modeler.Common.DataType returnType, string definitionName, string exposedName)
        {
            var definition = new DefinitionReference(definitionName);
            var jSchema = definition.JSchema(returnType.IsList);

            if (returnType.IsList)
            {
                // For list return types, the exposed name taken from the export mapping's message
                // definition is attached as the XML name.
                jSchema.AddXmlName(exposedName);
            }

            return new NewtonsoftJsonSchema
            {
                JSchema = jSchema
            };
        }

        private static List<Parameter>? GenerateParameters(this PublishedRestServiceOperation operation, string definitionName)
        {
            var parameters = operation.Parameters.Select(p => p.GenerateParameter(definitionName, operation)).ToList();

            // An operation without parameters gets null instead of an empty list.
            return parameters.Any() ? parameters : null;
        }
    }
}
