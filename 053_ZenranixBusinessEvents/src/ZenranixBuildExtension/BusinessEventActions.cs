/*
 * Supplies consistency checks for business event service documents, registered through the
 * composition Export attribute. One check compares each operation's implementing entity attributes
 * with its event definition and reports every mismatch at the service operation; the other reports
 * out-of-sync enums in the contract's messages. ChecksUtils turns a failed module and version
 * assertion into a single error instead of an exception.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;
using Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using System.ComponentModel.Composition;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{
    public class ChecksUtils
    {
        /// <summary>
        /// Returns no errors when the assertion passes, and one error with the exception message
        /// when it throws BusinessEventsModuleException, located at the given document with "-" as
        /// location text; other exception types propagate.
        /// </summary>
        public static IEnumerable<ConsistencyError> GetConsistencyErrorForBEModuleAndVersion(
            IDocument structure,
            IModel model,
            IModelGenerator modelGenerator)
        {
            try
            {
                modelGenerator.AssertBusinessEventsModuleAndVersion(model);
                return [];
            }
            catch (BusinessEventsModuleException ex)
            {
                return [
                    new ConsistencyError(ex.Message, structure, "-", null)
                ];
            }
        }
    }

    [Export(typeof(ConsistencyCheckExtension<>))]
    public class EntityAttributesNotChangedChecks : ConsistencyCheckExtension<IBusinessEventService>
    {
        private readonly IOperationImplementations operationImplementations;

        [ImportingConstructor]
        public EntityAttributesNotChangedChecks(IOperationImplementations operationImplementations)
        {
            this.operationImplementations = operationImplementations;
        }

        /// <summary>
        /// Runs lazily as an iterator. Services without operation implementations, and import
        /// flows, yield nothing; otherwise each out-of-sync attribute of each operation becomes one
        /// error labelled with the event name.
        /// </summary>
        public override IEnumerable<ConsistencyError> Check(IBusinessEventService businessEventService, IModel model)
        {
            if (businessEventService.GetOperationImplementations().Any())
            {
                if (Utils.IsImportFlow(businessEventService))
                {
                    yield break;
                }

                var documentOperations = operationImplementations.GetDocumentOperations(businessEventService);
                foreach (var operation in documentOperations.Operations)
                {
                    var outOfSyncAttributes = SyncAttributes.CheckAttributesForBusinessEventInSync(businessEventService, operation.Model, operation.Implementation.Entity);
                    foreach (var outOfSyncAttribute in outOfSyncAttributes)
                    {
                        var location =
                            "Business event '" + operation.Model.EventName + "'";

                        yield return new ConsistencyError(
                            outOfSyncAttribute.Description,
                            operation.Implementation.ServiceOperation,
                            location, null);
                    }
                }
            }
        }
    }

    [Export(typeof(ConsistencyCheckExtension<>))]
    public class EnumerationDefinitionsInSyncCheck : ConsistencyCheckExtension<IBusinessEventService>
    {
        public override IEnumerable<ConsistencyError> Check(IBusinessEventService businessEventService, IModel model)
        {
            // A service without a definition has no messages to compare.
            if (businessEventService.Definition is null)
            {
                yield break;
            }

            // Flattens all messages of all channels; each result names its message and attribute
            // in the location text.
            var messages = businessEventService.Definition.GetChannels().SelectMany(channel => channel.GetMessages());

            foreach (var result in SyncEnums.GetOutOfSyncEnums(messages))
            {
                yield return new ConsistencyError(
                    result.Description,
                    result.Message,
                    $"Business event '{result.Message.MessageName}' Attribute '{result.MessageAttribute.AttributeName}'",
                    null);
            }
        }
    }

}
