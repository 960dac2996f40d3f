using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Integration.ODataServices.Consume;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Asks the user, before an external action's parameter and return types are set up, whether the
    /// external entities they need may be added to the domain model.
    /// </summary>
    [Service]
    internal class ConfirmConsumingEntitiesUI : IConfirmConsumingEntitiesUI
    {
        private readonly IDialogs dialogs;

        public ConfirmConsumingEntitiesUI(IDialogs dialogs)
        {
            this.dialogs = dialogs;
        }

        public bool IsConfirmed(List<IEntity> entities, [CanBeNull] IProgressInfo info)
        {
            var names = string.Join("\n", entities.Select(entity => "- " + entity.Name));
            return dialogs.AskQuestion("The following external entities will be added to the domain model:\n" + names + "\n\nDo you want to continue?");
        }
    }
}
