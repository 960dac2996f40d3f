/*
 * Keeps business event entities and enumerations consistent with the event definition of a
 * message, either silently or by asking the user. ForceSyncToEntity pushes the definition onto
 * every entity bound to the message without asking. PromptForEntitySyncConflicts finds the
 * conflicts and hands the first conflicting operation to ResolveOutOfSyncByOperation, or, if no
 * entity conflicts, hands the enumeration conflicts to ResolveOutOfSyncEnums. Each resolver offers
 * update-definition or revert choices in a dialog and commits one transaction. After the
 * definition is updated from one entity, the opposite publish/subscribe entity is brought along by
 * PromptUpdateSecondEntityAfterSync.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using static Zenranix.BusinessEvents.SyviNor.EtoComponents.DialogBuilder;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService
{
    /// <summary>
    /// Exported through MEF under its interface with a parameterless importing constructor, so it
    /// holds no state and each call works only on its arguments.
    /// </summary>
    [Export(typeof(IEditDefinitionAttributesInSyncService))]
    public class EditDefinitionAttributesInSyncService : IEditDefinitionAttributesInSyncService
    {
        [ImportingConstructor]
        public EditDefinitionAttributesInSyncService()
        {
        }

        /// <summary>
        /// Overwrites entity attributes from the message's definition with no prompt and no
        /// transaction of its own; differences that cannot be written to the entity are skipped.
        /// </summary>
        public void ForceSyncToEntity(IModel model, IBusinessEventService service, IMessage message)
        {
            EventDefinitionModel eventDefinitionModel = new EventDefinitionModel(service, service.Definition, message);

            // Lazy query: checking happens while the loop below enumerates, once per operation
            // whose message name matches, and each entity is compared against the prebuilt
            // EventDefinitionModel.
            IEnumerable<OutOfSyncEntity> outOfSyncList = service.GetOperationImplementations()
                .Where(operation => operation.MessageName == message.MessageName)
                .SelectMany(operation => SyncAttributes.CheckAttributesForBusinessEventInSync(service, eventDefinitionModel, operation.Entity));

            foreach (OutOfSyncEntity outOfSync in outOfSyncList)
            {
                if (outOfSync.CanSyncToElement)
                {
                    outOfSync.SyncEventDefinitionToElement(model);
                }
            }
        }

        /// <summary>
        /// Returns true only when the message has neither entity nor enumeration conflicts;
        /// otherwise it opens one resolution dialog and returns false, so callers must call again
        /// to find any remaining conflicts.
        /// </summary>
        public bool PromptForEntitySyncConflicts(Control modalRoot, IModel model, IBusinessEventService service, IMessage message, Action onRefreshLayout)
        {
            // Maps each matching operation to its list of differences and keeps only operations
            // with at least one, preserving the order of GetOperationImplementations.
            List<KeyValuePair<IServiceOperation, List<OutOfSyncEntity>>> outOfSyncEntities = service.GetOperationImplementations()
                .Where(operation => { return operation.MessageName == message.MessageName; })
                .ToDictionary(i => i, operation =>
                {
                    return SyncAttributes.CheckAttributesForBusinessEventInSync(service, message, operation.Entity).ToList();
                })
                .Where(i => { return i.Value.Any(); })
                .ToList();
            if (outOfSyncEntities.Any())
            {
                // Only the first conflicting operation is resolved per call; later ones wait for
                // the next call.
                KeyValuePair<IServiceOperation, List<OutOfSyncEntity>> firstOfSync = outOfSyncEntities.First();
                ResolveOutOfSyncByOperation(modalRoot, model, service, firstOfSync.Key, message, firstOfSync.Value, onRefreshLayout);
                return false;
            }

            // Enumerations are checked only once no entity conflicts remain, and only for this
            // single message.
            List<OutOfSyncEnum> outOfSyncEnums = SyncEnums.GetOutOfSyncEnums(new List<IMessage> { message }).ToList();
            if (outOfSyncEnums.Any())
            {
                ResolveOutOfSyncEnums(modalRoot, model, service, message, outOfSyncEnums, onRefreshLayout);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finds the counterpart of an operation on the same message: for a "publish" operation on
        /// message X it returns the "subscribe" operation on X, or null if none exists. Any other
        /// operation string throws.
        /// </summary>
        private IServiceOperation GetOppositeOperationImplementation(IBusinessEventService document, IServiceOperation serviceOperation)
        {
            string oppositeAction;
            switch (serviceOperation.Operation)
            {
                case "subscribe":
                    oppositeAction = "publish";
                    break;
                case "publish":
                    oppositeAction = "subscribe";
                    break;
                default:
                    throw new InvalidOperationException("operation not found " + serviceOperation.Operation);
            }
            return document.GetOperationImplementations().FirstOrDefault(i => i.MessageName == serviceOperation.MessageName && i.Operation == oppositeAction);
        }
        /// <summary>
        /// Shows the conflict dialog for one operation's entity; throws if the list is empty
        /// because there is then nothing to describe.
        /// </summary>
        public void ResolveOutOfSyncByOperation(Control modalRoot, IModel model, IBusinessEventService document, IServiceOperation serviceOperation, IMessage message, List<OutOfSyncEntity> outOfSync, Action onRefreshLayout)
        {
            if (!outOfSync.Any())
            {
                throw new InvalidOperationException("Couldn't reconstruct the consistency error");
            }
            IServiceOperation oppositeServiceOperation = GetOppositeOperationImplementation(document, serviceOperation);
            // Taken before any change is made, so it records whether the opposite entity was
            // already out of sync before the definition is edited.
            List<OutOfSyncEntity> outOfSyncOppositeOperation = oppositeServiceOperation != null
                ? SyncAttributes.CheckAttributesForBusinessEventInSync(document, message, oppositeServiceOperation.Entity).ToList()
                : new List<OutOfSyncEntity>();

            // Only differences that can be written back to the entity are offered under "Revert
            // Entity Changes".
            List<OutOfSyncEntity> syncToEntity = outOfSync.Where(i => i.CanSyncToElement).ToList();
            using (ITransaction transaction = model.StartTransaction("Sync event"))
            {
                string description = $"Changes were made to business event entity '{serviceOperation.Entity.Name}'. The entity and business event definition are not in sync.\r\n\r\nWhat would you like to do to keep them in sync?\r\n\r\nUpdate Event Definition:\r\n{string.Join(Environment.NewLine, outOfSync.Select(i => "• " + i.DescriptionSyncToEventDefinition))}";
                if (syncToEntity.Any())
                {
                    description += "\r\n\r\nRevert Entity Changes:\r\n" + string.Join(Environment.NewLine, syncToEntity.Select(i => "• " + i.DescriptionSyncToElement));
                }
                bool otherEntityNeedsSync = false;

                List<DialogButton> buttons = new List<DialogButton>
                {
                    new DialogButton("Update Event Definition", () =>
                    {
                        foreach (OutOfSyncEntity outOfSyncEntity in outOfSync)
                        {
                            outOfSyncEntity.SyncElementToEventDefinition(model);
                        }
                        // If the opposite entity matched the old definition, updating the
                        // definition from this entity will make it diverge, so it is flagged for a
                        // follow-up update; if it already had its own conflicts it is left for a
                        // later pass.
                        if (oppositeServiceOperation != null && !outOfSyncOppositeOperation.Any())
                        {
                            otherEntityNeedsSync = true;
                        }
                        // Only the update path refreshes the layout; the revert path changes the
                        // entity, not the definition.
                        onRefreshLayout();
                    }),
                };
                // The revert button appears only when at least one difference can be pushed to the
                // entity, matching the optional revert section of the description.
                if (syncToEntity.Any())
                {
                    buttons.Add(new DialogButton("Revert Entity Changes", () =>
                    {
                        foreach (OutOfSyncEntity outOfSyncEntity in syncToEntity)
                        {
                            outOfSyncEntity.SyncEventDefinitionToElement(model);
                        }
                    }));

                }
                DialogBuilder.ShowOptionDialog(modalRoot, "Question", new[] { new Label { Text = description } }, buttons.ToArray());

                // The flag is read after ShowOptionDialog returns, so the follow-up runs only if
                // the update button's action has run by then, and it runs inside the same
                // transaction.
                if (otherEntityNeedsSync)
                {
                    PromptUpdateSecondEntityAfterSync(modalRoot, model, document, message, oppositeServiceOperation);
                }
                // Committed whichever button was chosen, so definition edits and the follow-up
                // entity update land together.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Same dialog flow as ResolveOutOfSyncByOperation but for enumerations, without any
        /// follow-up for a second entity.
        /// </summary>
        public void ResolveOutOfSyncEnums(Control modalRoot, IModel model, IBusinessEventService document, IMessage message, List<OutOfSyncEnum> outOfSync
            , Action onRefreshLayout)
        {
            if (!outOfSync.Any())
            {
                throw new InvalidOperationException("Couldn't reconstruct the consistency error");
            }

            List<OutOfSyncEnum> syncToElement = outOfSync.Where(i => i.CanSyncToElement).ToList();
            using (ITransaction transaction = model.StartTransaction("Sync event"))
            {
                string description = $"Changes were made to one or more enumerations used in '{message.MessageName}'. The enumeration(s) and business event definition are not in sync.\r\n\r\nWhat would you like to do to keep them in sync?\r\n\r\nUpdate Event Definition:\r\n{string.Join(Environment.NewLine, outOfSync.Select(i => "• " + i.DescriptionSyncToEventDefinition))}";
                if (syncToElement.Any())
                {
                    description += "\r\n\r\nRevert Enumeration Changes:\r\n" + string.Join(Environment.NewLine, syncToElement.Select(i => "• " + i.DescriptionSyncToElement));
                }


                List<DialogButton> buttons = new List<DialogButton>
                {
                    new DialogButton("Update Event Definition", () =>
                    {
                        foreach (OutOfSyncEnum outOfSyncEnum in outOfSync)
                        {
                            outOfSyncEnum.SyncElementToEventDefinition(model);
                        }
                        onRefreshLayout();
                    }),
                };
                if (syncToElement.Any())
                {
                    buttons.Add(new DialogButton("Revert Enumeration Changes", () =>
                    {
                        foreach (OutOfSyncEnum outOfSyncEnum in syncToElement)
                        {
                            outOfSyncEnum.SyncEventDefinitionToElement(model);
                        }
                    }));

                }
                DialogBuilder.ShowOptionDialog(modalRoot, "Question", new[] { new Label { Text = description } }, buttons.ToArray());
                // Commits whatever the chosen button changed, if anything.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Runs within the caller's open transaction. It re-checks the opposite entity against the
        /// now-updated definition and applies only differences that can be written to the entity.
        /// </summary>
        private void PromptUpdateSecondEntityAfterSync(Control modalRoot, IModel model, IBusinessEventService document, IMessage message, IServiceOperation secondServiceOperation)
        {
            IQualifiedName<IEntity> secondEntityname = secondServiceOperation.Entity;

            List<OutOfSyncEntity> outOfSync = SyncAttributes.CheckAttributesForBusinessEventInSync(document, message, secondEntityname).ToList();
            // An empty list here means updating the definition did not affect the opposite entity,
            // which contradicts the flag that led to this call, so it throws.
            if (!outOfSync.Any())
            {
                throw new InvalidOperationException("Nothing to sync");
            }

            List<OutOfSyncEntity> changes = outOfSync.Where(i => i.CanSyncToElement).ToList();
            // If no difference can be written to the entity, it returns without showing a dialog.
            if (!changes.Any())
            {
                return;
            }

            string description = $"The definition of business event ‘{secondServiceOperation.MessageName}’ has changed. The same change is automatically applied to entity ‘{secondEntityname.Resolve().Name}’ to ensure that the event definition and business event entities are kept in sync.";

            // Informational dialog with a single OK; the entity changes happen only in that
            // button's action.
            DialogBuilder.ShowOptionDialog(modalRoot, "Entity Updated", new[] { new Label { Text = description } }, new List<DialogButton>
            {
                new DialogButton("OK", () =>
                {
                    foreach (OutOfSyncEntity outOfSyncEntity in changes)
                    {
                        outOfSyncEntity.SyncEventDefinitionToElement(model);
                    }
                }),
            }.ToArray());
        }
    }
}
