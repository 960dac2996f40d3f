using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Custom boolean annotation marking a structural property as an attribute; its term lives in
    /// the Com.Zenranix namespace, aliased as Zenranix in the model.
    /// </summary>
    internal class IsAttributeAnnotation : IEdmVocabularyAnnotation
    {
        /// <summary>
        /// Term is initialised from constants, so its value is fixed by the time any annotation
        /// instance reads it.
        /// </summary>
        internal static readonly IEdmTerm Term = new EdmTerm(namespaceName, name, EdmPrimitiveTypeKind.Boolean);
        internal static readonly string NamespaceName = namespaceName;

        private const string namespaceName = "Com.Zenranix";
        private const string name = "IsAttribute";

        public IsAttributeAnnotation(IEdmStructuralProperty target, bool value)
        {
            Target = target;
            Value = new EdmBooleanConstant(value);
        }

        /// <summary>
        /// Always unqualified, so one target holds at most one IsAttribute value.
        /// </summary>
        public string Qualifier => null;
        public IEdmVocabularyAnnotatable Target { get; }
        IEdmTerm IEdmVocabularyAnnotation.Term => Term;
        public IEdmExpression Value { get; }
    }
}
