/*
 * Describes a log message action by its log level and error handling mode, both converted from the
 * action and serialized as enum names. Create performs the two conversions and returns a
 * successful Result, with no failure branch. Level defaults to Info for models built by the
 * deserializer when no level is present. Equality and hashing use the level together with the
 * error handling.
 */
using Zenranix.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class LogMessageActionModel : MxObject<LogMessageActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.LogMessageAction;

        // Needed for deserialization
        [UsedImplicitly]
        [JsonConverter(typeof(StringEnumConverter))]
        public LogLevelType Level { get; set; } = LogLevelType.Info;

        // Needed for deserialization
        public LogMessageActionModel()
        {
        }

        public LogMessageActionModel(LogLevelType logLevelType, MarsErrorHandlingType errorHandlingType)
        {
            Level = logLevelType;
            ErrorHandlingType = errorHandlingType;
        }

        /// <remarks>from MarsService.Model.Microflows.ErrorHandlingModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        /// <summary>
        /// Null is unequal and a reference match short-circuits to true; otherwise the activity
        /// type, level and error handling decide.
        /// </summary>
        public override bool Equals(LogMessageActionModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && Level == other.Level && ErrorHandlingType == other.ErrorHandlingType);

        public override int GetHashCode() =>
            GetHashCode(new[] { (int)Level, (int)ErrorHandlingType });

        public static Result<MxObject> Create(LogMessageAction logMessageAction)
        {
            // Convert to the Log level
            var logLevelType = MicroflowObjectsExtensions.GetLogLevelType(logMessageAction.Level);

            // Convert to the Mars error handling type
            var marsErrorHandlingType = MicroflowObjectsExtensions.GetMarsErrorHandlingType(logMessageAction.ErrorHandlingType);

            // Create the domain model
            var logMessageActionModel = new LogMessageActionModel(logLevelType, marsErrorHandlingType);
            return Result.Success<MxObject>(logMessageActionModel);
        }

    }
}
