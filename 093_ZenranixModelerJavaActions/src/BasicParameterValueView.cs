/*
 * Builds the argument editor for a basic Java action parameter: a combo box of candidate
 * expressions plus an "Edit..." button that opens an expression dialog. `CollectControls` gathers
 * candidates in a fixed order: the none option, `empty` if allowed, subclass defaults, matching
 * scope variables as `$Name`, then runtime tokens. Entries are matched against the current
 * argument with `object.Equals`. The view also remembers the last expression entered through the
 * dialog in `latestCustomExpression`. Because of that, the expression stays in the list as an
 * "Expression: …" entry after the user picks another option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal abstract class BasicParameterValueView : DefaultParameterValueView<BasicParameterType, BasicJavaActionParameterValue>
	{
	    /// <summary>
	    /// Starts as the argument at construction, and is replaced only when the edit dialog is
	    /// confirmed.
	    /// </summary>
	    private MicroflowExpression latestCustomExpression;

        protected BasicParameterValueView(BasicParameterType parameterType, BasicJavaActionParameterValue parameterValue) : base(parameterType, parameterValue)
		{
		    this.latestCustomExpression = parameterValue.Argument;
		}

		public override void CollectControls(IGroup grp, JavaActionCallAction javaActionCallAction)
		{
		    MicroflowExpression currentExpression = this.ParameterValue.Argument;
            List<ParameterValueWrapper> allowedValues = this.GetAllowedValues(javaActionCallAction, currentExpression);

		    // A current argument that matches no generated candidate (for example a typed-in `1 +
		    // 2`) must be added, or the combo box getter would find no matching entry.
		    bool isCurrentExpressionNotInAllowedValues = currentExpression != null && !allowedValues.Any(v => object.Equals(v.Value, currentExpression));
		    bool isLatestCustomExpressionNotInAllowedValues = this.latestCustomExpression != null && !allowedValues.Any(x => object.Equals(x.Value, this.latestCustomExpression));

            // Only one custom entry is added. The current argument wins, and the remembered one is
            // offered only when the current argument is null or already listed.
            if (isCurrentExpressionNotInAllowedValues)
            {
                allowedValues.Add(CreateCustomExpressionWrapper(currentExpression));
            }
            else if (isLatestCustomExpressionNotInAllowedValues)
            {
                allowedValues.Add(CreateCustomExpressionWrapper(this.latestCustomExpression));
            }
		    this.CollectEditAndChoiceControl(grp, this.DefaultParameterName, javaActionCallAction, allowedValues);
		}

        private List<ParameterValueWrapper> GetAllowedValues(JavaActionCallAction javaActionCallAction, MicroflowExpression currentExpression)
        {
            string caption;
            if (currentExpression != null)
            {
                // When an argument is set, the null entry reads "(none)" so the user can clear it.
                // Otherwise the null entry acts as a prompt that names the expected type.
                caption = "(none)";
            }
            else
            {
                caption = string.Format("(Select a value of type {0})", this.GetParameterTypeText());
            }

            ParameterValueWrapper noneOption = new ParameterValueWrapper(null, caption);
            IEnumerable<ParameterValueWrapper> defaultValues = this.GetDefaultValues(javaActionCallAction);
            // Candidates are filtered by the type of the containing parameter, not by this view's
            // `ParameterType` directly.
            MxType parameterType = this.ParameterType.Container.Type.GetMxType();
            IEnumerable<ParameterValueWrapper> emptyValues = GetEmptyExpression(javaActionCallAction, parameterType);
            IEnumerable<ParameterValueWrapper> runtimeTokensValues = GetRuntimeTokensExpressions(parameterType);
            List<ParameterValueWrapper> variableValues = this.GetVariables(javaActionCallAction, parameterType);

            // The order of the concatenation is the order shown in the combo box, with the none
            // option always first.
            return Enumerable.ToList(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(ObjectUtil.Singleton<ParameterValueWrapper>(noneOption), emptyValues), defaultValues), variableValues), runtimeTokensValues));
        }

        /// <summary>
        /// Subclasses override this to add literal choices. By default there are none.
        /// </summary>
        protected virtual IEnumerable<ParameterValueWrapper> GetDefaultValues(JavaActionCallAction callAction)
        {
            return Enumerable.Empty<ParameterValueWrapper>();
        }

        private List<ParameterValueWrapper> GetVariables(JavaActionCallAction callAction, MxType parameterType)
        {
            return Enumerable.ToList(Enumerable.Select(GetMatchingVariables(parameterType, callAction), v => new ParameterValueWrapper(MicroflowExpression.FromString(string.Format("${0}", v.Name)), string.Format("${0}", v.Name))));
        }

        private List<Variable> GetMatchingVariables(MxType type, JavaActionCallAction callAction)
        {
            IList<Variable> availableVariables = callAction.ScopeVariables;
            // Entity-typed parameters accept any object variable, and list types with a type
            // parameter accept any list variable. Every other type keeps only the variables whose
            // data type `CanBeUsedAs` the parameter's data type in this call's context.
            if (type is ParameterizedEntityType)
            {
                return Enumerable.ToList(Enumerable.Where(availableVariables, v => v.DataType.IsObject));
            }

            if (type is ListType && type.GetTypeParameter() != null)
            {
                return Enumerable.ToList(Enumerable.Where(availableVariables, v => v.DataType.IsList));
            }

            return Enumerable.ToList(Enumerable.Where(availableVariables, v => v.DataType.CanBeUsedAs(callAction, type.ToDataType())));
        }

        private static IEnumerable<ParameterValueWrapper> GetRuntimeTokensExpressions(MxType parameterType)
        {
            return Enumerable.Select(RuntimeTokens.GetApplicableTokens(parameterType.ToDataType()), token => new ParameterValueWrapper(MicroflowExpression.FromString(RuntimeTokens.ToTokenExpression(token)), token));
        }

        private static IEnumerable<ParameterValueWrapper> GetEmptyExpression(IHasContext context, MxType parameterType)
        {
            if (DataType.Empty.CanBeUsedAs(context, parameterType.ToDataType()))
            {
                // This yields at most one item, and only when `empty` is assignable to the
                // parameter's data type. Otherwise the sequence is empty.
                yield return new ParameterValueWrapper(MicroflowExpression.FromString("empty"), "empty");
            }
        }

        private void CollectEditAndChoiceControl(IGroup grp, string label, JavaActionCallAction callAction, List<ParameterValueWrapper> allowedValues)
		{
			ComboBoxAndButtonEditController<ParameterValueWrapper> editController = new ComboBoxAndButtonEditController<ParameterValueWrapper>("Edit...", delegate
			{
				this.EditValue(callAction);
			});
			// The getter picks the first candidate whose value equals the current argument, so a
			// null argument selects the none entry. The setter writes the chosen expression, which
			// may be null, straight into the argument.
			GroupUtil.AddChoiceControl<ParameterValueWrapper>(grp, label, allowedValues, (ParameterValueWrapper v) => v.Caption, editController).Get(() => Enumerable.FirstOrDefault(allowedValues, v => object.Equals(v.Value, this.ParameterValue.Argument))).Set(delegate(ParameterValueWrapper v)
			{
				this.ParameterValue.Argument = v.Value;
			});
		}

		private string GetParameterTypeText()
		{
			MxType type = this.ParameterType.GetMxType();
			DataType dataType = type.ToDataType();
			string result;
			// An unknown data type cannot print itself, so it is described only as "Any list" or
			// "Any object", depending on whether the model type is a list.
			if (dataType.IsUnknown)
			{
				if (type is ListType)
				{
					result = "Any list";
				}
				else
				{
					result = "Any object";
				}
			}
			else
			{
				result = dataType.ToString();
			}
			return result;
		}

		private void EditValue(JavaActionCallAction javaActionCallAction)
		{
			MicroflowExpression oldExpression = this.ParameterValue.Argument;
			JavaActionParameter parameter = this.ParameterType.Container;
			// The parameter type's `CheckType` is passed in as the callback that checks the types
			// in the dialog.
			IMicroflowExpressionContext context = javaActionCallAction.CreateExpressionContext(this.ParameterType.CheckType);
			string title = string.Format("Argument for parameter '{0}' ({1})", parameter.Name, this.GetParameterTypeText());
			using (EditExpressionForm form = new EditExpressionForm(title, context, oldExpression))
			{
				bool flag = form.ShowDialog() == System.Windows.Forms.DialogResult.OK;
				// On cancel nothing changes. On OK the expression becomes the argument and is also
				// remembered, so it stays offered later.
				if (flag)
				{
				    this.ParameterValue.Argument = form.Expression;
				    this.latestCustomExpression = form.Expression;
				}
			}
		}

        private static ParameterValueWrapper CreateCustomExpressionWrapper(MicroflowExpression microflowExpression)
        {
            // Line breaks are replaced with spaces so a multi-line expression fits on one combo
            // line. For example, `a +` newline `b` becomes "Expression: a + b".
            string flattenedParameterValue = microflowExpression.ToString().Replace(Environment.NewLine, " ");
            return new ParameterValueWrapper(microflowExpression, string.Format("Expression: {0}", flattenedParameterValue));
        }
    }
}
