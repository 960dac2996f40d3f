/*
 * Identifies a named document inside a module by value. Two identifiers are equal when the other
 * is this type or derives from it and has an equal ParentId (compared with ==) and Name. The hash
 * combines the same two values, so equal identifiers hash alike.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.DomainModels
{
    public class RemoteEntitySourceDocumentIdentifier : NamedDocumentIdentifier<RemoteEntitySourceDocumentIdentifier, RemoteEntitySourceDocument>
    {
        protected RemoteEntitySourceDocumentIdentifier(ModuleIdentifier moduleIdentifier, string name)
            : base(moduleIdentifier, name)
        {
        }

        public override bool Equals(Object obj)
        {
            RemoteEntitySourceDocumentIdentifier other = obj as RemoteEntitySourceDocumentIdentifier;
            return other != null && other.ParentId == ParentId && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return HashUtil.Combine(ParentId.GetHashCode(), Name.GetHashCode());
        }
    }
}
