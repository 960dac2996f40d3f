/*
 * Fixed captions, category, default output names, icon resource keys, dialog sizes and an alert
 * message for the Query external database activity.
 */
namespace Zenranix.DatabaseConnector.Extension.CustomActivity;

public static class IMxActivityConstants
{
    public const string ACTIVITY_CAPTION = "Query external database";
    public const string ACTIVITY_TITLE = "Query External Database";
    public const string ACTIVITY_CATEGORY = "Integration activities";

    /// <summary>
    /// Defaults for DML query output: the variable name and the return type text shown for it.
    /// </summary>
    public const string DEFAULT_OUTPUT_VARIABLE_NAME_DML_QUERY = "numberOfAffectedRows";
    public const string DEFAULT_RETURN_TYPE_DML_QUERY = "Integer/Long";

    public const string ACTIVITY_MENU_ICON_LIGHT = "ActivityMenuIconLight";
    public const string ACTIVITY_MENU_ICON_DARK = "ActivityMenuIconDark";

    public const string ACTIVITY_TOOLBOX_TILE_ICON_LIGHT = "ActivityToolboxTileIconLight";
    public const string ACTIVITY_TOOLBOX_TILE_ICON_DARK = "ActivityToolboxTileIconDark";

    /// <summary>
    /// One width and several heights for the activity dialog, chosen per dialog state as the names
    /// indicate.
    /// </summary>
    public const int ACTIVITY_DIALOG_INITIAL_HEIGHT = 180;
    public const int ACTIVITY_DIALOG_WIDTH = 800;
    public const int ACTIVITY_DIALOG_FINAL_HEIGHT = 510;
    public const int ACTIVITY_DIALOG_HEIGHT_WITH_NO = 480;
    public const int ACTIVITY_DIALOG_HEIGHT_WITH_INCOMPLETE_QUERY = 525;

    // Alert Messages
    public const string SELECTED_DOCUMENT_REMOVED_MESSAGE =
        "The selected external database connection no longer exists.";
}
