/*
 * Declares the edits made to a project model for business events. It covers finding service
 * documents, event entities and the module that holds a document, adding handler microflows and
 * consume activities, and removing documents. It also covers wiring application startup and
 * shutdown and replacing placeholder publish Java action calls. Nearly every member takes the
 * IModel being edited, and the members that rewrite calls or startup receive a list of
 * DocumentOperations.
 */
using System;
using System.Collections.Generic;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{
    public interface IModelGenerator
    {
        /// <summary>
        /// Qualified name of the placeholder publish Java action that GetDummyPublishJavaAction and
        /// the replacement members work with.
        /// </summary>
        String DummyPublishJavaActionQualifiedName { get; }

        IJavaAction GetDummyPublishJavaAction(IModel model);

        EntityType GetEntityTypeFromDummyJavaActionCall(IModel model, IJavaActionCallAction javaActionCall);

        IEnumerable<IBusinessEventService> GetAllServiceDocuments(IProject project);

        List<IDocument> GetAllBusinessEventsDocuments(IModel model);

        void RemoveDocumentsFromModel(IModel model, List<IDocument> documents, string transactionMessage);

        IMicroflow AddBusinessEventHandlerMicroflow(IModel model, IFolderBase folderBase, IEntity businessEventEntity, string microflowName);

        void SetupApplicationStartupAndShutdown(IModel model, List<DocumentOperations> documentOperations);

        /// <summary>
        /// The out flag reports whether any placeholder call was replaced, so callers learn the
        /// outcome without inspecting the model again.
        /// </summary>
        void ReplaceAllDummyPublishJavaActions(
            IModel model,
            List<DocumentOperations> documentOperations,
            out bool didReplaceAnyDummies
        );

        /// <summary>
        /// The eventMethod argument uses a type nested in ModelGenerator, so this interface depends
        /// on that class.
        /// </summary>
        IEnumerable<IEntity> GetAllBusinessEventsEntities(
            IModel model,
            ModelGenerator.BusinessEventMethod eventMethod
        );

        bool IsOfGeneralizationType(
            IModel model,
            IEntity entity,
            ModelGenerator.BusinessEventMethod eventMethod
        );

        void AssertBusinessEventsModule(IModel model);

        void AssertBusinessEventsModuleAndVersion(IModel model);

        IEntity FindBusinessEventEntity(
            IModel model,
            ModelGenerator.BusinessEventMethod eventMethod
        );

        /// <summary>
        /// Callers may omit stackDepth, which then starts at zero.
        /// </summary>
        IModule FindModuleForDocument(IAbstractUnit document, int stackDepth = 0);

        int CountMicroflowsPublishingBusinessEvent(IModel model, IServiceOperation operation);

        void UpgradeDummyJavaActionCall(IModel model, IJavaActionCallAction javaActionCall,
            List<DocumentOperations> documentOperations);

        IActionActivity CreateConsumeBusinessEventActivity(IModel model, String serviceName,
            IJavaAction javaAction, EventOperation subscribeEvent);
    }
}
