/*
 * Adds the MaxLength facet to the V3 type reference wrapper; EdmxTypeReferenceV3.Create returns
 * this class whenever the EDM reference is a string reference.
 */
using Zenranix.Common;
using Microsoft.Data.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    internal class EdmxStringTypeReferenceV3 : EdmxTypeReferenceV3, IEdmxStringTypeReference
    {
        [NotNull] private readonly IEdmStringTypeReference stringTypeReference;

        public EdmxStringTypeReferenceV3([NotNull] IEdmModel model, [NotNull] IEdmStringTypeReference stringTypeReference) :
            base(model, stringTypeReference)
        {
            this.stringTypeReference = stringTypeReference;
        }

        public int? MaxLength => stringTypeReference.MaxLength;
    }
}
