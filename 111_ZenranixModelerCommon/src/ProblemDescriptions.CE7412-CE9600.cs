/*
 * Builds the problem descriptions for codes CE7412 to CE9600, each a ProblemDescription holding a
 * code string, a localizable message and a documentation category string. Members that take
 * arguments put them into a placeholder map, fill an English default template from it, then ask
 * the translation catalog for a template stored under a key equal to the member's name.
 * Parameterless members are properties that follow the same path without a map or interpolation.
 * When no translation is found, the description carries only the English text; otherwise it
 * carries the English text and the cleaned, filled translation. Nothing here stores a result, so
 * every call or property read repeats the lookup and returns a new object.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Common
{
    public partial class ProblemDescriptions
    {
        /// <summary>
        /// Three arguments fill three placeholders. ACTUAL_TYPES sits in the template without
        /// quotes, so the caller passes the list already formatted: page_name "Orders",
        /// expected_type "Customer" and actual_types "'String', 'Integer'" give "The selected page
        /// 'Orders' should accept a parameter of type 'Customer', but expects parameters of types
        /// 'String', 'Integer' instead."
        /// </summary>
        public static ProblemDescription CE7412__SELECTED_PAGE_SHOULD_ACCEPT_PARAMETER_OF_TYPE_BUT_EXPECTS_PARAMS_OF_TYPES(string page_name, string expected_type, string actual_types)
        {
            // Each key is the name inside braces in the template, and the same map fills the
            // translated template too. A translation therefore has to use these exact placeholder
            // names to receive the caller's values. The collection initializer calls Add, so a
            // repeated key would throw ArgumentException at run time. Null argument values are
            // accepted, because Dictionary allows null values.
            var _map = new Dictionary<string, string>()
            {
                { "PAGE_NAME", page_name },
                { "EXPECTED_TYPE", expected_type },
                { "ACTUAL_TYPES", actual_types }
            };
            // The English text is filled before the catalog is consulted. It is then available
            // both as the fallback and as the first argument of the two-argument
            // CreateLocalizableString overload below.
            var _defaultMessage = Interpolate("The selected page '{PAGE_NAME}' should accept a parameter of type '{EXPECTED_TYPE}', but expects parameters of types {ACTUAL_TYPES} instead.", _map);

            // The lookup key is a string literal equal to the member name, not nameof, so renaming
            // the method leaves the key unchanged. The ?. operator turns a null catalog Value into
            // a null message, which the next line treats like a missing translation.
            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE7412__SELECTED_PAGE_SHOULD_ACCEPT_PARAMETER_OF_TYPE_BUT_EXPECTS_PARAMS_OF_TYPES");
            // IsNullOrEmpty treats null and "" alike, and both fall back to the single-argument
            // overload with the English text alone. Otherwise the translated template passes
            // through CleanTemplate, then through Interpolate with the same map as the English
            // text, then through CleanTemplate once more. The result goes in as the second
            // argument, after the default text.
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            // The code string matches the prefix of the member name. The third argument here is an
            // empty string. In this code, only CE8115 and CE8116 pass a non-empty documentation
            // category instead.
            return new ProblemDescription(
                "CE7412",
                _description,
                ""
            );
        }
        /// <summary>
        /// One placeholder, quoted in the text: page_name "Orders_Edit" gives "The selected page
        /// 'Orders_Edit' cannot be used here, because it has multiple parameters."
        /// </summary>
        public static ProblemDescription CE7413__SELECTED_PAGE_CANNOT_BE_USED_HERE_BECAUSE_IT_HAS_MULTIPLE_PARAMETERS(string page_name)
        {
            var _map = new Dictionary<string, string>()
            {
                { "PAGE_NAME", page_name }
            };
            var _defaultMessage = Interpolate("The selected page '{PAGE_NAME}' cannot be used here, because it has multiple parameters.", _map);

            // If the catalog has this key but maps it to an empty string, the English text is
            // used, exactly as when the key is absent.
            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE7413__SELECTED_PAGE_CANNOT_BE_USED_HERE_BECAUSE_IT_HAS_MULTIPLE_PARAMETERS");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE7413",
                _description,
                ""
            );
        }
        /// <summary>
        /// Has no arguments, so it is a property with no placeholder map and no Interpolate call.
        /// Each read of the getter repeats the catalog lookup and constructs a new
        /// ProblemDescription, so two reads return two distinct objects.
        /// </summary>
        public static ProblemDescription CE7414__ODATA_3_DEPRECATED
        {
            get
            {
                var _defaultMessage = "Publishing OData version 3 is deprecated, and will be removed in a future version. Use OData version 4 instead.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE7414__ODATA_3_DEPRECATED");
                // With no map to apply, the translated text goes through CleanTemplate only once
                // before being paired with the English text.
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE7414",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// Neither placeholder is quoted, so the caller decides how the data source and button
        /// appear. grid_source "'Database'" and button "'New' button" give "A grid with data source
        /// 'Database' cannot have a 'New' button."
        /// </summary>
        public static ProblemDescription CE7891__GRID_WITH_DATA_SOURCE_CANNOT_HAVE(string grid_source, string button)
        {
            var _map = new Dictionary<string, string>()
            {
                { "GRID_SOURCE", grid_source },
                { "BUTTON", button }
            };
            var _defaultMessage = Interpolate("A grid with data source {GRID_SOURCE} cannot have a {BUTTON}.", _map);

            // The key carries only the code and a short phrase. It is still identical to the
            // method name, and that equality is what links the method to its catalog entry.
            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE7891__GRID_WITH_DATA_SOURCE_CANNOT_HAVE");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE7891",
                _description,
                ""
            );
        }
        /// <summary>
        /// Parameterless property with the same shape as CE7414: fixed English text, one lookup,
        /// and CleanTemplate applied once to any translation.
        /// </summary>
        public static ProblemDescription CE7950__MOVE_THIS_WIDGET_INTO_DATA_CONTAINER_EXAMPLE_DATA_VIEW_LIST_VIEW
        {
            get
            {
                var _defaultMessage = "Move this widget into a data container, for example a data view or list view.";

                // Nothing is cached between reads, so the getter runs this lookup again on every
                // access.
                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE7950__MOVE_THIS_WIDGET_INTO_DATA_CONTAINER_EXAMPLE_DATA_VIEW_LIST_VIEW");
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE7950",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// Fixed message with no placeholders. The getter builds its result in the same order as
        /// the other properties: English text, then lookup, then the choice of overload.
        /// </summary>
        public static ProblemDescription CE8055__SERVICE_THAT_SUPPORTS_GRAPHQL_MUST_PUBLISH_ASSOCIATIONS_LINK
        {
            get
            {
                var _defaultMessage = "A service that supports GraphQL must publish associations as a link.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE8055__SERVICE_THAT_SUPPORTS_GRAPHQL_MUST_PUBLISH_ASSOCIATIONS_LINK");
                // An empty or null translation leaves the description with the English sentence
                // only.
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE8055",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// Three placeholders name the chosen entity, the parameter's entity and the parameter's
        /// name. For example, "Customer", "Order" and "OrderParam" give "The selected entity
        /// 'Customer' should match the entity 'Order' of the page parameter 'OrderParam'."
        /// </summary>
        public static ProblemDescription CE8115__SELECTED_ENTITY_DOES_NOT_MATCH_ENTITY_PAGE_PARAMETER(string entity, string page_parameter_entity, string page_parameter_name)
        {
            var _map = new Dictionary<string, string>()
            {
                { "ENTITY", entity },
                { "PAGE_PARAMETER_ENTITY", page_parameter_entity },
                { "PAGE_PARAMETER_NAME", page_parameter_name }
            };
            var _defaultMessage = Interpolate("The selected entity '{ENTITY}' should match the entity '{PAGE_PARAMETER_ENTITY}' of the page parameter '{PAGE_PARAMETER_NAME}'.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE8115__SELECTED_ENTITY_DOES_NOT_MATCH_ENTITY_PAGE_PARAMETER");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            // Unlike most members here, passes ConvertDocCategoryToUrl.StudioProPages as the third
            // argument instead of an empty string.
            return new ProblemDescription(
                "CE8115",
                _description,
                ConvertDocCategoryToUrl.StudioProPages
            );
        }
        /// <summary>
        /// Mirrors CE8115 but uses SNIPPET_PARAMETER_ENTITY and SNIPPET_PARAMETER_NAME as keys. A
        /// translation written with the CE8115 placeholder names would find no matching entries in
        /// this map.
        /// </summary>
        public static ProblemDescription CE8116__SELECTED_ENTITY_DOES_NOT_MATCH_ENTITY_SNIPPET_PARAMETER(string entity, string snippet_parameter_entity, string snippet_parameter_name)
        {
            var _map = new Dictionary<string, string>()
            {
                { "ENTITY", entity },
                { "SNIPPET_PARAMETER_ENTITY", snippet_parameter_entity },
                { "SNIPPET_PARAMETER_NAME", snippet_parameter_name }
            };
            var _defaultMessage = Interpolate("The selected entity '{ENTITY}' should match the entity '{SNIPPET_PARAMETER_ENTITY}' of the snippet parameter '{SNIPPET_PARAMETER_NAME}'.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE8116__SELECTED_ENTITY_DOES_NOT_MATCH_ENTITY_SNIPPET_PARAMETER");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            // Shares the StudioProPages category with CE8115; these two are the only members in
            // this code that pass a non-empty category.
            return new ProblemDescription(
                "CE8116",
                _description,
                ConvertDocCategoryToUrl.StudioProPages
            );
        }
        /// <summary>
        /// The property name and the lookup key both read
        /// CE8125__VARIABLE_NAME_SPECIFIED__NANFLOW_CALL_ACTION, and the English text is "No
        /// variable name specified." The catalog entry must use this exact key, double underscores
        /// included.
        /// </summary>
        public static ProblemDescription CE8125__VARIABLE_NAME_SPECIFIED__NANFLOW_CALL_ACTION
        {
            get
            {
                var _defaultMessage = "No variable name specified.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE8125__VARIABLE_NAME_SPECIFIED__NANFLOW_CALL_ACTION");
                // Follows the same two-way choice as every other member: English text alone, or
                // English text together with the cleaned translation.
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE8125",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// Fixed message with the quoted literal 'Both' inside the English text. No placeholder is
        /// involved, so the quotes are part of the template itself.
        /// </summary>
        public static ProblemDescription CE8221__ASSOCIATIONS_WITH_OWNER_BOTH_CANNOT_CHANGED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE
        {
            get
            {
                var _defaultMessage = "Associations with owner 'Both' cannot be changed on pages that are accessible through an offline-based navigation profile.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE8221__ASSOCIATIONS_WITH_OWNER_BOTH_CANNOT_CHANGED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE");
                // A translation for this key has no map to draw values from, so any braces it
                // contains are passed through CleanTemplate only.
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE8221",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// Two quoted placeholders: entity "Order" and association "Order_Customer" give "Cannot
        /// include this association, because entity 'Order' is not the child of association
        /// 'Order_Customer'."
        /// </summary>
        public static ProblemDescription CE8598__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_NOT_CHILD_ASSOCIATION(string entity, string association)
        {
            var _map = new Dictionary<string, string>()
            {
                { "ENTITY", entity },
                { "ASSOCIATION", association }
            };
            var _defaultMessage = Interpolate("Cannot include this association, because entity '{ENTITY}' is not the child of association '{ASSOCIATION}'.", _map);

            // Same lookup pattern; the key repeats the method name exactly.
            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE8598__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_NOT_CHILD_ASSOCIATION");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE8598",
                _description,
                ""
            );
        }
        /// <summary>
        /// The whole English template is the single placeholder, so the default message is just the
        /// caller's string. A translation can wrap that string in its own words only if it contains
        /// {ENTITY_INVALID_PATH_ERROR}.
        /// </summary>
        public static ProblemDescription CE8812__ENTITY_INVALID_PATH(string entity_invalid_path_error)
        {
            var _map = new Dictionary<string, string>()
            {
                { "ENTITY_INVALID_PATH_ERROR", entity_invalid_path_error }
            };
            // For example, an argument of "Path 'A/B' is invalid." makes the default message
            // exactly "Path 'A/B' is invalid."
            var _defaultMessage = Interpolate("{ENTITY_INVALID_PATH_ERROR}", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE8812__ENTITY_INVALID_PATH");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE8812",
                _description,
                ""
            );
        }
        /// <summary>
        /// Fixed message with no placeholders, built fresh on each read.
        /// </summary>
        public static ProblemDescription CE8847__PUBLISHING_GUIDS_NOT_SUPPORTED_ODATA_SERVICES
        {
            get
            {
                var _defaultMessage = "Publishing Guids is not supported for OData 3 services.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE8847__PUBLISHING_GUIDS_NOT_SUPPORTED_ODATA_SERVICES");
                // An empty translation falls back to the English text in the same way as a missing
                // one.
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE8847",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// Neither description is quoted, so the caller supplies each one with its kind and
        /// quoting. target_description "microflow 'A.Flow'" and source_description "page 'B.Home'"
        /// give "Usage of microflow 'A.Flow' by page 'B.Home' is not allowed because an add-on
        /// module can only depend on other add-on modules and the System module."
        /// </summary>
        public static ProblemDescription CE8886__USAGE_NOT_ALLOWED_BECAUSE_PROTECTED_MODULE_ONLY_DEPEND_OTHER_PROTECTED_MODULES_SYSTEM_MODULE(string target_description, string source_description)
        {
            var _map = new Dictionary<string, string>()
            {
                { "TARGET_DESCRIPTION", target_description },
                { "SOURCE_DESCRIPTION", source_description }
            };
            var _defaultMessage = Interpolate("Usage of {TARGET_DESCRIPTION} by {SOURCE_DESCRIPTION} is not allowed because an add-on module can only depend on other add-on modules and the System module.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE8886__USAGE_NOT_ALLOWED_BECAUSE_PROTECTED_MODULE_ONLY_DEPEND_OTHER_PROTECTED_MODULES_SYSTEM_MODULE");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE8886",
                _description,
                ""
            );
        }
        /// <summary>
        /// Fixed message that points the user to a right-click action; the property itself only
        /// builds the text.
        /// </summary>
        public static ProblemDescription CE9016__PROXY_CONFIGURATION_NO_LONGER_MATCHES_PROXY_SETTINGS
        {
            get
            {
                var _defaultMessage = "The proxy configuration no longer matches the proxy settings. Right-click to see how to resolve this.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9016__PROXY_CONFIGURATION_NO_LONGER_MATCHES_PROXY_SETTINGS");
                // The translated text, when present, is cleaned once and stored next to the
                // English text.
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE9016",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// ENTITY_ID is filled with whatever string the caller passes, placed inside quotes:
        /// page_name "Tip" and entity_id "Shop.Order" give "The tooltip page 'Tip' should have a
        /// single parameter which accepts an object of type 'Shop.Order'."
        /// </summary>
        public static ProblemDescription CE9043__TOOLTIP_PAGE_SHOULD_HAVE_SINGLE_PARAMETER_WHICH_ACCEPTS_OBJECT_TYPE(string page_name, string entity_id)
        {
            var _map = new Dictionary<string, string>()
            {
                { "PAGE_NAME", page_name },
                { "ENTITY_ID", entity_id }
            };
            var _defaultMessage = Interpolate("The tooltip page '{PAGE_NAME}' should have a single parameter which accepts an object of type '{ENTITY_ID}'.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9043__TOOLTIP_PAGE_SHOULD_HAVE_SINGLE_PARAMETER_WHICH_ACCEPTS_OBJECT_TYPE");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9043",
                _description,
                ""
            );
        }
        /// <summary>
        /// One quoted placeholder, filled in the same way as in CE7413 but with a different
        /// sentence around it.
        /// </summary>
        public static ProblemDescription CE9044__SELECTED_PAGE_CANNOT_HAVE_MORE_THAN_ONE_PARAMETER(string page_name)
        {
            var _map = new Dictionary<string, string>()
            {
                { "PAGE_NAME", page_name }
            };
            var _defaultMessage = Interpolate("The selected page '{PAGE_NAME}' cannot have more than one parameter.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9044__SELECTED_PAGE_CANNOT_HAVE_MORE_THAN_ONE_PARAMETER");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9044",
                _description,
                ""
            );
        }
        /// <summary>
        /// Fixed message with the quoted literal 'Constrained by' written into the English
        /// template.
        /// </summary>
        public static ProblemDescription CE9127__CONSTRAINED_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE
        {
            get
            {
                var _defaultMessage = "'Constrained by' cannot be used on pages that are accessible through an offline-based navigation profile.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9127__CONSTRAINED_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE");
                // No map, so the translation is cleaned once and never interpolated.
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE9127",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// The trailing comma inside the initializer is allowed in C# and adds no entry. DUPLICATE
        /// is unquoted, so the caller's string carries the list of elements as it should appear.
        /// </summary>
        public static ProblemDescription CE9208__FOLLOWING_ELEMENTS_SAME_DATABASE_TABLE_COLUMN_INDEX_PLEASE_DELETE_ELEMENTS_THAT_NOT_NEED_ANYMORE(string duplicate)
        {
            var _map = new Dictionary<string, string>() {
                { "DUPLICATE", duplicate },
            };
            var _defaultMessage = Interpolate("The following elements map to the same database table, column or index: {DUPLICATE}. Please delete the elements that you do not need anymore.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9208__FOLLOWING_ELEMENTS_SAME_DATABASE_TABLE_COLUMN_INDEX_PLEASE_DELETE_ELEMENTS_THAT_NOT_NEED_ANYMORE");
            // The translated template gets the DUPLICATE value through the same map as the English
            // one.
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9208",
                _description,
                ""
            );
        }
        /// <summary>
        /// This is the only key in this code written in camel case: customWidgetName. Dictionary
        /// string keys compare case-sensitively by default, so a translation must spell the
        /// placeholder exactly as {customWidgetName} to match this entry.
        /// </summary>
        public static ProblemDescription CE9269__CUSTOM_WIDGET_NOT_OFFLINE_CAPABLE_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE(string customwidgetname)
        {
            var _map = new Dictionary<string, string>() {
                { "customWidgetName", customwidgetname },
            };
            // Widget name "Map" gives "Custom widget 'Map' is not offline capable and cannot be
            // used on pages that are accessible through an offline-based navigation profile."
            var _defaultMessage = Interpolate("Custom widget '{customWidgetName}' is not offline capable and cannot be used on pages that are accessible through an offline-based navigation profile.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9269__CUSTOM_WIDGET_NOT_OFFLINE_CAPABLE_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9269",
                _description,
                ""
            );
        }
        /// <summary>
        /// The attribute name is unquoted and placed after a colon: "Name" gives "Cannot remove
        /// attribute: Name, removal is protected because the attribute is required."
        /// </summary>
        public static ProblemDescription CE9432__ATTRIBUTE_CANNOT_BE_REMOVED(string attribute_name)
        {
            var _map = new Dictionary<string, string>() {
                { "ATTRIBUTE_NAME", attribute_name },
            };
            var _defaultMessage = Interpolate("Cannot remove attribute: {ATTRIBUTE_NAME}, removal is protected because the attribute is required.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9432__ATTRIBUTE_CANNOT_BE_REMOVED");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9432",
                _description,
                ""
            );
        }
        /// <summary>
        /// The remote attribute name is inserted without quotes: "Id" gives "Mandatory remote
        /// attribute Id is missing from entity."
        /// </summary>
        public static ProblemDescription CE9433__MANDATORY_REMOTE_ATTRIBUTE_MISSING(string remote_attribute_name)
        {
            var _map = new Dictionary<string, string>() {
                { "REMOTE_ATTRIBUTE_NAME", remote_attribute_name },
            };
            var _defaultMessage = Interpolate("Mandatory remote attribute {REMOTE_ATTRIBUTE_NAME} is missing from entity.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9433__MANDATORY_REMOTE_ATTRIBUTE_MISSING");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9433",
                _description,
                ""
            );
        }
        /// <summary>
        /// Fixed English text; the property takes no arguments and builds a new description on each
        /// read.
        /// </summary>
        public static ProblemDescription CE9434__ODATA_ENTITY_REQUIRED
        {
            get
            {
                var _defaultMessage = "Only OData entities are supported by this action";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9434__ODATA_ENTITY_REQUIRED");
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE9434",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// {REASON} follows "here" with no space or punctuation, so the caller's reason must bring
        /// its own leading separator and ending. reason ", because it is a list." gives "Variable X
        /// cannot be used here, because it is a list."; an empty reason leaves the sentence ending
        /// at "here".
        /// </summary>
        public static ProblemDescription CE9435__VARIABLE_CANNOT_BE_USED_HERE(string variable_to_be_sent_name, string reason)
        {
            var _map = new Dictionary<string, string>() {
                { "VARIABLE_TO_BE_SENT_NAME", variable_to_be_sent_name },
                { "REASON", reason },
            };
            var _defaultMessage = Interpolate("Variable {VARIABLE_TO_BE_SENT_NAME} cannot be used here{REASON}", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9435__VARIABLE_CANNOT_BE_USED_HERE");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9435",
                _description,
                ""
            );
        }
        /// <summary>
        /// Fixed message naming the project setting 'System context tasks' in quotes within the
        /// English template.
        /// </summary>
        public static ProblemDescription CE9436__USE_SYSTEM_CONTEXT_FOR_BACKGROUND_TASKS_UNSUPPORTED
        {
            get
            {
                var _defaultMessage = "The project setting 'System context tasks' is not supported anymore.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9436__USE_SYSTEM_CONTEXT_FOR_BACKGROUND_TASKS_UNSUPPORTED");
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE9436",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// Same shape as CE8812: the template is only the placeholder, so the English message
        /// equals the caller's string, and any wording comes from the caller or from a translation
        /// that contains {ENTITY_SPECIALIZATION_ERROR}.
        /// </summary>
        public static ProblemDescription CE9437__ENTITY_NOT_ENTITY_OR_SPECIALIZATION(string entity_specialization_error)
        {
            var _map = new Dictionary<string, string>() {
                { "ENTITY_SPECIALIZATION_ERROR", entity_specialization_error },
            };
            var _defaultMessage = Interpolate("{ENTITY_SPECIALIZATION_ERROR}", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9437__ENTITY_NOT_ENTITY_OR_SPECIALIZATION");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9437",
                _description,
                ""
            );
        }
        /// <summary>
        /// Both return types are unquoted. actual_return_type "a list of Order" and
        /// expected_return_type "a list of Customer" give "The selected read microflow for the
        /// 'readable' capability returns a list of Order. Select a microflow that returns a list of
        /// Customer."
        /// </summary>
        public static ProblemDescription CE9438__PUBLISHED_ODATA_READ_RETURN_TYPE(string actual_return_type, string expected_return_type)
        {
            var _map = new Dictionary<string, string>() {
                { "ACTUAL_RETURN_TYPE", actual_return_type },
                { "EXPECTED_RETURN_TYPE", expected_return_type },
            };
            var _defaultMessage = Interpolate("The selected read microflow for the 'readable' capability returns {ACTUAL_RETURN_TYPE}. Select a microflow that returns {EXPECTED_RETURN_TYPE}.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9438__PUBLISHED_ODATA_READ_RETURN_TYPE");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9438",
                _description,
                ""
            );
        }
        /// <summary>
        /// Fixed message that lists the three allowed parameter types as plain text, not as
        /// placeholders.
        /// </summary>
        public static ProblemDescription CE9439__PUBLISHED_ODATA_READ_ARGUMENT_COUNT_AND_TYPE
        {
            get
            {
                var _defaultMessage = "Read microflow can only accept a System.HttpRequest, System.HttpResponse and a System.ODataResponse as parameter.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9439__PUBLISHED_ODATA_READ_ARGUMENT_COUNT_AND_TYPE");
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE9439",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// Fixed message; the key, like every key here, repeats the member name exactly.
        /// </summary>
        public static ProblemDescription CE9440__SELECTABLE_REFERENCED_ENTITIES_NOT_CONFIGURED_ERROR
        {
            get
            {
                var _defaultMessage = "Selectable objects data source must be configured.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9440__SELECTABLE_REFERENCED_ENTITIES_NOT_CONFIGURED_ERROR");
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE9440",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// Two quoted entity names are filled into one sentence about the selectable objects data
        /// source and the referenced entity.
        /// </summary>
        public static ProblemDescription CE9441__ENTITY_SELECTABLE_REFERENCED_ENTITIES_NOT_COMPATIBLE_ERROR(string entity_name_selectable, string entity_name_referenced)
        {
            var _map = new Dictionary<string, string>() {
                { "ENTITY_NAME_SELECTABLE", entity_name_selectable },
                { "ENTITY_NAME_REFERENCED", entity_name_referenced },
            };
            var _defaultMessage = Interpolate("Entity '{ENTITY_NAME_SELECTABLE}' of the selectable objects data source is not compatible with the referenced entity '{ENTITY_NAME_REFERENCED}'.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9441__ENTITY_SELECTABLE_REFERENCED_ENTITIES_NOT_COMPATIBLE_ERROR");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9441",
                _description,
                ""
            );
        }
        /// <summary>
        /// Three quoted placeholders: entity "Ext.Order", widget "textBox1" and page "Edit" fill
        /// the first sentence, and the second sentence is fixed English text.
        /// </summary>
        public static ProblemDescription CE9442__EXTERNAL_ENTITY_REFERENCED_BY_WIDGET_ON_PAGE_CANNOT_BE_COMMITTED(string entity_name, string widget_name, string page_name)
        {
            var _map = new Dictionary<string, string>() {
                { "ENTITY_NAME", entity_name },
                { "WIDGET_NAME", widget_name },
                { "PAGE_NAME", page_name },
            };
            var _defaultMessage = Interpolate("External entity '{ENTITY_NAME}' referenced by the widget '{WIDGET_NAME}' on the page '{PAGE_NAME}' cannot be committed. To persist changes to an external object on a page, use a microflow that has a 'Send external object' activity.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9442__EXTERNAL_ENTITY_REFERENCED_BY_WIDGET_ON_PAGE_CANNOT_BE_COMMITTED");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9442",
                _description,
                ""
            );
        }
        /// <summary>
        /// The lookup key and member name speak of theme, add-on and solution modules, while the
        /// English text speaks of UI Resources Modules. The key is still the member name, and
        /// MODULE_TYPE is quoted in the message.
        /// </summary>
        public static ProblemDescription CE9443__THEME_MODULES_CANNOT_BE_ADD_ONS_OR_SOLUTION_MODULES(string module_type)
        {
            var _map = new Dictionary<string, string>() {
                { "MODULE_TYPE", module_type },
            };
            var _defaultMessage = Interpolate("UI Resources Modules cannot also be of type '{MODULE_TYPE}'.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9443__THEME_MODULES_CANNOT_BE_ADD_ONS_OR_SOLUTION_MODULES");
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9443",
                _description,
                ""
            );
        }
        /// <summary>
        /// Fixed message that mentions a right-click action; the property only produces the
        /// description.
        /// </summary>
        public static ProblemDescription CE9500__INVALID_APP_ID_IN_FEEDBACK_WIDGET
        {
            get
            {
                var _defaultMessage = "This feedback widget has an invalid App ID. Right-click this error to update the App ID of all feedback widgets.";

                var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9500__INVALID_APP_ID_IN_FEEDBACK_WIDGET");
                LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(_translatedMessage));
                return new ProblemDescription(
                    "CE9500",
                    _description,
                    ""
                );
            }
        }
        /// <summary>
        /// Language "nl_NL" gives "'nl_NL' language is deprecated. Please copy the translations to
        /// a supported language by using Language &gt; Language Operations."
        /// </summary>
        public static ProblemDescription CE9600__DEPRECATED_LANGUAGE(string deprecated_language)
        {
            var _map = new Dictionary<string, string>() {
                { "DEPRECATED_LANGUAGE", deprecated_language },
            };
            var _defaultMessage = Interpolate("'{DEPRECATED_LANGUAGE}' language is deprecated. Please copy the translations to a supported language by using Language > Language Operations.", _map);

            var _translatedMessage = translationCatalog.Value?.GetTranslation("CE9600__DEPRECATED_LANGUAGE");
            // As in every member with arguments, a translation is cleaned, filled from the same
            // map and cleaned again before being paired with the English text.
            LocalizableString _description = string.IsNullOrEmpty(_translatedMessage) ? CreateLocalizableString(_defaultMessage) : CreateLocalizableString(_defaultMessage, CleanTemplate(Interpolate(CleanTemplate(_translatedMessage), _map)));
            return new ProblemDescription(
                "CE9600",
                _description,
                ""
            );
        }
    }
}
