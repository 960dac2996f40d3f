/*
 * Behaviour of the microflow-call action on top of its stored properties. It resolves the
 * microflow identifier to a target, builds and stores parameter mappings, and delegates renaming
 * and variable lookup to FlowCallUtil. It reports the microflow and queue it refers to as usages.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Queues;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "MicroflowCall", SdkName = "Microflows$MicroflowCall")]
    public sealed partial class MicroflowCall : DocumentObject<MicroflowCallAction>, IFlowCall<IMicroflow>, IUseVariable, IHasUsages
    {
        public string Title
        {
            // Uses the caption from the target's action info when one exists, and "Call Microflow"
            // otherwise.
            get { return Microflow?.MicroflowActionInfo?.Caption ?? "Call Microflow"; }
        }

        public IMicroflow Microflow
        {
            get
            {
                // Resolves through the project without a null check, unlike TargetFlow, which
                // checks the identifier first and resolves relative to this object.
                return GetProject().Resolve<IMicroflow>(MicroflowId);
            }
        }

        public IMicroflow TargetFlow
        {
            get
            {
                var id = MicroflowId;
                return id == null ? null : IdentifierUtil.Resolve<IMicroflow>(id, this);
            }
        }

        System.Collections.Generic.IEnumerable<IParameterMapping> IFlowCall<IMicroflow>.ParameterMappings
        {
            // Exposes the typed list through the interface as a sequence of IParameterMapping.
            get { return this.ParameterMappings; }
        }

        public void ClearParameterMappings()
        {
            this.ParameterMappings.Clear();
        }

        public void AddParameterMapping(IParameterMapping mapping)
        {
            // The cast throws InvalidCastException for a mapping of any other class, such as a
            // rule-call mapping.
            this.ParameterMappings.Add((MicroflowCallParameterMapping) mapping);
        }

        public override string ToString()
        {
            return (MicroflowId?.ToString()) ?? "";
        }

        public IParameterMapping CreateParameterMapping(string parameterName, MicroflowExpression argument)
        {
            // The new mapping is tied to the current MicroflowId but is not added. Callers pass it
            // to AddParameterMapping themselves.
            return new MicroflowCallParameterMapping(this, new MicroflowParameterIdentifier(MicroflowId, parameterName), argument);
        }

        public void RenameVariable(string oldName, string newName)
        {
            FlowCallUtil.RenameVariable(this, oldName, newName);
        }

        public System.Collections.Generic.IList<string> GetUsedVariables()
        {
            return FlowCallUtil.GetUsedVariables(this.ParameterMappings);
        }

        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
        public void CollectUsages(UsagesInfo usages)
        {
            // The microflow reference needs module roles only when the containing flow is a
            // Nanoflow.
            usages.AddUsage(this, MicroflowId, "Microflow").NeedsModuleRoles(Container.GetMicroflow() is Nanoflow);
            usages.AddUsage(this, QueueId, "Queue");
        }

        public override string GetHelpPageName()
        {
            return "microflow-call";
        }
    }
}
