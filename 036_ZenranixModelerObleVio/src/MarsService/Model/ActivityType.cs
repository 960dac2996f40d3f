/*
 * Names each kind of microflow activity, split and event that an IMxObject reports through its
 * ActivityType property.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum ActivityType
    {
        AggregateListAction,
        AppServiceCallAction,
        BreakEvent,
        CastAction,
        ChangeListAction,
        ChangeObjectAction,
        ChangeVariableAction,
        CloseFormAction,
        CommitObjectAction,
        ContinueEvent,
        CreateListAction,
        CreateObjectAction,
        CreateVariableAction,
        DeleteObjectAction,
        DownloadFileAction,
        EndEvent,
        ErrorEvent,
        ExclusiveMerge,
        ExclusiveSplit,
        ExportWithMappingAction,
        GenerateDocumentAction,
        ImportWithMappingAction,
        InheritanceSplit,
        JavaActionCallAction,
        ListOperationAction,
        LogMessageAction,
        LoopedActivity,
        MicroflowCallAction,
        RestCallAction,
        RetrieveAction,
        RetrieveByAssociationAction,
        RollbackAction,
        ShowHomePageAction,
        ShowMessageAction,
        ShowPageAction,
        StartEvent,
        /// <summary>
        /// Loop start and end are separate members, StartLoopedActivity here and EndLoopedActivity
        /// below, alongside LoopedActivity itself.
        /// </summary>
        StartLoopedActivity,
        ValidationFeedbackAction,
        WebServiceCallAction,
        EndLoopedActivity,
        /// <summary>
        /// This is the last member; adding new members after it keeps the implicit numeric values
        /// of the existing ones.
        /// </summary>
        PlaceholderActivity
    }
}
