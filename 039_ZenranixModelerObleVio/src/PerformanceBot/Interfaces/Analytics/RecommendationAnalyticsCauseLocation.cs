/*
 * Records where a performance recommendation comes from, for analytics: the object wrapped in a
 * DocumentLocation, the kind of location, and the IDs of its document and module. The constructor
 * is private, so the static factories are the only way to create one. Each factory sets the
 * location type, and all except ForDocumentObject also set the document type for their kind of
 * model element.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
    
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics
{
    public class RecommendationAnalyticsCauseLocation
    {
        private RecommendationAnalyticsCauseLocation(
            IDocumentObject causeLocation,
            RecommendationAnalyticsCauseLocationType causeLocationType,
            Guid documentId,
            RecommendationAnalyticsDocumentType documentType,
            Guid moduleId)
        {
            // The object is wrapped here, and CauseLocationId later reads the ID back through this
            // wrapper instead of storing it separately.
            CauseLocation = new DocumentLocation(causeLocation);
            CauseLocationType = causeLocationType;
            DocumentId = documentId;
            DocumentType = documentType;
            ModuleId = moduleId;
        }

        public static RecommendationAnalyticsCauseLocation ForAttribute(IAttr attribute)
        {
            return new RecommendationAnalyticsCauseLocation(
                attribute,
                RecommendationAnalyticsCauseLocationType.Attribute,
                attribute.GetDocument().ID,
                RecommendationAnalyticsDocumentType.DomainModel,
                attribute.GetModule().ID);
        }
        
        /// <summary>
        /// Used for objects that have no dedicated factory: the caller supplies the document type,
        /// such as Page, Rule or Nanoflow, while the location type is always DocumentObject.
        /// </summary>
        public static RecommendationAnalyticsCauseLocation ForDocumentObject(
            IDocumentObject documentObject,
            RecommendationAnalyticsDocumentType documentType)
        {
            return new RecommendationAnalyticsCauseLocation(
                documentObject,
                RecommendationAnalyticsCauseLocationType.DocumentObject,
                documentObject.GetDocument().ID,
                documentType,
                documentObject.GetModule().ID);
        }

        public static RecommendationAnalyticsCauseLocation ForEntity(IEntity entity)
        {
            return new RecommendationAnalyticsCauseLocation(
                entity,
                RecommendationAnalyticsCauseLocationType.Entity,
                entity.GetDocument().ID,
                RecommendationAnalyticsDocumentType.DomainModel,
                entity.GetModule().ID);
        }

        /// <summary>
        /// A microflow is itself the document, so its own ID is used as the document ID instead of
        /// calling GetDocument(), and the location type is Document rather than DocumentObject.
        /// </summary>
        public static RecommendationAnalyticsCauseLocation ForMicroflow(IMicroflow microflow)
        {
            return new RecommendationAnalyticsCauseLocation(
                microflow,
                RecommendationAnalyticsCauseLocationType.Document,
                microflow.ID,
                RecommendationAnalyticsDocumentType.Microflow,
                microflow.GetModule().ID);
        }

        public static RecommendationAnalyticsCauseLocation ForMicroflowObject(IMicroflowObject microflowObject)
        {
            return new RecommendationAnalyticsCauseLocation(
                microflowObject,
                RecommendationAnalyticsCauseLocationType.MicroflowObject,
                microflowObject.GetDocument().ID,
                RecommendationAnalyticsDocumentType.Microflow,
                microflowObject.GetModule().ID);
        }

        public DocumentLocation CauseLocation { get; }
        /// <summary>
        /// Computed on every read from the wrapped object, so it always follows whatever
        /// CauseLocation.Object reports.
        /// </summary>
        public Guid CauseLocationId => CauseLocation.Object.ID;
        public RecommendationAnalyticsCauseLocationType CauseLocationType { get; }
        public Guid DocumentId { get; }
        public RecommendationAnalyticsDocumentType DocumentType { get; }
        public Guid ModuleId { get; }
    }
}
