/*
 * Models a microflow action that records a metric from a name expression, an optional description
 * expression and a list of key/value tag mappings. Each of these values is a microflow expression
 * held in undo-aware storage owned by the action. Check validates the name twice: once as rendered
 * text, and again, when it is a string literal, against a pattern and a reserved prefix. Each tag
 * checks its own key and value. Postprocess on the action and on each tag parses expressions with
 * a String-typed context taken from the action, so a tag relies on its container MeterAction.
 * RenameVariable and GetUsedVariables cover the name, the description and every tag, while the
 * action's CollectUsages covers only the name and the description.
 */
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Microflows.Actions
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text.RegularExpressions;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Microflows.Expressions;
    using Zenranix.Modeler.Projects.Postprocessing;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Undo;
    using Zenranix.Modeler.Utility.Collections;

    [ModelClass("Microflows", "MeterAction", SdkName = "Microflows$MeterAction")]
    public abstract class MeterAction : MicroflowAction, IUseVariable, IHasUsages
    {
        private readonly UndoAware<Zenranix.Modeler.Microflows.Expressions.MicroflowExpression> _name;
        private readonly UndoAware<Zenranix.Modeler.Microflows.Expressions.MicroflowExpression> _description;
        /// <summary>
        /// The tag mappings belong to this action and are stored in an undo-aware list, so adding
        /// or removing a tag can be undone.
        /// </summary>
        private readonly UndoAwareList<MeterTagMapping> tags;
        /// <summary>
        /// The name must start with an ASCII letter and may continue with letters, digits,
        /// underscores or dots. For example, "orders.count_1" matches, while "1orders" and
        /// "my-metric" do not.
        /// </summary>
        private static readonly Regex NAME_REGEX = new Regex("^[A-Za-z][A-Za-z0-9_\\.]*$", RegexOptions.Singleline | RegexOptions.Compiled);

        /// <summary>
        /// Wraps CreateExpressionContext with a single expected type. Tags call this to parse their
        /// key and value, so both are checked against the same scope variables as the action.
        /// </summary>
        public IMicroflowExpressionContext GetMicroflowExpressionContext(DataType type)
        {
            return CreateExpressionContext(type);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // The name is judged by its rendered text here, so both blank text and the text
            // "empty" raise CE7040.
            string name = Name?.ToString();
            if (string.IsNullOrWhiteSpace(name) || name.Equals("empty"))
            {
                problems.AddError(ProblemDescriptions.CE7040__EMPTY_METRIC_NAME).AtProperty(this, "Name");
            }

            // The pattern and prefix rules apply only when the name is a string literal; computed
            // name expressions skip them.
            if (Name?.Expr is LiteralExpr literalName && literalName.Value is string name2)
            {
                if (string.IsNullOrWhiteSpace(name2))
                {
                    problems.AddError(ProblemDescriptions.CE7040__EMPTY_METRIC_NAME).AtProperty(this, "Name");
                }

                // The pattern needs a leading letter, so a blank literal also fails this test.
                if (!NAME_REGEX.IsMatch(name2))
                {
                    problems.AddError(ProblemDescriptions.CE7049__INVALID_METRIC_NAME).AtProperty(this, "Name");
                }

                // The text is lowercased first, so "mxCount" and "MXfoo" are both rejected, while
                // "myMx" passes.
                if (name2.ToLower().StartsWith("mx"))
                {
                    problems.AddError(ProblemDescriptions.CE7048__RESTRICTED_METRIC_NAME).AtProperty(this, "Name");
                }
            }

            // The expression's own checks always run against the containing activity, even after a
            // name error has been reported above.
            Name?.Check(Container, problems);
        }

        public override void Postprocess()
        {
            // Calling the base first resets the lazy event-handler lookup before the expressions
            // are parsed.
            base.Postprocess();

            Name?.PostProcess(GetMicroflowExpressionContext(DataType.String));
            Description?.PostProcess(GetMicroflowExpressionContext(DataType.String));
        }

        public virtual void RenameVariable(string oldName, string newName)
        {
            // RenameVariable returns an expression that is assigned back through the undo-aware
            // setter; a null name stays null.
            Name = Name?.RenameVariable(oldName, newName);
            Description = Description?.RenameVariable(oldName, newName);
            foreach (MeterTagMapping tag in tags)
            {
                tag.RenameVariable(oldName, newName);
            }
        }

        /// <summary>
        /// Variable names are gathered in order from the name, the description and each tag, and
        /// are not de-duplicated. A variable used in both the name and a tag appears twice.
        /// </summary>
        public virtual IList<string> GetUsedVariables()
        {
            List<string> variables = new List<string>();
            if (Name != null)
            {
                variables.AddRange(Name.GetReferredVariables());
            }

            if (Description != null)
            {
                variables.AddRange(Description.GetReferredVariables());
            }

            foreach (MeterTagMapping tag in tags)
            {
                variables.AddRange(tag.GetUsedVariables());
            }

            return variables;
        }

        /// <summary>
        /// The undo-aware holders are bound to this object so that changes to them join its undo
        /// history.
        /// </summary>
        protected MeterAction(ActionActivity container) : base(container)
        {
            _name = new UndoAware<Zenranix.Modeler.Microflows.Expressions.MicroflowExpression>(this);
            _description = new UndoAware<Zenranix.Modeler.Microflows.Expressions.MicroflowExpression>(this);
            tags = new UndoAwareList<MeterTagMapping>(this);
        }

        [ModelProperty("Name", RetentionType.Storage, SdkName = "name", Optional = true)]
        public MicroflowExpression Name
        {
            get => _name.Value;
            set => _name.Value = value;
        }

        [ModelProperty("Description", RetentionType.Storage, SdkName = "description", Optional = true)]
        public MicroflowExpression Description
        {
            get => _description.Value;
            set => _description.Value = value;
        }

        /// <summary>
        /// Returns the live undo-aware list itself, so callers edit the stored tags directly.
        /// </summary>
        [ModelProperty("Tags", RetentionType.Storage, SdkName = "tags")]
        public IList<MeterTagMapping> Tags => tags;

        /// <summary>
        /// Reports usages with property names "Name" and "Description"; tags are not visited here
        /// and have their own CollectUsages.
        /// </summary>
        public virtual void CollectUsages(AddUsageCallback addUsage)
        {
            if (Name != null)
            {
                Name.CollectUsages(this, new UsagesInfo(addUsage), "Name");
            }

            if (Description != null)
            {
                Description.CollectUsages(this, new UsagesInfo(addUsage), "Description");
            }
        }
    }

    /// <summary>
    /// One key/value tag of a meter action; both sides are String-typed expressions parsed in the
    /// owning action's context.
    /// </summary>
    [ModelClass("Microflows", "MeterTagMapping", SdkName = "Microflows$MeterTagMapping")]
    public sealed class MeterTagMapping : DocumentObject<MeterAction>, IPostprocess, ICheckable, IHasUsages
    {
        private readonly UndoAware<MicroflowExpression> _key;

        private readonly UndoAware<MicroflowExpression> _value;

        [ModelProperty("Key", RetentionType.Storage, SdkName = "key", Optional = true)]
        public MicroflowExpression Key
        {
            get => _key.Value;
            set => _key.Value = value;
        }

        [ModelProperty("Value", RetentionType.Storage, SdkName = "value", Optional = true)]
        public MicroflowExpression Value
        {
            get => _value.Value;
            set => _value.Value = value;
        }

        public void Check(IProblems problems)
        {
            string key = Key?.ToString();
            string value = Value?.ToString();
            // Unlike the name check, this uses IsNullOrEmpty, so text made only of spaces is not
            // flagged by this test.
            if (string.IsNullOrEmpty(key) || key.Equals("empty"))
            {
                problems.AddError(ProblemDescriptions.CE7042__INVALID_TAG_NAME).AtProperty(this, "Key");
            }

            if (string.IsNullOrEmpty(value) || value.Equals("empty"))
            {
                problems.AddError(ProblemDescriptions.CE7043__INVALID_TAG_VALUE).AtProperty(this, "Value");
            }

            // The expression checks run against the owning MeterAction, not against the activity.
            Key?.Check(Container, problems);
            Value?.Check(Container, problems);
        }

        public void Postprocess()
        {
            // One context is built and shared by key and value, so both are parsed against the
            // same scope.
            IMicroflowExpressionContext context = Container.GetMicroflowExpressionContext(DataType.String);
            Key?.PostProcess(context);
            Value?.PostProcess(context);
        }

        /// <summary>
        /// Each side is replaced by its renamed expression; missing sides stay null.
        /// </summary>
        public void RenameVariable(string oldName, string newName)
        {
            Key = Key?.RenameVariable(oldName, newName);
            Value = Value?.RenameVariable(oldName, newName);
        }

        public IList<string> GetUsedVariables()
        {
            List<string> variables = new List<string>();
            if (Key != null)
            {
                variables.AddRange(Key.GetReferredVariables());
            }

            if (Value != null)
            {
                variables.AddRange(Value.GetReferredVariables());
            }

            return variables;
        }

        public MeterTagMapping(MeterAction container) : base(container)
        {
            _key = new UndoAware<MicroflowExpression>(this);
            _value = new UndoAware<MicroflowExpression>(this);
        }

        #region IHasUsages implementation

        public void CollectUsages(AddUsageCallback addUsage)
        {
            if (Key != null)
            {
                Key.CollectUsages(this, new UsagesInfo(addUsage), "Key");
            }

            if (Value != null)
            {
                Value.CollectUsages(this, new UsagesInfo(addUsage), "Value");
            }
        }

        #endregion
    }
}
