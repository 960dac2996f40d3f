/*
 * Metric activities that are allowed only in microflows. The counter and the gauge each own one
 * optional value expression, processed as an integer for the counter and as a decimal for the
 * gauge. Each adds that expression to the base action's checking, postprocessing, renaming,
 * used-variable and usage handling. The increment counter adds nothing beyond the base.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [UINameAttribute("Counter")]
    [AllowedFlows(AllowedIn.Microflows)]
    [ModelClass("Microflows", "CounterMeterAction", SdkName = "Microflows$CounterMeterAction")]
    public sealed class CounterMeterAction : MeterAction
    {
        private readonly UndoAware<MicroflowExpression> _value;

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // It is the expression's text that gets validated: a missing expression, empty text or
            // the literal text empty all raise the invalid metric value error.
            var val = Value?.ToString();

            if (string.IsNullOrEmpty(val) || val.Equals("empty"))
            {
                problems.AddError(ProblemDescriptions.CE7041__INVALID_METRIC_VALUE).AtProperty(this, "Value");
            }
            // The expression is still checked after that error, so both can be reported.
            Value?.Check(Container, problems);
        }

        public override void Postprocess()
        {
            base.Postprocess();
            // Counter values are expected to be integers.
            Value?.PostProcess(GetMicroflowExpressionContext(DataType.Integer));
        }

        public override void RenameVariable(string oldName, string newName)
        {
            base.RenameVariable(oldName, newName);
            // Assigned back so that the renamed expression passes through the undo-aware field.
            Value = Value?.RenameVariable(oldName, newName);
        }

        public override IList<string> GetUsedVariables()
        {
            // Expression variables are appended to the list that the base returns.
            var result = base.GetUsedVariables();
            if (Value != null)
                result.AddRange(Value.GetReferredVariables());
            return result;
        }

        public CounterMeterAction(ActionActivity container) : base(container)
        {
            _value = new UndoAware<MicroflowExpression>(this, null);
        }

        [ModelProperty("Value", RetentionType.Containment, SdkName = "value", Optional = true)]
        public MicroflowExpression Value
        {
            get { return _value.Value; }
            set { _value.Value = value;  }
        }

        public override void CollectUsages(AddUsageCallback addUsage)
        {
            base.CollectUsages(addUsage);
            if (Value != null)
            {
                // The callback is wrapped in UsagesInfo before the expression is visited.
                Value.CollectUsages(this, new UsagesInfo(addUsage), "Value");
            }
        }

        public override string GetHelpPageName()
        {
            return "metrics-counter";
        }
    }

    [UINameAttribute("Gauge")]
    [AllowedFlows(AllowedIn.Microflows)]
    [ModelClass("Microflows", "GaugeMeterAction", SdkName = "Microflows$GaugeMeterAction")]
    public sealed class GaugeMeterAction : MeterAction
    {
        private readonly UndoAware<MicroflowExpression> _value;

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // Same validation as the counter: a missing expression, empty text or the text empty
            // raises the invalid metric value error, and the expression is still checked
            // afterwards.
            var val = Value?.ToString();

            if (string.IsNullOrEmpty(val) || val.Equals("empty"))
            {
                problems.AddError(ProblemDescriptions.CE7041__INVALID_METRIC_VALUE).AtProperty(this, "Value");
            }
            Value?.Check(Container, problems);
        }

        public override void Postprocess()
        {
            base.Postprocess();
            // Unlike the counter, gauge values are expected to be decimals.
            Value?.PostProcess(GetMicroflowExpressionContext(DataType.Decimal));
        }

        public override void RenameVariable(string oldName, string newName)
        {
            base.RenameVariable(oldName, newName);
            // Assigned back so that the undo-aware field records the rename.
            Value = Value?.RenameVariable(oldName, newName);
        }

        public override IList<string> GetUsedVariables()
        {
            var result = base.GetUsedVariables();
            // Expression variables are appended after the base ones.
            if (Value != null)
                result.AddRange(Value.GetReferredVariables());
            return result;
        }

        public GaugeMeterAction(ActionActivity container) : base(container)
        {
            _value = new UndoAware<MicroflowExpression>(this, null);
        }

        [ModelProperty("Value", RetentionType.Containment, SdkName = "value", Optional = true)]
        public MicroflowExpression Value
        {
            get { return _value.Value; }
            set { _value.Value = value; }
        }

        public override void CollectUsages(AddUsageCallback addUsage)
        {
            base.CollectUsages(addUsage);
            if (Value != null)
            {
                // Wrapped in UsagesInfo, as for the counter.
                Value.CollectUsages(this, new UsagesInfo(addUsage), "Value");
            }
        }

        public override string GetHelpPageName()
        {
            return "metrics-gauge";
        }
    }

    [UINameAttribute("Increment Counter")]
    [AllowedFlows(AllowedIn.Microflows)]
    [ModelClass("Microflows", "IncrementCounterMeterAction", SdkName = "Microflows$IncrementCounterMeterAction")]
    public sealed class IncrementCounterMeterAction : MeterAction
    {
        /// <summary>
        /// No value expression; only the base meter behaviour applies.
        /// </summary>
        public IncrementCounterMeterAction(ActionActivity container) : base(container) { }

        public override string GetHelpPageName()
        {
            return "metrics-increment-counter";
        }
    }
}
