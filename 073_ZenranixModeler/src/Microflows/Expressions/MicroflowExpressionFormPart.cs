/*
 * Form part that edits a microflow expression as text. The editor control reads and writes a local
 * text copy, and only OnOKPressed parses that text and writes the result through the pointer.
 */
using Zenranix.Modeler.Utility;
using System;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class MicroflowExpressionFormPart
	{
		/// <summary>
		/// Starts as the current expression's text, or empty when there is none.
		/// </summary>
		private string expressionText;
		private readonly Func<MicroflowExpressionLanguage> createLanguage;
		private readonly Pointer<MicroflowExpression> expressionPointer;

		public MicroflowExpressionFormPart(Func<IMicroflowExpressionContext> createExpressionContext, Pointer<MicroflowExpression> expressionPointer)
		{
			// A new context is built each time CollectControls creates a language.
			this.createLanguage = () => new MicroflowExpressionLanguage(createExpressionContext());
			this.expressionPointer = expressionPointer;
			expressionText = expressionPointer.Get()?.ToString() ?? "";
		}

		public void CollectControls(IGroup grp, int textEditorHeight = 0)
		{
			var language = createLanguage();
			var normalEditController = new TextEditorController(language, false).SetHeight(textEditorHeight);
			grp.AddFormControl("Expression", normalEditController)
				.Get(() => expressionText)
				.Set(v => expressionText = v)
				.ShowLabel(false);
		}

		public Result OnOKPressed()
		{
			// Blank text stores null. Text that fails to parse still stores an expression carrying
			// the error, so this always returns success.
			expressionPointer.Set(MicroflowExpression.FromString(expressionText));
			return Result.Success();
		}

		public void SetText(string newText)
		{
			expressionText = newText;
		}
	}
}
