/*
 * The edit dialog for a log message action: a level combo box, a node-name field with an Edit
 * button, the message template part and a stack-trace choice. The node and stack-trace controls
 * are left out in nanoflows, matching how the action treats them there.
 */
using System;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows.Actions
{
	public class LogMessageActionForm : MicroflowActionForm<LogMessageAction>
	{
		public LogMessageActionForm(LogMessageAction action) : base(action)
		{
			this.messageTemplate = new TemplateFormPart(action.MessageTemplate);
			// Worked out once when the form opens.
			this.insideNanoflow = (Element.GetDocument() is Nanoflow);
		}

		protected override void CollectActionControls(IGroup form)
		{
			GroupBoxSpec groupBoxSpec = form.AddGroupBox("Action");
			groupBoxSpec.AddComboBoxEnum<LogLevel>("Log level").Get(() => Element.Level).Set(delegate(LogLevel v)
			{
				Element.Level = v;
			});
			if (!this.insideNanoflow)
			{
				// The text box shows the compacted node expression, or an empty string when there
				// is none; the node can be changed only through the Edit dialog.
				groupBoxSpec.AddTextBoxAndButton("Log node name", "Edit...", new Action(this.EditLogNode), true, false).Get(() => StringUtil.Compactify(Element.Node?.ToString() ?? "")).Target(Target.Form);
			}
			this.messageTemplate.CollectControls(groupBoxSpec, true);
			if (!this.insideNanoflow)
			{
				groupBoxSpec.AddRadioButtonsBool("Include latest stack trace", "Yes", "No", false, null, 0).Get(() => Element.IncludeLatestStackTrace).Set(delegate(bool v)
				{
					Element.IncludeLatestStackTrace = v;
				});
			}
		}

		private void EditLogNode()
		{
			using (EditExpressionForm editExpressionForm = new EditExpressionForm("Log Node Name", Element.GetMicroflowExpressionContext(), Element.Node))
			{
				// The node is replaced only on OK; cancelling leaves the current expression as is.
				if (editExpressionForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					Element.Node = editExpressionForm.Expression;
				}
			}
		}

		private readonly TemplateFormPart messageTemplate;

		private readonly bool insideNanoflow;
	}
}
