/*
 * Generates and edits model elements for business events. It creates handler microflows, wires a
 * startup microflow (which subscribes to consumed events) and a shutdown microflow into the
 * runtime settings, and retargets placeholder publish Java action calls to the real publish
 * action. Callers supply DocumentOperations lists, and the parsed contract in each one gives the
 * service name, channel and event names. Most lookups resolve qualified names in the
 * BusinessEvents module after asserting that the module exists, and they throw when a required
 * Java action or entity is missing. Static helpers walk modules and folders recursively to find
 * documents and to build names that do not collide with existing ones.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.CodeActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Model.Settings;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using IModel = Zenranix.StudioPro.ExtensionsAPI.Model.IModel;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension;

/// <summary>
/// Exported for composition as IModelGenerator. The importing constructor injects the three
/// services, which the instance methods use through the primary constructor parameters.
/// </summary>
[Export(typeof(IModelGenerator))]
[method: ImportingConstructor]
// ReSharper disable once UnusedType.Global
public class ModelGenerator(IMicroflowService microflowService, IMicroflowExpressionService microflowExpressionService, IParser parser)
    : IModelGenerator
{
    /// <summary>
    /// Creates a void microflow in the given folder with a single parameter named after the entity
    /// and typed as an object of its qualified name. For example, an entity Order in module Sales
    /// gives a parameter "Order" of object type "Sales.Order". No transaction is opened here.
    /// </summary>
    public IMicroflow AddBusinessEventHandlerMicroflow(IModel model, IFolderBase folderBase,
        IEntity businessEventEntity, string microflowName)
    {
        var entityDataType = DataType.Object(businessEventEntity.QualifiedName);

        var voidDataType = DataType.Void;
        return AddAndInitializeMicroflow(model, folderBase, microflowName, voidDataType,
            (businessEventEntity.Name, entityDataType));
    }

    public static bool IsOfGeneralizationType(IEntity entity, IEntity generalizationEntity)
    {
        // The as cast yields null when the entity's Generalization is not an IGeneralization, and
        // the method then returns false. Only the direct parent is compared, so an entity that
        // inherits through an intermediate entity also returns false.
        var generalization = entity.Generalization as IGeneralization;
        return generalization != null && generalization.Generalization.Equals(generalizationEntity.QualifiedName);
    }

    public bool IsOfGeneralizationType(IModel model, IEntity entity, BusinessEventMethod eventMethod)
    {
        // Resolving the base entity first means this throws when the BusinessEvents module or the
        // base entity is missing.
        var businessEventEntity = FindBusinessEventEntity(model, eventMethod);
        return IsOfGeneralizationType(entity, businessEventEntity);
    }

    public IEnumerable<IEntity> GetAllBusinessEventsEntities(IModel model, BusinessEventMethod eventMethod)
    {
        var generalizationEntity = FindBusinessEventEntity(model, eventMethod);

        // Modules from the app store and the module named BusinessEvents are skipped. The result
        // contains only direct specializations of the base entity, and the result selector passes
        // each entity through unchanged.
        return model.Root.GetModules()
            .Where(module => module.FromAppStore == false && module.Name != "BusinessEvents")
            .SelectMany(module => module.DomainModel.GetEntities().Where(e => IsOfGeneralizationType(e, generalizationEntity)),
                (module, entity) => entity);
    }

    public void SetupApplicationStartupAndShutdown(IModel model, List<DocumentOperations> documentOperations)
    {
        // If any step below throws, Commit is never reached and the using declaration disposes the
        // transaction without committing it.
        using var transaction = model.StartTransaction("Add startup and shutdown business events actions.");

        // The shutdown setup runs first and throws when BSd_ShutdownSubscribers is absent, so the
        // startup microflow is never created in that case.
        SetupBusinessEventsShutdownMicroflow(model);

        var startupMicroflow = SetupBusinessEventsStartupMicroflow(model);
        AddStartupBusinessEventsJavaActionCall(model, startupMicroflow);
        foreach (var step in documentOperations)
        {
            AddSubscribeBusinessEventJavaActionCall(model, startupMicroflow, step);
        }

        transaction.Commit();
    }

    private void AddSubscribeBusinessEventJavaActionCall(IModel model,
        IMicroflow containingMicroflow, DocumentOperations documentOperations)
    {
        // A contract without subscribe operations returns before the module check, so
        // ConsumeBusinessEvent is not looked up for it.
        if (!documentOperations.SubscribeOperations.Any())
            return;

        AssertBusinessEventsModule(model);
        var javaAction = model.ToQualifiedName<IJavaAction>("BusinessEvents.ConsumeBusinessEvent").Resolve();
        if (javaAction == null)
        {
            throw new BusinessEventsJavaActionException("Could not find Java Action: ConsumeBusinessEvent");
        }

        foreach (var operation in documentOperations.SubscribeOperations)
        {
            // An operation whose handler microflow no longer resolves is skipped. It gets no
            // subscription call and no error is raised.
            if (operation.Implementation.Microflow.Resolve() == null)
            {
                continue;
            }

            var activity = CreateConsumeBusinessEventActivity(model, documentOperations.ContractFromDocument.ServiceName, javaAction, operation);
            // A failed insert aborts the whole setup. The exception leaves
            // SetupApplicationStartupAndShutdown before its transaction is committed.
            if (!microflowService.TryInsertAfterStart(containingMicroflow, activity))
            {
                throw new Exception($"Generating JavaAction in {containingMicroflow} microflow failed.");
            }
        }
    }

    /// <summary>
    /// Builds an activity that is not yet placed in any microflow. ServiceName and Channel are
    /// mapped only when the Java action declares them. EventName, EventHandler and
    /// SubscribeFromBeginning are always mapped, so a Java action without any one of them makes
    /// AddJavaActionParameterMapping throw. String values become quoted expression literals, so a
    /// service "Orders" becomes the expression 'Orders'.
    /// </summary>
    public IActionActivity CreateConsumeBusinessEventActivity(
        IModel model,
        string serviceName,
        IJavaAction javaAction,
        EventOperation subscribeEvent)
    {
        var channel = subscribeEvent.Model.Channel;
        var actionActivity = model.Create<IActionActivity>();
        var action = model.Create<IJavaActionCallAction>();
        // The Java action's return value is not stored in a variable.
        action.UseReturnVariable = false;
        action.JavaAction = javaAction.QualifiedName;

        if (javaAction.GetActionParameters().FirstOrDefault(i => i.QualifiedName.Name == "ServiceName") != null)
        {
            AddJavaActionParameterMapping<IBasicCodeActionParameterValue>("ServiceName", javaAction, model, action, (value) => { value.Argument = microflowExpressionService.CreateFromString("'" + serviceName + "'"); });
        }

        if (javaAction.GetActionParameters().FirstOrDefault(i => i.QualifiedName.Name == "Channel") != null)
        {
            AddJavaActionParameterMapping<IBasicCodeActionParameterValue>("Channel", javaAction, model, action, (value) => { value.Argument = microflowExpressionService.CreateFromString("'" + channel + "'"); });
        }

        AddJavaActionParameterMapping<IBasicCodeActionParameterValue>("EventName", javaAction, model, action, (value) => { value.Argument = microflowExpressionService.CreateFromString("'" + subscribeEvent.Model.EventName + "'"); });
        // The handler is mapped as a microflow reference rather than as an expression.
        AddJavaActionParameterMapping<IMicroflowParameterValue>("EventHandler", javaAction, model, action, (value) => { value.Microflow = subscribeEvent.Implementation.Microflow; });
        // New subscriptions are always created with SubscribeFromBeginning set to false.
        AddJavaActionParameterMapping<IBasicCodeActionParameterValue>("SubscribeFromBeginning", javaAction, model, action, (value) => { value.Argument = microflowExpressionService.CreateFromString("false"); });

        actionActivity.Action = action;
        actionActivity.Caption = "Subscribe to business event";
        return actionActivity;
    }

    /// <summary>
    /// Unlike the consume action, a missing StartupBusinessEvents action is tolerated: the method
    /// returns without changing the microflow.
    /// </summary>
    private void AddStartupBusinessEventsJavaActionCall(IModel model,
        IMicroflow containingMicroflow)
    {
        AssertBusinessEventsModule(model);
        var javaAction = model.ToQualifiedName<IJavaAction>("BusinessEvents.StartupBusinessEvents").Resolve();
        if (javaAction == null)
            return;

        var actionActivity = model.Create<IActionActivity>();
        var action = model.Create<IJavaActionCallAction>();
        action.JavaAction = javaAction.QualifiedName;

        actionActivity.Action = action;
        if (!microflowService.TryInsertAfterStart(containingMicroflow, actionActivity))
        {
            throw new Exception($"Generating JavaAction in {containingMicroflow} microflow failed.");
        }
    }

    private static IRuntimeSettings GetRuntimeSettings(IModel model)
    {
        // Single throws unless there is exactly one project settings document and exactly one
        // runtime settings part in it.
        return model.Root.GetProjectDocuments().OfType<IProjectSettings>().Single().GetSettingsParts().OfType<IRuntimeSettings>().Single();
    }

    /// <summary>
    /// Walks the publish operations of every contract in list order and returns the first one whose
    /// implementing entity's full name equals the given name, paired with its contract.
    /// </summary>
    public (EventOperation?, DefinitionModel?) FindContractWithPublishOperationForEntity(
        List<DocumentOperations> documentOperations, IQualifiedName<IEntity> entityName)
    {
        var contractModelTuple = documentOperations.SelectMany(i =>
            i.PublishOperations
                .Select(publishOperation => (publishOperation, i.ContractFromDocument))).FirstOrDefault(i =>
            i.publishOperation.Implementation.Entity.FullName == entityName.FullName);

        var publishOperation = contractModelTuple.publishOperation;
        var abstractionModel = contractModelTuple.ContractFromDocument;

        // When nothing matches, FirstOrDefault yields the default tuple with both items null, and
        // that case is reported as a missing published service document.
        if (publishOperation == null && abstractionModel == null)
        {
            throw new Exception("No published service document found for entity [" + entityName.FullName + "]");
        }

        return contractModelTuple;
    }

    /// <summary>
    /// Retargets a placeholder call to BusinessEvents.PublishBusinessEvent. It returns without
    /// changes when the BusinessEvent argument has no entity type. The contract lookup and the Java
    /// action lookup run before the transaction starts, so their exceptions leave nothing to roll
    /// back.
    /// </summary>
    public void UpgradeDummyJavaActionCall(IModel model, IJavaActionCallAction javaActionCall, List<DocumentOperations> documentOperations)
    {
        var entityType = GetEntityTypeFromDummyJavaActionCall(model, javaActionCall);
        if (entityType == null)
        {
            return;
        }

        var (eventOperation, abstractContract) = FindContractWithPublishOperationForEntity(documentOperations, entityType.EntityName);
        AssertBusinessEventsModule(model);
        var publishEventJavaAction = model.ToQualifiedName<IJavaAction>("BusinessEvents.PublishBusinessEvent").Resolve();
        if (publishEventJavaAction == null)
        {
            throw new BusinessEventsModuleException("Could not find Java Action: PublishBusinessEvent");
        }
        using var transaction = model.StartTransaction("java action");
        // The name and value of every current mapping are captured before retargeting, because the
        // loop below removes all mappings.
        var existingValues = javaActionCall.GetParameterMappings().Select(i => (i.Parameter.Name, i.ParameterValue)).ToList();
        javaActionCall.JavaAction = publishEventJavaAction.QualifiedName;
        // ToList takes a snapshot so that removing mappings does not change the collection being
        // enumerated.
        foreach (var mapping in javaActionCall.GetParameterMappings().ToList())
        {
            javaActionCall.RemoveParameterMapping(mapping);
        }
        foreach (var valueTuple in existingValues)
        {
            // A null setter creates the mapping without a value, and the copied old value is then
            // assigned directly. Every old parameter name must exist on PublishBusinessEvent, or
            // the helper throws inside the transaction.
            AddJavaActionParameterMapping<ICodeActionParameterValue>(valueTuple.Name, publishEventJavaAction, model, javaActionCall, null).ParameterValue = model.Copy(valueTuple.ParameterValue);
        }
        if (publishEventJavaAction.GetActionParameters().FirstOrDefault(i => i.QualifiedName.Name == "Source") != null)
        {
            // The string takes the form "/<app name>/<service name>/" before whitespace is
            // handled. An app "My App" with service "Orders" starts as "/My App/Orders/".
            var source = Utils.ReplaceWhitespacesWithUnderscores($"/{model.Root.Name}/{abstractContract.ServiceName}/");
            AddJavaActionParameterMapping<IBasicCodeActionParameterValue>("Source", publishEventJavaAction, model, javaActionCall, (value) => { value.Argument = microflowExpressionService.CreateFromString("'" + source + "'"); });
        }

        if (publishEventJavaAction.GetActionParameters().FirstOrDefault(i => i.QualifiedName.Name == "ServiceName") != null)
        {
            AddJavaActionParameterMapping<IBasicCodeActionParameterValue>("ServiceName", publishEventJavaAction, model, javaActionCall, (value) => { value.Argument = microflowExpressionService.CreateFromString("'" + abstractContract.ServiceName + "'"); });
        }

        if (publishEventJavaAction.GetActionParameters().FirstOrDefault(i => i.QualifiedName.Name == "Channel") != null)
        {
            AddJavaActionParameterMapping<IBasicCodeActionParameterValue>("Channel", publishEventJavaAction, model, javaActionCall, (value) => { value.Argument = microflowExpressionService.CreateFromString("'" + eventOperation.Model.Channel + "'"); });
        }

        // EventName is always mapped, and its value comes from the matched publish operation
        // rather than from the placeholder's arguments.
        AddJavaActionParameterMapping<IBasicCodeActionParameterValue>("EventName", publishEventJavaAction, model, javaActionCall, (value) => { value.Argument = microflowExpressionService.CreateFromString("'" + eventOperation.Model.EventName + "'"); });
        transaction.Commit();
    }

    /// <summary>
    /// Reads the argument mapped to the parameter named BusinessEvent and asks the expression
    /// service for its computed type. It returns null when that mapping, its argument or its type
    /// is missing, or when the type is not an entity type.
    /// </summary>
    public EntityType GetEntityTypeFromDummyJavaActionCall(IModel model, IJavaActionCallAction javaActionCall)
    {
        var businessEventParameterValue = javaActionCall.GetParameterMappings().FirstOrDefault(i => i.Parameter?.Name == "BusinessEvent")?.ParameterValue as IBasicCodeActionParameterValue;
        if (businessEventParameterValue != null &&
            businessEventParameterValue.Argument != null &&
            microflowExpressionService.TryGetComputedType(model, businessEventParameterValue.Argument, out var computedType) &&
            computedType is EntityType castedEntityType)
        {
            return castedEntityType;
        }

        return null;
    }


    /// <summary>
    /// The query is lazy and compares full qualified names. An exception while reading an
    /// activity's action or names counts as no match instead of stopping the search.
    /// </summary>
    private IEnumerable<IJavaActionCallAction> FindDummyPublishJavaActionInMicroflow(IMicroflow microflow, IJavaAction dummyJavaAction)
    {
        return microflowService.GetAllMicroflowActivities(microflow)
            .OfType<IActionActivity>()
            .Where(i =>
            {
                try
                {
                    return i.Action is IJavaActionCallAction javaActionCall && javaActionCall.JavaAction?.FullName == dummyJavaAction.QualifiedName?.FullName;
                }
                catch
                {
                    return false;
                }
            }).Select(i => (IJavaActionCallAction)i.Action);
    }

    private void ReplaceDummyPublishJavaActionInMicroflow(IModel model, IMicroflow microflow, IJavaAction dummyJavaAction,
        List<DocumentOperations> documentOperations, out bool didReplaceAnyDummiesInMicroflow)
    {
        // ToList materializes the matches before the upgrades change them. Once an action is
        // retargeted it no longer points at the placeholder, so enumerating the lazy query again
        // would not find it.
        var callActions = FindDummyPublishJavaActionInMicroflow(microflow, dummyJavaAction).ToList();
        foreach (var actionActivity in callActions)
        {
            UpgradeDummyJavaActionCall(model, actionActivity, documentOperations);
        }
        // This is true when at least one placeholder call was found, including calls that
        // UpgradeDummyJavaActionCall left unchanged because their argument had no entity type.
        didReplaceAnyDummiesInMicroflow = callActions.Any();
    }


    /// <summary>
    /// Placeholder action called from user microflows. ReplaceAllDummyPublishJavaActions retargets
    /// these calls to BusinessEvents.PublishBusinessEvent.
    /// </summary>
    public string DummyPublishJavaActionQualifiedName => "BusinessEvents.PublishBusinessEvent_V2";

    public IJavaAction GetDummyPublishJavaAction(IModel model)
    {
        AssertBusinessEventsModule(model);
        var dummyJavaAction = model.ToQualifiedName<IJavaAction>(DummyPublishJavaActionQualifiedName).Resolve();
        if (dummyJavaAction == null)
        {
            throw new BusinessEventsModuleException(DummyPublishJavaActionQualifiedName + " Java action not found");
        }
        return dummyJavaAction;
    }

    /// <summary>
    /// Excluded microflows are skipped. Each upgrade commits its own transaction, so an exception
    /// part way through leaves earlier microflows already changed.
    /// </summary>
    public void ReplaceAllDummyPublishJavaActions(IModel model, List<DocumentOperations> documentOperations, out bool didReplaceAnyDummies)
    {
        var project = model.Root;

        didReplaceAnyDummies = false;
        var dummyJavaAction = GetDummyPublishJavaAction(model);
        foreach (var microflow in GetAllDocumentsOfType<IMicroflow>(project).Where(i => !i.Excluded))
        {
            ReplaceDummyPublishJavaActionInMicroflow(model, microflow, dummyJavaAction,
                documentOperations, out var microflowContainsDummies);
            if (microflowContainsDummies)
            {
                didReplaceAnyDummies = true;
            }
        }
    }

    private IMicroflow SetupBusinessEventsStartupMicroflow(IModel model)
    {
        // The name is searched in every module, not only in BusinessEvents. When nothing is found,
        // a Boolean-returning microflow without parameters is created in the BusinessEvents
        // module.
        var microflow = FindMicroflowByName(model, "ASu_BusinessEvents");
        if (microflow is null)
        {
            microflow = AddAndInitializeMicroflow(model, model.ToQualifiedName<IModule>("BusinessEvents").Resolve(),
                "ASu_BusinessEvents", DataType.Boolean);
        }

        var runtimeSettings = GetRuntimeSettings(model);
        // The microflow is either set as the after-startup microflow or called from the one
        // already configured.
        runtimeSettings.AfterStartupMicroflow =
            MergeOrReturnMicroflow(model, runtimeSettings.AfterStartupMicroflow, microflow);
        return microflow;
    }

    private void SetupBusinessEventsShutdownMicroflow(IModel model)
    {
        // Unlike the startup microflow, this one is never created here, because it must already be
        // present.
        var microflow = FindMicroflowByName(model, "BSd_ShutdownSubscribers");
        if (microflow is null)
        {
            throw new InvalidOperationException(
                "Could not find microflow with name BSd_ShutdownSubscribers, expected to be present in the BusinessEvents module.");
        }

        var runtimeSettings = GetRuntimeSettings(model);
        runtimeSettings.BeforeShutdownMicroflow =
            MergeOrReturnMicroflow(model, runtimeSettings.BeforeShutdownMicroflow, microflow);
    }

    private static IMicroflow FindMicroflowByName(IModel model, string name)
    {
        // The name is tried as "<module>.<name>" for each module in module order. The first module
        // that resolves wins, which may not be BusinessEvents.
        return model.Root.GetModules().Select(m => model.ToQualifiedName<IMicroflow>(m.Name + "." + name).Resolve())
            .FirstOrDefault(d => d != null);
    }

    /// <summary>
    /// With no configured microflow, the new one becomes the setting. With a different one
    /// configured, a call to the new microflow is added to the existing one and the existing
    /// setting is kept. For example, if after-startup is already Main.ASu_App, it stays, and
    /// ASu_App gains a call to ASu_BusinessEvents.
    /// </summary>
    private IQualifiedName<IMicroflow> MergeOrReturnMicroflow(IModel model,
        IQualifiedName<IMicroflow> currentMicroflow, IMicroflow microflowToCall)
    {
        if (currentMicroflow is null)
        {
            return microflowToCall.QualifiedName;
        }

        if (currentMicroflow.Resolve() != microflowToCall)
        {
            AddMicroflowCallIfNotExists(model, currentMicroflow.Resolve(), microflowToCall);
        }

        return currentMicroflow;
    }

    /// <summary>
    /// Running this more than once adds only one call, because an existing call to the same
    /// microflow is found first and the method returns.
    /// </summary>
    private void AddMicroflowCallIfNotExists(IModel model, IMicroflow containingMicroflow, IMicroflow microflowToCall)
    {
        var microflowCall = FindMicroflowCallAction(containingMicroflow, microflowToCall.QualifiedName);
        if (microflowCall != null)
            return;

        var callMicroflow = model.Create<IMicroflowCall>();
        callMicroflow.Microflow = microflowToCall.QualifiedName;
        var action = model.Create<IMicroflowCallAction>();
        action.MicroflowCall = callMicroflow;
        action.UseReturnVariable = false;
        var callStartupMicroflow = model.Create<IActionActivity>();
        callStartupMicroflow.Action = action;

        microflowService.TryInsertAfterStart(containingMicroflow, callStartupMicroflow);
    }

    private IActivity FindMicroflowCallAction(IMicroflow containingMicroflow,
        IQualifiedName<IMicroflow> microflowToCall)
    {
        // Qualified names are compared with Equals. A call whose microflow reference is null
        // counts as no match.
        return microflowService.GetAllMicroflowActivities(containingMicroflow).OfType<IActionActivity>()
            .FirstOrDefault(a =>
                a.Action is IMicroflowCallAction action &&
                (action.MicroflowCall.Microflow?.Equals(microflowToCall) ?? false));
    }

    /// <summary>
    /// Finds the business event entity based on the specified event method.
    /// </summary>
    /// <param name="model">The Zenranix model.</param>
    /// <param name="eventMethod">The business event method (Consume or Publish).</param>
    /// <returns>The entity found.</returns>
    public IEntity FindBusinessEventEntity(IModel model, BusinessEventMethod eventMethod)
    {
        // Consume maps to ConsumedBusinessEvent. Publish, and any other value, maps to
        // PublishedBusinessEvent.
        var generalizationName = eventMethod == BusinessEventMethod.Consume
            ? "ConsumedBusinessEvent"
            : "PublishedBusinessEvent";
        AssertBusinessEventsModule(model);
        var businessEventEntity = model.ToQualifiedName<IEntity>("BusinessEvents." + generalizationName).Resolve();
        if (businessEventEntity == null)
        {
            throw new BusinessEventsModuleException("Generalization [" + generalizationName +
                                                    "] entity could not be found in business events module");
        }

        return businessEventEntity;
    }

    /// <summary>
    /// Adds and initializes a microflow with the specified name, return type, and parameters.
    /// </summary>
    /// <param name="model">The Zenranix model where the microflow will be added.</param>
    /// <param name="folderBase">The folder base where the microflow will be stored.</param>
    /// <param name="name">The name of the microflow.</param>
    /// <param name="returnType">The return type of the microflow.</param>
    /// <param name="parameters">The parameters for the microflow.</param>
    /// <returns>The newly created and initialized microflow.</returns>
    private IMicroflow AddAndInitializeMicroflow(IModel model, IFolderBase folderBase, string name,
        DataType returnType, params (string name, DataType dataType)[] parameters)
    {
        // The document is added to the folder before its return type is set and the microflow
        // service initializes it with the parameter tuples.
        var microflow = model.Create<IMicroflow>();
        microflow.Name = name;
        folderBase.AddDocument(microflow);
        microflow.ReturnType = returnType;
        microflowService.Initialize(microflow, parameters);
        return microflow;
    }

    public static T GetDocumentOfTypeRecursive<T>(IFolderBase folderBase, string documentName)
        where T : class, IDocument
    {
        // Searches depth-first. A folder's own documents are checked before its subfolders, which
        // are searched in order, and the first non-null result wins. Null means nothing matched
        // anywhere below.
        var foundInFolder = folderBase.GetDocuments().OfType<T>().FirstOrDefault(d => d.Name == documentName);
        return foundInFolder ?? folderBase.GetFolders().Select(folder => GetDocumentOfTypeRecursive<T>(folder, documentName)).FirstOrDefault(d => d != null);
    }

    public static T GetDocumentOfTypeRecursive<T>(IProject project, string documentName)
        where T : class, IDocument
    {
        // Modules are tried in order, so when several modules contain a match, the one from the
        // first module is returned.
        foreach (var module in project.GetModules())
        {
            var document = GetDocumentOfTypeRecursive<T>(module, documentName);
            if (document != null)
            {
                return document;
            }
        }

        return null;
    }

    public void RemoveDocumentsFromModel(IModel model, List<IDocument> documents, string transactionMessage)
    {
        Assert.IsNotNull(model, nameof(model));
        Assert.IsNotNull(documents, nameof(documents));
        Assert.IsNotNull(transactionMessage, nameof(transactionMessage));
        using var transaction = model.StartTransaction(transactionMessage);
        // Each container is cast directly to IFolderBase. A container of another type throws
        // InvalidCastException, and the transaction is then not committed.
        foreach (var document in documents)
        {
            ((IFolderBase)document.Container).RemoveDocument(document);
        }

        transaction.Commit();
    }

    public IEnumerable<IBusinessEventService> GetAllServiceDocuments(IProject project)
    {
        return GetAllDocumentsOfType<IBusinessEventService>(project);
    }

    /// <summary>
    /// Covers excluded documents too; callers such as ReplaceAllDummyPublishJavaActions filter them
    /// out themselves.
    /// </summary>
    public static IEnumerable<T> GetAllDocumentsOfType<T>(IProject project) =>
        project.GetModules().SelectMany(GetAllDocumentsOfType<T>);

    /// <summary>
    /// Lazily recursive. Documents from subfolders come before the folder's own documents in the
    /// result.
    /// </summary>
    private static IEnumerable<T> GetAllDocumentsOfType<T>(IFolderBase folderBase) =>
        folderBase.GetFolders().SelectMany(GetAllDocumentsOfType<T>).Concat(folderBase.GetDocuments().OfType<T>());

    /// <summary>
    /// Follows Container links upward until it reaches a module. A microflow in a folder of a
    /// module returns after two steps, and a chain of more than 1000 levels throws.
    /// </summary>
    public IModule FindModuleForDocument(IAbstractUnit document, int stackDepth = 0)
    {
        if (document is IModule module)
        {
            return module;
        }

        if (stackDepth > 1000)
        {
            throw new InvalidOperationException("Circular ref in container");
        }

        return FindModuleForDocument(document.Container, stackDepth + 1);
    }

    public static IModule FindModuleForEntity(IModel model, IEntity entity)
    {
        // Entities are compared by reference. The result is null when no module's domain model
        // contains the entity.
        return model.Root.GetModules().FirstOrDefault(i => i.DomainModel.GetEntities().Any(y => y == entity));
    }

    /// <summary>
    /// Looks up the parameter by name and throws when the action has none with that name. When a
    /// setter is given, it creates a value of type T, lets the setter fill it and attaches it. The
    /// mapping is added to the call and returned, so callers can assign a value themselves.
    /// </summary>
    private static IJavaActionParameterMapping AddJavaActionParameterMapping<T>(string parameterName,
        IJavaAction javaAction,
        IModel model, IJavaActionCallAction javaActionCallAction, Action<T> valueSetter)
        where T : class, ICodeActionParameterValue
    {
        var parameter = javaAction.GetActionParameters()
                            .FirstOrDefault(p => p.Name == parameterName) ??
                        throw new Exception("parameter not found " + parameterName);
        var mapping = model.Create<IJavaActionParameterMapping>();
        mapping.Parameter = parameter.QualifiedName;
        if (valueSetter != null)
        {
            var value = model.Create<T>();
            valueSetter(value);
            mapping.ParameterValue = value;
        }

        javaActionCallAction.AddParameterMapping(mapping);
        return mapping;
    }

    public static string GetMicroflowNameEventHandler(string eventName)
    {
        // For example, event OrderCreated gives HandleBE_OrderCreated.
        return "HandleBE_" + eventName;
    }

    /// <summary>
    /// A clash is any document of any type in any folder of the module with the same name.
    /// </summary>
    public static string GetUniqueDocumentName(string proposedName, IModule module) =>
        GetUniqueName(proposedName, name => GetDocumentOfTypeRecursive<IDocument>(module, name) != null);

    public static string GetUniqueDocumentName(string proposedName, IProject project) =>
        GetUniqueName(proposedName, name => GetDocumentOfTypeRecursive<IDocument>(project, name) != null);

    public static string GetUniqueEntityName(string proposedName, IDomainModel domainModel) =>
        GetUniqueName(proposedName, name => domainModel.GetEntities().Any(i => i.Name == name));

    public static string GetUniqueEventName(string proposedName, IBusinessEventService document)
    {
        var definitionModel = new DefinitionModel(document);
        var parsedDocument = definitionModel.Events;
        // Names are compared with the parsed events' names without their prefix.
        return GetUniqueName(proposedName, name => parsedDocument.Any(i => i.EventNameWithoutPrefix == name));
    }

    public static string GetUniqueEventAttributeName(string proposedName, IMessage message) =>
        GetUniqueName(proposedName, name => message.GetAttributes().Any(i => i.AttributeName == name));

    /// <summary>
    /// Tries the plain name first, then "_2", "_3" and so on until alreadyExists returns false.
    /// With "Order" and "Order_2" taken, the calls test "Order", then "Order_2", and return
    /// "Order_3". Each taken name adds one level of recursion, with no upper bound.
    /// </summary>
    public static string GetUniqueName(string proposedName, Func<string, bool> alreadyExists, int counter = 1)
    {
        if (proposedName is null) throw new ArgumentNullException(nameof(proposedName));
        // Start with an empty suffix for the first attempt
        var suffix = counter == 1 ? proposedName : $"{proposedName}_{counter}";
        if (alreadyExists(suffix) == false)
        {
            return suffix;
        }

        // Recursively call with the updated string and increment the counter
        counter++;
        return GetUniqueName(proposedName, alreadyExists, counter);
    }

    public void AssertBusinessEventsModule(IModel model)
    {
        Utils.AssertBusinessEventsModule(model);
    }

    public void AssertBusinessEventsModuleAndVersion(IModel model)
    {
        Utils.AssertBusinessEventsModuleAndVersion(model);
    }

    public List<IDocument> GetAllBusinessEventsDocuments(IModel model)
    {
        return GetAllDocumentsOfType<IBusinessEventService>(model.Root).Cast<IDocument>().ToList();
    }

    public int CountMicroflowsPublishingBusinessEvent(IModel model, IServiceOperation operation)
    {
        // Resolving the placeholder first means this throws when the module or the placeholder
        // action is missing.
        var dummyJavaAction = GetDummyPublishJavaAction(model);
        // Unlike ReplaceAllDummyPublishJavaActions, excluded microflows are counted too. A
        // microflow counts once however many matching calls it has.
        return GetAllDocumentsOfType<IMicroflow>(model.Root)
            .Count(microflow => IsMicroflowPublishingBusinessEvent(model, microflow, operation, dummyJavaAction));
    }

    private bool IsMicroflowPublishingBusinessEvent(IModel model, IMicroflow microflow, IServiceOperation operation, IJavaAction dummyJavaAction)
    {
        var dummyActionCalls = FindDummyPublishJavaActionInMicroflow(microflow, dummyJavaAction);
        if (dummyActionCalls == null) return false; //Quickest check

        // A microflow matches when any placeholder call's BusinessEvent argument is the
        // operation's entity, compared by full name. Any stops at the first match.
        return dummyActionCalls.Select(dummyActionActivity => GetEntityTypeFromDummyJavaActionCall(model, dummyActionActivity)).Any(entityType => entityType != null && entityType.EntityName.FullName == operation.Entity.FullName);
    }

    /// <summary>
    /// Selects the base entity used by FindBusinessEventEntity.
    /// </summary>
    public enum BusinessEventMethod
    {
        Consume = 0,
        Publish = 1
    }
}
