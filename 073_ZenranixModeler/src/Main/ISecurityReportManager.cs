using Zenranix.Commands;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Reporting;
using Zenranix.Modeler.DomainModels.HTMLReports;
using Zenranix.Modeler.DomainModels.HTMLReports.Reports;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Settings.Api;
using Zenranix.Modeler.Texts.Translation;
using Zenranix.Modeler.UI;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Utils;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// Takes no arguments, so the implementation decides which project the report covers.
    /// </summary>
    public interface ISecurityReportManager
    {
        void GenerateSecurityReport();
    }
}
