/*
 * Sets up a Call external action activity for an action of its consumed OData service. Initialize
 * resolves the action by name and converts its parameter and return types to local data types.
 * When remote entities are involved, it asks for confirmation before adding them to the domain
 * model of the service's module. It then adds external enumerations, rebuilds the parameter
 * mappings and sets the result type and variable name, each in its own undo step. A missing
 * service, an unknown action or a declined confirmation returns a failure, and in the last two
 * cases a replaced name is restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Integration.ODataServices.Consume;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Integration
{
    /// <inheritdoc />
    [Service]
    public class CallExternalActionCreator : ICallExternalActionCreator
    {
        /// <summary>
        /// Instantiates a <see cref="CallExternalActionCreator"/>.
        /// </summary>
        public CallExternalActionCreator(IConfirmConsumingEntitiesUI confirmConsumingEntitiesUI,
            IEntityLayouter entityLayouter,
            IExternalEntityCreatorFactory externalEntityCreatorFactory,
            IExternalEnumerationCreatorFactory externalEnumerationCreatorFactory,
            IRemoteAssociationsCreator remoteAssociationsCreator)
        {
            // Collaborators are injected once and kept for every later Initialize call.
            this.confirmConsumingEntitiesUI = confirmConsumingEntitiesUI;
            this.entityLayouter = entityLayouter;
            this.externalEntityCreatorFactory = externalEntityCreatorFactory;
            this.externalEnumerationCreatorFactory = externalEnumerationCreatorFactory;
            this.remoteAssociationsCreator = remoteAssociationsCreator;
        }
        #region ICallExternalActionCreator implementation
        /// <inheritdoc />
        public Result Initialize(
            CallExternalAction callExternalAction,
            bool isNew,
            string newAction = null,
            IProgressInfo progressInfo = null)
        {
            // Fails before any state is touched when the service reference no longer resolves.
            var service = callExternalAction.ConsumedODataService;
            if (service == null)
            {
                return Result.Failure(
                    "Consumed OData service '{0}' is no longer available.",
                    callExternalAction.ConsumedODataServiceId);
            }

            // Stays null unless the name is replaced, so the failure paths know whether there is a
            // name to restore.
            string oldActionName = null;
            if (newAction != null)
            {
                // If a new action is given, set the new Name and make sure the parameters
                // are all correct, so it can be looked up later.
                oldActionName = callExternalAction.Name;
                callExternalAction.Name = newAction;
            }

            // SchemaAction reads Name, so the new name must be set first for this lookup to find
            // the requested action.
            var schemaAction = callExternalAction.SchemaAction;
            if (schemaAction == null)
            {
                // Reset the name
                callExternalAction.Name = oldActionName ?? callExternalAction.Name;
                return Result.Failure("Action not found in service metadata.");
            }

            var dataTypeConverter = new ZenranixTypesConverter();
            // Gathers every parameter type and, if present, the return type, so a single
            // conversion supplies each local type that is looked up later by these same type keys.
            var zenranixTypes =
                schemaAction.Parameters.Select(p => p.ZenranixType).ToList();
            if (schemaAction.ReturnType != null)
            {
                zenranixTypes.Add(schemaAction.ReturnType.ZenranixType);
            }
            dataTypeConverter.Convert(zenranixTypes, service);

            // Declining the confirmation restores the old name and returns a failure without
            // changing the model.
            var createExternalEntities = dataTypeConverter.RemoteEntities.Any();
            if (createExternalEntities)
            {
                var remoteModelMigrationConfirmed = confirmConsumingEntitiesUI.IsConfirmed(
                    dataTypeConverter.RemoteEntities.ToList(), progressInfo);
                if (!remoteModelMigrationConfirmed)
                {
                    if (oldActionName != null)
                    {
                        // Reset the name
                        callExternalAction.Name = oldActionName;
                    }
                    return Result.Failure("Cancelled on importing remote entities");
                }

                // Add new external entities
                var domainModel = service.GetModule().DomainModel;
                UndoManager.Do(
                    domainModel,
                    "add external entities",
                    () =>
                    {
                        var externalEntityCreator =
                            externalEntityCreatorFactory.Create(service);
                        dataTypeConverter.ConsumeEntities(
                            externalEntityCreator,
                            remoteAssociationsCreator,
                            entityLayouter,
                            domainModel,
                            true);
                    });
            }

            // Add external enumerations

            UndoManager.Do(
                service,
                "add external enumerations",
                () =>
                {
                    // Enumerations are consumed on every call, even when no entities were created,
                    // as an undoable step on the service.
                    var externalEnumerationsCreator = externalEnumerationCreatorFactory.Create(service);
                    dataTypeConverter.ConsumeEnumerations(externalEnumerationsCreator);
                });

            // The microflow edits form one undo step: rebuild the mappings, set the return type
            // and variable name, then notify the microflow of the change.
            UndoManager.JustDo(callExternalAction.GetMicroflow(), () =>
            {
                // Insert Parameter mappings using newly created data types
                var updatedParameterMappings = GetUpdatedParameterMappings(
                    callExternalAction, dataTypeConverter.LocalDataTypes);
                // The new mappings are computed before Clear, because GetUpdatedParameterMappings
                // reads the existing mappings to carry over their arguments.
                callExternalAction.ParameterMappings.Clear();
                updatedParameterMappings.ForEach(callExternalAction.AddParameter);

                // Check if the VariableName should be empty
                var oldReturnType = callExternalAction.VariableDataType;
                var returnType = schemaAction.ReturnType != null
                    ? dataTypeConverter.LocalDataTypes[schemaAction.ReturnType.ZenranixType]
                    : DataType.Void;
                callExternalAction.VariableDataType = returnType;

                // Set or clear the return variable name, depending on whether the action has a
                // return value.
                bool previousTypeDidNotReturnAnything = oldReturnType == DataType.Void;
                // Void or Unknown results clear any variable name. Otherwise a name is generated
                // only for a new activity or one that previously returned Void, and only if no
                // name is set, so a chosen name is kept.
                if (returnType == DataType.Void || returnType == DataType.Unknown)
                {
                    if (!string.IsNullOrEmpty(callExternalAction.VariableName))
                    {
                        callExternalAction.VariableName = null;
                    }
                }
                else if ((isNew || previousTypeDidNotReturnAnything) && string.IsNullOrEmpty(callExternalAction.VariableName))
                {
                    // For example, a list of Order suggests OrderList, which the microflow then
                    // makes unique among its variable names.
                    callExternalAction.VariableName =
                        callExternalAction.GetMicroflow().GetUniqueVariableName(
                            callExternalAction.SuggestedVariableName);
                }

                callExternalAction.GetMicroflow().RaiseContentsChanged(false);
            });

            return Result.Success();
        }
        #endregion

        /// <summary>
        /// Tries to re-create the old parameter mappings, and maps unmapped parameters to new
        /// arguments depending on the specification action.
        /// </summary>
        private static IEnumerable<ExternalActionParameterMapping> GetUpdatedParameterMappings(
            CallExternalAction microflowAction,
            Dictionary<IZenranixType, DataType> convertedTypes)
        {
            // Yields no mappings when the service or the schema action cannot be resolved.
            if (microflowAction.ConsumedODataService == null || microflowAction.SchemaAction == null)
            {
                return Enumerable.Empty<ExternalActionParameterMapping>();
            }

            var parameterMappings = new List<ExternalActionParameterMapping>();
            // Builds one mapping per schema parameter in schema order, so mappings for parameters
            // no longer in the schema are dropped.
            foreach (var parameter in microflowAction.SchemaAction.Parameters)
            {
                MicroflowExpression argument = null;
                // Relies on convertedTypes containing every parameter type, which Initialize
                // ensures by converting all of them first.
                DataType dataType = convertedTypes[parameter.ZenranixType];
                // An existing mapping with the same parameter name keeps its argument, even if the
                // parameter's type has changed.
                ExternalActionParameterMapping existingMapping = microflowAction.ParameterMappings
                    .FirstOrDefault(p => p.ParameterName == parameter.Name);
                if (existingMapping != null)
                {
                    argument = existingMapping.Argument;
                }
                // Without a carried-over argument, an in-scope variable usable as the parameter
                // type is picked only when exactly one fits; with none or several, the argument
                // stays null.
                if (argument == null)
                {
                    //Check existing variables with the specific type
                    var scopeVariables = microflowAction.ScopeVariables.Where(scopeVar => scopeVar.DataType.CanBeUsedAs(microflowAction, dataType)).ToList();
                    //If there is one option, set it as the new argument
                    if (scopeVariables.Count == 1)
                    {
                        // Refers to the variable by name with a dollar prefix, such as $Customer.
                        argument = MicroflowExpression.FromString("$" + scopeVariables[0].Name);
                    }

                }
                parameterMappings.Add(CreateParameterMapping(parameter, dataType, argument));
            }

            return parameterMappings;
        }

        private static ExternalActionParameterMapping CreateParameterMapping(IActionParameter schemaParameter, DataType dataType, MicroflowExpression argument)
        {
            // Created without a container; AddParameter sets the owner when the mapping is
            // attached.
            return new ExternalActionParameterMapping(null)
            {
                ParameterName = schemaParameter.Name,
                Type = dataType,
                CanBeEmpty = schemaParameter.CanBeEmpty,
                Argument = argument
            };
        }

        private readonly IConfirmConsumingEntitiesUI confirmConsumingEntitiesUI;
        private readonly IEntityLayouter entityLayouter;
        private readonly IExternalEntityCreatorFactory externalEntityCreatorFactory;
        private readonly IExternalEnumerationCreatorFactory externalEnumerationCreatorFactory;
        private readonly IRemoteAssociationsCreator remoteAssociationsCreator;
    }
}
