/*
 * Base contract for microflows: an object collection, flows, parameters and return type, typed
 * lookup of objects, and helpers to add flows, make unique variable names and set parameters with
 * return type. GetParameters and ReturnType are redeclared with new, hiding the base members.
 */
namespace Zenranix.Modeler.Microflows
{
	using System.Collections.Generic;
	using Common;
	using CallableDocument;

	public interface IMicroflowBase : INamedDocument, ICallableDocument<IMicroflowParameter>
	{
		IMicroflowObjectCollection ObjectCollection { get; }
		IList<IFlow> Flows { get; }

		IEnumerable<Variable> GetInputVariables();
		new IList<IMicroflowParameter> GetParameters();

		new DataType ReturnType { get; }
		IList<T> GetAll<T>() where T : IMicroflowObject;

		void AddFlow(Flow flow);
		string GetUniqueVariableName(string prefix, bool numberOneBehindFirst = false);
		List<SequenceFlow> GetSequenceFlows();
		void InitParametersAndReturnType(IEnumerable<NameAndType> newParameters, DataType newReturnType);
	}
}
