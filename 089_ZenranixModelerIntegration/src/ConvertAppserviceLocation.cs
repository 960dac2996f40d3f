/*
 * Sets the location of each consumed app service to Constant when its old flag for using a
 * location constant is true; services with the flag false keep whatever location they already
 * have.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;


namespace Zenranix.Modeler.Integration
{
    public class ConvertAppserviceLocation : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertAppserviceLocation"; }
        }

        public override void Convert(IProject project)
        {
            IEnumerable<ConsumedAppService> results = ProjectUtil.GetDocuments<ConsumedAppService>(project, false, true);
            foreach (ConsumedAppService appService in results)
            {
                if (appService.OldUseLocationConstant)
                {
                    appService.AppServiceLocation = AppServiceLocationEnum.Constant;
                }
            }
        }


    }

}
