/*
 * Defines rules: server-side microflows whose return type must be Boolean or an enumeration, and
 * the identifiers that name them and their parameters. A new Rule starts with a Boolean return
 * type and admits only action types flagged for rules. Check adds an error when the return type is
 * outside those two kinds. RuleDocumentType builds RuleIdentifier values from a module identifier
 * and a name, the same way Rule.Identifier does. RuleParameterIdentifier names a parameter under a
 * rule and looks names up among that rule's parameters.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Defines rule
    /// </summary>
    [DebuggerDisplay("Rule {Name}")]
    [UINameAttribute("Rule")]
    [ModelClass("Microflows", "Rule", SdkName = "Microflows$Rule")]
    public sealed class Rule : ServerSideMicroflow
    {
        /// <summary>
        /// Both GetAllowedReturnTypes and the error in Check are based on these two kinds. The same
        /// static array is returned on every call, so callers share one instance.
        /// </summary>
        private static readonly DataTypeKind[] ALLOWED_RULE_RETURN_TYPES = new[] { DataTypeKind.Boolean, DataTypeKind.Enumeration };

        /// <summary>
        /// A new identifier is built on each access from the module's identifier and the current
        /// Name, so it reflects a rename at once.
        /// </summary>
        public RuleIdentifier Identifier => new RuleIdentifier(GetModule().Identifier, Name);

        /// <summary>
        /// Matches the BooleanType the constructor stores, so a fresh rule and its default agree.
        /// </summary>
        protected override DataType GetDefaultReturnType() => DataType.Boolean;

        public override DataTypeKind[] GetAllowedReturnTypes() => ALLOWED_RULE_RETURN_TYPES;

        /// <summary>
        /// This is a flag test: an action type passes when its AllowedIn includes the Rules bit,
        /// whatever other bits it also has.
        /// </summary>
        public override bool ActionIsAllowed(IMicroflowActionType actionType) => actionType.AllowedIn.HasFlag(AllowedIn.Rules);

        /// <summary>
        /// Both overloads bind the expression context to this rule. This one checks results against
        /// a list of expected types; the next one checks them with a caller-supplied function.
        /// </summary>
        public override IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, params DataType[] expectedTypes) =>
                new MicroflowExpressionContext(this, variables, expectedTypes);

        public override IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, System.Func<DataType,Option<ProblemDescription>> checkTypeFunc) =>
                new MicroflowExpressionContext(this, variables, checkTypeFunc);

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // The error is raised only when the kind is neither Boolean nor Enumeration. For
            // example, a String return type fails and an Enumeration passes. Problems found by the
            // base check are added first.
            if (ReturnType.Kind != DataTypeKind.Boolean)
            {
                if (ReturnType.Kind != DataTypeKind.Enumeration)
                {
                    problems.AddError(ProblemDescriptions.CE0139__RETURN_TYPE_OF_RULE_MUST_BE_EITHER_BOOLEAN_OR_ENUMERATION_TYPE).At(this);
                }
            }
        }

        public Rule(IFolder container, string name) : base(container, name)
        {
            // Stores a BooleanType owned by this rule as the initial return type, which agrees
            // with GetDefaultReturnType.
            this.JustDo(() => MicroflowReturnTypeStorage = new BooleanType(this));
        }

        /// <summary>
        /// Forwards to the public constructor with an empty name.
        /// </summary>
        [UsedImplicitly]
        private Rule(IFolder container) : this(container, "")
        {
        }

        public override string GetHelpPageName() => "rules";
    }

    /// <summary>
    /// DocumentType of Rule
    /// </summary>
    [Service]
    public class RuleDocumentType : ServerSideMicroflowDocumentType<Rule>
    {
        public override LocalizableString Name => "Rule";

        public RuleDocumentType(IUsagesProvider usagesProvider) : base(usagesProvider)
        {
        }

        /// <summary>
        /// Builds the identifier the same way Rule.Identifier does: module identifier plus rule
        /// name.
        /// </summary>
        public override Identifier CreateIdentifier(IModule module, string name) =>
                new RuleIdentifier(module.Identifier, name);
    }

    /// <summary>
    /// RuleIdentifier describes identifier of Rule
    /// RuleIdentifier is immutable
    /// </summary>
    [UINameAttribute("Rule")]
    public class RuleIdentifier : NamedDocumentIdentifier<RuleIdentifier, Rule>
    {
        public RuleIdentifier(ModuleIdentifier moduleIdentifier, string ruleName)
            : base(moduleIdentifier, ruleName)
        {
        }
    }

    /// <summary>
    /// RuleParameterIdentifier identifies parameter of Rule
    /// RuleParameterIdentifier is immutable
    /// </summary>
    [UINameAttribute("Rule parameter")]
    public class RuleParameterIdentifier : IdentifierWithParent<RuleParameterIdentifier, IMicroflowParameter, Rule>
    {
        public RuleParameterIdentifier(RuleIdentifier ruleIdentifier, string parameterName) :
                base(ruleIdentifier, parameterName)
        {
        }

        /// <summary>
        /// Parameter names are resolved and compared only among the parent rule's own parameters.
        /// </summary>
        protected override IEnumerable<IMicroflowParameter> GetObjectsInSameScope(Rule parent) =>
                parent.GetParameters();

        /// <summary>
        /// Parses stored text by passing the module and rule identifier types to the generic
        /// FromString as the parent chain of the parameter.
        /// </summary>
        [FromStorage]
        public new static RuleParameterIdentifier FromString(string text) =>
                FromString<RuleParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(RuleIdentifier));
    }
}
