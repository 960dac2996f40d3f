/*
 * Turns one JSON node from the remote prediction service into an MxObjectItem wrapping a concrete
 * model object. ReadJson loads the whole node, reads its activity type from the "object" field,
 * and passes the "properties" field to ConvertToMxObject. ConvertToMxObject picks the model class
 * for that type and fills it through DeserializeOrCreateMxObject. Writing is switched off, so this
 * converter only takes part in reading.
 */
using System;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.ObleVio.MarsService
{
    public class JsonMxObjectItemConverter : JsonConverter<MxObjectItem>
    {
        /// <summary>
        /// Returning false makes Json.NET skip this converter when writing, so MxObjectItem values
        /// are serialized by the default contract instead.
        /// </summary>
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, MxObjectItem value, JsonSerializer serializer)
        {
            // Json.NET never reaches this while CanWrite is false, so only a direct call ends
            // here.
            throw new NotSupportedException();
        }

        public override MxObjectItem ReadJson(JsonReader reader, Type objectType, MxObjectItem existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The node is loaded whole first, so "object" and "properties" can be read in either
            // order.
            var jsonObject = JObject.Load(reader);
            // By default Json.NET turns a string such as "LogMessageAction" into the enum member
            // of that name, and a number into the member with that value.
            var activityType = jsonObject["object"].ToObject<ActivityType>();
            // The JObject indexer gives null when "properties" is absent;
            // DeserializeOrCreateMxObject relies on that to build an empty model.
            var jProperties = jsonObject["properties"];

            return new MxObjectItem(ConvertToMxObject(activityType, jProperties));
        }

        /// <summary>
        /// The new() constraint lets a missing properties node yield a default-constructed model
        /// instead of failing. ToObject&lt;T&gt;() uses a default serializer, not the one passed to
        /// ReadJson, so settings given to that serializer do not reach the model's fields.
        /// </summary>
        private static T DeserializeOrCreateMxObject<T>(JToken jsonObject) where T : MxObject, new()
        {
            return jsonObject == null ? new T() : jsonObject.ToObject<T>();
        }

        /// <summary>
        /// Maps each activity type to one model class. For example,
        /// {"object":"CreateListAction","properties":{...}} gives a CreateListActionModel filled
        /// from the properties node. A new activity type needs its own case here, or reading it
        /// fails.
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
                case ActivityType.AppServiceCallAction:
                    return DeserializeOrCreateMxObject<AppServiceCallActionModel>(jsonObject);
                case ActivityType.JavaActionCallAction:
                    return DeserializeOrCreateMxObject<JavaActionCallActionModel>(jsonObject);
                case ActivityType.MicroflowCallAction:
                    return DeserializeOrCreateMxObject<MicroflowCallActionModel>(jsonObject);
                case ActivityType.ChangeVariableAction:
                    return DeserializeOrCreateMxObject<ChangeVariableActionModel>(jsonObject);
                case ActivityType.CreateVariableAction:
                    return DeserializeOrCreateMxObject<CreateVariableActionModel>(jsonObject);
                // Any activity type without a case, including enum values that have no name, falls
                // through to here and throws ArgumentException.
                default:
                    throw new ArgumentException(nameof(activityType));
            }
        }
    }
}
