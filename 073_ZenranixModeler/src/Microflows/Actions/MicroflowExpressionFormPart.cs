/*
 * Edits a microflow expression as text. The constructor copies the pointed-to expression into a
 * local string, and the editor control reads and writes that string. SetText also replaces it. The
 * pointer is written only in OnOKPressed, which parses the text, so leaving without OK keeps the
 * stored expression.
 */
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;
using System;

namespace Zenranix.Modeler.Microflows.Actions
{
	public class MicroflowExpressionFormPart
	{
		private readonly Func<MicroflowExpressionLanguage> createLanguage;
		private readonly Pointer<MicroflowExpression> expressionPointer;
		private string expressionText;

		public MicroflowExpressionFormPart(Func<IMicroflowExpressionContext> createExpressionContext, Pointer<MicroflowExpression> expressionPointer)
		{
			// Builds a new language, and with it a new expression context, each time
			// CollectControls runs.
			createLanguage = () => new MicroflowExpressionLanguage(createExpressionContext());
			this.expressionPointer = expressionPointer;
			// Appending an empty string turns a null expression into empty text instead of
			// throwing.
			expressionText = expressionPointer.Get() + "";
		}

		public void CollectControls(IGroup grp)
		{
			grp.AddFormControl("Expression", new TextEditorController(createLanguage(), false)).Get(() => expressionText)
				.Set(v => expressionText = v).ShowLabel(false).Resizable(true);
		}

		public Result OnOKPressed()
		{
			expressionPointer.Set(MicroflowExpression.FromString(expressionText));
			return Result.Success();
		}

		public void SetText(string newText)
		{
			expressionText = newText;
		}
	}
}
