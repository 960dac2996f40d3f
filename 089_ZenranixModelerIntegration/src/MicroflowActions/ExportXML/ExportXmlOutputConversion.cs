/*
 * One-time project conversion that copies each Export XML action's old output variable name into
 * its output method, treated as a FileDocumentExport, as the target document variable.
 */
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.MicroflowActions.ExportXML
{
	class ExportXmlOutputConversion : IOneTimeConversion
	{
		public string Name
		{
			get { return "ConvertOldOutputMethod"; }
		}

		public void Convert(Core.IProject project)
		{
			foreach (var o in project.GetAllStorageObjects<ExportXmlAction>())
			{
				((FileDocumentExport)o.OutputMethod).TargetDocumentVariableName = o.OldOutputVariableName;
			}
		}
	}
}
