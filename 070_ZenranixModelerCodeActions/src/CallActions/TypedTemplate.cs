/*
 * Models a string template made of text with placeholders and an ordered list of typed arguments,
 * both kept in undo-aware holders. Checking validates each argument first, then compares the
 * text's placeholders with the argument count. Renaming and variable lookup are passed on to the
 * arguments.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;

#nullable enable
namespace Zenranix.Modeler.CodeActions.CallActions
{
	[ModelClass("Microflows", "TypedTemplate", SdkName = "Microflows$TypedTemplate")]
	public sealed class TypedTemplate : DocumentObject<StringTemplateParameterValue>, IUseVariable, IUseVariableBase
	{
		public bool IsEmpty => string.IsNullOrEmpty(Text);

		public IMicroflowExpressionContext CreateExpressionContext(DataType dataType)
		{
			// Climbs three owners (the value, then its mapping, then the mapping's container) to
			// build the context.
			return Container.Container.Container.CreateExpressionContext(dataType);
		}

		public void Check(IProblems problems)
		{
			foreach (TypedTemplateArgument argument in Arguments)
			{
				argument.Check(problems);
			}
			// TextTemplateUtil compares the text's placeholders against the argument count. An
			// error is added at this template only when it returns a description.
			Option<ProblemDescription> option = TextTemplateUtil.CheckPlaceHolders(Text, Arguments.Count, "");
			ProblemsUtil.AddErrorIfHasValue(problems, option).At(this);
		}

		public void RenameVariable(string oldName, string newName)
		{
			foreach (TypedTemplateArgument argument in Arguments)
			{
				argument.RenameVariable(oldName, newName);
			}
		}

		public IList<string> GetUsedVariables()
		{
			// Variables are gathered from every argument with duplicates removed, so a variable
			// used by two arguments appears once.
			return Arguments.SelectMany((TypedTemplateArgument x) => x.GetUsedVariables()).Distinct().ToList();
		}

		public const string DEFAULT_TEXT = "";

		private readonly UndoAware<string> _text;

		private readonly UndoAwareList<TypedTemplateArgument> arguments;

		public TypedTemplate(StringTemplateParameterValue container)
			: base(container)
		{
			// Text starts as an empty string and the argument list starts empty. Both holders are
			// owned by this template.
			_text = new UndoAware<string>(this, "", purelyVisual: false);
			arguments = new UndoAwareList<TypedTemplateArgument>(this);
		}

		[ModelProperty("Text", RetentionType.Part, SdkName = "text")]
		public string Text
		{
			get
			{
				return _text.Value;
			}
			set
			{
				_text.Value = value;
			}
		}

		[ModelProperty("Arguments", RetentionType.Part, SdkName = "arguments")]
		public IList<TypedTemplateArgument> Arguments => arguments;
	}
}
