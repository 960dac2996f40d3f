/*
 * Binds one argument expression of an app service call action to a parameter, which it references
 * by identifier rather than by object. It reports usages, flags a missing argument when checked,
 * and in Postprocess prepares the expression with the enclosing microflow's scope variables and
 * the resolved parameter's type.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
	[ModelClass("AppServices", "AppServiceActionParameterMapping")]
	public class AppServiceActionParameterMapping : DocumentObject<IAppServiceCallAction>, IAppServiceActionParameterMapping
	{
		private readonly UndoAware<MicroFlowExpression> argument;

		public AppServiceActionParameterMapping(IAppServiceCallAction container, Identifier<IAppServiceActionParameter> parameterId, MicroFlowExpression argument)
			: base(container)
		{
			ParameterId = parameterId;

			this.argument = new UndoAware<MicroFlowExpression>(this, argument);
		}

		/// <summary>
		/// Marked as called without a visible reference; it leaves both the parameter identifier
		/// and the argument null.
		/// </summary>
		[UsedImplicitly]
		private AppServiceActionParameterMapping(IAppServiceCallAction container)
			: this(container, null, null)
		{
		}

		[ModelProperty("Parameter", RetentionType.Definition)]
		protected AppServiceActionParameterIdentifier StorageParameterId { get; set; }

		#region IAppServiceActionParameterMapping Members

		public Identifier<IAppServiceActionParameter> ParameterId
		{
			get { return StorageParameterId; }
			// The value is stored via an "as" cast, so any identifier that is not an
			// AppServiceActionParameterIdentifier is stored as null.
			private set { StorageParameterId = value as AppServiceActionParameterIdentifier; }
		}

		[ModelProperty("Argument", RetentionType.Definition)]
		public MicroFlowExpression Argument
		{
			get { return argument.Value; }
			set { argument.Value = value; }
		}

		public string ArgumentAsString
		{
			// Newlines become spaces so a multi-line expression shows on one line; a null Argument
			// formats to an empty string.
			get { return string.Format("{0}", Argument).Replace(Environment.NewLine, " "); }
		}

		#endregion

		#region IHasUsages

		void IHasUsages.CollectUsages(UsagesInfo usages)
		{
			// The parameter usage is recorded even when no argument is set.
			usages.AddUsage(this, ParameterId, "");

			if (Argument != null)
			{
				Argument.CollectUsages(this, usages, string.Format("Argument for parameter '{0}'", ParameterId.Name));
			}
		}

		#endregion

		#region Checking

		public void Check(Problems problems)
		{
			string location = string.Format("Parameter '{0}'", ParameterId.Name);

			if (Argument == null)
			{
				problems.AddError("Missing value.").At(this, location);
				// Returning here stops expression checking from running on a null argument.
				return;
			}

			Argument.Check(this, problems, location);
		}

		#endregion

		#region IPostprocess Members

		public void Postprocess()
		{
			if (Argument == null)
				return;

			// This assumes the container is a microflow action whose own container is a
			// MicroFlowObject; any other nesting makes a cast throw.
			var scopedVariables = ((MicroFlows.MicroFlowObject)((MicroFlows.Actions.IMicroflowAction)Container).Container).ScopeVariables;

			var context = new MicroFlowExpressionContext(this, false, scopedVariables);
			IAppServiceActionParameter parameter = ParameterId.Resolve(this);
			// If the identifier does not resolve, no expected type is added and the expression is
			// post-processed without a type constraint.
			if (parameter != null)
			{
				context.ExpectedTypes.Add(parameter.Type);
			}

			Argument.PostProcess(context);
		}

		#endregion

		public IAppServiceActionParameterMapping AsCopy()
		{
			// The copy keeps the same container and identifier and passes the same Argument
			// instance to the constructor.
			return new AppServiceActionParameterMapping(Container, ParameterId, Argument);
		}
	}
}
