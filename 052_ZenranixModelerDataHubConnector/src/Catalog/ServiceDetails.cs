/*
 * Details of one published service version: version text, publish time, location, the service
 * itself and its contracts.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class ServiceDetails
    {
        public string VersionText { get; set; }

        public DateTime PublishedOn { get; set; }

        public string Location { get; set; }

        public Service Service { get; set; }

        public List<Contract> Contracts { get; set; }
    }
}
