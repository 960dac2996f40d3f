/*
 * Internal contract that writes a single file re-exporting the given JavaScript actions to the
 * output path.
 */
using Zenranix.Modeler.JavaScriptActions;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Deployment.JsActions
{
    internal interface IJavaScriptActionsExporter
    {
        void GenerateReexportFile(IEnumerable<JavaScriptAction> javaScriptActions, string outputFile);
    }
}
