/*
 * Pairs an imported web service identifier with a service and operation name, all fixed at
 * construction, and turns the pair into display text.
 */
using Zenranix.Modeler.Integration.WebServices;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
    internal class ImportedOperationInfo
    {
        public readonly ImportedWebServiceIdentifier ImportedWebServiceId;

        public ImportedOperationInfo(ImportedWebServiceIdentifier importedWebServiceId, string serviceName, string operationName)
        {
            ImportedWebServiceId = importedWebServiceId;
            ServiceName = serviceName;
            OperationName = operationName;
        }

        public string ServiceName { get; private set; }

        public string OperationName { get; private set; }

        /// <summary>
        /// Gives the operation name, then " in ", then the identifier's string form. A null
        /// identifier yields an empty string even when names are set.
        /// </summary>
        public override string ToString()
        {
            if (ImportedWebServiceId != null)
                return string.Format("{0} in {1}", OperationName, ImportedWebServiceId);
            return "";
        }
    }
}
