/*
 * Reads a contract from a file path; contract is non-null whenever this returns true.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract;

public interface IImport
{
    bool TryImportContractFromFile(string filePath, [NotNullWhen(true)] out string contract);
}
