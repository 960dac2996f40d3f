/*
 * Selects the input kind of a generic edit dialog: a plain string field or a text area.
 */
namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.GenericEditDialog;

public enum GenericEditType
{
    String,
    TextArea
}
