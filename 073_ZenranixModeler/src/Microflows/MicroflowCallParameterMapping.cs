/*
 * Behaviour of a microflow-call parameter mapping. Postprocessing prepares the argument expression
 * using the variables in scope at the enclosing action. Usage collection reports the parameter
 * and, when present, the argument.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows
{
    // <summary>
    // SDK name: Microflows$MicroflowCallParameterMapping
    // </summary>
    [ModelClass("Microflows", "MicroflowCallParameterMapping", SdkName = "Microflows$MicroflowCallParameterMapping")]
    public sealed partial class MicroflowCallParameterMapping : Zenranix.Modeler.Common.DocumentObject<Zenranix.Modeler.Microflows.MicroflowCall>, IParameterMapping, IHasUsages
    {
        /// <summary>
        /// Exposes the typed parameter identifier through the general callable-parameter interface.
        /// </summary>
        IIdentifier<CallableDocument.ICallableDocumentParameter> IParameterMapping.ParameterId { get { return ParameterId; } }
        public void Postprocess()
        {
            // The container is the MicroflowCall and its container is the action, whose
            // ScopeVariables give the variables the argument may refer to.
            this.PostprocessParameterMapping(Container.Container.ScopeVariables);
        }

        public MicroflowCall MicroflowCall
        {
            get
            {
                return this.Container;
            }
        }

        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
        public void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, ParameterId, "Parameter");
            // A mapping without an argument still records its parameter usage.
            if (Argument != null)
            {
                Argument.CollectUsages(this, usages, "Argument");
            }
        }

        public override string GetHelpPageName()
        {
            return "microflow-call";
        }
    }
}
