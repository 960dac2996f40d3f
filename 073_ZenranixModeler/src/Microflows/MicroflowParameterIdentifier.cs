/*
 * Identifies one microflow parameter by name within its owning microflow, and can be read back
 * from its stored text form.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows
{
    [UIName("Microflow parameter")]
    public class MicroflowParameterIdentifier : IdentifierWithParent<MicroflowParameterIdentifier, IMicroflowParameter, IMicroflow>
    {
        public MicroflowParameterIdentifier(MicroflowIdentifier microflowIdentifier, string parameterName) : base(microflowIdentifier, parameterName)
        {
        }

        /// <summary>
        /// Parameter names are resolved among the parent microflow's parameters. The cast means the
        /// parent has to implement the callable-document interface.
        /// </summary>
        protected override IEnumerable<IMicroflowParameter> GetObjectsInSameScope(IMicroflow parent)
        {
            return ((ICallableDocument<IMicroflowParameter>)parent).GetParameters();
        }

        /// <summary>
        /// Parses the stored text using the module and then the microflow identifier types for the
        /// parent levels.
        /// </summary>
        [FromStorage]
        public static MicroflowParameterIdentifier FromString(string text)
        {
            return Identifier.FromString<MicroflowParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(MicroflowIdentifier));
        }
    }
}
