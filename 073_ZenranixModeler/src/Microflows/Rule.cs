/*
 * Server-side flow document that models a rule. It defaults to a Boolean return type, allows only
 * Boolean and enumeration returns, and accepts only action types flagged as allowed in rules.
 * Expression contexts for this rule are built from either expected types or a type-check function.
 * Check adds an error for any other return kind. Property editing runs a properties dialog inside
 * a transaction, and the property grid uses a rule-specific grid spec.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows
{
	[DebuggerDisplay("Rule {Name}")]
	[UIName("Rule")]
	[ModelClass("Microflows", "Rule")]
	public class Rule : ServerSideMicroflow, ICustomPropertiesProvider
	{
		/// <summary>
		/// The two kinds allowed for a rule's return type; Check enforces the same pair.
		/// </summary>
		private static readonly DataTypeKind[] ALLOWED_RULE_RETURN_TYPES = { DataTypeKind.Boolean, DataTypeKind.Enumeration };

		public Rule(IFolder container, string name, IGlobalVariablesProvider globalVariablesProvider) : base(container, name, globalVariablesProvider)
		{
		}

		/// <summary>
		/// Uses a new GlobalVariablesProvider when none is given.
		/// </summary>
		public Rule(IFolder container, string name) : this(container, name, new GlobalVariablesProvider())
		{
		}

		[UsedImplicitly]
		private Rule(IFolder container) : this(container, "")
		{
		}

		[UsedImplicitly]
		protected Rule() : this(null, "")
		{
		}

		/// <summary>
		/// Built anew on each read from the module identifier and the current name, so it reflects
		/// renames.
		/// </summary>
		public RuleIdentifier Identifier => new RuleIdentifier(GetModule().Identifier, Name);

		protected override DataType GetDefaultReturnType()
		{
			return DataType.Boolean;
		}

		public override DataTypeKind[] GetAllowedReturnTypes()
		{
			return ALLOWED_RULE_RETURN_TYPES;
		}
		
		public override bool ActionIsAllowed(IMicroflowActionType actionType)
		{
			// HasFlag tests only the Rules bit, so an action type allowed in several flow kinds,
			// rules among them, passes.
			return actionType.AllowedIn.HasFlag(AllowedIn.Rules);
		}

		public override IMicroflowExpressionContext CreateExpressionContext(System.Collections.Generic.IEnumerable<Variable> variables, params DataType[] expectedTypes)
		{
			return new MicroflowExpressionContext(this, variables, expectedTypes);
		}

		public override IMicroflowExpressionContext CreateExpressionContext(System.Collections.Generic.IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc)
		{
			return new MicroflowExpressionContext(this, variables, checkTypeFunc);
		}

		public override string GetHelpPageName() => "rules";

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// An error is added only when the kind is neither Boolean nor Enumeration; any other
			// kind yields CE0139.
			if (ReturnType.Kind != DataTypeKind.Boolean)
			{
				if (ReturnType.Kind != DataTypeKind.Enumeration)
				{
					problems.AddError(ProblemDescriptions.CE0139__RETURN_TYPE_OF_RULE_MUST_BE_EITHER_BOOLEAN_OR_ENUMERATION_TYPE).At(this);
				}
			}
		}

		protected internal override void EditProperties()
		{
			// The dialog runs inside a transaction labelled for the edit.
			FormSpecUtil.ShowDialogInTransaction(new RulePropertiesForm(this), this, "edit rule properties");
		}

		public ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new RuleGridSpec(this), this);
		}
	}
}
