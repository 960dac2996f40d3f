/*
 * Offers auto-complete entries for the entity reached after an association step in a path. It
 * finds the entity of the step before, resolves the named association from that side, and lists
 * the entity on the other side together with its specializations. Each entry is typed as a single
 * object or as a list, depending on the association type. The shared ordering helper then sorts
 * the entries against the typed text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Expressions
{
	internal class AssociationMemberScope : AutoCompleteScope
	{
		private readonly string associationName;
		private readonly IPathStepContext stepContext;
		private readonly IMicroflowExpressionContext context;

		public AssociationMemberScope(
			string associationName,
			IPathStepContext stepContext,
			IMicroflowExpressionContext context)
		{
			this.associationName = associationName;
			this.stepContext = stepContext;
			this.context = context;
		}

		internal override IEnumerable<AutoCompleteOption> GetAutoCompleteOptions(string completionText)
		{
			// Each early return gives an empty sequence rather than null, so callers can always
			// enumerate the result.
			if (!context.AllowLongPaths)
			{
				return Enumerable.Empty<AutoCompleteOption>();
			}
			IEntity currentEntity = stepContext.GetContextEntity(context);
			if (currentEntity == null)
			{
				return Enumerable.Empty<AutoCompleteOption>();
			}
			var association = AssociationIdentifier.FromString(associationName).ResolveSystemAware(context, currentEntity);
			// The null-conditional covers an association name that does not resolve from the
			// current entity.
			IEntity otherEntity = association?.OtherSide(currentEntity);
			if (otherEntity == null)
			{
				return Enumerable.Empty<AutoCompleteOption>();
			}
			// Only a Reference association yields a single object; any other association type is
			// offered as a list of that entity.
			bool isObject = association.Type == AssociationType.Reference;
			return BaseScope.OrderAutoCompletionItems(otherEntity.SpecializationsIncludingSelf()
				.Select(x => new AutoCompleteOption
				{
					TextToInsert = x.FullName,
					TextToMatch = x.FullName,
					ReturnType = isObject ? DataType.Object(x) : DataType.List(x),
					OptionType = isObject ? AutoCompleteOptionType.Entity : AutoCompleteOptionType.Entities
				}), completionText);
		}
	}
}
