/*
 * A report widget gathers its data set parameters when asked and returns them as an IList.
 */
using System.Collections.Generic; 

using Zenranix.Modeler.Core; 
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DataStorage.DataSets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting
{
    public interface IReportWidget
    {
        IList<DataSetParameter> CollectParameters();
    }
}
