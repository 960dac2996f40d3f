/*
 * Declares what an element that can store its result in a variable exposes: the store flag, chosen
 * and default names, data type, and its microflow, which is marked never null.
 */
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Common;
namespace Zenranix.Modeler.Integration.Utils
{
	public interface IHasOutputVariable : IVariableSource
	{
		bool StoreInVariable { get; set; }
		string OutputVariableName { get; set; }
		string DefaultOutputVariableName { get; }
		DataType OutputVariableDataType { get; }

		[NotNull]
		MicroflowBase GetMicroflow();
	}
}
