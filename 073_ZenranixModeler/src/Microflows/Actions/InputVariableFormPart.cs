/*
 * Builds a combo box for choosing the input variable of an action, reading and writing the chosen
 * name through a Pointer<string>. The choices are "(none)" followed by the allowed variables. When
 * the stored name is not among them, an extra entry is shown so the current value stays visible.
 * That entry is marked "(not allowed)" if the name exists in scope, or "(undefined)" otherwise.
 */
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Actions
{
	public class InputVariableFormPart
	{
		private readonly Pointer<string> variableNamePtr;
		private readonly IList<VariableSelection> allowedVariableSelections;
		private readonly IList<Variable> scopeVariables;

		/// <summary>
		/// allowedVariables is enumerated once here, so later changes to it have no effect on the
		/// choices.
		/// </summary>
		public InputVariableFormPart(IList<Variable> scopeVariables, IEnumerable<Variable> allowedVariables, Pointer<string> variableNamePtr)
		{
			this.variableNamePtr = variableNamePtr;
			this.scopeVariables = scopeVariables;

			allowedVariableSelections = new List<VariableSelection>();
			// NoVariable comes first and has the name "", so choosing it stores an empty string. A
			// stored empty name matches it.
			allowedVariableSelections.Add(new NoVariable());
			allowedVariableSelections.AddRange(allowedVariables.Select(v => (VariableSelection) new DefinedVariable(v, true)));
		}
	
		public void CollectControls(IGroup grp, string propertyName)
		{
			// A copy is made so that the extra entry added below never accumulates in
			// allowedVariableSelections over repeated calls.
			var variableSelections = allowedVariableSelections.ToList<VariableSelection>();

			var variableName = variableNamePtr.Get();
			var currentVariable = allowedVariableSelections.FirstOrDefault(v => v.Name == variableName);
			if (currentVariable == null)
			{
				// For example, a stored name "Order" that is in scope but not allowed appears as
				// its display text plus " (not allowed)". An unknown name "Foo" appears as "Foo
				// (undefined)".
				currentVariable = scopeVariables.FirstOrDefault(v => v.Name == variableName).Apply(v => (VariableSelection)new DefinedVariable(v, false), new UndefinedVariable(variableName));
				variableSelections.Add(currentVariable);
			}

			// Selecting any entry writes only its Name back through the pointer.
			grp.AddComboBox(propertyName, variableSelections, v => v.DisplayMember).Get(() => currentVariable).Set(v => variableNamePtr.Set(v.Name));

		}

		private abstract class VariableSelection
		{
			public abstract string DisplayMember { get; }
			public abstract string Name { get; }
		}

		private class DefinedVariable : VariableSelection
		{
			private readonly Variable variable;
			private readonly bool allowed;

			public DefinedVariable(Variable variable, bool allowed)
			{
				this.variable = variable;
				this.allowed = allowed;
			}

			/// <summary>
			/// Only variables found through the scope fallback carry the " (not allowed)" suffix.
			/// </summary>
			public override string DisplayMember => variable.DisplayMember + (allowed ? "" : " (not allowed)");
			public override string Name => variable.Name;
		}

		private class UndefinedVariable : VariableSelection
		{
			private readonly string member;

			public UndefinedVariable(string member)
			{
				this.member = member;
			}

			public override string DisplayMember => member + " (undefined)";
			public override string Name => member;
		}

		private class NoVariable : VariableSelection
		{
			public override string DisplayMember => "(none)";
			public override string Name => "";
		}
	}
}
