/*
 * Validates an AsyncAPI contract model against a JSON schema that is embedded in the assembly, and
 * checks whether a contract's service name clashes with existing imported service documents.
 * ValidateContract turns the model into camel-cased JSON through AsyncApiModelToJson. It then
 * loads the embedded schema with a reference resolver that maps the draft-07 meta-schema reference
 * to a second embedded resource, and returns the schema's validation errors.
 * ServiceNameInContractIsUnique parses each existing import-flow document again through the
 * injected parser and compares service names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NJsonSchema;
using NJsonSchema.Validation;
using Newtonsoft.Json.Serialization;
using YamlDotNet.Core;
using YamlDotNet.Serialization;
using IParser = Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.IParser;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract
{
    /// <summary>
    /// export
    /// </summary>
    [Export(typeof(IContractValidator))]
    public class ContractValidator : IContractValidator
    {
        /// <summary>
        /// Set by the MEF importing constructor and used only by ServiceNameInContractIsUnique to
        /// list service documents.
        /// </summary>
        private IModelGenerator modelGenerator;
        private IParser parser;

        [ImportingConstructor]
        public ContractValidator(IModelGenerator modelGenerator, IParser parser)
        {
            this.modelGenerator = modelGenerator;
            this.parser= parser;
        }

        public IList<ValidationError> ValidateContract(AsyncApiModel contractModel)
        {
            string resource;
            var assembly = Assembly.GetExecutingAssembly();
            // The name is built from the namespace segments, so the schema must be embedded under
            // Resources in this namespace; a missing resource makes the next line throw
            // InvalidOperationException.
            var resourceName = $"{nameof(Zenranix)}.{nameof(BusinessEvents)}.{nameof(SyviNor)}.Resources.AsyncApiSchema_2_2_0.json";
            using (Stream? stream = assembly.GetManifestResourceStream(resourceName) ?? throw new InvalidOperationException("File location not found."))
            using (var reader = new StreamReader(stream))
            {
                resource = reader.ReadToEnd();
            }

            var serializedContract = AsyncApiModelToJson(contractModel);

            var resolverFactory = JsonReferenceResolver.CreateJsonReferenceResolverFactory(new DefaultTypeNameGenerator());
            using (Stream? unassignedJsonMetaStream = assembly.GetManifestResourceStream($"{nameof(Zenranix)}.{nameof(BusinessEvents)}.{nameof(SyviNor)}.Resources.JsonMetaSchema.json") ?? throw new InvalidOperationException($"JsonMetaSchema.json not found."))
            {
                // The async loads are blocked on, which makes the method synchronous; the
                // meta-schema has to be loaded first because the resolver callback below refers to
                // it.
                var metaSchema = JsonSchema.FromJsonAsync(unassignedJsonMetaStream).GetAwaiter().GetResult();

                // The callback receives the schema root and registers the embedded meta-schema as
                // the document for its draft-07 reference, so references to it resolve to that
                // embedded copy.
                var schema = JsonSchema.FromJsonAsync(resource, null, root =>
                {
                    var resolver = resolverFactory(root);
                    resolver.AddDocumentReference("http://json-schema.org/draft-07/schema", metaSchema);
                    return resolver;
                }).GetAwaiter().GetResult();
                var token = JObject.Parse(serializedContract);

                // An empty list means the serialized contract satisfies the schema.
                IList<ValidationError> errors = schema.Validate(token).ToList();
                return errors;
            }
        }

        /// <summary>
        /// serviceName is always set to the contract's name, whatever the result. Names are trimmed
        /// and compared ignoring case, so " Orders" matches "orders", and two null names also count
        /// as equal; the first match fills existingServiceDocumentName and returns false.
        /// </summary>
        public bool ServiceNameInContractIsUnique(IModel model, DefinitionModel definitionModel, out string serviceName, out string? existingServiceDocumentName)
        {
            serviceName = definitionModel.ServiceName;
            // Only documents for which IsImportFlow() is true are compared; all others are
            // skipped.
            var existingServicesForImportFlow= modelGenerator.GetAllServiceDocuments(model.Root).Where(i => i.IsImportFlow());
            foreach (var serviceDocument in existingServicesForImportFlow)
            {
                // Every existing document is parsed again on each call, so the cost grows with the
                // number of imported documents.
                var existingDefinitionModel = parser.GetDefinitionModelFromAsyncApiContract(serviceDocument.Document);
                if (string.Equals(definitionModel.ServiceName?.Trim(), existingDefinitionModel.ServiceName?.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    existingServiceDocumentName = serviceDocument.QualifiedName.FullName;
                    return false;
                }
            }
            existingServiceDocumentName = null;
            return true;
        }

        /// <summary>
        /// With OverrideSpecifiedNames false, names set explicitly on properties stay as written
        /// and all other names become camelCase. DefaultValueHandling.Ignore leaves out properties
        /// that hold their default value, such as null, 0 or false.
        /// </summary>
        public static string AsyncApiModelToJson(AsyncApiModel contractModel)
        {
            var contractResolver = new DefaultContractResolver
            {
                NamingStrategy = new CamelCaseNamingStrategy
                {
                    OverrideSpecifiedNames = false
                }
            };

            var jsonSerializer = new JsonSerializer
            {
                Formatting = Formatting.Indented,
                DefaultValueHandling = DefaultValueHandling.Ignore,
                ContractResolver = contractResolver
            };
            var stringBuilder = new StringBuilder();
            using var stringWriter = new StringWriter(stringBuilder);
            jsonSerializer.Serialize(stringWriter, contractModel);
            return stringWriter.ToString();
        }
    }
}
