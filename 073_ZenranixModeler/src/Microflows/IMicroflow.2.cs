using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	public interface IMicroflow : IServerSideMicroflow
	{
		MicroflowIdentifier Identifier { get; }

		/// <summary>
		/// new hides the getter inherited from IMicroflowBase and adds a setter for the return
		/// type.
		/// </summary>
		new DataType ReturnType { get; set; }
	}
}
