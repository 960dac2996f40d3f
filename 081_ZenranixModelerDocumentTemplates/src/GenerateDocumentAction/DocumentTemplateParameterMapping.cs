/*
 * Links one named widget of a document template to the microflow expression that supplies its
 * value. Postprocessing builds an expression context from the scope variables two containers up.
 * When the template, the widget and its parameter type are all known, it adds that type as
 * expected, then postprocesses the argument. Checking reports a missing-value error when no
 * argument is set, and otherwise hands off to the argument's own check. Both report under a
 * location built from the widget name.
 */
using System.Collections.Generic;

using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
	[ModelClass("Microflows", "DocumentTemplateParameterMapping", SdkName = "Microflows$DocumentTemplateParameterMapping")]
	public sealed partial class DocumentTemplateParameterMapping : DocumentObject<GenerateDocumentAction>, IPostprocess
	{
		public const string DEFAULT_WIDGET_NAME = "";

		private string widgetName;

		private readonly UndoAware<MicroflowExpression> _argument;

		public void Postprocess()
		{
			if (Argument == null)
				return;

			List<Microflows.Variable> scopeVariables = base.Container.Container.ScopeVariables;
			var ctx = new MicroflowExpressionContext(this, scopeVariables);

			var documentTemplate = base.Container.DocumentTemplate;
			if (documentTemplate != null)
			{
				var widgetByName = documentTemplate.GetWidgetByName(widgetName);
				if (widgetByName != null)
				{
					var widgetParameterType = widgetByName.GetParameterType();
					// An unknown type is skipped, so the context then holds no expected type from
					// this widget.
					if (widgetParameterType.IsKnown)
					{
						ctx.ExpectedTypes.Add(widgetParameterType);
					}
				}
			}
			Argument.PostProcess(ctx);
		}

		internal void Check(IProblems problems)
		{
			var problemLocation = $"Parameter '{widgetName}'";
			if (Argument == null)
			{
				problems.AddError(ProblemDescriptions.CE0126__MISSING_VALUE(widgetName)).At(this, problemLocation);
				// Stops here because the argument's own check needs a non-null expression.
				return;
			}

			Argument.Check(this, problems, problemLocation);
		}

		public DocumentTemplateParameterMapping(GenerateDocumentAction container, string widgetName, MicroflowExpression argument) : base(container)
		{
			this.widgetName = widgetName;
			_argument = new UndoAware<MicroflowExpression>(this, argument, false);
		}

		/// <summary>
		/// Builds a mapping with an empty widget name and no argument.
		/// </summary>
		[UsedImplicitly]
		private DocumentTemplateParameterMapping(GenerateDocumentAction container) : this(container, "", null)
		{
		}

		[ModelProperty("WidgetName", RetentionType.Merged, SdkName = "widgetName")]
		public string WidgetName
		{
			get { return widgetName; }
			// The setter is private, so only this class can change the widget name.
			private set { widgetName = value; }
		}

		[ModelProperty("Argument", RetentionType.Merged, SdkName = "argument", Optional = true)]
		public MicroflowExpression Argument
		{
			get { return _argument.Value; }
			set { _argument.Value = value; }
		}
	}
}
