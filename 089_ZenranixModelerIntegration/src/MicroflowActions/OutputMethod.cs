/*
 * Abstract base for the ways an export XML action can store its output. The action delegates its
 * produced variable, checks, renames, used variables, caption and dialog form part to the current
 * instance.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
    [ModelClass("ExportXmlAction", "OutputMethod")]
    public abstract class OutputMethod : DocumentObject<ExportXmlAction>
    {
        protected OutputMethod(ExportXmlAction container) : base(container)
        {
        }

        /// <summary>
        /// FileDocumentExport returns null here, as it introduces no variable.
        /// </summary>
        public abstract VariableDefinition Variable { get; }
        public abstract void Check(Problems problems);
        public abstract void RenameVariable(string oldName, string newName);
        public abstract IEnumerable<string> GetUsedVariables();
        public abstract string GetCaption();
        public abstract IFormPart GetFormPart();
    }
}
