/*
 * Reports each proxy constant, configuration and error-handling microflow, and the timeout
 * expression this OData service refers to, so usage searches find this document. It also names the
 * help page for the service's properties.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Integration {
    public partial class ConsumedODataService : IHasUsages {
        /// <summary>
        /// Each identifier is passed to the callback even when it is null, so the callback decides
        /// what to do with an unset one. The timeout expression reports its own references, and
        /// only when it is set.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage) {
            addUsage(this, ProxyHostId, "Proxy host");
            addUsage(this, ProxyPortId, "Proxy port");
            addUsage(this, ProxyUsernameId, "Proxy username");
            addUsage(this, ProxyPasswordId, "Proxy password");
            addUsage(this, ConfigurationMicroflowId, "Configuration microflow");
            addUsage(this, ErrorHandlingMicroflowId, "Error handling microflow");
            TimeoutExpression?.CollectUsages(addUsage, this, "Timeout expression");
        }

        public override string GetHelpPageName() => "consumed-odata-service-properties";
    }
}
