/*
 * Immutable key made of a document id, a module id and a document type. Equality and hashing both
 * cover all three values, so two instances built from the same values match as dictionary or set
 * keys.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    public class DocumentIdForAnalytics
    {
        public DocumentIdForAnalytics(Guid documentId, RecommendationAnalyticsDocumentType documentType, Guid moduleId)
        {
            DocumentId = documentId;
            DocumentType = documentType;
            ModuleId = moduleId;
        }

        public Guid DocumentId { get; }
        public Guid ModuleId { get; }
        public RecommendationAnalyticsDocumentType DocumentType { get; }

        /// <summary>
        /// Compares all three values. The argument must be non-null, which the public override
        /// checks before calling this.
        /// </summary>
        private bool Equals(DocumentIdForAnalytics other)
        {
            return DocumentId.Equals(other.DocumentId) && ModuleId == other.ModuleId && DocumentType == other.DocumentType;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires an exact runtime type match, so a subclass instance never equals a base
            // instance, even with equal values.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((DocumentIdForAnalytics)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-by-397 mixing wrap on overflow instead of throwing in
            // checked builds. The enum is folded in by its integer value.
            unchecked
            {
                var hashCode = DocumentId.GetHashCode();
                hashCode = (hashCode * 397) ^ ModuleId.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)DocumentType;
                return hashCode;
            }
        }

    }
}
