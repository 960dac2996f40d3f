using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    /// <summary>
    /// Registered as a service and used to let the user choose which remote associations to add.
    /// </summary>
    [Service]
    class RemoteAssociationsCreatorUI : IRemoteAssociationsCreatorUI
    {
        public Option<IList<RemoteAssociationInfo>> SelectSchemaAssociations(IEnumerable<RemoteAssociationInfo> associations)
        {
            var form = new AddRemoteAssociationForm(associations);
            DialogUtils.ShowEtoDialog(form);
            // A cancelled dialog gives no value, so callers can tell that apart from confirming with
            // no rows chosen.
            return form.Canceled ? Option.Empty<IList<RemoteAssociationInfo>>() : Option.New<IList<RemoteAssociationInfo>>(form.Selected);
        }
    }
}
