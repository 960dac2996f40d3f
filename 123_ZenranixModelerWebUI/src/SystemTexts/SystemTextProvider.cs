/*
 * Supplies the catalogue of built-in UI texts. Each entry is reported to a caller-supplied
 * callback as a key plus a SystemTextInfo that holds a component name, a label, an English text, a
 * Dutch text and, when the text has numbered placeholders, the names of those placeholders.
 * RegisterTexts is the single entry point: it calls one private helper per group of texts, and
 * each helper makes one callback call per key. The provider keeps no state, so every call to
 * RegisterTexts reports the same set of texts again. Storing and looking up the texts are left
 * entirely to the callback.
 */
using System;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.SystemTexts
{
    /// <summary>
    /// This class contains the built-in specification for the built-in texts 
    /// (also referred to as System texts). If a text has 'placholders' to be filled in (e.g. {1}) 
    /// at run-time, the names of these arguments should be specified in the argument names array.
    /// </summary>
    [Service]
    public class SystemTextProvider : ISystemTextProvider
    {
        /// <summary>
        /// These keys are public constants, so other code can name these texts without repeating
        /// the literal. Each one is registered below under the same string.
        /// </summary>
        public const string FILE_UPLOAD_DOWNLOAD_KEY = "mxui.widget.FileInput.download";
        public const string FILE_UPLOAD_UPLOAD_KEY = "mxui.widget.FileInput.upload";
        public const string LIST_VIEW_LOAD_MORE_KEY = "mxui.widget.ListView.load_more";
        public const string DATE_PICKER_SHOW_CALENDAR = "mxui.widget.DatePicker.open_datepicker";
        public const string VALIDATIONS_VALUE_TOO_LONG = "zenranix.lib.Validations.value_too_long";

        /// <summary>
        /// Keys for the captions shown for boolean values. AddClientTexts registers them with the
        /// English texts "Yes" and "No".
        /// </summary>
        public const string TRUE_KEY = "mxui.common.true";
        public const string FALSE_KEY = "mxui.common.false";
        /// <summary>
        /// Shared component name for every sign-in entry, so all of those texts are grouped under
        /// one component.
        /// </summary>
        private const string SIGN_IN_FORM = "Sign in form";

        /// <summary>
        /// Reports the built-in texts group by group in this order. Across all groups no key is
        /// passed twice, so the callback never sees a duplicate from this provider; what it would
        /// do with one is up to the callback.
        /// </summary>
        public void RegisterTexts(Action<string, SystemTextInfo> addText)
        {
            AddSignInTexts(addText);
            AddClientTexts(addText);
            AddDialogTexts(addText);
            AddFileManagerTexts(addText);
            AddGridTexts(addText);
            AddClientValidationTexts(addText);
            AddNativeClientTexts(addText);
            AddMxDataSourceTexts(addText);
            AddListViewTexts(addText);
        }

        /// <summary>
        /// Four texts for the native client. None of them has placeholders, so no argument names
        /// follow the Dutch text.
        /// </summary>
        private static void AddNativeClientTexts(Action<string, SystemTextInfo> addText)
        {
            addText("mxui.widget.native.ModalDialog.close", new SystemTextInfo("Native client", "Close dialog", "Done", "Klaar"));
            addText("mxui.widget.native.Navigation.back", new SystemTextInfo("Native client", "Back button caption", "Back", "Terug"));
            addText("mxui.widget.native.Navigation.restartApp", new SystemTextInfo("Native client", "Restart app", "Restart app", "Herstart app"));
            addText("mxui.widget.native.Navigation.closeApp", new SystemTextInfo("Native client", "Close app", "Close app", "Sluit app"));
        }

        /// <summary>
        /// Sign-in form texts. Each error entry's key is "zenranix.signin.http" followed by a
        /// status number, and its label describes the situation. "httpdefault" carries the generic
        /// sign-in failure text. This class does not decide which key is shown for a given
        /// response.
        /// </summary>
        private static void AddSignInTexts(Action<string, SystemTextInfo> addText)
        {
            // The header and the button have the same English and Dutch text but separate keys and
            // labels, so each can be translated independently.
            addText("zenranix.signin.loginHeader", new SystemTextInfo(SIGN_IN_FORM, "Sign in header", "Sign in", "Aanmelden"));
            addText("zenranix.signin.username", new SystemTextInfo(SIGN_IN_FORM, "User name", "User name", "Gebruikersnaam"));
            addText("zenranix.signin.password", new SystemTextInfo(SIGN_IN_FORM, "Password", "Password", "Wachtwoord"));
            addText("zenranix.signin.loginButton", new SystemTextInfo(SIGN_IN_FORM, "Sign in", "Sign in", "Aanmelden"));
            addText("zenranix.signin.cancel", new SystemTextInfo(SIGN_IN_FORM, "Cancel sign in", "Cancel", "Annuleren"));
            addText("zenranix.signin.goHomeButton", new SystemTextInfo(SIGN_IN_FORM, "Back to Homepage", "Back to Homepage", "Terug naar de startpagina"));

            // Long error texts are split over several lines, but the argument order is the same:
            // component, label, English, Dutch.
            addText("zenranix.signin.http401", new SystemTextInfo(
                SIGN_IN_FORM, 
                "Error: incorrect credentials", 
                "The username or password you entered is incorrect.", 
                "De opgegeven gebruikersnaam of het opgegeven wachtwoord is onjuist."));

            addText("zenranix.signin.http402", new SystemTextInfo(
                SIGN_IN_FORM, 
                "Error: license insufficient", 
                "The current license does not allow more users to sign in.", 
                "De huidige licentie staat niet toe dat er meer gebruikers inloggen."));

            addText("zenranix.signin.http403", new SystemTextInfo(
                SIGN_IN_FORM, 
                "Error: page inaccessible", 
                "You don't have enough permissions to access this page. You may try to login as a different user.", 
                "U hebt niet genoeg rechten om deze pagina te openen. U kunt proberen aan te melden als een andere gebruiker."));

            addText("zenranix.signin.http404", new SystemTextInfo(
                SIGN_IN_FORM, 
                "Error: server not found", 
                "Server not found.", 
                "Server niet gevonden."));

            // The labels give the meaning of these two keys: an expired session asks the user to
            // sign in again, and a terminated session is one ended by signing in elsewhere.
            addText("zenranix.signin.http419", new SystemTextInfo(
                SIGN_IN_FORM, 
                "Error: session expired", 
                "Your session has expired. Please enter your user name and password to continue working.", 
                "Uw sessie is verlopen. Vul uw gebruikersnaam en wachtwoord in om verder te gaan."));

            addText("zenranix.signin.http460", new SystemTextInfo(
                SIGN_IN_FORM, 
                "Error: session terminated", 
                "You were signed out, because you signed in somewhere else.", 
                "U bent uitgelogd, omdat u ergens anders hebt ingelogd."));

            addText("zenranix.signin.http500", new SystemTextInfo(
                SIGN_IN_FORM, 
                "Error: internal server error", 
                "An internal server error occurred.", 
                "Er is een interne serverfout opgetreden."));

            addText("zenranix.signin.http503", new SystemTextInfo(
                SIGN_IN_FORM, 
                "Error: service unavailable", 
                "Service unavailable.", 
                "Service niet beschikbaar."));

            // Fallback entry, labelled as a generic sign-in error.
            addText("zenranix.signin.httpdefault", new SystemTextInfo(
                SIGN_IN_FORM, 
                "Error: generic signin error", 
                "Sign in failed.", 
                "Aanmelden mislukt."));
        }
                
        /// <summary>
        /// The "Client" group mixes several component names (tab page, date picker, data view,
        /// selectors and more), so one helper does not mean one component.
        /// </summary>
        private static void AddClientTexts(Action<string, SystemTextInfo> addText)
        {
            addText(TRUE_KEY, new SystemTextInfo("Client", "'True' translation", "Yes", "Ja"));
            addText(FALSE_KEY, new SystemTextInfo("Client", "'False' translation", "No", "Nee"));

            addText("mxui.sys.UI.sync_error", new SystemTextInfo("Client",
                "Error: synchronization unsuccessful", 
                "Your changes cannot be synchronized at this moment. They will be synchronized later.", 
                "Uw wijzigingen kunnen niet worden gesynchroniseerd op dit moment. Ze zullen later worden gesynchroniseerd."));
            
            addText("mxui.sys.UI.simultaneous_sync_error", new SystemTextInfo("Client", 
                "Error: simultaneous synchronization", 
                "Performing simultaneous synchronizations is not supported. Please try again after the current synchronization is completed.", 
                "Het uitvoeren van gelijktijdige synchronisaties wordt niet ondersteund. Probeer het alstublieft nogmaals nadat de huidige synchronisatie is voltooid."));

            addText("mxui.sys.UI.connection_error", new SystemTextInfo("Client", 
                "Error: connection error", 
                "A connection error occurred, please try again later.", 
                "Er is een verbindingsfout opgetreden, probeert u het later nog eens."));

            addText("mxui.sys.UI.internal_error", new SystemTextInfo("Client",
                "Error: internal error",
                "An error occurred, please contact your system administrator.",
                "Er is een fout opgetreden, neem contact op met uw systeembeheerder."));

            // First text with a placeholder. Placeholders are numbered from {1}, and the single
            // trailing string "tab" names {1}.
            addText("mxui.widget.TabContent.hidden_validations", new SystemTextInfo("Tab page", 
                "Hidden validations",
                "Tab {1} contains validation errors but is invisible.",
                "Tab {1} bevat validatiefouten maar is onzichtbaar.", 
                "tab"));

            // Registered under the public date picker constant rather than a literal key.
            addText(DATE_PICKER_SHOW_CALENDAR, new SystemTextInfo("Date picker",
                "Show date picker",
                "Show date picker",
                "Toon datumkiezer"));

            addText("mxui.widget.DataView.validation_error", new SystemTextInfo("Data view",
                "Validation errors",
                "One or more input fields contain an invalid value.",
                "Een of meer invoervelden bevatten een ongeldige waarde."));

            addText("mxui.widget.ReferenceSelector.clean_confirmation", new SystemTextInfo("Reference selector",
                "Clear confirmation",
                "Are you sure you want to clear this reference?",
                "Weet u zeker dat u deze verwijzing wilt leegmaken?"));

            addText("mxui.sys.UI.confirm_delete", new SystemTextInfo("Client",
                "Confirm delete message",
                "Are you sure you want to delete this?",
                "Weet u zeker dat u dit wilt verwijderen?"));

            addText("mxui.widget.SearchInput.empty_dropdown_value", new SystemTextInfo("Search field",
                "Empty dropdown value",
                "(empty)",
                "(leeg)"));

            addText("mxui.widget.DropDownButton.close_button", new SystemTextInfo("Drop-down Button",
                "'Close' translation",
                "Close",
                "Sluiten"));

            addText("mxui.sys.UI.page_not_found", new SystemTextInfo("Client",
                "Error: page not found",
                "The page you requested was not found. You are redirected to the home page.",
                "Deze pagina kon niet gevonden worden. U word doorverwezen naar de home page"));
        }

        private static void AddFileManagerTexts(Action<string, SystemTextInfo> addText)
        {
            addText(FILE_UPLOAD_DOWNLOAD_KEY, new SystemTextInfo("File manager/image viewer",
                "'Download' button caption",
                "Download",
                "Download"));
            addText(FILE_UPLOAD_UPLOAD_KEY, new SystemTextInfo("File manager/image viewer",
                "'Browse' button caption",
                "Browse...",
                "Bladeren..."));

            // Both the English and the Dutch text are the literal "..." shown when no file is
            // chosen.
            addText("mxui.widget.FileInput.no_file_selected", new SystemTextInfo("File manager/image viewer",
                "No file selected for upload",
                "...",
                "..."));

            // The single placeholder {1} is named "allowed file extensions", so the list of
            // allowed types is inserted there.
            addText("mxui.widget.FileInput.incorrect_extension", new SystemTextInfo("File manager/image viewer",
                "Error: incorrect file extension",
                "You can only upload files of the following types here: {1}.",
                "U kunt hier alleen bestanden van de volgende types uploaden: {1}.",
                "allowed file extensions"
                ));

            // The names are matched to the placeholders by position: "selected file size" names
            // {1} and "maximum file size" names {2}. If the sizes 12 and 10 are filled in that
            // order, the English reads "(12MB) is larger than the maximum size (10MB)".
            addText("mxui.widget.FileInput.file_too_large", new SystemTextInfo("File manager/image uploader",
                "Error: file too large",
                "The size of the selected file ({1}MB) is larger than the maximum size ({2}MB).",
                "De grootte van het geselecteerde bestand ({1}MB) is groter dan de maximum grootte ({2}MB).",
                "selected file size",
                "maximum file size"
                ));
        }

        /// <summary>
        /// Grid texts. The group also registers select box and reference set selector keys, plus a
        /// block of texts under the "Accessibility" component.
        /// </summary>
        private static void AddGridTexts(Action<string, SystemTextInfo> addText)
        {
            addText("mxui.widget.DataGrid.search",
                new SystemTextInfo("Data grid", "'Search' button caption", "Search", "Zoeken"));

            addText("mxui.widget.DataGrid.reset",
                new SystemTextInfo("Data grid", "'Reset' button caption", "Reset", "Wissen"));

            addText("mxui.widget.DataGrid.waitForSearch", new SystemTextInfo("Data grid",
                "'Wait for search' text",
                "Please enter one or more search criteria.",
                "Vul alstublieft één of meer zoekcriteria in."));

            // Uses a SelectBox key but is filed under the "Data grid" component. Its only
            // placeholder is the item count.
            addText("mxui.widget.SelectBox.itemsSelected", new SystemTextInfo("Data grid",
                "Multi-select search field text",
                "{1} items selected",
                "{1} items geselecteerd",
                "number of selected items"
                ));

            addText("mxui.widget.DataGrid.no_selection", new SystemTextInfo("Data grid",
                "Error: no selection",
                "No selection available",
                "Geen selectie beschikbaar"));

            // A separate key from "mxui.sys.UI.confirm_delete". This is the multiple-object
            // version and takes the number of items as {1}.
            addText("mxui.widget.DataGrid.confirm_delete", new SystemTextInfo("Data grid",
                "Confirm delete message (for multiple objects)",
                "Delete {1} items?",
                "Verwijder {1} regels?",
                "number of items"));
            
            addText("mxui.widget.DataGrid.page_number", new SystemTextInfo("Data grid",
                "Page number",
                "Page {1}",
                "Pagina {1}",
                "page number"
                ));
            
            // The plural and singular keys differ only by the trailing "s". Only the plural takes
            // a count placeholder.
            addText("mxui.widget.ReferenceSetSelector.confirm_remove_references", new SystemTextInfo("Reference set selector",
                "Confirm removing reference (for multiple objects)",
                "Are you sure you want to remove {1} references?",
                "Weet u zeker dat u {1} verwijzingen wilt verwijderen?",
                "number of items"));

            addText("mxui.widget.ReferenceSetSelector.confirm_remove_reference", new SystemTextInfo("Reference set selector", 
                "Confirm removing reference (for single object)", 
                "Are you sure you want to remove this reference?", 
                "Weet u zeker dat u deze verwijzing wilt verwijderen?"));

            // Six accessibility captions for grid paging, all without placeholders.
            addText("mxui.widget.Grid.a11y.first_page", new SystemTextInfo("Accessibility",
                "Grid 'First Page' button caption",
                "Go to first page",
                "Ga naar de eerste pagina"));
            addText("mxui.widget.Grid.a11y.previous_page", new SystemTextInfo("Accessibility",
                "Grid 'Previous page' button caption",
                "Go to previous page",
                "Ga naar de vorige pagina"));
            addText("mxui.widget.Grid.a11y.next_page", new SystemTextInfo("Accessibility",
                "Grid 'Next page' button caption",
                "Go to next page",
                "Ga naar de volgende pagina"));
            addText("mxui.widget.Grid.a11y.last_page", new SystemTextInfo("Accessibility",
                "Grid 'Last page' button caption",
                "Go to last page",
                "Ga naar de laatste pagina"));
            addText("mxui.widget.Grid.a11y.page_status", new SystemTextInfo("Accessibility",
                "Grid Page status text",
                "Currently showing",
                "Huidige weergave"));
            addText("mxui.widget.Grid.a11y.navigation_aria_label", new SystemTextInfo("Accessibility",
                "Grid pagination bar aria label",
                "Pagination",
                "Paginering"));
        }

        /// <summary>
        /// Texts for client-side validation, all under the same component name.
        /// </summary>
        private static void AddClientValidationTexts(Action<string, SystemTextInfo> addText)
        {
            addText("zenranix.lib.Validations.invalid_date", new SystemTextInfo("Validation (client-side)",
                "Invalid date",
                "Invalid date",
                "Ongeldige datum"));
            
            addText("zenranix.lib.Validations.invalid_number", new SystemTextInfo("Validation (client-side)",
                "Invalid number",
                "Invalid number",
                "Ongeldig nummer"));

            // The 20 and 8 digit limits appear only in the message text. Nothing in this class
            // checks values against them.
            addText("zenranix.lib.Validations.range_decimal", new SystemTextInfo("Validation (client-side)",
                "Decimal out of range",
                "Decimal values may contain no more than 20 digits before and 8 digits behind the decimal point.",
                "Decimale getallen moeten minder getallen bevatten dan 20 decimalen voor en 8 getallen na de punt."));

            // The integer and long range messages have identical texts but separate keys, so they
            // can be translated differently.
            addText("zenranix.lib.Validations.range_integer", new SystemTextInfo("Validation (client-side)",
                "Integer out of range",
                "This number is too big.",
                "Dit getal is te groot."));

            addText("zenranix.lib.Validations.range_long", new SystemTextInfo("Validation (client-side)",
                "Long out of range",
                "This number is too big.",
                "Dit getal is te groot."));

            // Two placeholders named "value" and "field", in that order. For example, filling
            // "abc" and "Age" gives the English "Value 'abc' is not valid for field Age."
            addText("zenranix.lib.Validations.invalid_attribute", new SystemTextInfo("Validation (client-side)",
                "Invalid value",
                "Value '{1}' is not valid for field {2}.",
                "De waarde '{1}' is niet geldig voor het veld {2}.",
                "value", "field"));

            addText("zenranix.lib.Validations.invalid_value", new SystemTextInfo("Validation (client-side)",
                "Invalid value (generic message)",
                "This value is not valid.",
                "Deze waarde is niet geldig."));

            addText("zenranix.lib.Validations.required_field", new SystemTextInfo("Validation (client-side)",
                "Required field",
                "This field is required.",
                "Dit veld moet verplicht ingevuld worden."));

            // Registered under the public constant for the too-long message.
            addText(VALIDATIONS_VALUE_TOO_LONG, new SystemTextInfo("Validation (client-side)",
                "Value too long",
                "Value too long.",
                "Waarde is te lang."));

            // Placeholder {1} is the field and {2} the issue. For example, "Name" and "too short"
            // read "Name has an issue: too short".
            addText("zenranix.lib.Validations.field_issue", new SystemTextInfo("Validation (client-side)",
                "Field has an issue",
                "{1} has an issue: {2}",
                "{1} heeft een probleem: {2}",
                "field", "issue"));
        }

        /// <summary>
        /// Message dialog captions and titles. The popup close label at the end is filed under
        /// "Accessibility" instead.
        /// </summary>
        private static void AddDialogTexts(Action<string, SystemTextInfo> addText)
        {
            addText("mxui.widget.DialogMessage.ok", new SystemTextInfo("Message dialog",
                "'OK' button caption",
                "Okay",
                "Oké"));
            addText("mxui.widget.DialogMessage.cancel", new SystemTextInfo("Message dialog",
                "'Cancel' button caption",
                "Cancel",
                "Annuleren"));

            addText("mxui.widget.DialogMessage.file_download", new SystemTextInfo("Message dialog",
                "'Download file' dialog title",
                "Download file",
                "Download bestand"));

            addText("mxui.widget.DialogMessage.file_download_message", new SystemTextInfo("Message dialog",
                "'Download file' dialog description",
                "Are you sure you want to download this file?",
                "Weet u zeker dat u dit bestand wilt downloaden?"));

            addText("mxui.widget.DialogMessage.info", new SystemTextInfo("Message dialog",
                "'Information' dialog title",
                "Information",
                "Informatie"));

            addText("mxui.widget.DialogMessage.warning", new SystemTextInfo("Message dialog",
                "'Warning' dialog title",
                "Warning",
                "Waarschuwing"));

            addText("mxui.widget.DialogMessage.error", new SystemTextInfo("Message dialog",
                "'Error' dialog title",
                "Error",
                "Fout"));

            addText("mxui.widget.ConfirmationDialog.caption", new SystemTextInfo("Message dialog",
                "'Confirmation' dialog title",
                "Confirmation",
                "Bevestiging"));

            addText("mxui.widget.Window.close", new SystemTextInfo("Accessibility",
                "Page popup close 'x' button label",
                "close",
                "sluiten"));
        }

        /// <summary>
        /// Here the placeholder names are passed as an explicit array rather than as trailing
        /// strings; the constructor accepts both forms. With start 1, finish 20 and size 57 filled
        /// in order, the English status reads "1 to 20 of 57". The variant without a size drops the
        /// total.
        /// </summary>
        private static void AddMxDataSourceTexts(Action<string, SystemTextInfo> addText)
        {
            addText("zenranix.lib.MxDataSource.status", new SystemTextInfo("Reporting",
                "Status",
                "{1} to {2} of {3}",
                "{1} tot {2} van {3}", new []{"start", "finish", "size"}));

            addText("zenranix.lib.MxDataSource.status_without_size", new SystemTextInfo("Reporting",
                "Status without size",
                "{1} to {2}",
                "{1} tot {2}", new []{"start", "finish"}));
        }

        /// <summary>
        /// List view texts. The first entry is registered under the public load-more constant.
        /// </summary>
        private static void AddListViewTexts(Action<string, SystemTextInfo> addText)
        {
            addText(LIST_VIEW_LOAD_MORE_KEY, new SystemTextInfo("List view", // Component
                "'Load more' button caption", // Label
                "Load more...", // EN
                "Laad meer..." // NL
                ));

            addText("mxui.widget.ListView.search", new SystemTextInfo("List view",
                "Search text",
                "Search",
                "Zoek"));

            // Shown when the list has no items. The text has no placeholders.
            addText("mxui.widget.ListView.no_items", new SystemTextInfo("List view",
                "'No items found' message",
                "No items found",
                "Geen resultaten gevonden"));

            addText("mxui.widget.ListView.refresh", new SystemTextInfo("List view",
                "Refresh/Clear",
                "Refresh/Clear",
                "Vernieuwen/Wissen"));
        }

    }
}
