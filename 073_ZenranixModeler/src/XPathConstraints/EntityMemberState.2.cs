/*
 * Builds the completion list offered where a member of the constraint's context entity can be
 * typed. The list starts with "id", then the filterable attributes and, if the context allows
 * them, the associations. When includeFunctions is set, it then adds the function signatures,
 * "$"-prefixed variables and quoted date-time runtime tokens. The context and FunctionImage are
 * protected so that a subclass can add its own items to the list this class builds.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	internal class EntityMemberState : AutoCompletionState
	{
		private static readonly Image attributeImage = Icons.Attribute;

		private static readonly Image associationImage = Icons.Association;

		/// <summary>
		/// Protected so that subclasses can tag their own function-like items, such as true() and
		/// false(), with the same icon.
		/// </summary>
		protected static readonly Image FunctionImage = Icons.Function;

		private static readonly Image variableImage = Icons.Parameter;

		protected readonly IXPathConstraintContext context;

		/// <summary>
		/// When false, only the context entity's members are offered; functions, variables and
		/// runtime tokens are left out.
		/// </summary>
		private readonly bool includeFunctions;

		internal EntityMemberState(IXPathConstraintContext context, bool includeFunctions)
		{
			this.context = context;
			this.includeFunctions = includeFunctions;
		}

		/// <summary>
		/// A new list is built on every call, in a fixed order: entity members, then functions,
		/// variables and date-time tokens.
		/// </summary>
		internal override List<AutoCompleteViewModel> GetAutoCompletionItems()
		{
			List<AutoCompleteViewModel> items = new List<AutoCompleteViewModel>();
			AddContextEntityItems(items);
			if (includeFunctions)
			{
				AddFunctionItems(items);
				AddVariableItems(items);
				AddDateTimeTokens(items);
			}
			return items;
		}

		private void AddContextEntityItems(List<AutoCompleteViewModel> items)
		{
			// Without a context entity no members are offered, but function, variable and token
			// items are still added when includeFunctions is set.
			if (context.Entity == null)
			{
				return;
			}
			// "id" is offered whenever an entity is present, even if the entity has no filterable
			// attributes.
			items.Add(new AutoCompleteViewModel("id", attributeImage));
			// Only attributes whose capabilities mark them filterable are kept; each inserts its
			// name and shows NameAndType as the signature.
			IEnumerable<AutoCompleteViewModel> attributes = from attribute in context.Entity.GetAttributes(true, true, true)
			where attribute.Capabilities.IsFilterable
			select new AutoCompleteViewModel(attribute.Name, attribute.NameAndType, attributeImage);
			items.AddRange(attributes);
			// Associations of both directions and every type are offered only when the context
			// allows them; the inserted text is the association's full name.
			if (context.AllowAssociations)
			{
				IEnumerable<AutoCompleteViewModel> associations = from association in context.Entity.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, true)
				select new AutoCompleteViewModel(association.Identifier.FullName, associationImage);
				items.AddRange(associations);
			}
		}

		private void AddFunctionItems(List<AutoCompleteViewModel> items)
		{
			foreach (string functionSignature in context.Functions.Keys)
			{
				items.Add(new AutoCompleteViewModel(functionSignature, FunctionImage));
			}
		}

		private void AddVariableItems(List<AutoCompleteViewModel> items)
		{
			foreach (XPathVariable variable in context.Variables)
			{
				// A variable named "Limit" inserts "$Limit" and shows "$Limit (" followed by its
				// type's text and ")".
				string name = "$" + variable.Name;
				string signature = $"${variable.Name} ({variable.Type})";
				items.Add(new AutoCompleteViewModel(name, signature, variableImage));
			}
		}

		private void AddDateTimeTokens(List<AutoCompleteViewModel> items)
		{
			// Tokens are wrapped in single quotes so that they go in as string literals; a
			// begin/end token T becomes "'[%T%]'".
			items.Add(new AutoCompleteViewModel("'" + RuntimeTokens.CURRENT_DATE_TIME_TOKEN_EXPRESSION + "'"));
			foreach (string token in RuntimeTokens.GetBeginEndTokens())
			{
				items.Add(new AutoCompleteViewModel("'[%" + token + "%]'"));
			}
		}
	}
}
