/*
 * Builds the service-level view of a business event contract from a Studio Pro business event
 * service. It uses the definition the project owns or, in the import flow, parses the attached
 * AsyncAPI document with Parser, which fills this instance in place. The parameterless constructor
 * leaves every property unset.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing
{
    public class DefinitionModel
    {
        /// <summary>
        /// Required for web components project
        /// </summary>
        public DefinitionModel()
        {
        }

        public DefinitionModel(IBusinessEventService businessEventService)
        {
            // The owned-definition branch is checked first. A service that fails it but passes
            // IsImportFlow is parsed from its document, and any other service throws.
            if (Utils.IsOwnerOfDefinition(businessEventService) && businessEventService.Definition != null)
            {
                ServiceName = businessEventService.Definition.ServiceName;
                Description = businessEventService.Definition.Description;
                Summary = businessEventService.Definition.Summary;
                // Channels with no messages are dropped, so Events holds one entry for each
                // channel that has at least one message.
                Events = businessEventService.Definition?.GetChannels()
                    .Where(i => i.GetMessages().Any())
                    .Select(i => new EventDefinitionModel(businessEventService, i))
                    .ToList();
            }
            else if (Utils.IsImportFlow(businessEventService))
            {
                var parser = new Parser();
                parser.FillDefinitionModelFromAsyncApiContract(businessEventService.Document, this);
            }
            else
            {
                throw new Exception("business events service should have definitions");
            }
        }


        public string ServiceName { get; set; }

        public string? Description { get; set; }

        public string? Summary { get; set; }

        public List<EventDefinitionModel> Events { get; set; }
    }
}
