/*
 * Supplies the web client's built-in UI texts by passing each one to a callback given by the
 * caller. RegisterTexts is the entry point. It runs nine private helpers, and each helper calls
 * addText once per entry. Every entry has a dotted key and a SystemTextInfo built from a category,
 * a description, an English and a Dutch wording, and, for texts with parameters, the names of
 * their {1}, {2}, ... placeholders. The class keeps no state, so the callback alone decides how
 * the texts are stored and looked up and what happens to a repeated key.
 */
using System;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI {
    [Service]
    internal class SystemTextProvider : ISystemTextProvider {
        /// <summary>
        /// These keys are public constants, so code outside this class can use the same key string
        /// without repeating the literal. Each one is also registered by one of the helpers below,
        /// e.g. this one in AddFileManagerTexts.
        /// </summary>
        public const string FILE_UPLOAD_DOWNLOAD_KEY = "mxui.widget.FileInput.download";
        public const string FILE_UPLOAD_UPLOAD_KEY = "mxui.widget.FileInput.upload";
        public const string LIST_VIEW_LOAD_MORE_KEY = "mxui.widget.ListView.load_more";
        public const string DATE_PICKER_SHOW_CALENDAR = "mxui.widget.DatePicker.open_datepicker";
        public const string VALIDATIONS_VALUE_TOO_LONG = "zenranix.lib.Validations.value_too_long";
        public const string TRUE_KEY = "mxui.common.true";
        public const string FALSE_KEY = "mxui.common.false";
        /// <summary>
        /// Category string shared by every sign-in entry, so all of them carry exactly the same
        /// category value.
        /// </summary>
        private const string SIGN_IN_FORM = "Sign in form";

        /// <summary>
        /// The helpers are private and called only from here, so a helper dropped from this list
        /// never registers its texts. The call order differs from the declaration order; the
        /// helpers do not depend on each other, so the order only decides the sequence in which
        /// addText receives the entries.
        /// </summary>
        public void RegisterTexts(Action<string, SystemTextInfo> addText) {
            AddSignInTexts(addText);
            AddClientTexts(addText);
            AddDialogTexts(addText);
            AddFileManagerTexts(addText);
            AddGridTexts(addText);
            AddClientValidationTexts(addText);
            AddNativeClientTexts(addText);
            AddReportingTexts(addText);
            AddListViewTexts(addText);
        }

        /// <summary>
        /// Native client captions for closing a dialog and for navigation. None has placeholders,
        /// so each SystemTextInfo gets just the four strings.
        /// </summary>
        private static void AddNativeClientTexts(Action<string, SystemTextInfo> addText) {
            addText("mxui.widget.native.ModalDialog.close", new SystemTextInfo("Native client", "Close dialog", "Done", "Klaar"));
            addText("mxui.widget.native.Navigation.back", new SystemTextInfo("Native client", "Back button caption", "Back", "Terug"));
            addText("mxui.widget.native.Navigation.restartApp", new SystemTextInfo("Native client", "Restart app", "Restart app", "Herstart app"));
            addText("mxui.widget.native.Navigation.closeApp", new SystemTextInfo("Native client", "Close app", "Close app", "Sluit app"));
        }

        /// <summary>
        /// The header and the button have separate keys even though both read "Sign in", so either
        /// can be reworded without touching the other.
        /// </summary>
        private static void AddSignInTexts(Action<string, SystemTextInfo> addText) {
            addText("zenranix.signin.loginHeader", new SystemTextInfo(SIGN_IN_FORM, "Sign in header", "Sign in", "Aanmelden"));
            addText("zenranix.signin.username", new SystemTextInfo(SIGN_IN_FORM, "User name", "User name", "Gebruikersnaam"));
            addText("zenranix.signin.password", new SystemTextInfo(SIGN_IN_FORM, "Password", "Password", "Wachtwoord"));
            addText("zenranix.signin.loginButton", new SystemTextInfo(SIGN_IN_FORM, "Sign in", "Sign in", "Aanmelden"));
            addText("zenranix.signin.cancel", new SystemTextInfo(SIGN_IN_FORM, "Cancel sign in", "Cancel", "Annuleren"));
            addText("zenranix.signin.goHomeButton", new SystemTextInfo(SIGN_IN_FORM, "Back to Homepage", "Back to Homepage", "Terug naar de startpagina"));
            // From here on, each key suffix is an HTTP status code with one message per code.
            // httpdefault has no code and holds the generic "Sign in failed" wording.
            addText("zenranix.signin.http401", new SystemTextInfo(SIGN_IN_FORM, "Error: incorrect credentials", "The username or password you entered is incorrect.", "De opgegeven gebruikersnaam of het opgegeven wachtwoord is onjuist."));
            addText("zenranix.signin.http402", new SystemTextInfo(SIGN_IN_FORM, "Error: license insufficient", "The current license does not allow more users to sign in.", "De huidige licentie staat niet toe dat er meer gebruikers inloggen."));
            addText("zenranix.signin.http403", new SystemTextInfo(SIGN_IN_FORM, "Error: page inaccessible", "You don't have enough permissions to access this page. You may try to login as a different user.", "U hebt niet genoeg rechten om deze pagina te openen. U kunt proberen aan te melden als een andere gebruiker."));
            addText("zenranix.signin.http404", new SystemTextInfo(SIGN_IN_FORM, "Error: server not found", "Server not found.", "Server niet gevonden."));
            addText("zenranix.signin.http419", new SystemTextInfo(SIGN_IN_FORM, "Error: session expired", "Your session has expired. Please enter your user name and password to continue working.", "Uw sessie is verlopen. Vul uw gebruikersnaam en wachtwoord in om verder te gaan."));
            addText("zenranix.signin.http460", new SystemTextInfo(SIGN_IN_FORM, "Error: session terminated", "You were signed out, because you signed in somewhere else.", "U bent uitgelogd, omdat u ergens anders hebt ingelogd."));
            addText("zenranix.signin.http500", new SystemTextInfo(SIGN_IN_FORM, "Error: internal server error", "An internal server error occurred.", "Er is een interne serverfout opgetreden."));
            addText("zenranix.signin.http503", new SystemTextInfo(SIGN_IN_FORM, "Error: service unavailable", "Service unavailable.", "Service niet beschikbaar."));
            addText("zenranix.signin.httpdefault", new SystemTextInfo(SIGN_IN_FORM, "Error: generic signin error", "Sign in failed.", "Aanmelden mislukt."));
        }

        private static void AddClientTexts(Action<string, SystemTextInfo> addText) {
            // True and false captions are registered under the public TRUE_KEY and FALSE_KEY
            // constants, so any code using those constants refers to these same entries.
            addText(TRUE_KEY, new SystemTextInfo("Client", "'True' translation", "Yes", "Ja"));
            addText(FALSE_KEY, new SystemTextInfo("Client", "'False' translation", "No", "Nee"));
            addText("mxui.sys.UI.sync_error", new SystemTextInfo("Client", "Error: synchronization unsuccessful", "Your changes cannot be synchronized at this moment. They will be synchronized later.", "Uw wijzigingen kunnen niet worden gesynchroniseerd op dit moment. Ze zullen later worden gesynchroniseerd."));
            addText("mxui.sys.UI.simultaneous_sync_error", new SystemTextInfo("Client", "Error: simultaneous synchronization", "Performing simultaneous synchronizations is not supported. Please try again after the current synchronization is completed.", "Het uitvoeren van gelijktijdige synchronisaties wordt niet ondersteund. Probeer het alstublieft nogmaals nadat de huidige synchronisatie is voltooid."));
            addText("mxui.sys.UI.connection_error", new SystemTextInfo("Client", "Error: connection error", "A connection error occurred, please try again later.", "Er is een verbindingsfout opgetreden, probeert u het later nog eens."));
            addText("mxui.sys.UI.internal_error", new SystemTextInfo("Client", "Error: internal error", "An error occurred, please contact your system administrator.", "Er is een fout opgetreden, neem contact op met uw systeembeheerder."));
            // Placeholder numbering starts at {1}, and the trailing "tab" argument names that
            // placeholder. Entries without placeholders pass no trailing names.
            addText("mxui.widget.TabContent.hidden_validations", new SystemTextInfo("Tab page", "Hidden validations", "Tab {1} contains validation errors but is invisible.", "Tab {1} bevat validatiefouten maar is onzichtbaar.", "tab"));
            addText(DATE_PICKER_SHOW_CALENDAR, new SystemTextInfo("Date picker", "Show date picker", "Show date picker", "Toon datumkiezer"));
            addText("mxui.widget.DataView.validation_error", new SystemTextInfo("Data view", "Validation errors", "One or more input fields contain an invalid value.", "Een of meer invoervelden bevatten een ongeldige waarde."));
            addText("mxui.widget.ReferenceSelector.clean_confirmation", new SystemTextInfo("Reference selector", "Clear confirmation", "Are you sure you want to clear this reference?", "Weet u zeker dat u deze verwijzing wilt leegmaken?"));
            addText("mxui.sys.UI.confirm_delete", new SystemTextInfo("Client", "Confirm delete message", "Are you sure you want to delete this?", "Weet u zeker dat u dit wilt verwijderen?"));
            addText("mxui.widget.SearchInput.empty_dropdown_value", new SystemTextInfo("Search field", "Empty dropdown value", "(empty)", "(leeg)"));
            addText("mxui.widget.DropDownButton.close_button", new SystemTextInfo("Drop-down Button", "'Close' translation", "Close", "Sluiten"));
        }

        /// <summary>
        /// File input texts. The two button captions use the public key constants; the other
        /// entries use literal keys.
        /// </summary>
        private static void AddFileManagerTexts(Action<string, SystemTextInfo> addText) {
            addText(FILE_UPLOAD_DOWNLOAD_KEY, new SystemTextInfo("File manager/image viewer", "'Download' button caption", "Download", "Download"));
            addText(FILE_UPLOAD_UPLOAD_KEY, new SystemTextInfo("File manager/image viewer", "'Browse' button caption", "Browse...", "Bladeren..."));
            // Both languages use the same "..." text, so this entry has no language-specific
            // wording.
            addText("mxui.widget.FileInput.no_file_selected", new SystemTextInfo("File manager/image viewer", "No file selected for upload", "...", "..."));
            addText("mxui.widget.FileInput.incorrect_extension", new SystemTextInfo("File manager/image viewer", "Error: incorrect file extension", "You can only upload files of the following types here: {1}.", "U kunt hier alleen bestanden van de volgende types uploaden: {1}.", "allowed file extensions"));
            // Two placeholders with two trailing names in the same order: {1} is the selected file
            // size and {2} the maximum. For example, 12 and 10 give "The size of the selected file
            // (12MB) is larger than the maximum size (10MB)." The MB unit is part of the text, so
            // the values filled in must already be in megabytes.
            addText("mxui.widget.FileInput.file_too_large", new SystemTextInfo("File manager/image uploader", "Error: file too large", "The size of the selected file ({1}MB) is larger than the maximum size ({2}MB).", "De grootte van het geselecteerde bestand ({1}MB) is groter dan de maximum grootte ({2}MB).", "selected file size", "maximum file size"));
        }

        /// <summary>
        /// Grid, paging and reference-set texts. The a11y keys use the "Accessibility" category
        /// rather than "Data grid".
        /// </summary>
        private static void AddGridTexts(Action<string, SystemTextInfo> addText) {
            addText("mxui.widget.DataGrid.search", new SystemTextInfo("Data grid", "'Search' button caption", "Search", "Zoeken"));
            addText("mxui.widget.DataGrid.reset", new SystemTextInfo("Data grid", "'Reset' button caption", "Reset", "Wissen"));
            addText("mxui.widget.DataGrid.waitForSearch", new SystemTextInfo("Data grid", "'Wait for search' text", "Please enter one or more search criteria.", "Vul alstublieft één of meer zoekcriteria in."));
            addText("mxui.widget.SelectBox.itemsSelected", new SystemTextInfo("Data grid", "Multi-select search field text", "{1} items selected", "{1} items geselecteerd", "number of selected items"));
            addText("mxui.widget.DataGrid.no_selection", new SystemTextInfo("Data grid", "Error: no selection", "No selection available", "Geen selectie beschikbaar"));
            // Plural delete confirmation with a count. The single-object delete confirmation is
            // the separate mxui.sys.UI.confirm_delete key in AddClientTexts.
            addText("mxui.widget.DataGrid.confirm_delete", new SystemTextInfo("Data grid", "Confirm delete message (for multiple objects)", "Delete {1} items?", "Verwijder {1} regels?", "number of items"));
            addText("mxui.widget.DataGrid.page_number", new SystemTextInfo("Data grid", "Page number", "Page {1}", "Pagina {1}", "page number"));
            // Removing references uses a pair of texts: this plural one with a count, and the next
            // one for a single object, which has no placeholder.
            addText("mxui.widget.ReferenceSetSelector.confirm_remove_references", new SystemTextInfo("Reference set selector", "Confirm removing reference (for multiple objects)", "Are you sure you want to remove {1} references?", "Weet u zeker dat u {1} verwijzingen wilt verwijderen?", "number of items"));
            addText("mxui.widget.ReferenceSetSelector.confirm_remove_reference", new SystemTextInfo("Reference set selector", "Confirm removing reference (for single object)", "Are you sure you want to remove this reference?", "Weet u zeker dat u deze verwijzing wilt verwijderen?"));
            addText("mxui.widget.Grid.a11y.first_page", new SystemTextInfo("Accessibility", "Grid 'First Page' button caption", "Go to first page", "Ga naar de eerste pagina"));
            addText("mxui.widget.Grid.a11y.previous_page", new SystemTextInfo("Accessibility", "Grid 'Previous page' button caption", "Go to previous page", "Ga naar de vorige pagina"));
            addText("mxui.widget.Grid.a11y.next_page", new SystemTextInfo("Accessibility", "Grid 'Next page' button caption", "Go to next page", "Ga naar de volgende pagina"));
            addText("mxui.widget.Grid.a11y.last_page", new SystemTextInfo("Accessibility", "Grid 'Last page' button caption", "Go to last page", "Ga naar de laatste pagina"));
            addText("mxui.widget.Grid.a11y.page_status", new SystemTextInfo("Accessibility", "Grid Page status text", "Currently showing", "Huidige weergave"));
            addText("mxui.widget.Grid.a11y.navigation_aria_label", new SystemTextInfo("Accessibility", "Grid pagination bar aria label", "Pagination", "Paginering"));
        }

        /// <summary>
        /// Client-side validation messages, all under one category. Only invalid_attribute takes
        /// placeholders.
        /// </summary>
        private static void AddClientValidationTexts(Action<string, SystemTextInfo> addText) {
            addText("zenranix.lib.Validations.invalid_date", new SystemTextInfo("Validation (client-side)", "Invalid date", "Invalid date", "Ongeldige datum"));
            addText("zenranix.lib.Validations.invalid_number", new SystemTextInfo("Validation (client-side)", "Invalid number", "Invalid number", "Ongeldig nummer"));
            // The 20 and 8 digit limits appear only as words in this message; nothing here
            // enforces them. If a limit changes elsewhere, this text has to be edited by hand in
            // both languages.
            addText("zenranix.lib.Validations.range_decimal", new SystemTextInfo("Validation (client-side)", "Decimal out of range", "Decimal values may contain no more than 20 digits before and 8 digits behind the decimal point.", "Decimale getallen moeten minder getallen bevatten dan 20 decimalen voor en 8 getallen na de punt."));
            // Integer and long overflow use the same wording but keep separate keys, so each can
            // be reworded on its own.
            addText("zenranix.lib.Validations.range_integer", new SystemTextInfo("Validation (client-side)", "Integer out of range", "This number is too big.", "Dit getal is te groot."));
            addText("zenranix.lib.Validations.range_long", new SystemTextInfo("Validation (client-side)", "Long out of range", "This number is too big.", "Dit getal is te groot."));
            // {1} is the rejected value and {2} the field. For example, 'abc' and Age give "Value
            // 'abc' is not valid for field Age."
            addText("zenranix.lib.Validations.invalid_attribute", new SystemTextInfo("Validation (client-side)", "Invalid value", "Value '{1}' is not valid for field {2}.", "De waarde '{1}' is niet geldig voor het veld {2}.", "value", "field"));
            addText("zenranix.lib.Validations.invalid_value", new SystemTextInfo("Validation (client-side)", "Invalid value (generic message)", "This value is not valid.", "Deze waarde is niet geldig."));
            addText("zenranix.lib.Validations.required_field", new SystemTextInfo("Validation (client-side)", "Required field", "This field is required.", "Dit veld moet verplicht ingevuld worden."));
            // Registered through the public VALIDATIONS_VALUE_TOO_LONG constant, so other code can
            // refer to this message by the same key.
            addText(VALIDATIONS_VALUE_TOO_LONG, new SystemTextInfo("Validation (client-side)", "Value too long", "Value too long.", "Waarde is te lang."));
        }

        /// <summary>
        /// Captions and titles for message dialogs. The last entry is the close label of a popup
        /// page, filed under the "Accessibility" category.
        /// </summary>
        private static void AddDialogTexts(Action<string, SystemTextInfo> addText) {
            addText("mxui.widget.DialogMessage.ok", new SystemTextInfo("Message dialog", "'OK' button caption", "Okay", "Oké"));
            addText("mxui.widget.DialogMessage.cancel", new SystemTextInfo("Message dialog", "'Cancel' button caption", "Cancel", "Annuleren"));
            addText("mxui.widget.DialogMessage.file_download", new SystemTextInfo("Message dialog", "'Download file' dialog title", "Download file", "Download bestand"));
            addText("mxui.widget.DialogMessage.file_download_message", new SystemTextInfo("Message dialog", "'Download file' dialog description", "Are you sure you want to download this file?", "Weet u zeker dat u dit bestand wilt downloaden?"));
            addText("mxui.widget.DialogMessage.info", new SystemTextInfo("Message dialog", "'Information' dialog title", "Information", "Informatie"));
            addText("mxui.widget.DialogMessage.warning", new SystemTextInfo("Message dialog", "'Warning' dialog title", "Warning", "Waarschuwing"));
            addText("mxui.widget.DialogMessage.error", new SystemTextInfo("Message dialog", "'Error' dialog title", "Error", "Fout"));
            addText("mxui.widget.ConfirmationDialog.caption", new SystemTextInfo("Message dialog", "'Confirmation' dialog title", "Confirmation", "Bevestiging"));
            addText("mxui.widget.Window.close", new SystemTextInfo("Accessibility", "Page popup close 'x' button label", "close", "sluiten"));
        }

        /// <summary>
        /// Reporting texts. The ReportParameter entries describe filter ranges, and the
        /// MxDataSource entries describe a position within paged data.
        /// </summary>
        private static void AddReportingTexts(Action<string, SystemTextInfo> addText) {
            addText("reporting.widget.ReportParameter.all", new SystemTextInfo("Reporting parameter", "All", "All", "Alles"));
            addText("reporting.widget.ReportParameter.less_than", new SystemTextInfo("Reporting parameter", "Less than", "Less than {1}", "Minder dan {1}", "value"));
            addText("reporting.widget.ReportParameter.greater_than", new SystemTextInfo("Reporting parameter", "Greater than", "{1} or greater", "{1} of meer", "value"));
            // {1} is the lower bound and {2} the upper bound, so 5 and 10 give "From 5 to 10" in
            // English and "Van 5 tot 10" in Dutch.
            addText("reporting.widget.ReportParameter.from_to", new SystemTextInfo("Reporting parameter", "Range", "From {1} to {2}", "Van {1} tot {2}", "lower bound", "upper bound"));
            // Three placeholders in the order start, finish, size: 1, 20 and 57 give "1 to 20 of
            // 57". The next key drops the size and ends at "{1} to {2}", for use when no total is
            // given.
            addText("zenranix.lib.MxDataSource.status", new SystemTextInfo("Reporting", "Status", "{1} to {2} of {3}", "{1} tot {2} van {3}", "start", "finish", "size"));
            addText("zenranix.lib.MxDataSource.status_without_size", new SystemTextInfo("Reporting", "Status without size", "{1} to {2}", "{1} tot {2}", "start", "finish"));
            addText("reporting.widget.ReportMatrix.excel_btn_caption", new SystemTextInfo("Reporting", "'Export to Excel' button caption", "Export to Excel", "Exporteer naar Excel"));
        }

        /// <summary>
        /// List view texts. Only the "Load more" caption uses a public key constant; search and the
        /// empty-result message use literal keys.
        /// </summary>
        private static void AddListViewTexts(Action<string, SystemTextInfo> addText) {
            addText(LIST_VIEW_LOAD_MORE_KEY, new SystemTextInfo("List view", "'Load more' button caption", "Load more...", "Laad meer..."));
            addText("mxui.widget.ListView.search", new SystemTextInfo("List view", "Search text", "Search", "Zoek"));
            addText("mxui.widget.ListView.no_items", new SystemTextInfo("List view", "'No items found' message", "No items found", "Geen resultaten gevonden"));
        }
    }
}
