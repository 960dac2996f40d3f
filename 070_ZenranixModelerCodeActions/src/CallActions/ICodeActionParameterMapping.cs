/*
 * Declares how one argument of a code action call binds a TParameter to an
 * ICodeActionParameterValue, and exposes variable lookup, renaming and validation against a
 * problems list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions.CallActions
{
	public interface ICodeActionParameterMapping<TParameter> where TParameter : class, ICodeActionParameter
	{
		TParameter Parameter { get; }

		Identifier<TParameter> ParameterId { get; }

		ICodeActionParameterValue Value { get; }

		IEnumerable<string> GetUsedVariables();

		void RenameVariable(string oldName, string newName);

		void Check(IProblems problems);
	}
}
