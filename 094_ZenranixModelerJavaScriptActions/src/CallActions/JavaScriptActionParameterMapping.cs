/*
 * Links one JavaScript action parameter, held by identifier, to the value given for it in a call
 * action. The parameter itself is resolved from its identifier on demand, while variable queries,
 * renames, postprocessing and checks are handed to the contained value. Postprocessing builds an
 * expression context from the enclosing microflow with a type check against the parameter's type.
 * Both fields are undo-aware, and neither the identifier nor the value may be set to null.
 */
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	[ModelClass("Microflows", "JavaScriptActionParameterMapping", SdkName = "Microflows$JavaScriptActionParameterMapping")]
	public sealed class JavaScriptActionParameterMapping : CodeActionParameterMapping, ICodeActionParameterMapping<JavaScriptActionParameter>, IPostprocess
	{
		private readonly UndoAware<JavaScriptActionParameterIdentifier> _parameterId;

		private readonly UndoAware<ICodeActionParameterValue> _parameterValue;

		/// <summary>
		/// Resolved on every read from ParameterId against this object, so it follows renames of
		/// the parameter but gives null when the identifier is null.
		/// </summary>
		public JavaScriptActionParameter Parameter
		{
			get
			{
				JavaScriptActionParameterIdentifier parameterId = ParameterId;
				if (parameterId == null)
				{
					return null;
				}
				return IdentifierUtil.Resolve<JavaScriptActionParameter>(parameterId, this);
			}
		}

		Identifier<JavaScriptActionParameter> ICodeActionParameterMapping<JavaScriptActionParameter>.ParameterId => ParameterId;

		public IEnumerable<string> GetUsedVariables()
		{
			return Value.GetUsedVariables();
		}

		public void RenameVariable(string oldName, string newName)
		{
			Value.RenameVariable(oldName, newName);
		}

		public void Postprocess()
		{
// The context is null when the container has no microflow; the delegate reports no type problem
// while the parameter cannot be resolved, otherwise the parameter's type judges the actual type.
IMicroflowExpressionContext microflowExpressionContext= base.Container.GetMicroflow()?.CreateExpressionContext(base.Container.ScopeVariables, delegate(DataType actualType)
			{
				if (Parameter == null)
				{
					return Option.None;
				}
				return Parameter.Type.CheckType(actualType);
			});
			Value.Postprocess(microflowExpressionContext);
		}

		public void Check(IProblems problems)
		{
			string target = $"Parameter '{ParameterId.Name}'";
			// A required parameter with no value gets only the missing-value error; the value's
			// own checks run just when that error does not apply.
			if (Parameter.IsRequired && !Value.IsFilledIn)
			{
				problems.AddError(ProblemDescriptions.CE0126__MISSING_VALUE(ParameterId.Name)).At(this, target);
			}
			else
			{
				Value.Check(problems, target);
			}
		}

		/// <summary>
		/// Chains to the public constructor with a fixed identifier and a basic value built from
		/// two nulls, which passes its null checks.
		/// </summary>
		[UsedImplicitly]
		private JavaScriptActionParameterMapping(JavaScriptActionCallAction container)
			: this(container, JavaScriptActionParameterIdentifier.FromString("DummyModule.DummyJavaScriptAction.Parameter"), new BasicCodeActionParameterValue(null, null))
		{
		}

		public JavaScriptActionParameterMapping(JavaScriptActionCallAction container, [NotNull] JavaScriptActionParameterIdentifier parameterId, [NotNull] ICodeActionParameterValue parameterValue)
			: base(container)
		{
			if (parameterId == null)
			{
				throw new ArgumentNullException("parameterId");
			}
			if (parameterValue == null)
			{
				throw new ArgumentNullException("parameterValue");
			}
			_parameterId = new UndoAware<JavaScriptActionParameterIdentifier>(this, parameterId);
			_parameterValue = new UndoAware<ICodeActionParameterValue>(this, parameterValue);
			// Links the contained value back to this mapping, as the Value setter also does for
			// each later value.
			UndoManager.JustDo(this, () => Value.Container = this);
		}

		[ModelProperty("Parameter", RetentionType.Name, SdkName = "parameter")]
		public JavaScriptActionParameterIdentifier ParameterId
		{
			get
			{
				return _parameterId.Value;
			}
			private set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_parameterId.Value = value;
			}
		}

		[ModelProperty("ParameterValue", RetentionType.Containment, SdkName = "parameterValue")]
		public ICodeActionParameterValue Value
		{
			get
			{
				return _parameterValue.Value;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_parameterValue.Value = value;
				// Set after storing, so a new value always points back to this mapping.
				value.Container = this;
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports the parameter identifier under the property name Parameter.
			addUsage(this, ParameterId, "Parameter");
		}
	}
}
