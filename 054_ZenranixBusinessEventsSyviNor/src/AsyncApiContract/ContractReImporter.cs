/*
 * Describes a contract re-import. An implementation checks whether a new definition is compatible
 * with an existing service and returns a reason when it is not. It builds the commands for
 * breaking changes, formats one warning from them and applies them to the model.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract;

public interface IReImport
{
    string FormatWarning(List<IReImportCommand> reImportCommands);
    void ApplyChanges(IModel model, List<IReImportCommand> reImportCommands);

    List<IReImportCommand> GetBreakingChangesCommands(IBusinessEventService service,
        DefinitionModel newDefinitionModel);

    bool IsContractCompatibleForReImport(IBusinessEventService service,
        DefinitionModel newContractModel, out string reason);
}

/// <summary>
/// Each command pairs one model change with the single warning line that describes it.
/// </summary>
public interface IReImportCommand
{
    void Execute(IModel model);
    string FormatWarningMessageLine();
}
