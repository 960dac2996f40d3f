/*
 * Validates a parsed AsyncAPI model into NJsonSchema validation errors, and checks whether the
 * contract's service name is unique in the model, returning the service name and any existing
 * document's name.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using NJsonSchema.Validation;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract;

public interface IContractValidator
{
    IList<ValidationError> ValidateContract(AsyncApiModel contractModel);
    bool ServiceNameInContractIsUnique(IModel model, DefinitionModel definitionModel, out string serviceName, out string existingServiceDocumentName);
}
