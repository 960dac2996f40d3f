/*
 * Builds the runtime operations that exported pages, nanoflows and widgets call, and stores them
 * in the generator's shared dictionary. Each Register overload works out a string key from a
 * stable id, an element ID plus operation type, or the export context's ID call chain. It gets or
 * creates the operation for that key, fills in its type, parameters, constants and allowed user
 * role sets, and returns its OperationId. Registering the same key again reuses the same operation
 * and overwrites its fields. The client action overload passes its work to the generic string
 * overload, and unsupported action or source kinds throw ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Export.Util;
using Zenranix.Modeler.WebUI.Forms.Actions;
using MicroflowAction = Zenranix.Modeler.Microflows.Actions.MicroflowAction;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using AssociationSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.AssociationSource;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.RetrievalSchemas;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Export.RuntimeOperationSchemas;

[Service]
public class RuntimeOperationRegistry(
    IRuntimeOperationGenerator runtimeOperationGenerator,
    IProjectManager projectManager,
    IRetrievalSchemaCollector schemaCollector) : IRuntimeOperationRegistry
{
    private readonly IProjectManager projectManager = projectManager;

    private readonly IRetrievalSchemaCollector schemaCollector = schemaCollector;

    /// <summary>
    /// Owns RuntimeOperationsDictionary, which every overload reads and writes through
    /// GetOrCreateOperation, so operations from all registrations land in one place.
    /// </summary>
    private readonly IRuntimeOperationGenerator runtimeOperationGenerator = runtimeOperationGenerator;

    /// <summary>
    /// Keys a microflow call action by the callee's StableId and any other action by its own ID
    /// plus the operation type. When the project has native navigation profiles, it also keys a
    /// second operation by the action ID.
    /// </summary>
    public string Register(MicroflowAction action, string operationType, Dictionary<string, IEnumerable<string>> parameters, Dictionary<string, object> constants)
    {
        // The security level comes from the project of the nanoflow that contains the action, not
        // from the action's own project lookup used for the namespace.
        var securityLevel = action.FindContaining<Nanoflow>().GetProject().Security;
        RuntimeOperation operation;
        // Stays empty when security is CheckNothing, and the empty list is still assigned below,
        // which clears any role sets left by an earlier registration of the same key.
        List<List<UserRoleIdentifier>> allowedUserRoleSets = [];
        if (action is MicroflowCallAction microflowCallAction)
        {
            var callMicroflow = microflowCallAction.MicroflowCall.Microflow;
            var stableId = callMicroflow.StableId;
            // Every call to the same microflow shares one operation, so the parameters and
            // constants of the last registration are the ones kept.
            operation = GetOrCreateOperation(stableId.ToString(), action.GetProject().ID);
            if (securityLevel.SecurityLevel != SecurityLevel.CheckNothing)
            {
                // Create one security role set for each individual level and intersect the results, meaning that if the
                // external action has two role sets of two roles each the intersection will be calculated using four role sets containing
                // one role each.
                allowedUserRoleSets = callMicroflow.GetAllowedUserRoleIds().Select((userRoleId) => new List<UserRoleIdentifier> { userRoleId }).ToList();
            }
        }
        else
        {
            // The ID text and the operation type are joined with no separator, so the same action
            // registered under two operation types gets two separate operations.
            var stableId = action.ID + operationType;
            operation = GetOrCreateOperation(stableId.ToString(), action.GetProject().ID);

            // Set user role sets if security is on
            if (securityLevel.SecurityLevel != SecurityLevel.CheckNothing)
            {
                allowedUserRoleSets = UserRoleSetsUtil.AllUserRolesAllowed(action);
            }
        }

        // These assignments replace, not merge, whatever an earlier registration with the same key
        // stored.
        operation.AllowedUserRoleSets = allowedUserRoleSets;
        operation.OperationType = operationType;
        operation.Parameters = parameters;
        operation.Constants = constants;

        var project = projectManager.Project;
        // The comparison with true treats a missing project the same as having no native profiles.
        if (project?.GetNavigation().NativeProfiles.Any() == true)
        {
            // Modeler-generated runtime operation guids are different between modeler sessions so we don't want to use StableId
            var stableId = action.ID + operationType;

            // When the configured native profile is not the default one, we want to add a duplicated operation id that doesn't
            // depend on the call chain, because the native client might have a different call chain to reach this very same widget,
            // causing a different operation id to be searched.
            // The following guarantees indirectly that we will find the correct operation id as long as the native navigation profile is not the Default one.
            // projectManager is used and not ModelerApi.Instance.CurrentProject because we need the application context of the project we are exporting, not the project opened in modeler
            var operationDuplicated = GetOrCreateOperation(stableId.ToString(), action is MicroflowCallAction ? action.GetProject().ID : Guid.Empty);
            // For actions other than microflow calls this key equals the primary key, so GetOrAdd
            // returns the same operation and these lines just write the same values again. Only
            // microflow calls get a distinct second entry.
            operationDuplicated.AllowedUserRoleSets = allowedUserRoleSets;
            operationDuplicated.OperationType = operationType;
            operationDuplicated.Parameters = parameters;
            operationDuplicated.Constants = constants;
        }

        // Only the primary operation's id is returned. The duplicate is reachable only through the
        // dictionary.
        return operation.OperationId;
    }

    /// <summary>
    /// Maps create and delete client actions to generic registrations keyed by "create" or "delete"
    /// plus the action's call chain.
    /// </summary>
    public string Register(ClientAction action, IExportContext context)
    {
        switch (action)
        {
            case CreateObjectClientAction createAction:
                Dictionary<string, IEnumerable<string>> parameterDict = [];
                // The single constant names the full name of the entity resolved from the action's
                // destination entity reference.
                Dictionary<string, object?> constantDict = new()
                {
                    {
                        "ObjectType",
                        IdentifierUtil.Resolve(createAction.EntityRef.DestinationEntityId, createAction).FullName
                    }
                };
                return Register("create", parameterDict!, constantDict!, action, context);
            case DeleteClientAction deleteAction:
                Dictionary<string, IEnumerable<string>> parameters = new()
                {
                    {
                        "Objects",
                        RuntimeOperationRegistryUtils.GetObjectsParameterTypes(deleteAction.GetSourceEntity().Identifier)
                    }
                };
                // Delete carries no constants, only an Objects parameter typed from the action's
                // source entity.
                return Register("delete", parameters, [], action, context);
        }

        // Any other client action type is rejected, as is a null action, since no case matches it.
        throw new ArgumentOutOfRangeException();
    }

    public string Register(IMicroflow microflow, IDocumentObject source, IExportContext context)
    {
        // A concrete Microflow is keyed by its StableId and shared by all callers. Any other
        // IMicroflow is keyed per call site by "callMicroflow_" plus the call chain.
        var stableID = (microflow as Microflow)?.StableId.ToString() ?? "callMicroflow_" + context.GetIDCallChain(source);
        var operation = GetOrCreateOperation(stableID, microflow.GetProject().ID);
        operation.OperationType = "callMicroflow";
        operation.Parameters = RuntimeOperationRegistryUtils.GetMicroflowParameters(microflow);
        operation.Constants = new Dictionary<string, object?>
        {
            { "MicroflowName", microflow.Identifier.ToString() }
        };
        // Unlike the other overloads, this one sets role sets whatever the security level. Each
        // allowed role becomes its own one-role set.
        operation.AllowedUserRoleSets = microflow.GetAllowedUserRoleIds().Select((userRoleId) => new List<UserRoleIdentifier> { userRoleId }).ToList();
        return operation.OperationId;
    }

    /// <summary>
    /// Generic registration keyed by operation type, an underscore and the source's call chain. For
    /// example, type "create" gives "create_" followed by the chain.
    /// </summary>
    public string Register(string operationType, Dictionary<string, IEnumerable<string>> parameters, Dictionary<string, object?> constants, IDocumentObject source, IExportContext context)
    {
        var uniqueID = operationType + "_" + context.GetIDCallChain(source);
        var operation = GetOrCreateOperation(uniqueID, source.GetProject().ID);
        // The operation is handed to this helper before its type, parameters and constants are
        // written.
        RuntimeOperationRegistryUtils.ApplyConditionalVisibilityRoles(source, context, operation);
        operation.OperationType = operationType;
        operation.Parameters = parameters;
        operation.Constants = constants;
        return operation.OperationId;
    }

    /// <summary>
    /// Keyed by the call chain alone, with no type prefix, so the source's position in the exported
    /// page decides the identity.
    /// </summary>
    public string Register(DataSource source, IExportContext context)
    {
        var uniqueID = context.GetIDCallChain(source);
        var operation = GetOrCreateOperation(uniqueID, source.GetProject().ID);
        var (usedAssociations, usedAttributes) = schemaCollector.CollectSchema(source.Container);

        // Constants is replaced here first because the switch below adds XPath, EntityPath or
        // MicroflowName keys into this same dictionary.
        operation.Constants = new Dictionary<string, object?>
        {
            { "PageName", context.ExportingForm.Identifier.FullName },
            { "WidgetName", $"{source.GetForm().Identifier.FullName}.{source.FindContaining<IWidget>().Name}" },
            { "UsedAssociations", usedAssociations.ToList() },
            { "UsedAttributes", usedAttributes.ToList() }
        };

        if (source.GetProject().Security.SecurityLevel != SecurityLevel.CheckNothing)
        {
            // When security is CheckNothing, the role sets are left as they were, not cleared as
            // in the microflow action overload.
            operation.AllowedUserRoleSets = UserRoleSetsUtil.CalculateAllowedUserRoleSets(source, context);
        }

        switch (source)
        {
            case ListViewXPathSource xPathSource:
                operation.OperationType = "retrieve";
                // The XPath is the source's own ToXPath text with its constraint appended directly
                // after it.
                operation.Constants["XPath"] = $"{xPathSource.ToXPath()}{xPathSource.XPathConstraint}";
                operation.Parameters = RuntimeOperationRegistryUtils.ExtractQueryParameters(xPathSource);
                break;
            case CustomWidgetXPathSource customWidgetXPathSource:
                operation.OperationType = "retrieve";
                operation.Constants["XPath"] = $"{customWidgetXPathSource.ToXPath()}{customWidgetXPathSource.XPathConstraint}";
                operation.Parameters = RuntimeOperationRegistryUtils.ExtractQueryParameters(customWidgetXPathSource);
                break;
            case MicroflowSource microflowSource:
                var microflow = IdentifierUtil.Resolve(microflowSource.MicroflowSettings.MicroflowId, microflowSource);
                operation.OperationType = "retrieveByMicroflow";
                operation.Constants["MicroflowName"] = microflow.Identifier.ToString();
                // Each microflow parameter name maps to a one-item list holding its type's storage
                // form. ToDictionary throws if two parameters share a name.
                operation.Parameters = microflow.GetParameters()
                    .ToDictionary(p => p.Name, p => new List<string> { p.Type.ToStorage() } as IEnumerable<string>);
                break;
            // Retrieves by the source's entity id, with a single CurrentObject parameter typed
            // from that same entity.
            case ListenTargetSource:
                operation.OperationType = "retrieve";
                operation.Constants["EntityPath"] = source.EntityId.ToString();
                operation.Parameters = new Dictionary<string, IEnumerable<string>>
                {
                    { "CurrentObject", RuntimeOperationRegistryUtils.GetCurrentObjectParameterTypes(source.EntityId) }
                };
                break;
            case AssociationSource associationSource:
                operation.OperationType = "retrieve";
                operation.Constants["EntityPath"] = associationSource.EntityPath.ToString();
                operation.Parameters = RuntimeOperationRegistryUtils.ExtractQueryParameters(associationSource);
                break;
            case DataViewSource dataViewSource:
                operation.OperationType = "retrieve";
                operation.Constants["EntityPath"] = dataViewSource.EntityPath.ToString();
                operation.Parameters = RuntimeOperationRegistryUtils.ExtractQueryParameters(dataViewSource);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return operation.OperationId;
    }

    /// <summary>
    /// Keyed by the retrieve source's ID, so one operation exists per retrieve source whatever
    /// nanoflow call path leads to it.
    /// </summary>
    public string Register(RetrieveAction source)
    {
        var nanoflow = source.FindContaining<Nanoflow>();
        var stableID = source.RetrieveSource.ID.ToString();
        var operation = GetOrCreateOperation(stableID, source.GetProject().ID);
        operation.OperationType = "retrieve";
        operation.Constants = new Dictionary<string, object?>
        {
            { "PageName", nanoflow.Identifier.FullName??string.Empty },
            { "WidgetName", source.Container.Caption },
            // We don't track space-level authorization here, and there is no single sensible subset we can use.
            // Ease the burden on developers to specify these in response headers and include all space-level attributes and associations in the set.
            { "UsedAssociations", new List<string>() },
            { "UsedAttributes", new List<string>() }
        };

        if (source.GetProject().Security.SecurityLevel != SecurityLevel.CheckNothing)
        {
            // As with data sources, the role sets are left unchanged when security is
            // CheckNothing.
            operation.AllowedUserRoleSets = UserRoleSetsUtil.AllUserRolesAllowed(source);
        }

        switch (source.RetrieveSource)
        {
            case DatabaseRetrieveSource databaseSource:
                // Builds "//" plus the entity's full name plus the constraint, so an empty
                // constraint gives a plain retrieve of every object of that entity.
                operation.Constants["XPath"] = $"//{databaseSource.EntityId.FullName}{databaseSource.XPathConstraint}";
                operation.Parameters = RuntimeOperationRegistryUtils.ExtractQueryParameters(databaseSource.XPathConstraint);
                break;
            case AssociationRetrieveSource associationSource:
                // The start variable must hold an object type: its data type names the start entity.
                var startEntity = IdentifierUtil.Resolve(nanoflow.FindVariable(associationSource.StartVariableName).DataType.EntityId, nanoflow);
                // The association is resolved so its far side can be found from the start entity.
                // Which side is "other" depends on the start variable's entity.
                var association = IdentifierUtil.Resolve(associationSource.AssociationId, nanoflow);
                var endEntityId = association.OtherSideIdentifier(startEntity);
                // The path reads association full name, slash, end entity full name, so it leads
                // from the start object across the association.
                operation.Constants["EntityPath"] = $"{associationSource.AssociationId.FullName}/{endEntityId.FullName}";
                // The start variable is looked up again to type CurrentObject, so the parameter
                // describes the object the retrieve starts from.
                operation.Parameters = new Dictionary<string, IEnumerable<string>>
                {
                    {
                        "CurrentObject",
                        RuntimeOperationRegistryUtils.GetCurrentObjectParameterTypes(
                            nanoflow.FindVariable(associationSource.StartVariableName).DataType.EntityId)
                    }
                };
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return operation.OperationId;
    }

    /// <summary>
    /// Only the first call for a key runs the factory. Later calls return the stored operation, and
    /// their namespaceId is ignored, so the first registration fixes the OperationId.
    /// </summary>
    private RuntimeOperation GetOrCreateOperation(string stableID, Guid namespaceId)
    {
        // A non-empty namespace gives an identifier built from both the namespace and the key.
        // Guid.Empty uses the argument-free overload, so the id does not depend on the key.
        return runtimeOperationGenerator.RuntimeOperationsDictionary.GetOrAdd(stableID, _ => new RuntimeOperation(
            namespaceId != Guid.Empty
                ? StringUtil.CreateShortIdentifier(namespaceId, stableID)
                : StringUtil.CreateShortIdentifier()));
    }
}
