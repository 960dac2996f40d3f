/*
 * Contracts for exporting a project's forms for the modern web client and writing a nanoflow as
 * text to a TextWriter.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using System.IO;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.WebUI.Export.Web
{
    public interface IModernFormExporter
    {
        ModernFormExportResult ExportForms(IProject project, IProgressInfo info, DeploymentSettings settings, bool updateRunningProject);
    }

    public interface IModernWebNanoflowWriter
    {
        void Write(Nanoflow nanoflow, TextWriter writer, bool enableScopedSeleniumClasses);
    }
}
