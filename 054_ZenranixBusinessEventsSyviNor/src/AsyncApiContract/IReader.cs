/*
 * Imports a contract file and validates it, returning the parsed definition and raw text as a
 * tuple on success, or parses and validates contract text already in memory.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract;

public interface IReader
{
    bool TryImportContractFromFileAndValidate(string filePath, [NotNullWhen(true)] out (DefinitionModel? definitionModel, string? contract) importResult);
    DefinitionModel ParseContractAndValidate(string contract);
}
