/*
 * Offers to replace a Delete object(s) activity with a delete-external-object activity when the
 * variable's type is reported as impossible to delete. The fix appears only when the deleted
 * variable's entity resolves and its delete-external capability succeeds. The swap is done by
 * ReplaceByDeleteExternalObject.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class DeleteExternalObjectTaskProvider : ProblemTaskProviderBase
    {
        protected override IEnumerable<(ProblemDescription, Action<IProblemInfo, ITaskRegistry>)> CreateTaskHandlers()
        {
            yield return (ProblemDescriptions.CE5118__VARIABLE_TYPE_CANNOT_BE_DELETED(), (problem, registry) =>
            {
                var deleteAction = GetSourceObject<DeleteAction>(problem);
                var entity = deleteAction.FindVariable(deleteAction.DeleteVariableName).DataType.EntityId?.Resolve(deleteAction);                

                // Comparing to true makes a null entity count as not capable, so no task is
                // registered for it.
                if (entity?.Capabilities.CanUseDeleteExternalAction.Successful == true)
                {
                    LocalizableString caption = Localizations.I18n("Resolve by replacing the Delete object(s) activity with a {0} activity", DeleteExternalObject.CAPTION);
                    registry.RegisterBasicAction(caption, () => deleteAction.ReplaceByDeleteExternalObject());
                }
            });
        }
    }
}
