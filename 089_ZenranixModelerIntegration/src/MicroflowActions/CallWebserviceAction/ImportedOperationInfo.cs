/*
 * Pairs an imported web service identifier with a service name and an operation name, and renders
 * them as "operation in service" text for display.
 */
using Zenranix.Modeler.Integration.WebServices.Call;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction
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
        /// Only the identifier decides the result: operation "Add" with identifier X gives "Add in
        /// X", using X's own ToString, while a null identifier gives "" even when both names are
        /// set.
        /// </summary>
        public override string ToString()
        {
            if (!Equals(ImportedWebServiceId, null))
                return string.Format("{0} in {1}", OperationName, ImportedWebServiceId);
            return "";
        }
    }
}
