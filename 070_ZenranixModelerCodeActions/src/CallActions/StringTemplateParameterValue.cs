/*
 * Holds a code action parameter value written as a string template. The value owns exactly one
 * TypedTemplate and passes variable queries, renaming and checking on to it. It reports no entity
 * and does nothing when post-processed. It gets expression contexts from its mapping's container,
 * which is the same object TypedTemplate reaches by climbing three owners.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;

#nullable enable
namespace Zenranix.Modeler.CodeActions.CallActions
{
	[ModelClass("Microflows", "StringTemplateParameterValue", SdkName = "Microflows$StringTemplateParameterValue")]
	public sealed class StringTemplateParameterValue : CodeActionParameterValue, ITemplateContainer, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement
	{
		private TypedTemplate typedTemplate;

		[ModelProperty("TypedTemplate", RetentionType.Part, SdkName = "typedTemplate")]
		public TypedTemplate TypedTemplate
		{
			get
			{
				return typedTemplate;
			}
			set
			{
				// The template is a required part, so null is rejected before assignment. The new
				// template's Container is then set to this value, so the template's owner matches
				// the field that holds it.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				typedTemplate = value;
				value.Container = this;
			}
		}

		/// <summary>
		/// A value counts as filled in only once the template text is non-empty. Arguments alone
		/// don't count.
		/// </summary>
		public override bool IsFilledIn => !TypedTemplate.IsEmpty;

		public override void Postprocess(IMicroflowExpressionContext context)
		{
		}

		public override IEnumerable<string> GetUsedVariables()
		{
			return TypedTemplate.GetUsedVariables();
		}

		public override void RenameVariable(string oldName, string newName)
		{
			TypedTemplate.RenameVariable(oldName, newName);
		}

		public override void Check(IProblems problems, string parameterText)
		{
			TypedTemplate.Check(problems);
		}

		/// <summary>
		/// Always null, whatever the context.
		/// </summary>
		public override EntityIdentifier? GetEntityId(IMicroflowExpressionContext context)
		{
			return null;
		}

		public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
		{
			return Container.Container.CreateExpressionContext(expectedTypes);
		}

		public StringTemplateParameterValue(CodeActionParameterMapping container)
			: base(container)
		{
			// The constructor creates an empty template owned by this value. Because the setter
			// rejects null, TypedTemplate is never null after construction.
			typedTemplate = new TypedTemplate(this);
		}
	}
}
