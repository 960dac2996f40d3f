using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.ClosePageSettings
{
    /// <summary>
    /// Extension methods shared by client and microflow close actions to keep their JSON output
    /// identical.
    /// </summary>
    public static class ClosePageSettingsUtil
    {
        /// <summary>
        /// This method writes all <see cref="ClosePageClientAction"/>-specific JSON properties for the widget builder.
        /// </summary>
        /// <param name="closePageClientAction">The <see cref="ClosePageClientAction"/> to write the properties from.</param>
        /// <param name="writer">The JSON writer to write the JSON to.</param>
        public static void WriteClosePageProperties(this ClosePageClientAction closePageClientAction, JsonWriter writer)
        {
            // Both overloads write the same "numberOfPages" key, so the widget builder reads one
            // property whichever action type it gets; renaming it here means renaming it in the
            // other overload too.
            JsonWriterUtil.WriteProperty(writer, "numberOfPages", closePageClientAction.NumberOfPages);
        }

        /// <summary>
        /// This method writes all <see cref="CloseFormAction"/>-specific JSON properties for the widget builder.
        /// </summary>
        /// <param name="closeFormAction">The <see cref="CloseFormAction"/> to write the properties from.</param>
        /// <param name="writer">The JSON writer to write the JSON to.</param>
        public static void WriteClosePageProperties(this CloseFormAction closeFormAction, JsonWriter writer)
        {
            // Must stay in step with the ClosePageClientAction overload above. The microflow action
            // holds the number as an expression; its text is written.
            JsonWriterUtil.WriteProperty(writer, "numberOfPages", closeFormAction.NumberOfPagesToClose?.ToString());
        }
    }
}
