/*
 * Identifies a microflow by its module identifier and its name, with all behaviour inherited from
 * NamedDocumentIdentifier.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
		[UIName("Microflow")]
		public class MicroflowIdentifier : NamedDocumentIdentifier<MicroflowIdentifier, IMicroflow>
		{
			public MicroflowIdentifier(ModuleIdentifier moduleIdentifier, string microFlowName) : base(moduleIdentifier, microFlowName)
			{

			}
		}
}
