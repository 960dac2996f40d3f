/*
 * Modifies an existing object held in a named variable, using the member items and the commit and
 * refresh settings inherited from ChangeItemsAction. The variable name feeds validation, the
 * caption, renaming and the used-variable list. It also determines the entity that the base class
 * checks commits and event handlers against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "ChangeAction", SdkName = "Microflows$ChangeObjectAction")]
	[UIName("Change object")]
	[AllowedFlowsAttribute(AllowedIn.Microflows | AllowedIn.Nanoflows)]
	public sealed class ChangeAction : ChangeItemsAction, IUseVariable
	{
		public const string DEFAULT_CHANGE_VARIABLE_NAME = "";

		private readonly UndoAware<string> _changeVariableName;

		public override void Check(IProblems problems)
		{
			if (ChangeVariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0031__OBJECT_PROPERTY_REQUIRED__CHANGEACTION).At(this);
				// Returning here skips the variable, no-effect and base checks, so item errors
				// appear only after a variable is chosen.
				return;
			}
			ProblemsUtil.AddErrorIfFailed(problems, VariableIsValid(GetChangeVariable())).At(this);

			// An action that neither refreshes, sets any member, nor commits has no effect and is
			// flagged. With Commit set to Yes, an empty item list is accepted.
			if (!RefreshInClient && !Items.Any() && Commit == CommitEnum.No)
			{
				problems.AddError(ProblemDescriptions.CE0032__CHANGE_ACTION_HAS_NO_ITEMS_SPECIFIED_AND_DOES_NOT_COMMIT_OBJECT).At(this);
			}

			base.Check(problems);
		}
		
		[ModelProperty("ChangeVariableName", RetentionType.Modified, SdkName = "changeVariableName")]
		public string ChangeVariableName { get => _changeVariableName.Value; set => _changeVariableName.Value = value; }
		
		public Variable GetChangeVariable()
		{
			return MicroflowActionUtil.FindVariable(this, ChangeVariableName);
		}

		public override LocalizableString GetCaption()
		{
			if (string.IsNullOrEmpty(ChangeVariableName))
			{
				return Localizations.I18nWithContext("Change", LocalizationContext);
			}
			if (!Items.Any())
			{
				return Localizations.I18nWithContext("Change '{0}'", LocalizationContext, ChangeVariableName);
			}
			// Example: variable Order with items for attribute Status and association Customer
			// gives "Change 'Order' (Status, Customer)" before localization.
			return Localizations.I18nWithContext("Change '{0}' ({1})", LocalizationContext, ChangeVariableName, string.Join(", ", Items.Select(GetMemberName)));
		}

		/// <summary>
		/// An item naming an attribute shows that attribute's name; otherwise its association's
		/// name is used.
		/// </summary>
		private static string GetMemberName(ChangeActionItem item)
		{
			if (item.AttributeId != null)
			{
				return item.AttributeId.Name;
			}
			else
			{
				return item.AssociationId.Name;
			}
		}
		
		public override void RenameVariable(string oldName, string newName)
		{
			if (ChangeVariableName == oldName)
			{
				ChangeVariableName = newName;
			}
			// The base call then renames the variable inside each item's own references.
			base.RenameVariable(oldName, newName);
		}

		/// <summary>
		/// Hides the base method rather than overriding it. A call through a ChangeItemsAction
		/// reference therefore returns only the items' variables, without ChangeVariableName.
		/// </summary>
		public new IList<string> GetUsedVariables()
		{
			IList<string> usedVariables = base.GetUsedVariables();
			if (!string.IsNullOrEmpty(ChangeVariableName))
			{
				usedVariables.Add(ChangeVariableName);
			}
			return usedVariables.ToList();
		}

		public override IEntity Entity => MicroflowActionUtil.FindEntityOfVariableType(this, ChangeVariableName);

		/// <summary>
		/// The type test runs first, so a non-object variable reports its type even if it also
		/// forbids changes.
		/// </summary>
		public static Result VariableIsValid(Variable variable)
		{
			if (variable.DataType.Kind != DataTypeKind.Object)
			{
				return Result.Failure("Variable '{0}' is of type {1}, but should be of type Object.", variable.Name, variable.DataType);
			}
			if (!variable.AllowChanges)
			{
				return Result.Failure("It is not allowed to change variable '{0}'", variable.Name);
			}
			return Result.Success();
		}

		public override string GetHelpPageName()
		{
			return "change-object";
		}

		public ChangeAction(ActionActivity container)
			: base(container)
		{
			_changeVariableName = new UndoAware<string>(this, DEFAULT_CHANGE_VARIABLE_NAME);
		}
	}
}
