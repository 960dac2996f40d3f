/*
 * One-time conversion that copies each Export XML action's old output variable name into the
 * target document variable of its output method. The mode argument is ignored.
 */
using System;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration
{
	class ExportXmlOutputConversion : IOneTimeConversion
	{
		public string Name
		{
			get { return "ConvertOldOutputMethod"; }
		}

		public void Convert(IProject project, ConversionMode mode)
		{
			Convert(project);
		}

		public void Convert(IProject project)
		{
			// The cast assumes that every action's OutputMethod is a FileDocumentExport; any other
			// type throws InvalidCastException.
			foreach(ExportXmlAction action in project.GetAllStorageObjects<ExportXmlAction>())
			{
				((FileDocumentExport)action.OutputMethod).TargetDocumentVariableName = action.OldOutputVariableName;
			}
		}
	}
}
