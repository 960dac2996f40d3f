/*
 * Immutable key naming an analytics document by document id, module id and document type, with
 * value equality so equal triples compare and hash alike as a dictionary or set key.
 */
using System;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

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

	private bool Equals(DocumentIdForAnalytics other)
	{
		return DocumentId.Equals(other.DocumentId) && ModuleId == other.ModuleId && DocumentType == other.DocumentType;
	}

	public override bool Equals(object obj)
	{
		if (obj is null)
		{
			return false;
		}

		if (ReferenceEquals(this, obj))
		{
			return true;
		}

		// Exact type match, so a derived instance never equals a base one even with the same three
		// values.
		if (obj.GetType() != GetType())
		{
			return false;
		}

		return Equals((DocumentIdForAnalytics)obj);
	}

	public override int GetHashCode()
	{
		unchecked
		{
			// Multiplying by 397 before each XOR keeps field order significant; unchecked lets
			// overflow wrap.
			int hashCode = DocumentId.GetHashCode();
			hashCode = (hashCode * 397) ^ ModuleId.GetHashCode();
			hashCode = (hashCode * 397) ^ (int)DocumentType;
			return hashCode;
		}
	}
}
