/*
 * Abstract base for the part of an ExportAction that receives the export result. The action hands
 * its variable definition, problem checks, renaming and variable-usage queries to a subclass
 * through these members.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("ExportXmlAction", "OutputMethod", SdkName = "Microflows$OutputMethod")]
    public abstract class OutputMethod : DocumentObject<ExportAction>
    {
        public abstract VariableDefinition Variable { get; }
        public abstract void Check(IProblems problems);
        public abstract void RenameVariable(string oldName, string newName);

        public abstract IEnumerable<string> GetUsedVariables();

        protected OutputMethod([NotNull] ExportAction container) : base(container)
        {
        }


        public override string GetHelpPageName()
        {
            return "export-mapping-action";
        }
    }
}
