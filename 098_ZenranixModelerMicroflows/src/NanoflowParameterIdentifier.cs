/*
 * Identifies a nanoflow parameter by its parent nanoflow identifier and parameter name. Names are
 * resolved against that nanoflow's parameters.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [UIName("Nanoflow parameter")]
    public class NanoflowParameterIdentifier : IdentifierWithParent<NanoflowParameterIdentifier, IMicroflowParameter, Nanoflow>
    {
        public NanoflowParameterIdentifier(NanoflowIdentifier nanoflowIdentifier, string parameterName) :
            base(nanoflowIdentifier, parameterName)
        {
        }

        protected override IEnumerable<IMicroflowParameter> GetObjectsInSameScope(Nanoflow parent)
        {
            // The parent's parameters form the scope in which the name is looked up.
            return parent.GetParameters();
        }

        [FromStorage]
        public static new NanoflowParameterIdentifier FromString(string text)
        {
            // Parses text with a module identifier and a nanoflow identifier as the parent types.
            // It hides the base FromString and is marked for use when reading from storage.
            return Identifier.FromString<NanoflowParameterIdentifier>(text,
                typeof (Projects.ModuleIdentifier), typeof (NanoflowIdentifier));
        }
    }
}
