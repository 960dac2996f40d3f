/*
 * Records one use of an identifier or a path from a document object, with derived values such as
 * the owning document, the property name, a description and the identifier lists computed on first
 * read and cached. The path constructor fills the identifier lists up front, while the identifier
 * constructor leaves them to be built lazily from Identifier. The fluent setters change flags and
 * return the same instance for chaining. Equality and hashing rest on document, origin and
 * property name only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class Usage : IEquatable<Usage>
    {
        private IList<IIdentifier> identifiers;
        private IList<IIdentifier> topLevelIdentifiers;
        private string propertyName;
        private IDocument document;
        private readonly Func<string> getPropertyName;
        private IDocumentObject focusableOrigin;
        private string description;

        public IDocumentObject Origin { get; }
        public IIdentifier Identifier { get; }

        public string Description
        {
            get
            {
                // Computed on first read and kept in the field; a null result is not cached, so it
                // would be computed again on the next read.
                return description ?? (description = Zenranix.Modeler.Utility.Description.TypeAndName(Identifier, false, true));
            }
        }

        public bool IsPublicUse { get; private set; }
        public IList<IIdentifier> Identifiers => identifiers ?? (identifiers = Identifier.GetAllIdentifiers().ToList());
        public IList<IIdentifier> TopLevelIdentifiers => topLevelIdentifiers ?? (topLevelIdentifiers = Identifier.Singleton().ToList());
        /// <summary>
        /// TopLevelIdentifiers under the name the older callers use.
        /// </summary>
        public IList<IIdentifier> ToplevelIdentifiers => TopLevelIdentifiers;
        public bool IsRelevantToUser { get; private set; } = true;
        /// <summary>
        /// The supplied delegate runs only when this is first read, and again only if it returned
        /// null.
        /// </summary>
        public string PropertyName => propertyName ?? (propertyName = getPropertyName());
        public IDocument Document => document ?? (document = Origin.GetDocument());
        public IDocumentObject FocusableOrigin => focusableOrigin ?? (focusableOrigin = DocumentObjectUtil.GetSelectableElement(Origin));

        public Usage([NotNull]IDocumentObject origin, IIdentifier identifier, [NotNull]Func<string> getPropertyName)
        {
            this.Origin = origin;
            this.Identifier = identifier;
            this.getPropertyName = getPropertyName;
        }

        /// <summary>
        /// A usage through a path: the identifiers are those of all steps with their ancestors, the
        /// top-level identifiers the steps themselves.
        /// </summary>
        public Usage([NotNull]IDocumentObject origin, [NotNull]Zenranix.Modeler.DomainModels.Paths.IPath path, [NotNull]Func<string> getPropertyName)
        {
            this.Origin = origin;
            this.Path = path;
            this.getPropertyName = getPropertyName;
            // Each path step expands to itself and its ancestors; setting both backing fields here
            // means the lazy getters never read Identifier, which stays null for path usages.
            identifiers = path.Identifiers.SelectMany(id => id.GetAllIdentifiers()).ToList();
            topLevelIdentifiers = path.Identifiers.ToList();
        }

        public Zenranix.Modeler.DomainModels.Paths.IPath Path { get; }
        
        public Usage RelevantToUser(bool isRelevantToUser)
        {
            IsRelevantToUser = isRelevantToUser;
            return this;
        }

        /// <summary>
        /// Can only raise IsPublicUse, never clear it; usages built from a path have no Identifier
        /// and ignore the flag.
        /// </summary>
        public Usage NeedsModuleRoles(bool needsModuleRoles)
        {
            if (Identifier != null)
            {
                if (needsModuleRoles)
                {
                    IsPublicUse = true;
                }
            }
            return this;
        }

        private string DebuggerDisplay => "Document = " + Document.DebuggerDisplay + ", Identifier = " + Identifier.DebuggerDisplay;

        public bool Equals(Usage other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

            // Identifier is not compared, so usages of different identifiers from the same origin
            // and property are equal; the static Equals copes with null names.
            return Document == other.Document && Origin == other.Origin && Equals(PropertyName, other.PropertyName);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // Exact type match keeps a subclass instance from equalling a base one.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Usage)obj);
        }
        
        public override int GetHashCode()
        {
            // Uses the same three values as Equals so equal usages hash alike; reading Document
            // and PropertyName here triggers their lazy computation.
            return HashCode.Combine(Document.GetHashCode(), Origin.GetHashCode(), PropertyName.GetHashCode());
        }
    }
}
