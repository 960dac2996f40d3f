/*
 * Registers runtime operations from microflow actions, client actions, microflows, data sources,
 * retrieve actions or a bare operation type, and each Register overload returns a string. Most
 * overloads also take an export context.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.WebUI.Forms.Actions;
using MicroflowAction = Zenranix.Modeler.Microflows.Actions.MicroflowAction;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.RuntimeOperationSchemas
{
    public interface IRuntimeOperationRegistry
    {
        /// <summary>
        /// Parameters map each name to a sequence of strings and constants map names to objects;
        /// both are marked NotNull, so pass empty dictionaries rather than null.
        /// </summary>
        string Register(MicroflowAction action, string operationType, [NotNull] Dictionary<string, IEnumerable<string>> parameters, [NotNull] Dictionary<string, object> constants);
        string Register(ClientAction action, IExportContext context);
        string Register(IMicroflow microflow, IDocumentObject source, IExportContext context);
        string Register(string operationType, [NotNull] Dictionary<string, IEnumerable<string>> parameters, [NotNull] Dictionary<string, object> constants, IDocumentObject source, IExportContext context);
        string Register(DataSource source, IExportContext context);
        string Register(RetrieveAction source);
    }
}
