using Zenranix.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// A parameter whose argument is a text template with typed arguments, written in a grammar
	/// (text or SQL).
	/// </summary>
	[UIName("String template")]
	[ModelClass("CodeActions", "StringTemplateParameterType", SdkName = "CodeActions$StringTemplateParameterType", OldQualifiedNames = new[] { "JavaActions$StringTemplateParameterType" })]
	public sealed class StringTemplateParameterType : ParameterType
	{
		private readonly UndoAware<StringTemplateParameterGrammar> _grammar;

		public StringTemplateParameterType(ICodeActionParameter container) : base(container)
		{
			_grammar = new UndoAware<StringTemplateParameterGrammar>(this, StringTemplateParameterGrammar.Text);
		}

		[ModelProperty("Grammar", RetentionType.Always, SdkName = "grammar", IsPublic = true)]
		public StringTemplateParameterGrammar Grammar
		{
			get => _grammar.Value;
			set => _grammar.Value = value;
		}

		/// <summary>
		/// The filled-in template is a string.
		/// </summary>
		public override MxType GetMxType()
		{
			return new StringType(null);
		}

		/// <summary>
		/// The argument is a template, not an expression, so there is no expression type to check.
		/// </summary>
		public override Option<ProblemDescription> CheckType(DataType actualType)
		{
			return Option.None;
		}

		public override ICodeActionParameterValue CreateValue()
		{
			return new StringTemplateParameterValue(null);
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", Description.Type(this, false), Grammar);
		}
	}
}
