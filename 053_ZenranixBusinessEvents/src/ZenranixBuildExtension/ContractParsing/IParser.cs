/*
 * Declares how to read an AsyncAPI contract from YAML text into a model, pull out its event
 * definitions, and build a DefinitionModel from either raw contract text or an already parsed
 * model.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;
using System.Dynamic;
using Newtonsoft.Json.Linq;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing
{
    public interface IParser
    {
        AsyncApiModel ParseAsyncApiModelFromYaml(string contractYaml);

        IEnumerable<EventDefinitionModel> GetEventsFromAsyncApiModel(AsyncApiModel asyncApiContract);

        DefinitionModel GetDefinitionModelFromAsyncApiContract(string asyncApiContract);

        DefinitionModel GetDefinitionModelFromAsyncApiContract(AsyncApiModel asyncApiModel);
    }
}
