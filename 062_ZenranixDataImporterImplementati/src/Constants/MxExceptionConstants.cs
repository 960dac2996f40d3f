/*
 * Holds the fixed English texts that the data importer puts into exceptions, validation results
 * and error replies. The executors pass these strings as exception messages, return them from
 * validation as the reply message, or set them as the reply title. EX_MESSAGE_014 and
 * EX_MESSAGE_016 are the ones set as titles; the others used by the executors appear as messages.
 * Because the members are const, their text is copied into every assembly that uses them when that
 * assembly is compiled.
 */
namespace Zenranix.DataImporter.Implementations.Constants
{
    /// <summary>
    /// User-facing messages and titles of the data importer's errors.
    /// </summary>
    public static class MxExceptionConstants
    {
        public const string EX_MESSAGE_001 = "The Data Importer web content could not be found. Please reinstall the extension.";
        /// <summary>
        /// Returned by the entity validator together with IsDuplicate set to true, which is how the
        /// page can tell this failure apart from the others.
        /// </summary>
        public const string EX_MESSAGE_002 = "An entity with this name already exists in the module.";
        public const string EX_MESSAGE_003 = "The module to save the entity in could not be found.";
        /// <summary>
        /// Thrown by the executors when their argument list is null or empty, outside their
        /// error-reply handling.
        /// </summary>
        public const string EX_MESSAGE_004 = "No document was passed to the command.";
        public const string EX_MESSAGE_005 = "The file type is not supported. Only Excel and CSV files are supported.";
        public const string EX_MESSAGE_006 = "An attribute of the column mapping does not exist in the entity.";
        /// <summary>
        /// Returned when DocumentNameValidation rejects the entity name. The attribute-name check
        /// uses the same validation call but returns EX_MESSAGE_024.
        /// </summary>
        public const string EX_MESSAGE_007 = "The entity name is not valid. It must start with a letter and contain only letters, digits and underscores.";
        public const string EX_MESSAGE_008 = "The template data could not be read.";
        public const string EX_MESSAGE_009 = "The template holds no entity definition.";
        public const string EX_MESSAGE_010 = "Reading template data failed";
        public const string EX_MESSAGE_011 = "The template document could not be read.";
        public const string EX_MESSAGE_012 = "The document is not a Data Importer template.";
        public const string EX_MESSAGE_013 = "The data type of a column is not supported.";
        /// <summary>
        /// Used as a reply title rather than a message; like EX_MESSAGE_016, it has no closing
        /// period.
        /// </summary>
        public const string EX_MESSAGE_014 = "Creating the entity failed";
        public const string EX_MESSAGE_015 = "Sending analytics failed.";
        public const string EX_MESSAGE_016 = "Validating the entity failed";
        public const string EX_MESSAGE_017 = "The selected template could not be found.";
        public const string EX_MESSAGE_018 = "Opening the template failed";
        public const string EX_MESSAGE_019 = "No template entity selected.";
        /// <summary>
        /// The three EX_MESSAGE_019 variants share a number but are separate constants. Only the
        /// entity variant takes an argument.
        /// </summary>
        public const string EX_MESSAGE_019_SHEET_CHECK = "The sheets of the selected template do not match the model.";
        public const string EX_MESSAGE_019_SHEET_RESOLVE = "A sheet of the selected template no longer exists.";
        /// <summary>
        /// This is a format string whose {0} is filled by string.Format; passing "Orders" gives
        /// "The entity of sheet 'Orders' of the selected template no longer exists." Shown
        /// unformatted, the braces stay visible.
        /// </summary>
        public const string EX_MESSAGE_019_ENTITY_RESOLVE = "The entity of sheet '{0}' of the selected template no longer exists.";
        public const string EX_MESSAGE_020 = "Saving the activity failed";
        public const string EX_MESSAGE_021 = "The activity data is empty or not valid.";
        public const string EX_MESSAGE_022 = "The action is not a data import action.";
        public const string EX_MESSAGE_023 = "No activity was passed to the command.";
        public const string EX_MESSAGE_024 = "An attribute name is not valid. It must start with a letter and contain only letters, digits and underscores.";
        /// <summary>
        /// Returned when two attribute names match while ignoring case, so Price and PRICE count as
        /// the same name.
        /// </summary>
        public const string EX_MESSAGE_025 = "Two columns have the same attribute name.";
        public const string EX_MESSAGE_026 = "The entity has no attributes.";
        public const string EX_MESSAGE_027 = "The Data Importer module is not in the app. Please download it from the Marketplace.";
        public const string EX_MESSAGE_028 = "The Data Importer module in the app is too old. Please update it from the Marketplace.";
        public const string EX_MESSAGE_029 = "The message to show is empty.";
        public const string EX_MESSAGE_030 = "The message type is missing.";
        public const string EX_MESSAGE_031 = "Selecting a template failed.";
        public const string EX_MESSAGE_032 = "A document with this name already exists in the module.";
        public const string EX_MESSAGE_033 = "The link is not a valid web address.";
        public const string EX_MESSAGE_034 = "Opening the link failed";
        public const string EX_MESSAGE_035 = "Creating the document failed";
        public const string EX_MESSAGE_036 = "Reading the file variables failed";
        public const string EX_MESSAGE_037 = "Checking the Data Importer module failed";
        public const string EX_MESSAGE_038 = "Closing the window failed";
        /// <summary>
        /// A version such as 9.24.0 fits this form; one such as 9.24 does not.
        /// </summary>
        public const string EX_MESSAGE_039 = "The version is not in the form major.minor.patch.";
        public const string EX_MESSAGE_040 = "The dialog to close was not passed to the command.";
        public const string EX_MESSAGE_041 = "Reading the flow selection failed";
        public const string EX_MESSAGE_042 = "No folder was passed for the new document.";
        public const string EX_MESSAGE_043 = "Reading the feature flags failed";
        public const string EX_MESSAGE_044 = "The document name is not valid.";
        public const string EX_MESSAGE_045 = "More than one element has this path.";
        public const string EX_MESSAGE_046 = "The name cannot be empty.";

        public const string EX_MESSAGE_TITLE_003 = "Template selection failed";
        public const string EX_MESSAGE_TITLE_004 = "Creating the structure element failed";
        public const string EX_MESSAGE_TITLE_005 = "Creating the structure failed";
        public const string EX_MESSAGE_TITLE_006 = "Updating the structure element failed";
    }
}
