/*
 * Specialises the V4 type reference wrapper for string types by adding the maximum length;
 * EdmxTypeReferenceV4.Create returns it whenever the reference is a string reference.
 */
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
    /// <summary>
    /// Edmx type reference that wraps an instance of <see cref="IEdmStringTypeReference"/>.
    /// </summary>
    internal class EdmxStringTypeReferenceV4 : EdmxTypeReferenceV4, IEdmxStringTypeReference
    {
        [NotNull]
        private readonly IEdmStringTypeReference stringTypeReference;

        public EdmxStringTypeReferenceV4([NotNull] IEdmModel model, [NotNull] IEdmStringTypeReference stringTypeReference)
            : base(model, stringTypeReference)
        {
            this.stringTypeReference = stringTypeReference;
        }

        /// <summary>
        /// Passed through unchanged from the library reference, null included.
        /// </summary>
        public int? MaxLength => stringTypeReference.MaxLength;
    }
}
