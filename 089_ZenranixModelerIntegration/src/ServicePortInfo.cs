/*
 * Pairs a WSDL Service with its port infos and tracks which port is selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Description;

namespace Zenranix.Modeler.Integration
{
    public class ServicePortInfo
    {
        public Service Service { get; }

        public IList<PortInfo> PortInfos { get; }

        public PortInfo SelectedPortInfo { get; set; }

        public ServicePortInfo(Service service, IList<PortInfo> portInfos)
        {
            Service = service;
            PortInfos = portInfos;
            SetDefault();
        }

        public void SetDefault()
        {
            // Picks the last port info, or null when the list is empty; the constructor calls this
            // so a selection exists from the start.
            SelectedPortInfo = PortInfos.LastOrDefault();
        }
    }
}
