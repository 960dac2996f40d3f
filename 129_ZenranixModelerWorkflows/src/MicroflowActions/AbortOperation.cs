/*
 * Models a workflow operation that names a workflow variable and carries a reason template, and
 * exposes both to variable tracking and validation. The Variables getter returns the pointers
 * inside Reason first, then a read/write pointer to WorkflowVariable when that name is set, so
 * renaming a variable through those pointers updates this operation. Check reports a missing
 * workflow variable, or one whose type cannot be used as a workflow, and then validates the
 * reason. Expression contexts come from the containing action, so the operation needs its
 * container before they can be built.
 */
using System;
using System.Linq;
using Zenranix.Modeler;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
    #region Generated Code

    [ModelClass("Microflows","AbortOperation", SdkName = "Microflows$AbortOperation")]
    [UIName("Abort workflow")]
    public sealed class AbortOperation : WorkflowOperation, IWorkflowVariableOperation, ITemplateContainer
    {
        #region Generated meta code

        public const string DEFAULT_WORKFLOW_VARIABLE = "";

        private readonly UndoAware<string> _workflowVariable;

        private readonly UndoAware<StringTemplate> _reason;

        #endregion // Generated meta code

        /// <summary>
        /// Delegates to Container, so the context, including its scope variables, is that of the
        /// enclosing action with the given expected types.
        /// </summary>
        public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
        {
            return Container.CreateExpressionContext(expectedTypes);
        }

        public override System.Collections.Generic.IEnumerable<Pointer<string>> Variables
        {
            get
            {
                System.Collections.Generic.IEnumerable<Pointer<string>> enumerable = this.Reason.GetVariables();

                // A null or empty WorkflowVariable adds no pointer. For example, if Reason holds
                // pointers for two variables and WorkflowVariable is set, the result has three
                // pointers, with the workflow one last.
                System.Collections.Generic.IEnumerable<Pointer<string>> enumerable2 = (!string.IsNullOrEmpty(WorkflowVariable)) ? new System.Collections.Generic.List<Pointer<string>>
                {
                    PointerUtil.New(() => WorkflowVariable, v => WorkflowVariable = v)
                } : Enumerable.Empty<Pointer<string>>();
                return enumerable.Concat(enumerable2);
            }
        }

        public override void Check(IProblems problems)
        {
            if (string.IsNullOrEmpty(WorkflowVariable))
            {
                problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
            }
            else if (!Container.GetVariableType(WorkflowVariable).CanBeUsedAs(this, WorkflowDataTypes.Workflow))
            {
                problems.AddError(ProblemDescriptions.CE1847__WRONG_WORKFLOW_TYPE(WorkflowDataTypes.Workflow.ToString())).At(this);
            }

            this.Reason?.Check(problems);
        }

        public AbortOperation(WorkflowOperationAction container) : base(container)
        {
            _workflowVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_VARIABLE, false);
            // The reason starts as an empty template owned by this operation, so Reason is
            // non-null from construction.
            _reason = new UndoAware<StringTemplate>(this, new StringTemplate(this), false);
        }

        [ModelProperty("WorkflowVariable", RetentionType.Aggregated, SdkName = "workflowVariable")]
        public string WorkflowVariable
        {
            get => _workflowVariable.Value;
            set => _workflowVariable.Value = value;
        }

        [ModelProperty("Reason", RetentionType.Aggregated, SdkName = "reason")]
        public StringTemplate Reason
        {
            get => _reason.Value;
            set
            {
                // Null is rejected before anything is stored. After storing, the template is given
                // this operation as its container so that its lookups resolve through this owner.
                _reason.Value = value ??
                                throw new ArgumentNullException(nameof(value));
                value.Container = this;
            }
        }
    }

    #endregion
}
