/*
 * Identifies a parameter inside a nanoflow by the nanoflow's identifier and the parameter name.
 * Lookups in scope search the parent nanoflow's parameters. FromString, marked for storage, parses
 * text with the module and nanoflow identifier types as its parent levels.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// For <see cref="Zenranix.Modeler.Microflows.IMicroflowParameter"/> objects inside nanoflows.
	/// </summary>
	[UIName("Nanoflow parameter")]
	public class NanoflowParameterIdentifier : IdentifierWithParent<NanoflowParameterIdentifier, IMicroflowParameter, Nanoflow>
	{
		public NanoflowParameterIdentifier(NanoflowIdentifier nanoflowIdentifier, string parameterName) : base(nanoflowIdentifier, parameterName)
		{
		}

		protected override IEnumerable<IMicroflowParameter> GetObjectsInSameScope(Nanoflow parent) => parent.GetParameters();

		[FromStorage]
		public static NanoflowParameterIdentifier FromString(string text) => FromString<NanoflowParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(NanoflowIdentifier));
	}
}
