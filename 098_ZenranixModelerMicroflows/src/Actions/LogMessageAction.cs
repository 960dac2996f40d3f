/*
 * Activity that logs a message at a level. It holds an optional node expression, a string template
 * for the text and a flag for the latest stack trace, all in undo-aware fields created in the
 * constructor. Inside nanoflows it behaves differently: inserting it clears the node and the stack
 * trace flag, and Check no longer requires a node. Renaming and used-variable reporting cover both
 * the node expression and the template, while usage collection covers only the node.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [UINameAttribute("Log message")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows | AllowedIn.Rules)]
    [ModelClass("Microflows", "LogMessageAction", SdkName = "Microflows$LogMessageAction")]
    public sealed class LogMessageAction : MicroflowAction, IUseVariable, IHasUsages
    {
        public const LogLevel DEFAULT_LEVEL = LogLevel.Info;
        public const bool DEFAULT_INCLUDE_LATEST_STACK_TRACE = false;

        private readonly UndoAware<LogLevel> _level;
        private readonly UndoAware<MicroflowExpression> _node;
        private readonly UndoAware<StringTemplate> _messageTemplate;
        private readonly UndoAware<bool> _includeLatestStackTrace;
        
        /// <summary>
        /// Evaluated on each access from the owning document.
        /// </summary>
        private bool InsideNanoflow => GetDocument() is Nanoflow;

        protected override bool? HasRuntimeSideEffect
        {
            get { return false; }
        }

        public override LocalizableString GetCaption()
        {
            // The level is lower-cased into the caption, so the default level gives Log message
            // (info).
            return Localizations.I18nWithContext("Log message ({0})", LocalizationContext, Level.ToString().ToLowerInvariant());
        }

        public override void Postprocess()
        {
            base.Postprocess();
            // The node expression is processed as one that must produce a string.
            Node?.PostProcess(GetMicroflowExpressionContext());
        }

        public override void OnPostInsert()
        {
            base.OnPostInsert();
            // Inside nanoflows neither a node nor the stack trace flag is kept, so both are reset
            // when the action is inserted there.
            if (InsideNanoflow)
            {
                Node = null;
                IncludeLatestStackTrace = false;
            }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // A node is required everywhere except in nanoflows.
            if (Node == null && !InsideNanoflow)
                problems.AddError(ProblemDescriptions.CE0098__LOG_NODE_NAME_PROPERTY_REQUIRED).At(this);
            Node?.Check(Container, problems);
            // The template is always checked, since the constructor and the setter keep it
            // non-null.
            MessageTemplate.Check(problems);
        }

        public IMicroflowExpressionContext GetMicroflowExpressionContext()
        {
            return CreateExpressionContext(DataType.String);
        }

        public void RenameVariable(string oldName, string newName)
        {
           // The renamed expression is assigned back through the undo-aware field; the template
           // handles its own rename.
           Node = Node?.RenameVariable(oldName, newName);
           MessageTemplate.RenameVariable(oldName, newName);
        }

        public IList<string> GetUsedVariables()
        {
            // Node variables come first, then template variables; duplicates are kept.
            var result = new List<string>();
            if (Node != null)
                result.AddRange(Node.GetReferredVariables());
            result.AddRange(MessageTemplate.GetUsedVariables());
            return result;
        }

        public LogMessageAction(ActionActivity container) : base(container)
        {
            _level = new UndoAware<LogLevel>(this, DEFAULT_LEVEL);
            _node = new UndoAware<MicroflowExpression>(this, null);
            // A fresh template owned by this action, so MessageTemplate is non-null from the
            // start.
            _messageTemplate = new UndoAware<StringTemplate>(this, new StringTemplate(this));
            _includeLatestStackTrace = new UndoAware<bool>(this, DEFAULT_INCLUDE_LATEST_STACK_TRACE);
        }

        [ModelProperty("Level", RetentionType.Containment, SdkName = "level")]
        public LogLevel Level
        {
            get { return _level.Value; }
            set { _level.Value = value; }
        }

        [ModelProperty("Node", RetentionType.Containment, SdkName = "node", Optional = true)]
        public MicroflowExpression Node
        {
            get { return _node.Value; }
            set { _node.Value = value; }
        }

        [ModelProperty("MessageTemplate", RetentionType.Containment, SdkName = "messageTemplate")]
        public StringTemplate MessageTemplate
        {
            get { return _messageTemplate.Value; }
            set
            {
                // A template is mandatory; null is rejected before the stored value changes.
                if (value == null)
                    throw new ArgumentNullException("value");
                _messageTemplate.Value = value;
                // The new template is re-parented to this action after it is stored.
                value.Container = this;
            }
        }

        [ModelProperty("IncludeLatestStackTrace", RetentionType.Containment, SdkName = "includeLatestStackTrace")]
        public bool IncludeLatestStackTrace
        {
            get { return _includeLatestStackTrace.Value; }
            set { _includeLatestStackTrace.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Only the node expression reports usages; the template is not visited here.
            if (Node != null)
                Node.CollectUsages(addUsage, this, "Node");
        }

        public override string GetHelpPageName()
        {
            return "log-message";
        }
    }
}
