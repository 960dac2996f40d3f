using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Validations
{
	/// <summary>
	/// The validation of a widget's value: an expression over $value (and $currentObject) that must
	/// hold, and the message the client shows when it does not. No expression means no validation.
	/// </summary>
	[ModelClass("Forms", "WidgetValidation", SdkName = "Pages$WidgetValidation")]
	public sealed class WidgetValidation : DocumentObject<IHasValueDataType>, IPostprocess
	{
		private readonly UndoAware<MicroflowExpression> _expression;
		private readonly UndoAware<Text> _message;

		public WidgetValidation(IHasValueDataType container) : base(container)
		{
			_expression = new UndoAware<MicroflowExpression>(this, null);
			_message = new UndoAware<Text>(this, null);
			Message = new Text(this);
		}

		[ModelProperty("Expression", RetentionType.Persistent, SdkName = "expression", Optional = true)]
		public MicroflowExpression Expression
		{
			get { return _expression.Value; }
			set { _expression.Value = value; }
		}

		[ModelProperty("Message", RetentionType.Owned, SdkName = "message")]
		public Text Message
		{
			get { return _message.Value; }
			set
			{
				_message.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		/// <summary>
		/// Whether the expression is one of the predefined "Required" validations.
		/// </summary>
		public bool HasRequiredValidation()
		{
			return Expression != null && ValidationValue.GetAllPredefinedValidations()
				.Any(value => value.Caption == "Required" && value.Expression.ToString() == Expression.ToString());
		}

		public void Postprocess()
		{
			Expression?.PostProcess(new ValidationExpressionContext(Container));
		}

		/// <summary>
		/// Writes the expression and the message per language; a validation without an expression
		/// is written as null.
		/// </summary>
		public void Write(JsonWriter writer, IExportContext context)
		{
			if (Expression == null)
			{
				writer.WriteNull();
				return;
			}
			writer.WriteStartObject();
			writer.WritePropertyName("expression");
			ParameterisedExpressionWriter.Write(Expression, writer, context);
			context.WriteTranslatableProperty("message", Message, writer);
			writer.WriteEndObject();
		}
	}
}
