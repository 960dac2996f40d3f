/*
 * Snapshot of an imported web service operation's identifier, service name and operation name. The
 * parameterless constructor gives an empty value whose null identifier makes ToString return an
 * empty string.
 */
namespace Zenranix.Modeler.Integration.View
{
	public class ImportedOperationInfo
	{
		public readonly ImportedWebServiceIdentifier ImportedWebServiceId;

		public ImportedOperationInfo(IOperationInfo operationInfo)
		{
			ImportedWebServiceId = operationInfo.ImportedWebServiceIdentifier;
			ServiceName = operationInfo.Container.Name;
			OperationName = operationInfo.Name;
		}

		public ImportedOperationInfo()
		{
			ImportedWebServiceId = null;
			ServiceName = "";
			OperationName = "";
		}

		public string ServiceName { get; }
		public string OperationName { get; }

		public override string ToString()
		{
			if (ImportedWebServiceId != null)
				return $"{OperationName} in {ImportedWebServiceId}";
			else
				return "";
		}
	}
}
