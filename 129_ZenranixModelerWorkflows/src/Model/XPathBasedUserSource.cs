/*
 * Picks the users for a workflow activity from the database through an optional XPath constraint.
 * GetXPathConstraintContext builds the constraint context from the project's workflow user entity
 * and from the variables in the full workflow expression scope, and marks it server-only.
 * Postprocess uses that context. Check reports a missing or blank constraint against the
 * containing activity and otherwise passes validation to the constraint. CollectUsages forwards
 * the usages found in the constraint.
 */
using System;
using System.Linq;
using Zenranix.Modeler;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Expressions;
using Zenranix.Modeler.Workflows.Settings;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Common;


namespace Zenranix.Modeler.Workflows.Model
{
    [UIName("Database")]
    [ModelClass("Workflows","XPathBasedUserSource", SdkName = "Workflows$XPathBasedUserSource")]
    public sealed class XPathBasedUserSource : UserSource, IPostprocess, IHasUsages
    {
        private readonly UndoAware<XPathConstraint> _xPathConstraint;

        public IXPathConstraintContext GetXPathConstraintContext()
        {
            WorkflowsProjectSettingsPart workflowsProjectSettingsPart = GetProject().Settings.GetPart<WorkflowsProjectSettingsPart>();
            // Every scope variable of the full workflow expression context, built with no expected
            // types, becomes an XPath variable with the same name and type.
            System.Collections.Generic.IEnumerable<XPathVariable> variables = from v in WorkflowExpressionContext.CreateFullExpressionContext(this, Array.Empty<DataType>()).ScopeVariables
                                                                              select new XPathVariable(v.Name, v.DataType);
            // ValueOrDefault yields the default when no user entity is configured in the workflow
            // settings.
            return new XPathConstraintContext(this, workflowsProjectSettingsPart.UserEntity.ValueOrDefault(), false, variables, XPathHandlingType.ServerOnly, null);
        }

        public void Postprocess()
        {
            // Skipped when no constraint is set.
            XPathConstraint?.Postprocess(GetXPathConstraintContext());
        }

        public override void Check(IProblems problems)
        {
            // A null constraint and one whose text is empty or whitespace are treated alike. The
            // error is attached to the containing activity's User assignment property.
            if (string.IsNullOrWhiteSpace(XPathConstraint?.ToString()))
            {
                problems.AddError(ProblemDescriptions.CE1859__WORKFLOW_USER_TASK_XPATH_REQUIRED).AtProperty(this.Container, "User assignment");
            }
            else
            {
                // Constraint problems are also reported at the container, with an empty property
                // name.
                XPathConstraint.Check(problems, this.Container, "");
            }
        }

        public XPathBasedUserSource(WorkflowActivity container) : base(container)
        {
            _xPathConstraint = new UndoAware<XPathConstraint>(this, null);
        }

        [ModelProperty("XPathConstraint", RetentionType.Aggregated, SdkName = "xPathConstraint", Optional = true)]
        public XPathConstraint XPathConstraint
        {
            get => _xPathConstraint.Value;
            set => _xPathConstraint.Value = value;
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            XPathConstraint?.CollectUsages(addUsage, this, "XPath constraint");
        }
    }
}
