/*
 * Describes, for analytics, where the cause of a recommendation lies. It records the element
 * wrapped as a DocumentLocation, what kind of element it is, and the IDs of its document and
 * module along with the document type. Instances come only from the static factories. Each factory
 * fixes the kind and document type for one family of elements and reads the IDs from the element
 * through GetDocument and GetModule.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics
{
    /// <summary>
    /// The element a recommendation is about, with the document, document type and module it lies
    /// in, as sent with analytics events.
    /// </summary>
    public class RecommendationAnalyticsCauseLocation
    {
        /// <summary>
        /// The element is wrapped once here, and CauseLocationId later reads its ID back through
        /// that wrapper.
        /// </summary>
        private RecommendationAnalyticsCauseLocation(
            IDocumentObject causeLocation,
            RecommendationAnalyticsCauseLocationType causeLocationType,
            Guid documentId,
            RecommendationAnalyticsDocumentType documentType,
            Guid moduleId)
        {
            CauseLocation = new DocumentLocation(causeLocation);
            CauseLocationType = causeLocationType;
            DocumentId = documentId;
            DocumentType = documentType;
            ModuleId = moduleId;
        }

        /// <summary>
        /// Attributes, access rules and entities always report a DomainModel document.
        /// </summary>
        public static RecommendationAnalyticsCauseLocation ForAttribute(IAttr attribute) =>
            new RecommendationAnalyticsCauseLocation(attribute, RecommendationAnalyticsCauseLocationType.Attribute,
                attribute.GetDocument().ID, RecommendationAnalyticsDocumentType.DomainModel, attribute.GetModule().ID);

        public static RecommendationAnalyticsCauseLocation ForAccessRule(AccessRule accessRule) =>
            new RecommendationAnalyticsCauseLocation(accessRule, RecommendationAnalyticsCauseLocationType.AccessRule,
                accessRule.GetDocument().ID, RecommendationAnalyticsDocumentType.DomainModel, accessRule.GetModule().ID);

        /// <summary>
        /// This is the only factory where the caller chooses the document type, so it is the only
        /// way to report Page or Rule.
        /// </summary>
        public static RecommendationAnalyticsCauseLocation ForDocumentObject(IDocumentObject documentObject, RecommendationAnalyticsDocumentType documentType) =>
            new RecommendationAnalyticsCauseLocation(documentObject, RecommendationAnalyticsCauseLocationType.DocumentObject,
                documentObject.GetDocument().ID, documentType, documentObject.GetModule().ID);

        public static RecommendationAnalyticsCauseLocation ForEntity(IEntity entity) =>
            new RecommendationAnalyticsCauseLocation(entity, RecommendationAnalyticsCauseLocationType.Entity,
                entity.GetDocument().ID, RecommendationAnalyticsDocumentType.DomainModel, entity.GetModule().ID);

        /// <summary>
        /// For an entity.
        /// </summary>
        public static RecommendationAnalyticsCauseLocation For(IEntity entity) => ForEntity(entity);

        /// <summary>
        /// A microflow is itself the document, so its own ID is used as the document ID instead of
        /// the result of GetDocument.
        /// </summary>
        public static RecommendationAnalyticsCauseLocation ForMicroflow(IMicroflow microflow) =>
            new RecommendationAnalyticsCauseLocation(microflow, RecommendationAnalyticsCauseLocationType.Document,
                microflow.ID, RecommendationAnalyticsDocumentType.Microflow, microflow.GetModule().ID);

        /// <summary>
        /// Objects inside a microflow report the microflow document that contains them.
        /// </summary>
        public static RecommendationAnalyticsCauseLocation ForMicroflowObject(IMicroflowObject microflowObject) =>
            new RecommendationAnalyticsCauseLocation(microflowObject, RecommendationAnalyticsCauseLocationType.MicroflowObject,
                microflowObject.GetDocument().ID, RecommendationAnalyticsDocumentType.Microflow, microflowObject.GetModule().ID);

        public DocumentLocation CauseLocation { get; }
        /// <summary>
        /// The ID is read through the wrapped object on every access rather than stored.
        /// </summary>
        public Guid CauseLocationId => CauseLocation.Object.ID;
        public RecommendationAnalyticsCauseLocationType CauseLocationType { get; }
        public Guid DocumentId { get; }
        public RecommendationAnalyticsDocumentType DocumentType { get; }
        public Guid ModuleId { get; }
    }

    /// <summary>
    /// Each kind is set by its matching factory, and Document comes only from ForMicroflow.
    /// </summary>
    public enum RecommendationAnalyticsCauseLocationType
    {
        Attribute,
        AccessRule,
        Document,
        DocumentObject,
        Entity,
        MicroflowObject
    }

    public enum RecommendationAnalyticsDocumentType
    {
        DomainModel,
        Microflow,
        Page,
        Rule
    }

    /// <summary>
    /// Where the user opened a recommendation or went to its cause from.
    /// </summary>
    public enum RecommendationAnalyticsSource
    {
        ToolWindow,
        Editor,
        Notification
    }
}
