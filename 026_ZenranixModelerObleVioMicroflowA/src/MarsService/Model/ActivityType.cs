/*
 * Kinds of microflow activity that an IMxObject reports through ActivityType, covering actions,
 * events, splits and merges, loop markers and a placeholder.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public enum ActivityType
    {
        AggregateListAction,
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
        StartLoopedActivity,
        ValidationFeedbackAction,
        WebServiceCallAction,
        /// <summary>
        /// The members after WebServiceCallAction break the alphabetical order; inserting a new
        /// member anywhere before the end would shift the implicit integer values of every later
        /// member.
        /// </summary>
        EndLoopedActivity,
        PlaceholderActivity,
        AppServiceCallAction
    }
}
