/*
 * Describes a uniqueness validation rule whose Check rejects the rule when the validated attribute
 * is inherited rather than declared on the rule's entity.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "UniqueRuleInfo", SdkName = "DomainModels$UniqueRuleInfo")]
	public sealed class UniqueRuleInfo : RuleInfo
	{
		public override string Name
		{
			get { return "Unique"; }
		}

		public override string RuleAsString
		{
			get { return "Unique"; }
		}

		public override void Check(IProblems problems)
		{
			var parametersParent = Container;
			var parent = parametersParent.Container;
			var validatedAttributeId = parametersParent.AttributeId;
			// The rule's container is the validation rule, and that rule's container is the
			// entity; the check goes on only when none of the entity's own attributes has the
			// validated identifier.
			if (parent.Attributes.All(a => a.Identifier != validatedAttributeId))
			{
				var generalizations = parent.GeneralizationsIncludingSelf();
				var validatedAttribute = IdentifierUtil.Resolve(validatedAttributeId, parent);
				// If no entity in the hierarchy contains the attribute, the error is left to the
				// validation rule check.
				var found = generalizations.FirstOrDefault(gen => gen.Attributes.Contains(validatedAttribute));
				if (found == null)
					return;

				// For an attribute declared on a generalization, the error names the attribute,
				// this entity and the generalization that declares it.
				problems.AddError(ProblemDescriptions.CE6518__UNIQUE_VALIDATION_RULES_FOR_ATTRIBUTE_VALIDATEDATTRIBUTE_ARE_NOT_ALLOWED_ON_ENTITY(validatedAttribute.Name, parent.FullName, found.FullName, found.FullName)).At(this);
			}
		}

		public UniqueRuleInfo(ValidationRule container)
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "validation-rules";
		}
	}
}
