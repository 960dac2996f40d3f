/*
 * Uniqueness validation rule whose Check rejects a rule placed on an entity for an attribute that
 * the entity only inherits.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "UniqueRuleInfo", SdkName="DomainModels$UniqueRuleInfo")]
	public sealed class UniqueRuleInfo : RuleInfo
	{
		public override string Name
		{
			get
			{
				return "Unique";
			}
		}
		
		public override string RuleAsString
		{
			get
			{
				return "Unique";
			}
		}
		
		public override void Check(IProblems problems)
		{
			var validationRule = this.Container;
			var entity = validationRule.Container;
			var validatedAttributeId = validationRule.AttributeId;

			// Comparing identifiers finds attributes declared on this entity itself; a local
			// attribute passes with no problem.
			if (entity.Attributes.All(a => a.Identifier != validatedAttributeId))
			{
				// Not a local attribute. Try to find a generalization owning it
				var generalizationsIncludingSelf = entity.GeneralizationsIncludingSelf();
				var validatedAttribute = validatedAttributeId.Resolve<IAttr>(entity);
				// Example: entity Customer inherits Email from Person. Email is not local, and
				// Person is the first generalization listing it, so CE6518 names Email, Customer
				// and Person. If no generalization holds the attribute, nothing is reported.
				var generalization = generalizationsIncludingSelf.FirstOrDefault(
					gen => gen.Attributes.Contains(validatedAttribute));
				if (generalization != null)
					problems.AddError(ProblemDescriptions.CE6518__UNIQUE_VALIDATION_RULES_FOR_ATTRIBUTE_VALIDATEDATTRIBUTE_ARE_NOT_ALLOWED_ON_ENTITY(
						validatedAttribute.Name, entity.FullName, generalization.FullName, generalization.FullName)
                        ).At(this);
			}
		}
		
		public UniqueRuleInfo(ValidationRule container) : base(container)
		{
		}
		
		public override string GetHelpPageName() => "validation-rules";
	}
}
