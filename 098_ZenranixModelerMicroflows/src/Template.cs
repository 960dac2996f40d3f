/*
 * Base for templates that pair a text with an ordered, undo-aware list of TemplateParameter
 * expressions. Subclasses decide how the text is stored and cleared. Each change to the list is
 * wrapped in UndoManager.Do, so it undoes as one step. A parameter's placeholder is its 1-based
 * position in the list, so the order of the list decides which "{n}" each expression fills.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "Template", SdkName = "Microflows$Template")]
	public abstract class Template : DocumentObject<ITemplateContainer>, IUseVariable
	{
		private readonly UndoAwareList<TemplateParameter> arguments;

		[ModelProperty("Parameters", RetentionType.Copy, SdkName = "arguments")]
		private IList<TemplateParameter> DbParameters => arguments;

		public abstract string Text { get; set; }

		protected abstract void ClearText();

		public ReadOnlyList<TemplateParameter> Parameters => EnumerableUtil.ReadOnly(arguments);

		/// <summary>
		/// Text and parameters are cleared inside one UndoManager.Do call, so a single undo
		/// restores both.
		/// </summary>
		public void Clear()
		{
			UndoManager.Do(this, "clear template", delegate
			{
				ClearText();
				arguments.Clear();
			});
		}

		public void AddParameter(TemplateParameter param)
		{
			UndoManager.Do(this, "add parameter", delegate { arguments.Add(param); });
		}

		public void RemoveParameter(TemplateParameter param)
		{
			UndoManager.Do(this, "remove parameter", delegate { arguments.Remove(param); });
		}

		/// <summary>
		/// Moving a parameter changes the placeholder that refers to it; for example, the second
		/// parameter moved up is then filled in for "{1}".
		/// </summary>
		public void MoveUp(TemplateParameter param)
		{
			UndoManager.Do(this, "move parameter up", delegate { arguments.MoveUp(param); });
		}

		public void MoveDown(TemplateParameter param)
		{
			UndoManager.Do(this, "move parameter down", delegate { arguments.MoveDown(param); });
		}

		public Expressions.IMicroflowExpressionContext GetMicroflowExpressionContext()
		{
			// The container creates the context with a String result type, and parameter
			// expressions are post-processed in it.
			return Container.CreateExpressionContext(DataType.String);
		}

		public virtual void Check(IProblems problems)
		{
			foreach (var arg in arguments)
				arg.Check(problems);
		}

		protected Template(ITemplateContainer container)
			: base(container)
		{
			arguments = new UndoAwareList<TemplateParameter>(this);
		}

		/// <summary>
		/// Parameters without an expression are skipped; each other expression is replaced by what
		/// its RenameVariable call returns.
		/// </summary>
		public void RenameVariable(string oldName, string newName)
		{
			foreach (var arg in arguments)
			{
				if (arg.Expression != null)
					arg.Expression = arg.Expression.RenameVariable(oldName, newName);
			}
		}

		/// <summary>
		/// Names come back without duplicates, in the order they are first met across the
		/// parameters.
		/// </summary>
		public IList<string> GetUsedVariables()
		{
			var references = new List<string>();
			foreach (var arg in arguments)
			{
				if (arg.Expression != null)
				{
					foreach (var referredVar in arg.Expression.GetReferredVariables())
					{
						if (!references.Contains(referredVar))
							references.Add(referredVar);
					}
				}
			}
			return references;
		}
	}
	[ModelClass("Microflows", "TemplateParameter", SdkName = "Microflows$TemplateArgument")]
	public sealed class TemplateParameter : DocumentObject<Template>, Projects.Postprocessing.IPostprocess, IHasUsages
	{
		public TemplateParameter(Template template, Expressions.MicroflowExpression expression)
			: base(template)
		{
			this._expression = new UndoAware<Expressions.MicroflowExpression>(this, initialValue: expression);
		}

		public TemplateParameter(Template container)
			: base(container)
		{
			this._expression = new UndoAware<Expressions.MicroflowExpression>(this, initialValue: null);
		}

		private readonly UndoAware<Expressions.MicroflowExpression> _expression;

		[ModelProperty("Expression", RetentionType.Copy, SdkName = "expression", Optional = true)]
		public Expressions.MicroflowExpression Expression
		{
			get => _expression.Value;
			set => _expression.Value = value;
		}

		public string PlaceHolderIndex
		{
			get
			{
				// The index is 1-based, so the third parameter in the template's list gives "{3}",
				// the form the placeholders take in the template text.
				var index = Container.Parameters.IndexOf(this) + 1;

				return "{" + index + "}";
			}
		}

		public void Postprocess()
		{
			if (Expression != null)
				Expression.PostProcess(Container.GetMicroflowExpressionContext());
		}

		/// <summary>
		/// A parameter without an expression is reported as error CE0152 at itself; otherwise its
		/// expression checks itself.
		/// </summary>
		internal void Check(IProblems problems)
		{
			if (Expression != null)
			{
				Expression.Check(this, problems, "");
			}
			else
			{
				problems.AddError(ProblemDescriptions.CE0152__NO_EXPRESSION_SPECIFIED)
						.At(this);
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			if (Expression != null)
				Expression.CollectUsages(addUsage, this, "Expression", null);
		}
	}
}
