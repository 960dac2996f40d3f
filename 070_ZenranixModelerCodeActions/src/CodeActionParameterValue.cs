/*
 * An abstract model base for the argument values inside a code action parameter mapping. It
 * declares what every value kind must supply: whether it is filled in, postprocessing and entity
 * lookup against an expression context, variable use and renaming, and its own checks.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// Base class for the values which are passed to the parameters of the code actions.
	/// </summary>
	[ModelClass("Microflows", "CodeActionParameterValue", SdkName = "Microflows$CodeActionParameterValue")]
	public abstract class CodeActionParameterValue : DocumentObject<CodeActionParameterMapping>, ICodeActionParameterValue
	{
		/// <summary>
		/// CodeActionCallActionUtil.Check skips the type parameter and return type checks while any
		/// value reports false here.
		/// </summary>
		public abstract bool IsFilledIn { get; }

		public abstract void Postprocess(IMicroflowExpressionContext context);

		/// <summary>
		/// May return null when the value gives no entity. Callers skip nulls.
		/// </summary>
		[CanBeNull]
		public abstract EntityIdentifier GetEntityId(IMicroflowExpressionContext context);

		public abstract IEnumerable<string> GetUsedVariables();

		public abstract void RenameVariable(string oldName, string newName);

		public abstract void Check(IProblems problems, string parameterText);

		protected CodeActionParameterValue(CodeActionParameterMapping container)
			: base(container)
		{
		}
	}
}
