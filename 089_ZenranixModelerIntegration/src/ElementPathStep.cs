/*
 * One step of an element path, made of a required element QName and a type QName. Its storage form
 * is the element text alone when the type is empty, otherwise element^type. That text is computed
 * once in the constructor and used by Equals. FromStorage reverses the format for
 * ElementPath.FromStorage.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class ElementPathStep : IElementPathStep
    {
        private const char TYPE_SEPARATOR = '^';

        public QName QualifiedElementName { get; }

        public QName QualifiedTypeName { get; }

        private readonly string storedStorage;

        public ElementPathStep(QName qualifiedElementName, QName qualifiedTypeName)
        {
            Validate.ArgumentNotNull(qualifiedElementName, nameof(qualifiedElementName));
            QualifiedElementName = qualifiedElementName;
            QualifiedTypeName = qualifiedTypeName;

            // Cached once; both names are get-only, so the cached text stays consistent with them.
            storedStorage = ToStorage();
        }

        public ElementPathStep(QName qualifiedElementName) 
            : this(qualifiedElementName, QName.From("")) { }

        public ElementPathStep(IElementPathStep elementPathStep)
            : this(elementPathStep.QualifiedElementName, elementPathStep.QualifiedTypeName) { }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var other = obj as ElementPathStep;
            if (other == null)
                return false;

            return storedStorage == other.storedStorage;
        }

        public override int GetHashCode()
        {
            // Recomputes the same text that Equals compares, so equal steps give equal hashes.
            return ToStorage().GetHashCode();
        }

        [ToStorage]
        public string ToStorage()
        {
            return QualifiedTypeName.IsEmpty
                ? QualifiedElementName.ToStorage()
                : QualifiedElementName.ToStorage() + TYPE_SEPARATOR + QualifiedTypeName.ToStorage();
        }

        [FromStorage]
        public static IElementPathStep FromStorage(string storagePathStep)
        {
            // Exactly two parts means element and type, as in "a^b" giving element "a" and type
            // "b". With no separator, or with more than one as in "a^b^c", the whole text is kept
            // as the element name with an empty type.
            var split = storagePathStep.Split(TYPE_SEPARATOR);
            if (split.Length == 2)
            {
                return new ElementPathStep(QName.FromStorage(split.First()), QName.FromStorage(split.Last()));
            }
            return new ElementPathStep(QName.FromStorage(storagePathStep), QName.FromStorage(""));
        }
    }
}
