/*
 * Server-side microflow that also selects module roles, adding an identifier, action info and a
 * Guid stable id. ReturnType is redeclared with new so that it is settable here.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.Microflows
{
	public interface IMicroflow : IServerSideMicroflow, IModuleRoleSelectorDocument
	{
		MicroflowIdentifier Identifier { get; }

		MicroflowActionInfo MicroflowActionInfo { get; }

		System.Guid StableId { get; }

		new DataType ReturnType { get; set; }

		/// <summary>
		/// This microflow and the microflows it calls directly.
		/// </summary>
		System.Collections.Generic.IEnumerable<IMicroflow> GetCalledMicroflows();
	}
}
