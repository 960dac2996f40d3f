namespace Zenranix.DatabaseConnector.Library.Enums
{
    /// <summary>
    /// Values up to CloseActivityWizard are numbered 0 to 18, then SubmitActivityData jumps to 20
    /// and the rest follow from it, so inserting a member changes every later number.
    /// </summary>
    public enum ActionTypes
    {
        TestConnection,
        Save,
        TableColumnMetadataInfo,
        TableData,
        ShowDevTools,
        UnKnown,
        CreateEntityAndMapping,
        UseResponse,
        SearchOnFocusOutEvent,
        TableExpandCollapseOnClickEvent,
        PopulateQueryData,
        DeleteQueryData,
        CloseConnectionWizard,
        OpenConnectionWizard,
        DocumentConnection,
        RenameQueryName,
        WebPageLoaded,
        SelectDatabase,
        CloseActivityWizard,
        SubmitActivityData = 20,
        ShowDatabase,
        OpenLinkInBrowser,
        ShowMessageBox,
        AdjustDialogHeight,
        FindUsage,
        OpenExpressionEditor,
        SaveQuery,
        GetQueryData,
        ReuseExistingEntity,
        ConfigureSchemaInfo,

        SaveIntermediateQuery,
        LoadUI
    }
}
