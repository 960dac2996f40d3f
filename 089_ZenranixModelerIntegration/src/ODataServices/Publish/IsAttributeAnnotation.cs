/*
 * Implements IEdmVocabularyAnnotation directly with a boolean constant value, pointing at a static
 * term so that every instance shares one term object.
 */
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    /// <summary>
    /// Custom boolean annotation under the Com.Zenranix namespace that marks a structural property
    /// as an attribute.
    /// </summary>
    class IsAttributeAnnotation : IEdmVocabularyAnnotation
    {
        private const string namespaceName = "Com.Zenranix";
        private const string name = "IsAttribute";

        /// <summary>
        /// Boolean-typed term whose qualified name joins the two private constants above.
        /// </summary>
        internal static readonly IEdmTerm Term = new EdmTerm(namespaceName, name, EdmPrimitiveTypeKind.Boolean);
        /// <summary>
        /// Holds the same text as the private namespace constant but is visible to the rest of the
        /// assembly.
        /// </summary>
        internal static readonly string NamespaceName = "Com.Zenranix";

        public IsAttributeAnnotation(IEdmStructuralProperty target, bool value)
        {
            this.Target = target;
            this.Value = new EdmBooleanConstant(value);
        }
        /// <summary>
        /// A null qualifier leaves the annotation unqualified.
        /// </summary>
        public string Qualifier => null;
        public IEdmVocabularyAnnotatable Target { get; }
        IEdmTerm IEdmVocabularyAnnotation.Term => Term;
        public IEdmExpression Value { get; }
        /// <summary>
        /// True only when the value is a true boolean constant; since the constructor always stores
        /// one, this equals the value passed in.
        /// </summary>
        public bool UsesDefault => Value is EdmBooleanConstant constant && constant.Value;
    }
}
