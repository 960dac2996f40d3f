/*
 * Lets any wrapped element hand over its documentation in one common shape.
 */
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataContract.Parsers
{
    internal interface IHasDocumentation
    {
        ElementDocumentation Documentation { get; }
    }
}
