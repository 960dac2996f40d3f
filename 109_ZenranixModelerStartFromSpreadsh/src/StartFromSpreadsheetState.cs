/*
 * Lets the closing handler know whether to skip the cancel confirmation.
 */
namespace Zenranix.Modeler.StartFromSpreadsheet;

public class StartFromSpreadsheetState
{
    public bool ShouldSkipDialogCloseConfirmation { get; set; } = false;
}
