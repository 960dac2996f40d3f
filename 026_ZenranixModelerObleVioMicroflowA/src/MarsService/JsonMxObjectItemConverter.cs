/*
 * Deserializes one JSON object into an MxObjectItem. The object's "object" field is read as an
 * ActivityType and its "properties" field is kept as the payload. ReadJson loads the object and
 * passes both values to ConvertToMxObject, whose switch picks the concrete model class.
 * DeserializeOrCreateMxObject then either binds the properties to that class or builds a default
 * instance when there are none. Writing is switched off, so the converter only works when reading.
 */
using System;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService
{
    public class JsonMxObjectItemConverter : JsonConverter<MxObjectItem>
    {
        /// <summary>
        /// With CanWrite false, Json.NET skips this converter when writing and serializes
        /// MxObjectItem by its default rules, so WriteJson is not expected to run through the
        /// serializer.
        /// </summary>
        public override bool CanWrite { get; } = false;

        public override void WriteJson(JsonWriter writer, MxObjectItem value, JsonSerializer serializer)
        {
            // Reached only if WriteJson is called directly.
            throw new NotSupportedException();
        }

        public override MxObjectItem ReadJson(JsonReader reader, Type objectType, MxObjectItem existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Loads the whole object from the reader, advancing the reader past it, so the fields
            // below can be read in any order.
            JObject jsonObject = JObject.Load(reader);
            // A missing "object" key gives null here, and the conversion to ActivityType then
            // fails, so every item must name its activity type.
            ActivityType activityType = jsonObject["object"].ToObject<ActivityType>();
            // This may be null when the key is absent; DeserializeOrCreateMxObject treats that as
            // "use defaults".
            JToken properties = jsonObject["properties"];

            return new MxObjectItem(ConvertToMxObject(activityType, properties));
        }

        /// <summary>
        /// The new() constraint lets the method build a default model. For example,
        /// {"object":"BreakEvent"} with no "properties" key yields a fresh BreakEventModel.
        /// </summary>
        private static T DeserializeOrCreateMxObject<T>(JToken jsonObject)
            where T : MxObject, new()
        {
            // Only a missing key gives a C# null here; an explicit "properties": null is a JSON
            // null token and goes on to ToObject.
            if (ReferenceEquals(jsonObject, null))
            {
                return new T();
            }

            return jsonObject.ToObject<T>();
        }

        /// <summary>
        /// Maps each supported ActivityType to its model class. An activity type without a case
        /// here cannot be read, so a new activity needs a case as well as its model.
        /// </summary>
        private MxObject ConvertToMxObject(ActivityType activityType, JToken jsonObject)
        {
            switch (activityType)
            {
                case ActivityType.BreakEvent:
                    return DeserializeOrCreateMxObject<BreakEventModel>(jsonObject);
                case ActivityType.CastAction:
                    return DeserializeOrCreateMxObject<CastActionModel>(jsonObject);
                case ActivityType.ContinueEvent:
                    return DeserializeOrCreateMxObject<ContinueEventModel>(jsonObject);
                case ActivityType.RetrieveAction:
                    return DeserializeOrCreateMxObject<RetrieveActionModel>(jsonObject);
                case ActivityType.StartEvent:
                    return DeserializeOrCreateMxObject<StartEventModel>(jsonObject);
                case ActivityType.EndEvent:
                    return DeserializeOrCreateMxObject<EndEventModel>(jsonObject);
                case ActivityType.ErrorEvent:
                    return DeserializeOrCreateMxObject<ErrorEventModel>(jsonObject);
                case ActivityType.ChangeObjectAction:
                    return DeserializeOrCreateMxObject<ChangeObjectActionModel>(jsonObject);
                case ActivityType.CommitObjectAction:
                    return DeserializeOrCreateMxObject<CommitObjectActionModel>(jsonObject);
                case ActivityType.CreateObjectAction:
                    return DeserializeOrCreateMxObject<CreateObjectActionModel>(jsonObject);
                case ActivityType.DeleteObjectAction:
                    return DeserializeOrCreateMxObject<DeleteObjectActionModel>(jsonObject);
                case ActivityType.RetrieveByAssociationAction:
                    return DeserializeOrCreateMxObject<RetrieveByAssociationActionModel>(jsonObject);
                case ActivityType.RollbackAction:
                    return DeserializeOrCreateMxObject<RollbackActionModel>(jsonObject);
                case ActivityType.AggregateListAction:
                    return DeserializeOrCreateMxObject<AggregateListActionModel>(jsonObject);
                case ActivityType.ChangeListAction:
                    return DeserializeOrCreateMxObject<ChangeListActionModel>(jsonObject);
                case ActivityType.ListOperationAction:
                    return DeserializeOrCreateMxObject<ListOperationActionModel>(jsonObject);
                case ActivityType.CreateListAction:
                    return DeserializeOrCreateMxObject<CreateListActionModel>(jsonObject);
                case ActivityType.LoopedActivity:
                    return DeserializeOrCreateMxObject<LoopedActivityModel>(jsonObject);
                case ActivityType.StartLoopedActivity:
                    return DeserializeOrCreateMxObject<StartLoopedActivityModel>(jsonObject);
                case ActivityType.ExclusiveSplit:
                    return DeserializeOrCreateMxObject<ExclusiveSplitModel>(jsonObject);
                case ActivityType.InheritanceSplit:
                    return DeserializeOrCreateMxObject<InheritanceSplitModel>(jsonObject);
                case ActivityType.ExclusiveMerge:
                    return DeserializeOrCreateMxObject<ExclusiveMergeModel>(jsonObject);
                case ActivityType.GenerateDocumentAction:
                    return DeserializeOrCreateMxObject<GenerateDocumentActionModel>(jsonObject);
                case ActivityType.LogMessageAction:
                    return DeserializeOrCreateMxObject<LogMessageActionModel>(jsonObject);
                case ActivityType.RestCallAction:
                    return DeserializeOrCreateMxObject<RestCallActionModel>(jsonObject);
                case ActivityType.WebServiceCallAction:
                    return DeserializeOrCreateMxObject<WebServiceCallActionModel>(jsonObject);
                case ActivityType.ExportWithMappingAction:
                    return DeserializeOrCreateMxObject<ExportWithMappingActionModel>(jsonObject);
                case ActivityType.ImportWithMappingAction:
                    return DeserializeOrCreateMxObject<ImportWithMappingActionModel>(jsonObject);
                case ActivityType.CloseFormAction:
                    return DeserializeOrCreateMxObject<CloseFormActionModel>(jsonObject);
                case ActivityType.DownloadFileAction:
                    return DeserializeOrCreateMxObject<DownloadFileActionModel>(jsonObject);
                case ActivityType.ShowHomePageAction:
                    return DeserializeOrCreateMxObject<ShowHomePageActionModel>(jsonObject);
                case ActivityType.ShowMessageAction:
                    return DeserializeOrCreateMxObject<ShowMessageActionModel>(jsonObject);
                case ActivityType.ShowPageAction:
                    return DeserializeOrCreateMxObject<ShowPageActionModel>(jsonObject);
                case ActivityType.ValidationFeedbackAction:
                    return DeserializeOrCreateMxObject<ValidationFeedbackActionModel>(jsonObject);
                case ActivityType.JavaActionCallAction:
                    return DeserializeOrCreateMxObject<JavaActionCallActionModel>(jsonObject);
                case ActivityType.MicroflowCallAction:
                    return DeserializeOrCreateMxObject<MicroflowCallActionModel>(jsonObject);
                case ActivityType.ChangeVariableAction:
                    return DeserializeOrCreateMxObject<ChangeVariableActionModel>(jsonObject);
                case ActivityType.CreateVariableAction:
                    return DeserializeOrCreateMxObject<CreateVariableActionModel>(jsonObject);
                default:
                    // Any ActivityType not listed above ends here, which makes ReadJson throw for
                    // that item.
                    throw new ArgumentException("activityType");
            }
        }
    }
}
