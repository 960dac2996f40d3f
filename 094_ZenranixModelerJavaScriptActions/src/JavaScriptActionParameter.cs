/*
 * Defines a parameter of a JavaScript action. It uses strict JavaScript naming, and its identifier
 * is built from the parent action's identifier and the parameter's own name.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[UIName("JavaScript action parameter")]
	[SelectableElement]
	[ModelClass("JavaScriptActions", "JavaScriptActionParameter", SdkName = "JavaScriptActions$JavaScriptActionParameter")]
	public sealed class JavaScriptActionParameter : CodeActionParameter
	{
		public override NameConfig NameConfig => NameConfig.JavaScriptStrict;

		/// <summary>
		/// The cast assumes that Container is a JavaScriptAction. Any other container makes this
		/// throw InvalidCastException.
		/// </summary>
		public JavaScriptActionParameterIdentifier Identifier =>
			new JavaScriptActionParameterIdentifier(((JavaScriptAction)Container).Identifier, Name);

		public override string ToString()
		{
			// The text is the name followed by the type text in parentheses.
			return $"{Name} ({TypeAsString})";
		}

		protected override Identifier GetIdentifier()
		{
			return Identifier;
		}

		public JavaScriptActionParameter(ICodeAction container, string name, [NotNull] ParameterType actionParameterType)
			: base(container, name, actionParameterType)
		{
			// A null type is rejected, but only after the base constructor has already run with
			// it.
			if (actionParameterType == null)
				throw new ArgumentNullException("actionParameterType");
		}

		[UsedImplicitly]
		private JavaScriptActionParameter(ICodeAction container) : this(container, "", new BasicParameterType(null, new StringType()))
		{
		}

        public override string GetHelpPageName()
        {
            return "javascript-actions";
        }
    }
}
