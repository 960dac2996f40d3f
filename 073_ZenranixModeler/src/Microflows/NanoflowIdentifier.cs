/*
 * Identifies a nanoflow by module identifier and nanoflow name; all behavior comes from the
 * generic named document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// Identifier for <see cref="Nanoflow"/> documents.
	/// </summary>
	[UIName("Nanoflow")]
	public class NanoflowIdentifier : NamedDocumentIdentifier<NanoflowIdentifier, Nanoflow>
	{
		public NanoflowIdentifier(ModuleIdentifier moduleIdentifier, string nanoflowName) : base(moduleIdentifier, nanoflowName)
		{
		}
	}
}
