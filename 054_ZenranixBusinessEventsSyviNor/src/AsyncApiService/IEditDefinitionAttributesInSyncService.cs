/*
 * Keeps a message's attributes in step with its entity in the model. It can force the entity to
 * match without asking, or prompt for conflicts in a dialog owned by modalRoot and return a bool.
 * It can also resolve out-of-sync entities for one service operation and out-of-sync enumerations.
 * Each interactive member takes an onRefreshLayout callback so the caller's layout can be redrawn.
 */
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;
using Zenranix.BusinessEvents.SyviNor.AsyncApiService.GenericEditDialog;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService;

public interface IEditDefinitionAttributesInSyncService
{
    public void ForceSyncToEntity(IModel model, IBusinessEventService service, IMessage message);
    public bool PromptForEntitySyncConflicts(Control modalRoot, IModel model, IBusinessEventService service, IMessage message, Action onRefreshLayout);
    public void ResolveOutOfSyncByOperation(Control modalRoot, IModel model, IBusinessEventService document, IServiceOperation serviceOperation, IMessage message, List<OutOfSyncEntity> outOfSync, Action onRefreshLayout);
    public void ResolveOutOfSyncEnums(Control modalRoot, IModel model, IBusinessEventService document, IMessage message, List<OutOfSyncEnum> outOfSync, Action onRefreshLayout);
}
