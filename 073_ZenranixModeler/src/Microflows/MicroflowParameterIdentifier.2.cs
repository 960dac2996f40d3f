/*
 * Identifies a microflow parameter by the identifier of its microflow plus the parameter name, and
 * parses such identifiers from stored text.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
		[UIName("Microflow parameter")]
		public class MicroflowParameterIdentifier : IdentifierWithParent<MicroflowParameterIdentifier, IMicroflowParameter, IMicroflow>
		{
			public MicroflowParameterIdentifier(MicroflowIdentifier microflowIdentifier, string parameterName) : base(microflowIdentifier, parameterName)
			{
			}

			protected override System.Collections.Generic.IEnumerable<IMicroflowParameter> GetObjectsInSameScope(IMicroflow parent)
			{
				// The parameter name is matched only within the parent microflow's own parameter
				// list.
				return parent.GetParameters();
			}

			[FromStorage]
			public new static MicroflowParameterIdentifier FromString(string text)
			{
				// Parses stored text, passing the enclosing identifier types in order: module
				// first, then microflow.
				return FromString<MicroflowParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(MicroflowIdentifier));
			}
		}
}
