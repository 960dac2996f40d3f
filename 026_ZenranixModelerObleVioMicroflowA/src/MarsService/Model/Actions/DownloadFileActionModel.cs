/*
 * Builds the model for a file download action from two settings: whether the file is shown in the
 * browser, and the error handling mode mapped to its service form. Create has no failing path and
 * always returns a successful Result. The empty constructor lets the JSON deserializer build
 * instances, and equality compares the activity type and both settings.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.DownloadFile;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class DownloadFileActionModel : MxObject<DownloadFileActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.DownloadFileAction;

        /// <remarks>from MarsService.Model.Microflows.DownloadFileActionModel</remarks>
        public bool ShowFileInBrowser { get; set; }

        /// <remarks>from MarsService.Model.Microflows.ErrorHandlingModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        // Needed for deserialization
        public DownloadFileActionModel()
        {
        }

        public DownloadFileActionModel(bool showFileInBrowser, MarsErrorHandlingType errorHandlingType)
        {
            ShowFileInBrowser = showFileInBrowser;
            ErrorHandlingType = errorHandlingType;
        }


        /// <summary>
        /// Null is never equal and the same reference is equal at once; otherwise the activity type
        /// and both settings must match.
        /// </summary>
        public override bool Equals(DownloadFileActionModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && ShowFileInBrowser == other.ShowFileInBrowser && ErrorHandlingType == other.ErrorHandlingType);

        /// <summary>
        /// The hash leaves out the activity type. It stays consistent with Equals because equal
        /// models share the same two settings.
        /// </summary>
        public override int GetHashCode() =>
            GetHashCode(new[] { ShowFileInBrowser.GetHashCode(), (int)ErrorHandlingType });


        public static Result<MxObject> Create(DownloadFileAction downloadFileAction)
        {
            // Convert to Mars error handling
            var marsErrorHandlingType = MicroflowObjectsExtensions.GetMarsErrorHandlingType(downloadFileAction.ErrorHandlingType);

            // Create the domain model
            var DownloadFileActionModel = new DownloadFileActionModel(downloadFileAction.ShowFileInBrowser, marsErrorHandlingType);
            return Result.Success<MxObject>(DownloadFileActionModel);
        }
    }
}
