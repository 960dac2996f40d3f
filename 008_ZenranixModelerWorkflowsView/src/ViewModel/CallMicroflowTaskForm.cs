/*
 * Properties form for a call microflow task. The General box adds a microflow selector whose
 * setter goes through WorkflowUtils.SetMicroflow and then sends an outcomes-generated analytics
 * event. The Parameters box gets one expression editor per parameter mapping whose parameter still
 * resolves. Creating a new microflow from the selector initializes it with the workflow's
 * parameter entity as its only parameter and a void return type. The outcomes grid is keyed on the
 * selected microflow's id.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using MicroflowCallParameterMapping = Zenranix.Modeler.Workflows.Model.MicroflowCallParameterMapping;
using Zenranix.Modeler.Workflows.View.Analytics;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class CallMicroflowTaskForm : ConditionOutcomeActivityForm<CallMicroflowTask>
    {
        private readonly IDialogs dialogs;

        public CallMicroflowTaskForm([NotNull] CallMicroflowTask element, IAnalyticsEventManager analyticsEventManager, IDialogs dialogs)
            : base(element, analyticsEventManager)
        {
            this.dialogs = dialogs;
        }

        /// <summary>
        /// With no microflow selected, the key falls back to an empty string.
        /// </summary>
        protected override string OutcomesGridHash => Element.MicroflowId?.ToString() ?? "";

        protected override void CollectParametersControls(IGroup grp)
        {
            IList<MicroflowCallParameterMapping> mappings = Element.ParameterMappings;
            // With no mappings, the Parameters box is left empty.
            if (mappings.Count == 0)
            {
                return;
            }

            foreach (MicroflowCallParameterMapping parameterMapping in mappings)
            {
                // The parameter id is resolved relative to the task. A mapping whose parameter no
                // longer resolves gets no editor and is skipped silently.
                IMicroflowParameter parameter = IdentifierUtil.Resolve<IMicroflowParameter>(parameterMapping.ParameterId, Element);
                if (parameter == null)
                    continue;

                // The label is the parameter name de-camel-cased. The pointer reads and writes the
                // mapping's own Expression, and the expression context is built for the
                // parameter's type only when the editor asks for it.
                grp.AddExpressionEditor(parameter.Name.DeCamelCase(false),
                    PointerUtil.New(() => parameterMapping.Expression, v => parameterMapping.Expression = v),
                    () => Element.CreateExpressionContext(parameter.Type));
            }
        }

        protected override void CollectGeneralControls(IGroup general)
        {
            base.CollectGeneralControls(general);

            general.AddIdentifierSelector<MicroflowIdentifier, Microflow>(Element, "Microflow", microflow => SelectMicroflow(Element, microflow))
                   .Get(() => Element.MicroflowId)
                   .Set(v =>
                   {
                       // The microflow is set first so that the event describes the outcomes
                       // produced for the new microflow. The event object is passed as a lambda,
                       // so it is only constructed when the manager invokes it.
                       WorkflowUtils.SetMicroflow(Element, v);
                       analyticsEventManager.SendEvent(() => new OutcomesGeneratedAnalyticsEvent(Element, EditLocation.Properties));
                   });
        }

        /// <summary>
        /// Example: a workflow whose parameter entity is Order yields one parameter named Order of
        /// object type Order, with a Void return. Without a parameter entity, the microflow gets no
        /// parameters. The method always returns true.
        /// </summary>
        private static bool InitializeNewMicroflow(Microflow microflow, CallMicroflowTask task)
        {
            List<NameAndType> parameters = new List<NameAndType>();
            IEntity entity = task.GetWorkflow().ParameterEntity.ValueOrDefault();
            if (entity != null)
            {
                parameters.Add(new NameAndType(entity.Name, DataType.Object(entity)));
            }

            microflow.InitParametersAndReturnType(parameters, DataType.Void);
            return true;
        }

        /// <summary>
        /// Internal and static so it can be reused outside this form. With no currentValue, the
        /// selection starts from the task's current microflow, and documents from all module
        /// categories are offered.
        /// </summary>
        internal static SelectorResult<Microflow> SelectMicroflow(CallMicroflowTask task, Microflow currentValue = null)
        {
            return CommonSelectors.SelectDocument<Microflow>(task, currentValue ?? task.Microflow as Microflow, true, null, m => InitializeNewMicroflow(m, task), ModuleCategory.All);
        }
    }
}
