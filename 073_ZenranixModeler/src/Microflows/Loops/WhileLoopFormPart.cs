/*
 * Supplies the controls for editing a while loop: a caption box placed in the common group and an
 * expression editor in its own group, both bound directly to the condition object.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using System;

namespace Zenranix.Modeler.Microflows.Loops
{
	class WhileLoopFormPart
	{
		private readonly WhileLoopCondition whileLoopCondition;

		internal WhileLoopFormPart(WhileLoopCondition whileLoopCondition)
		{
			this.whileLoopCondition = whileLoopCondition;
		}

		public void CollectControls(IGroup mainGrp, IGroup commonGrp)
		{
			// The editor is limited to Boolean expressions without constants or tokens, and it
			// receives the current expression as its starting point.
			var expressionConfig = new ExpressionWizardConfig(DataType.Boolean)
			{
				AllowConstantsAndTokens = false,
				AllowAnyEnum = true,
				OldExpression = whileLoopCondition.WhileExpression
			};
			var expressionGrp = mainGrp.AddGroupBox("Expression");
			commonGrp.AddMultilineTextBox("Caption", 3)
				.Get(() => whileLoopCondition.Caption)
				.Set(v => whileLoopCondition.Caption = v);
			expressionGrp.AddFormControl<MicroflowExpression>("Expression", new MicroflowExpressionEditController(true, whileLoopCondition.GetMicroflowExpressionContext(), expressionConfig).Height(360))
				.Get(() => whileLoopCondition.WhileExpression)
				.Set(expr => whileLoopCondition.WhileExpression = expr)
				.ShowLabel(false)
				.Resizable(true);
		}

		public bool BeforeCommit()
		{
			// Nothing extra is validated before commit.
			return true;
		}
	}
}
