/*
 * Identifies a remote entity source document by its parent module and its name, with equality and
 * hashing based on those two values alone. Two identifiers compare equal when the other one is of
 * this generic type with the same type argument, whichever subclass created it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    public class RemoteEntitySourceDocumentIdentifier<TType> : NamedDocumentIdentifier<RemoteEntitySourceDocumentIdentifier<TType>, TType> where TType : class, INamedDocument, INamedObject
    {
        protected RemoteEntitySourceDocumentIdentifier(ModuleIdentifier moduleIdentifier, string name) : base(moduleIdentifier, name)
        {
        }

        /// <summary>
        /// Names are compared with case-sensitive string equality, so a renamed document gets an
        /// unequal identifier.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is RemoteEntitySourceDocumentIdentifier<TType> documentIdentifier &&
                   documentIdentifier.ParentId == ParentId &&
                   documentIdentifier.Name == Name;
        }

        /// <summary>
        /// Hashes the same two values that Equals compares, so equal identifiers produce equal hash
        /// codes.
        /// </summary>
        public override int GetHashCode()
        {
            return HashUtil.Combine(ParentId.GetHashCode(),
                                    Name.GetHashCode());
        }
    }
}
