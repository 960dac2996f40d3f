/*
 * A one-time project conversion that copies each export XML action's stored
 * OutputDocumentVariableName into the target variable of its output method.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
    class ExportXmlOutputConversion : IOneTimeConversion
    {
        public string Name
        {
            get { return "ConvertOldOutputMethod"; }
        }

        public void Convert(IProject project)
        {
            // The cast requires each action's output method to be a FileDocumentExport, the kind a
            // new action starts with.
            foreach (var a in project.GetAllStorageObjects<ExportXmlAction>())
            {
                ((FileDocumentExport)a.OutputMethod).TargetDocumentVariableName = a.OldOutputVariableName;
            }
        }
    }
}
