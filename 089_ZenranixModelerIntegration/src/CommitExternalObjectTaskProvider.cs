/*
 * Offers to replace a Commit activity with a send-external-object activity when the variable's
 * type is reported as impossible to commit. The fix is offered only if the variable's entity
 * resolves and its capabilities allow both writing and sending. The swap itself is done by
 * ReplaceBySendExternalObject.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class CommitExternalObjectTaskProvider : ProblemTaskProviderBase
    {
        protected override IEnumerable<(ProblemDescription, Action<IProblemInfo, ITaskRegistry>)> CreateTaskHandlers()
        {
            yield return (ProblemDescriptions.CE5117__VARIABLE_TYPE_CANNOT_BE_COMMITED(), (problem, registry) =>
            {
                var commitAction = GetSourceObject<CommitAction>(problem);
                // EntityId is null for types without an entity, so entity stays null and no task
                // is registered.
                var entity = commitAction.GetVariable().DataType.EntityId?.Resolve(commitAction);

                if (entity != null && entity.Capabilities.CanWrite.Successful && entity.Capabilities.CanBeSent.Successful)
                {
                    LocalizableString caption = Localizations.I18n("Resolve by replacing Commit activity with a {0} activity", SendExternalObject.CAPTION);
                    registry.RegisterBasicAction(caption, () => commitAction.ReplaceBySendExternalObject());
                }
            });
        }
    }
}
