/*
 * Rebuilds the parameter list of every app service action in the project from the metadata of the
 * service document that holds it, then passes each action to FixIDs.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    public class ConvertAppServiceActionParameter : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertAppServiceActionParameter"; }
        }

        public override void Convert(IProject project)
        {
            // The actions are copied into a list first, so the loop walks a fixed set while each
            // action is changed.
            IEnumerable<AppServiceAction> appServiceActions = project.GetAllStorageObjects<AppServiceAction>().ToList();
            foreach (AppServiceAction appServiceAction in appServiceActions)
            {
                IEnumerable<AppServiceActionParameter> parameters = appServiceAction.Container.Msd.GetAppServiceActionParameters(appServiceAction);
                appServiceAction.SetParameters(parameters);
                FixIDs(appServiceAction);
            }
        }
    }
}
