/*
 * Builds the problem descriptions that checks report, each made of a code, a lookup key and an
 * English text. Entries that take no values call FixedText. Entries that take caller values call
 * Filled, which puts the arguments into a dictionary keyed by the upper-case placeholder names,
 * fills the English template and, when the translation catalogue gives a non-empty text for the
 * key, fills that text as well. Every member is expression-bodied, so each property read or method
 * call builds a new description and repeats the catalogue lookup; nothing is cached here. Some
 * codes appear under more than one key, and some keys under more than one overload.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// The problems the checks of the other parts report and no other piece of this class holds:
    /// written from their callers. The English text follows the name of each entry and names the
    /// values the caller hands in; like the other entries, a translation of the current UI
    /// culture is used when the catalogue has one.
    /// </summary>
    public partial class ProblemDescriptions
    {
        /// <summary>
        /// A problem whose text takes named values: the English text and the translation are both
        /// filled with the same values.
        /// </summary>
        private static ProblemDescription Filled(string code, string key, string template, Dictionary<string, string> values)
        {
            // The English template is filled even when a translation exists, because the filled
            // English text goes to CreateLocalizableString in both branches below. Example: for
            // CE0047__INVALID_VALUE("Integer", "abc") the template "Invalid value: {DATA_TYPE},
            // {DISPLAY_VALUE}." is interpolated with DATA_TYPE mapped to "Integer" and
            // DISPLAY_VALUE mapped to "abc".
            var text = Interpolate(template, values);
            // The null-conditional access turns a missing catalogue value into a null translation
            // instead of an exception, so an absent catalogue is handled like an absent entry. The
            // lookup uses the key, not the code, so two entries that share a code but not a key
            // can get different translations.
            var translation = translationCatalog.Value?.GetTranslation(key);
            // A null or empty translation falls back to the English text alone. Otherwise the
            // translation goes through CleanTemplate, is filled with the same dictionary as the
            // English text, and goes through CleanTemplate again before it is paired with the
            // English text. The third argument is always the empty string, and the same dictionary
            // instance is also passed on as the last argument.
            return new ProblemDescription(code, string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), values))), "", values);
        }

        /// <summary>
        /// Each read of a fixed entry runs its expression body again, so FixedText is called anew
        /// on every access instead of a stored value being returned. A caller that needs one
        /// instance should read the property once and keep the result.
        /// </summary>
        public static ProblemDescription CE0001__ASSOCIATION_BETWEEN_PERSISTABLE_ENTITY_AND_NONPERSISTABLE_ENTITY_MUST_START_IN_NONPERSISTABLE_ENTITY_AND_HAVE_OWNER_DEFAULT =>
            FixedText("CE0001", "CE0001__ASSOCIATION_BETWEEN_PERSISTABLE_ENTITY_AND_NONPERSISTABLE_ENTITY_MUST_START_IN_NONPERSISTABLE_ENTITY_AND_HAVE_OWNER_DEFAULT", "Association between persistable entity and nonpersistable entity must start in nonpersistable entity and have owner default.");

        /// <summary>
        /// The code "CE0002" and the leading "CE0002" of the key are two separate literals. Every
        /// entry keeps them equal by convention; the compiler does not check it, so an edit to one
        /// must be copied to the other.
        /// </summary>
        public static ProblemDescription CE0002__OWNER_MUST_BE_DEFAULT_FOR_SELFREFERENTIAL_ASSOCIATIONS =>
            FixedText("CE0002", "CE0002__OWNER_MUST_BE_DEFAULT_FOR_SELFREFERENTIAL_ASSOCIATIONS", "Owner must be default for selfreferential associations.");

        /// <summary>
        /// Only the key literal is passed on, not the property name. Renaming this property leaves
        /// the key as it is, while editing the literal changes which key the entry carries.
        /// </summary>
        public static ProblemDescription CE0003__NO_MODULE_ROLES_SELECTED =>
            FixedText("CE0003", "CE0003__NO_MODULE_ROLES_SELECTED", "No module roles selected.");

        /// <summary>
        /// The English text is a plain sentence with no braces because fixed entries fill no
        /// placeholders. A check that needs to report which role or entity is affected has to use
        /// one of the Filled entries further down.
        /// </summary>
        public static ProblemDescription CE0004__NO_ACCESS_RIGHTS_GRANTED =>
            FixedText("CE0004", "CE0004__NO_ACCESS_RIGHTS_GRANTED", "No access rights granted.");

        /// <summary>
        /// The English text follows the key word for word, in lower case and with underscores
        /// turned into spaces. Keeping that pattern lets the key be read off the text when a new
        /// entry is added.
        /// </summary>
        public static ProblemDescription CE0005__CONSTRAINT_SET_EVEN_THOUGH_NO_READ_CHANGE_OR_DELETE_ACCESS_GRANTED =>
            FixedText("CE0005", "CE0005__CONSTRAINT_SET_EVEN_THOUGH_NO_READ_CHANGE_OR_DELETE_ACCESS_GRANTED", "Constraint set even though no read change or delete access granted.");

        public static ProblemDescription CE0007__PLEASE_RESELECT_MODULE_ROLES =>
            FixedText("CE0007", "CE0007__PLEASE_RESELECT_MODULE_ROLES", "Please reselect module roles.");

        /// <summary>
        /// FixedText gets three arguments in the order code, key, English text, the same order
        /// Filled uses for its first three arguments.
        /// </summary>
        public static ProblemDescription CE0008__NO_ACTION_DEFINED =>
            FixedText("CE0008", "CE0008__NO_ACTION_DEFINED", "No action defined.");

        public static ProblemDescription CE0011__IF_CUSTOM_ERROR_HANDLING_ENABLED_THERE_MUST_BE_OUTGOING_SEQUENCE_FLOW_SET_AS_ERROR_HANDLER =>
            FixedText("CE0011", "CE0011__IF_CUSTOM_ERROR_HANDLING_ENABLED_THERE_MUST_BE_OUTGOING_SEQUENCE_FLOW_SET_AS_ERROR_HANDLER", "If custom error handling enabled there must be outgoing sequence flow set as error handler.");

        public static ProblemDescription CE0012__LIST_PROPERTY_REQUIRED =>
            FixedText("CE0012", "CE0012__LIST_PROPERTY_REQUIRED", "List property required.");

        /// <summary>
        /// The part after the second double underscore, here AGGREGATEACTION, keeps this key apart
        /// from other "variable property required" keys such as the ones for CE0037 and CE0052,
        /// which carry their own suffixes and codes.
        /// </summary>
        public static ProblemDescription CE0014__VARIABLE_PROPERTY_REQUIRED__AGGREGATEACTION =>
            FixedText("CE0014", "CE0014__VARIABLE_PROPERTY_REQUIRED__AGGREGATEACTION", "Variable property required aggregateaction.");

        /// <summary>
        /// Like every fixed entry, this one names no attribute. The description says that some
        /// aggregate attribute is invalid, not which one.
        /// </summary>
        public static ProblemDescription CE0015__AGGREGATE_FUNCTION_MUST_SPECIFY_VALID_ATTRIBUTE =>
            FixedText("CE0015", "CE0015__AGGREGATE_FUNCTION_MUST_SPECIFY_VALID_ATTRIBUTE", "Aggregate function must specify valid attribute.");

        public static ProblemDescription CE0016__ATTRIBUTE_MUST_BE_OF_TYPE_AUTONUMBER_DECIMAL_INTEGER_OR_LONG =>
            FixedText("CE0016", "CE0016__ATTRIBUTE_MUST_BE_OF_TYPE_AUTONUMBER_DECIMAL_INTEGER_OR_LONG", "Attribute must be of type autonumber decimal integer or long.");

        public static ProblemDescription CE0017__INVALID_DELETE_BEHAVIOR =>
            FixedText("CE0017", "CE0017__INVALID_DELETE_BEHAVIOR", "Invalid delete behavior.");

        public static ProblemDescription CE0018__ASSOCIATION_PROPERTY_REQUIRED_FOR_BY_ASSOCIATION_DATA_SOURCE =>
            FixedText("CE0018", "CE0018__ASSOCIATION_PROPERTY_REQUIRED_FOR_BY_ASSOCIATION_DATA_SOURCE", "Association property required for by association data source.");

        public static ProblemDescription CE0019__VARIABLE_USED_AS_START_POINT_MUST_BE_OF_TYPE_OBJECT =>
            FixedText("CE0019", "CE0019__VARIABLE_USED_AS_START_POINT_MUST_BE_OF_TYPE_OBJECT", "Variable used as start point must be of type object.");

        public static ProblemDescription CE0022__NO_LIST_OR_OBJECT_VARIABLE_SELECTED =>
            FixedText("CE0022", "CE0022__NO_LIST_OR_OBJECT_VARIABLE_SELECTED", "No list or object variable selected.");

        /// <summary>
        /// CE0025 and CE0048 report break and continue events outside loops under separate codes
        /// and keys, so their texts can be translated independently.
        /// </summary>
        public static ProblemDescription CE0025__BREAK_EVENTS_CAN_ONLY_BE_USED_IN_LOOPS =>
            FixedText("CE0025", "CE0025__BREAK_EVENTS_CAN_ONLY_BE_USED_IN_LOOPS", "Break events can only be used in loops.");

        public static ProblemDescription CE0026__NO_MICROFLOW_SELECTED =>
            FixedText("CE0026", "CE0026__NO_MICROFLOW_SELECTED", "No microflow selected.");

        /// <summary>
        /// CE0029 and CE0031 share the base text "object property required". The CHANGEACTION
        /// suffix and the different code keep the two keys apart.
        /// </summary>
        public static ProblemDescription CE0029__OBJECT_PROPERTY_REQUIRED =>
            FixedText("CE0029", "CE0029__OBJECT_PROPERTY_REQUIRED", "Object property required.");

        public static ProblemDescription CE0030__CAST_ACTION_MUST_DIRECTLY_FOLLOW_OBJECT_TYPE_DECISION =>
            FixedText("CE0030", "CE0030__CAST_ACTION_MUST_DIRECTLY_FOLLOW_OBJECT_TYPE_DECISION", "Cast action must directly follow object type decision.");

        /// <summary>
        /// The suffix CHANGEACTION shows up in the English text as the run-together word
        /// "changeaction", because the text copies the key word for word.
        /// </summary>
        public static ProblemDescription CE0031__OBJECT_PROPERTY_REQUIRED__CHANGEACTION =>
            FixedText("CE0031", "CE0031__OBJECT_PROPERTY_REQUIRED__CHANGEACTION", "Object property required changeaction.");

        public static ProblemDescription CE0032__CHANGE_ACTION_HAS_NO_ITEMS_SPECIFIED_AND_DOES_NOT_COMMIT_OBJECT =>
            FixedText("CE0032", "CE0032__CHANGE_ACTION_HAS_NO_ITEMS_SPECIFIED_AND_DOES_NOT_COMMIT_OBJECT", "Change action has no items specified and does not commit object.");

        /// <summary>
        /// CE0034 and CE0036 both report a missing value property. The CHANGELISTACTION suffix and
        /// code CE0036 give the second its own key.
        /// </summary>
        public static ProblemDescription CE0034__VALUE_PROPERTY_REQUIRED_FOR_THIS_MEMBER =>
            FixedText("CE0034", "CE0034__VALUE_PROPERTY_REQUIRED_FOR_THIS_MEMBER", "Value property required for this member.");

        public static ProblemDescription CE0036__VALUE_PROPERTY_REQUIRED__CHANGELISTACTION =>
            FixedText("CE0036", "CE0036__VALUE_PROPERTY_REQUIRED__CHANGELISTACTION", "Value property required changelistaction.");

        /// <summary>
        /// CE0037 and CE0038 carry the same CHANGEVARIABLEACTION suffix and differ only in
        /// "variable" versus "value", so each full key is looked up on its own.
        /// </summary>
        public static ProblemDescription CE0037__VARIABLE_PROPERTY_REQUIRED__CHANGEVARIABLEACTION =>
            FixedText("CE0037", "CE0037__VARIABLE_PROPERTY_REQUIRED__CHANGEVARIABLEACTION", "Variable property required changevariableaction.");

        public static ProblemDescription CE0038__VALUE_PROPERTY_REQUIRED__CHANGEVARIABLEACTION =>
            FixedText("CE0038", "CE0038__VALUE_PROPERTY_REQUIRED__CHANGEVARIABLEACTION", "Value property required changevariableaction.");

        public static ProblemDescription CE0040__OBJECT_OR_LIST_PROPERTY_REQUIRED =>
            FixedText("CE0040", "CE0040__OBJECT_OR_LIST_PROPERTY_REQUIRED", "Object or list property required.");

        /// <summary>
        /// No setting name is attached. The description only says that the database settings as a
        /// whole are incomplete.
        /// </summary>
        public static ProblemDescription CE0042__DATABASE_SETTINGS_ARE_NOT_COMPLETE =>
            FixedText("CE0042", "CE0042__DATABASE_SETTINGS_ARE_NOT_COMPLETE", "Database settings are not complete.");

        /// <summary>
        /// CE0045 and CE0094 both report an empty list, of configurations and of languages; they
        /// are separate codes with separate keys.
        /// </summary>
        public static ProblemDescription CE0045__THERE_MUST_BE_AT_LEAST_ONE_CONFIGURATION =>
            FixedText("CE0045", "CE0045__THERE_MUST_BE_AT_LEAST_ONE_CONFIGURATION", "There must be at least one configuration.");

        public static ProblemDescription CE0048__CONTINUE_EVENTS_CAN_ONLY_BE_USED_IN_LOOPS =>
            FixedText("CE0048", "CE0048__CONTINUE_EVENTS_CAN_ONLY_BE_USED_IN_LOOPS", "Continue events can only be used in loops.");

        public static ProblemDescription CE0049__NO_VARIABLE_NAME_SPECIFIED =>
            FixedText("CE0049", "CE0049__NO_VARIABLE_NAME_SPECIFIED", "No variable name specified.");

        public static ProblemDescription CE0050__CREATE_OBJECT_ACTION_MUST_DEFINE_DATA_TYPE =>
            FixedText("CE0050", "CE0050__CREATE_OBJECT_ACTION_MUST_DEFINE_DATA_TYPE", "Create object action must define data type.");

        /// <summary>
        /// The suffix CREATELISTACTION appears as one word in the English text because the text
        /// copies the key literally.
        /// </summary>
        public static ProblemDescription CE0051__ENTITY_PROPERTY_REQUIRED__CREATELISTACTION =>
            FixedText("CE0051", "CE0051__ENTITY_PROPERTY_REQUIRED__CREATELISTACTION", "Entity property required createlistaction.");

        /// <summary>
        /// CE0052 keeps its CREATEVARIABLEACTION suffix, so it does not clash with the other
        /// variable-property entries that have their own suffixes.
        /// </summary>
        public static ProblemDescription CE0052__VARIABLE_PROPERTY_REQUIRED__CREATEVARIABLEACTION =>
            FixedText("CE0052", "CE0052__VARIABLE_PROPERTY_REQUIRED__CREATEVARIABLEACTION", "Variable property required createvariableaction.");

        public static ProblemDescription CE0053__SELECTED_TYPE_NOT_ALLOWED =>
            FixedText("CE0053", "CE0053__SELECTED_TYPE_NOT_ALLOWED", "Selected type not allowed.");

        public static ProblemDescription CE0061__NO_ENTITY_SELECTED =>
            FixedText("CE0061", "CE0061__NO_ENTITY_SELECTED", "No entity selected.");

        public static ProblemDescription CE0062__NO_USER_ROLES_SELECTED =>
            FixedText("CE0062", "CE0062__NO_USER_ROLES_SELECTED", "No user roles selected.");

        public static ProblemDescription CE0066__ENTITY_ACCESS_OUT_OF_DATE =>
            FixedText("CE0066", "CE0066__ENTITY_ACCESS_OUT_OF_DATE", "Entity access out of date.");

        /// <summary>
        /// The ENDEVENT suffix follows the same pattern of a base sentence plus an action name that
        /// runs through the entries from CE0014 on.
        /// </summary>
        public static ProblemDescription CE0067__VARIABLE_PROPERTY_REQUIRED__ENDEVENT =>
            FixedText("CE0067", "CE0067__VARIABLE_PROPERTY_REQUIRED__ENDEVENT", "Variable property required endevent.");

        /// <summary>
        /// CE0068 and CE0076 report end events and error events inside a loop under separate codes,
        /// so each can get its own translation.
        /// </summary>
        public static ProblemDescription CE0068__END_EVENTS_CANNOT_BE_PLACED_INSIDE_LOOP =>
            FixedText("CE0068", "CE0068__END_EVENTS_CANNOT_BE_PLACED_INSIDE_LOOP", "End events cannot be placed inside loop.");

        public static ProblemDescription CE0072__DUPLICATE_INDEXES =>
            FixedText("CE0072", "CE0072__DUPLICATE_INDEXES", "Duplicate indexes.");

        /// <summary>
        /// CE0074 and CE0075 cover missing and duplicate enumeration values. Neither names the
        /// value, because fixed entries carry no values.
        /// </summary>
        public static ProblemDescription CE0074__MISSING_ENUMERATION_VALUES =>
            FixedText("CE0074", "CE0074__MISSING_ENUMERATION_VALUES", "Missing enumeration values.");

        public static ProblemDescription CE0075__DUPLICATE_ENUMERATION_VALUES =>
            FixedText("CE0075", "CE0075__DUPLICATE_ENUMERATION_VALUES", "Duplicate enumeration values.");

        public static ProblemDescription CE0076__ERROR_EVENTS_CANNOT_BE_PLACED_INSIDE_LOOP =>
            FixedText("CE0076", "CE0076__ERROR_EVENTS_CANNOT_BE_PLACED_INSIDE_LOOP", "Error events cannot be placed inside loop.");

        /// <summary>
        /// CE0026 says "selected" and CE0077 says "specified" for a missing microflow. They are
        /// distinct codes and keys, so the two texts do not share a translation.
        /// </summary>
        public static ProblemDescription CE0077__NO_MICROFLOW_SPECIFIED =>
            FixedText("CE0077", "CE0077__NO_MICROFLOW_SPECIFIED", "No microflow specified.");

        public static ProblemDescription CE0080__CONDITION_PROPERTY_REQUIRED =>
            FixedText("CE0080", "CE0080__CONDITION_PROPERTY_REQUIRED", "Condition property required.");

        public static ProblemDescription CE0084__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_TYPE_BINARY_OR_HASHSTRING =>
            FixedText("CE0084", "CE0084__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_TYPE_BINARY_OR_HASHSTRING", "Index cannot contain attribute of type binary or hashstring.");

        public static ProblemDescription CE0085__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_TYPE_STRING_WITH_UNLIMITED_LENGTH =>
            FixedText("CE0085", "CE0085__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_TYPE_STRING_WITH_UNLIMITED_LENGTH", "Index cannot contain attribute of type string with unlimited length.");

        public static ProblemDescription CE0091__NO_MEMBER_SELECTED =>
            FixedText("CE0091", "CE0091__NO_MEMBER_SELECTED", "No member selected.");

        public static ProblemDescription CE0093__NO_EQUALITY_EXPRESSION_ENTERED =>
            FixedText("CE0093", "CE0093__NO_EQUALITY_EXPRESSION_ENTERED", "No equality expression entered.");

        public static ProblemDescription CE0094__THERE_MUST_BE_AT_LEAST_ONE_LANGUAGE =>
            FixedText("CE0094", "CE0094__THERE_MUST_BE_AT_LEAST_ONE_LANGUAGE", "There must be at least one language.");

        /// <summary>
        /// The LIST_OPERATION suffix contains an underscore, so in the English text it appears as
        /// two words, "list operation", unlike the run-together suffixes above.
        /// </summary>
        public static ProblemDescription CE0096__LIST_PROPERTY_REQUIRED__LIST_OPERATION =>
            FixedText("CE0096", "CE0096__LIST_PROPERTY_REQUIRED__LIST_OPERATION", "List property required list operation.");

        public static ProblemDescription CE0098__LOG_NODE_NAME_PROPERTY_REQUIRED =>
            FixedText("CE0098", "CE0098__LOG_NODE_NAME_PROPERTY_REQUIRED", "Log node name property required.");

        /// <summary>
        /// CE0101 and CE0112 share the base "variable name property required" and differ only in
        /// their LOOPEDACTIVITY and MICROFLOWCALLACTION suffixes.
        /// </summary>
        public static ProblemDescription CE0101__VARIABLE_NAME_PROPERTY_REQUIRED__LOOPEDACTIVITY =>
            FixedText("CE0101", "CE0101__VARIABLE_NAME_PROPERTY_REQUIRED__LOOPEDACTIVITY", "Variable name property required loopedactivity.");

        public static ProblemDescription CE0102__LOOP_SHOULD_ONLY_HAVE_ONE_START_EVENT =>
            FixedText("CE0102", "CE0102__LOOP_SHOULD_ONLY_HAVE_ONE_START_EVENT", "Loop should only have one start event.");

        public static ProblemDescription CE0112__VARIABLE_NAME_PROPERTY_REQUIRED__MICROFLOWCALLACTION =>
            FixedText("CE0112", "CE0112__VARIABLE_NAME_PROPERTY_REQUIRED__MICROFLOWCALLACTION", "Variable name property required microflowcallaction.");

        /// <summary>
        /// CE0115 also exists as a Filled entry with the key
        /// CE0115__ARGUMENTS_PASSED_TO_DOCUMENT_..., so one code maps to two keys and two texts.
        /// This fixed form carries no callee name.
        /// </summary>
        public static ProblemDescription CE0115__PARAMETER_MAPPING_NEEDS_TO_BE_REFRESHED =>
            FixedText("CE0115", "CE0115__PARAMETER_MAPPING_NEEDS_TO_BE_REFRESHED", "Parameter mapping needs to be refreshed.");

        /// <summary>
        /// CE0116 and CE0117 separate "could not check" from "errors in" a microflow expression.
        /// Neither carries the expression text.
        /// </summary>
        public static ProblemDescription CE0116__COULD_NOT_CHECK_EXPRESSION =>
            FixedText("CE0116", "CE0116__COULD_NOT_CHECK_EXPRESSION", "Could not check expression.");

        public static ProblemDescription CE0117__ERRORS_IN_MICROFLOW_EXPRESSION =>
            FixedText("CE0117", "CE0117__ERRORS_IN_MICROFLOW_EXPRESSION", "Errors in microflow expression.");

        public static ProblemDescription CE0118__PARAMETER_CANNOT_BE_PLACED_IN_LOOP =>
            FixedText("CE0118", "CE0118__PARAMETER_CANNOT_BE_PLACED_IN_LOOP", "Parameter cannot be placed in loop.");

        /// <summary>
        /// The MICROFLOWPARAMETER suffix keeps this key apart from the other entity-property
        /// entries, such as CE0051 with CREATELISTACTION and CE2009 without a suffix.
        /// </summary>
        public static ProblemDescription CE0119__ENTITY_PROPERTY_REQUIRED__MICROFLOWPARAMETER =>
            FixedText("CE0119", "CE0119__ENTITY_PROPERTY_REQUIRED__MICROFLOWPARAMETER", "Entity property required microflowparameter.");

        public static ProblemDescription CE0129__ADMINISTRATOR_PASSWORD_HAS_NOT_BEEN_SET =>
            FixedText("CE0129", "CE0129__ADMINISTRATOR_PASSWORD_HAS_NOT_BEEN_SET", "Administrator password has not been set.");

        public static ProblemDescription CE0130__NO_ADMINISTRATOR_USER_ROLE_SELECTED =>
            FixedText("CE0130", "CE0130__NO_ADMINISTRATOR_USER_ROLE_SELECTED", "No administrator user role selected.");

        public static ProblemDescription CE0133__NO_USER_ROLE_FOR_ANONYMOUS_USERS_SELECTED_EVEN_THOUGH_FEATURE_ANONYMOUS_USERS_ENABLED =>
            FixedText("CE0133", "CE0133__NO_USER_ROLE_FOR_ANONYMOUS_USERS_SELECTED_EVEN_THOUGH_FEATURE_ANONYMOUS_USERS_ENABLED", "No user role for anonymous users selected even though feature anonymous users enabled.");

        public static ProblemDescription CE0135__NO_REGULAR_EXPRESSION_SPECIFIED =>
            FixedText("CE0135", "CE0135__NO_REGULAR_EXPRESSION_SPECIFIED", "No regular expression specified.");

        public static ProblemDescription CE0136__ENTITY_PROPERTY_REQUIRED_FOR_FROM_DATABASE_DATA_SOURCE =>
            FixedText("CE0136", "CE0136__ENTITY_PROPERTY_REQUIRED_FOR_FROM_DATABASE_DATA_SOURCE", "Entity property required for from database data source.");

        public static ProblemDescription CE0139__RETURN_TYPE_OF_RULE_MUST_BE_EITHER_BOOLEAN_OR_ENUMERATION_TYPE =>
            FixedText("CE0139", "CE0139__RETURN_TYPE_OF_RULE_MUST_BE_EITHER_BOOLEAN_OR_ENUMERATION_TYPE", "Return type of rule must be either boolean or enumeration type.");

        public static ProblemDescription CE0140__SELECTED_RULE_CANNOT_BE_SAME_AS_RULE_OF_WHICH_THIS_DECISION_PART_OF =>
            FixedText("CE0140", "CE0140__SELECTED_RULE_CANNOT_BE_SAME_AS_RULE_OF_WHICH_THIS_DECISION_PART_OF", "Selected rule cannot be same as rule of which this decision part of.");

        /// <summary>
        /// CE0141 to CE0146 come in pairs, one about parameters and one about the return value for
        /// each kind of microflow. Each pair uses two consecutive codes.
        /// </summary>
        public static ProblemDescription CE0141__AFTER_STARTUP_MICROFLOW_CANNOT_HAVE_ANY_PARAMETERS =>
            FixedText("CE0141", "CE0141__AFTER_STARTUP_MICROFLOW_CANNOT_HAVE_ANY_PARAMETERS", "After startup microflow cannot have any parameters.");

        public static ProblemDescription CE0142__AFTER_STARTUP_MICROFLOW_SHOULD_RETURN_BOOLEAN =>
            FixedText("CE0142", "CE0142__AFTER_STARTUP_MICROFLOW_SHOULD_RETURN_BOOLEAN", "After startup microflow should return boolean.");

        public static ProblemDescription CE0143__BEFORE_SHUTDOWN_MICROFLOW_CANNOT_HAVE_ANY_PARAMETERS =>
            FixedText("CE0143", "CE0143__BEFORE_SHUTDOWN_MICROFLOW_CANNOT_HAVE_ANY_PARAMETERS", "Before shutdown microflow cannot have any parameters.");

        public static ProblemDescription CE0144__BEFORE_SHUTDOWN_MICROFLOW_SHOULD_RETURN_NOTHING =>
            FixedText("CE0144", "CE0144__BEFORE_SHUTDOWN_MICROFLOW_SHOULD_RETURN_NOTHING", "Before shutdown microflow should return nothing.");

        public static ProblemDescription CE0145__HEALTH_CHECK_MICROFLOW_CANNOT_HAVE_ANY_PARAMETERS =>
            FixedText("CE0145", "CE0145__HEALTH_CHECK_MICROFLOW_CANNOT_HAVE_ANY_PARAMETERS", "Health check microflow cannot have any parameters.");

        public static ProblemDescription CE0146__RETURN_TYPE_OF_HEALTH_CHECK_MICROFLOW_SHOULD_BE_STRING =>
            FixedText("CE0146", "CE0146__RETURN_TYPE_OF_HEALTH_CHECK_MICROFLOW_SHOULD_BE_STRING", "Return type of health check microflow should be string.");

        public static ProblemDescription CE0147__MICROFLOW_OF_SCHEDULED_EVENT_SHOULD_NOT_APPLY_ENTITY_ACCESS =>
            FixedText("CE0147", "CE0147__MICROFLOW_OF_SCHEDULED_EVENT_SHOULD_NOT_APPLY_ENTITY_ACCESS", "Microflow of scheduled event should not apply entity access.");

        /// <summary>
        /// CE0148 is used by two entries, this one and the next. Both keys start with CE0148, so
        /// the code alone does not tell the two texts apart; the key does.
        /// </summary>
        public static ProblemDescription CE0148__ALLOWED_ROLES_NEED_TO_BE_UPDATED =>
            FixedText("CE0148", "CE0148__ALLOWED_ROLES_NEED_TO_BE_UPDATED", "Allowed roles need to be updated.");

        /// <summary>
        /// This second CE0148 entry shares its code with the previous one but has its own key and
        /// English text, so each gets a separate translation.
        /// </summary>
        public static ProblemDescription CE0148__PLEASE_RESELECT_ALLOWED_ROLES =>
            FixedText("CE0148", "CE0148__PLEASE_RESELECT_ALLOWED_ROLES", "Please reselect allowed roles.");

        /// <summary>
        /// The rule is stated in words only. The length that was found is not attached, because
        /// fixed entries carry no values.
        /// </summary>
        public static ProblemDescription CE0151__LENGTH_SHOULD_BE_GREATER_THAN_OR_EQUAL_TO_ZERO =>
            FixedText("CE0151", "CE0151__LENGTH_SHOULD_BE_GREATER_THAN_OR_EQUAL_TO_ZERO", "Length should be greater than or equal to zero.");

        public static ProblemDescription CE0152__NO_EXPRESSION_SPECIFIED =>
            FixedText("CE0152", "CE0152__NO_EXPRESSION_SPECIFIED", "No expression specified.");

        public static ProblemDescription CE0156__USER_ROLE_SHOULD_HAVE_AT_LEAST_ONE_SYSTEM_MODULE_ROLE =>
            FixedText("CE0156", "CE0156__USER_ROLE_SHOULD_HAVE_AT_LEAST_ONE_SYSTEM_MODULE_ROLE", "User role should have at least one system module role.");

        public static ProblemDescription CE0157__USER_ROLE_SHOULD_HAVE_AT_LEAST_ONE_MODULE_ROLE_FROM_ANOTHER_MODULE_THAN_SYSTEM =>
            FixedText("CE0157", "CE0157__USER_ROLE_SHOULD_HAVE_AT_LEAST_ONE_MODULE_ROLE_FROM_ANOTHER_MODULE_THAN_SYSTEM", "User role should have at least one module role from another module than system.");

        public static ProblemDescription CE0159__CALCULATED_ATTRIBUTES_CANNOT_HAVE_VALIDATION_RULES =>
            FixedText("CE0159", "CE0159__CALCULATED_ATTRIBUTES_CANNOT_HAVE_VALIDATION_RULES", "Calculated attributes cannot have validation rules.");

        /// <summary>
        /// CE0160 and CE0161 mirror CE0116 and CE0117, here for an XPath constraint: one entry for
        /// a check that could not run, one for errors found.
        /// </summary>
        public static ProblemDescription CE0160__COULD_NOT_CHECK_XPATH_CONSTRAINT =>
            FixedText("CE0160", "CE0160__COULD_NOT_CHECK_XPATH_CONSTRAINT", "Could not check xpath constraint.");

        public static ProblemDescription CE0161__ERRORS_IN_XPATH_CONSTRAINT =>
            FixedText("CE0161", "CE0161__ERRORS_IN_XPATH_CONSTRAINT", "Errors in xpath constraint.");

        public static ProblemDescription CE0170__UNSPECIFIED_DATA_TYPE =>
            FixedText("CE0170", "CE0170__UNSPECIFIED_DATA_TYPE", "Unspecified data type.");

        public static ProblemDescription CE0175__NO_APP_SERVICE_ACTION_SELECTED =>
            FixedText("CE0175", "CE0175__NO_APP_SERVICE_ACTION_SELECTED", "No app service action selected.");

        public static ProblemDescription CE0176__BINARY_CONTENT_REQUIRED_FOR_HTTP_REQUEST =>
            FixedText("CE0176", "CE0176__BINARY_CONTENT_REQUIRED_FOR_HTTP_REQUEST", "Binary content required for http request.");

        public static ProblemDescription CE0179__CUSTOM_AUTHENTICATION_NO_LONGER_SUPPORTED_FOR_APP_SERVICES =>
            FixedText("CE0179", "CE0179__CUSTOM_AUTHENTICATION_NO_LONGER_SUPPORTED_FOR_APP_SERVICES", "Custom authentication no longer supported for app services.");

        public static ProblemDescription CE0250__OBJECT_ELEMENT_MUST_HAVE_KEY_DEFINED_IF_OBJECT_HANDLING_SET_TO_SEARCH_FOR_OBJECT =>
            FixedText("CE0250", "CE0250__OBJECT_ELEMENT_MUST_HAVE_KEY_DEFINED_IF_OBJECT_HANDLING_SET_TO_SEARCH_FOR_OBJECT", "Object element must have key defined if object handling set to search for object.");

        public static ProblemDescription CE0262__CONVERTER_SHOULD_RETURN_PRIMITIVE_TYPE =>
            FixedText("CE0262", "CE0262__CONVERTER_SHOULD_RETURN_PRIMITIVE_TYPE", "Converter should return primitive type.");

        public static ProblemDescription CE0264__THIS_VALUE_ELEMENT_CANNOT_BE_USED_AS_KEY_OR_ARGUMENT_BECAUSE_IT_APPEARS_AFTER_OBJECT_ELEMENTS_IN_SCHEMA =>
            FixedText("CE0264", "CE0264__THIS_VALUE_ELEMENT_CANNOT_BE_USED_AS_KEY_OR_ARGUMENT_BECAUSE_IT_APPEARS_AFTER_OBJECT_ELEMENTS_IN_SCHEMA", "This value element cannot be used as key or argument because it appears after object elements in schema.");

        public static ProblemDescription CE0270__NO_ROOT_ELEMENT_COULD_BE_FOUND_IN_SCHEMA =>
            FixedText("CE0270", "CE0270__NO_ROOT_ELEMENT_COULD_BE_FOUND_IN_SCHEMA", "No root element could be found in schema.");

        public static ProblemDescription CE0271__SELECTED_SOURCE_NOT_VALID =>
            FixedText("CE0271", "CE0271__SELECTED_SOURCE_NOT_VALID", "Selected source not valid.");

        public static ProblemDescription CE0272__SOME_SCHEMA_ELEMENTS_HAVE_NO_MAPPING_DEFINED =>
            FixedText("CE0272", "CE0272__SOME_SCHEMA_ELEMENTS_HAVE_NO_MAPPING_DEFINED", "Some schema elements have no mapping defined.");

        public static ProblemDescription CE0276__NO_MICROFLOW_FOR_OBTAINING_OBJECTS_SELECTED =>
            FixedText("CE0276", "CE0276__NO_MICROFLOW_FOR_OBTAINING_OBJECTS_SELECTED", "No microflow for obtaining objects selected.");

        public static ProblemDescription CE0277__PARAMETER_MAPPING_OF_MICROFLOW_FOR_OBTAINING_OBJECTS_NEEDS_TO_BE_REFRESHED =>
            FixedText("CE0277", "CE0277__PARAMETER_MAPPING_OF_MICROFLOW_FOR_OBTAINING_OBJECTS_NEEDS_TO_BE_REFRESHED", "Parameter mapping of microflow for obtaining objects needs to be refreshed.");

        public static ProblemDescription CE0279__PARAMETER_USED_IN_OBJECT_HANDLING_MICROFLOW_WHILE_MAPPING_DOES_NOT_SPECIFY_ONE =>
            FixedText("CE0279", "CE0279__PARAMETER_USED_IN_OBJECT_HANDLING_MICROFLOW_WHILE_MAPPING_DOES_NOT_SPECIFY_ONE", "Parameter used in object handling microflow while mapping does not specify one.");

        public static ProblemDescription CE0280__PARENT_USED_IN_OBJECT_HANDLING_MICROFLOW_WHILE_THIS_MAPPING_ELEMENT_HAS_NO_PARENT =>
            FixedText("CE0280", "CE0280__PARENT_USED_IN_OBJECT_HANDLING_MICROFLOW_WHILE_THIS_MAPPING_ELEMENT_HAS_NO_PARENT", "Parent used in object handling microflow while this mapping element has no parent.");

        public static ProblemDescription CE0285__NO_EXPORT_MAPPING_SPECIFIED =>
            FixedText("CE0285", "CE0285__NO_EXPORT_MAPPING_SPECIFIED", "No export mapping specified.");

        public static ProblemDescription CE0292__PLEASE_IMPORT_XSD_FILE =>
            FixedText("CE0292", "CE0292__PLEASE_IMPORT_XSD_FILE", "Please import xsd file.");

        public static ProblemDescription CE0294__YOU_CANNOT_HAVE_BOTH_ASSOCIATION_TO_PARENT_AND_CALL_MICROFLOW_TO_OBTAIN_OBJECT =>
            FixedText("CE0294", "CE0294__YOU_CANNOT_HAVE_BOTH_ASSOCIATION_TO_PARENT_AND_CALL_MICROFLOW_TO_OBTAIN_OBJECT", "You cannot have both association to parent and call microflow to obtain object.");

        /// <summary>
        /// CE0305, CE0306 and CE0308 repeat one sentence for updatable, insertable and deletable
        /// entities. The literal "odata 4" in the text is copied from the key.
        /// </summary>
        public static ProblemDescription CE0305__ONLY_ODATA_4_CAN_HAVE_UPDATABLE_ENTITIES =>
            FixedText("CE0305", "CE0305__ONLY_ODATA_4_CAN_HAVE_UPDATABLE_ENTITIES", "Only odata 4 can have updatable entities.");

        public static ProblemDescription CE0306__ONLY_ODATA_4_CAN_HAVE_INSERTABLE_ENTITIES =>
            FixedText("CE0306", "CE0306__ONLY_ODATA_4_CAN_HAVE_INSERTABLE_ENTITIES", "Only odata 4 can have insertable entities.");

        public static ProblemDescription CE0308__ONLY_ODATA_4_CAN_HAVE_DELETABLE_ENTITIES =>
            FixedText("CE0308", "CE0308__ONLY_ODATA_4_CAN_HAVE_DELETABLE_ENTITIES", "Only odata 4 can have deletable entities.");

        public static ProblemDescription CE0319__ALTERNATE_KEY_TYPE_NOT_SUPPORTED =>
            FixedText("CE0319", "CE0319__ALTERNATE_KEY_TYPE_NOT_SUPPORTED", "Alternate key type not supported.");

        public static ProblemDescription CE0324__EXPOSED_ITEM_NAME_SHOULD_BE_EMPTY_AS_PARAMETER_NOT_OF_TYPE_LIST =>
            FixedText("CE0324", "CE0324__EXPOSED_ITEM_NAME_SHOULD_BE_EMPTY_AS_PARAMETER_NOT_OF_TYPE_LIST", "Exposed item name should be empty as parameter not of type list.");

        public static ProblemDescription CE0333__PLEASE_SELECT_MICROFLOW_TO_USE_FOR_AUTHENTICATION =>
            FixedText("CE0333", "CE0333__PLEASE_SELECT_MICROFLOW_TO_USE_FOR_AUTHENTICATION", "Please select microflow to use for authentication.");

        /// <summary>
        /// The English text matches CE6014 word for word, but code and key differ, so the two can
        /// be translated independently.
        /// </summary>
        public static ProblemDescription CE0335__AUTHENTICATION_MICROFLOW_CAN_ONLY_TAKE_SYSTEM =>
            FixedText("CE0335", "CE0335__AUTHENTICATION_MICROFLOW_CAN_ONLY_TAKE_SYSTEM", "Authentication microflow can only take system.");

        public static ProblemDescription CE0338__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED_FOR_REST_SERVICE_TO_BE_ACCESSIBLE =>
            FixedText("CE0338", "CE0338__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED_FOR_REST_SERVICE_TO_BE_ACCESSIBLE", "At least one allowed role must be selected for rest service to be accessible.");

        /// <summary>
        /// CE0339 says "cannot be empty" and CE0729 says "should not be empty" about a service
        /// name. They are separate keys, not variants of one.
        /// </summary>
        public static ProblemDescription CE0339__SERVICE_NAME_CANNOT_BE_EMPTY =>
            FixedText("CE0339", "CE0339__SERVICE_NAME_CANNOT_BE_EMPTY", "Service name cannot be empty.");

        public static ProblemDescription CE0341__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_CANNOT_RETURN_BINARY =>
            FixedText("CE0341", "CE0341__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_CANNOT_RETURN_BINARY", "Microflow used in rest service operation cannot return binary.");

        public static ProblemDescription CE0342__CANT_USE_THIS_IMPORT_MAPPING_BECAUSE_IT_TAKES_OBJECT_AS_PARAMETER =>
            FixedText("CE0342", "CE0342__CANT_USE_THIS_IMPORT_MAPPING_BECAUSE_IT_TAKES_OBJECT_AS_PARAMETER", "Cant use this import mapping because it takes object as parameter.");

        public static ProblemDescription CE0343__CURRENT_IMPORT_MAPPING_REQUIRES_PATH_PARAMETER =>
            FixedText("CE0343", "CE0343__CURRENT_IMPORT_MAPPING_REQUIRES_PATH_PARAMETER", "Current import mapping requires path parameter.");

        public static ProblemDescription CE0344__MULTIPLE_PATH_PARAMETERS_ARE_NOT_SUPPORTED_WHEN_IMPORT_MAPPING_WITH_PRIMITIVE_PARAMETER_USED =>
            FixedText("CE0344", "CE0344__MULTIPLE_PATH_PARAMETERS_ARE_NOT_SUPPORTED_WHEN_IMPORT_MAPPING_WITH_PRIMITIVE_PARAMETER_USED", "Multiple path parameters are not supported when import mapping with primitive parameter used.");

        public static ProblemDescription CE0346__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_SHOULD_NOT_HAVE_BOTH_SYSTEM =>
            FixedText("CE0346", "CE0346__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_SHOULD_NOT_HAVE_BOTH_SYSTEM", "Microflow used in rest service operation should not have both system.");

        public static ProblemDescription CE0347__PUBLISHED_MICROFLOW_CANNOT_HAVE_MORE_THAN_ONE_HTTP_RESPONSE_PARAMETER =>
            FixedText("CE0347", "CE0347__PUBLISHED_MICROFLOW_CANNOT_HAVE_MORE_THAN_ONE_HTTP_RESPONSE_PARAMETER", "Published microflow cannot have more than one http response parameter.");

        public static ProblemDescription CE0348__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_SHOULD_NOT_HAVE_MORE_THAN_ONE_SYSTEM =>
            FixedText("CE0348", "CE0348__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_SHOULD_NOT_HAVE_MORE_THAN_ONE_SYSTEM", "Microflow used in rest service operation should not have more than one system.");

        public static ProblemDescription CE0349__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_CAN_HAVE_ONLY_ONE_PARAMETER_OF_TYPE_SYSTEM =>
            FixedText("CE0349", "CE0349__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_CAN_HAVE_ONLY_ONE_PARAMETER_OF_TYPE_SYSTEM", "Microflow used in rest service operation can have only one parameter of type system.");

        public static ProblemDescription CE0353__REST_SERVICE_OPERATION_SHOULDNT_HAVE_IMPORT_MAPPING_WHEN_IT_DOESNT_HAVE_BODY_PARAMETER =>
            FixedText("CE0353", "CE0353__REST_SERVICE_OPERATION_SHOULDNT_HAVE_IMPORT_MAPPING_WHEN_IT_DOESNT_HAVE_BODY_PARAMETER", "Rest service operation shouldnt have import mapping when it doesnt have body parameter.");

        public static ProblemDescription CE0354__REST_SERVICE_OPERATION_NEEDS_TO_HAVE_EXPORT_MAPPING_DEFINED_IF_MICROFLOW_RETURNS_OBJECT_OR_LIST =>
            FixedText("CE0354", "CE0354__REST_SERVICE_OPERATION_NEEDS_TO_HAVE_EXPORT_MAPPING_DEFINED_IF_MICROFLOW_RETURNS_OBJECT_OR_LIST", "Rest service operation needs to have export mapping defined if microflow returns object or list.");

        public static ProblemDescription CE0355__WHEN_REST_SERVICE_OPERATION_HAS_EXPORT_MAPPING_DEFINED_MICROFLOW_SHOULD_RETURN_OBJECT_OR_LIST =>
            FixedText("CE0355", "CE0355__WHEN_REST_SERVICE_OPERATION_HAS_EXPORT_MAPPING_DEFINED_MICROFLOW_SHOULD_RETURN_OBJECT_OR_LIST", "When rest service operation has export mapping defined microflow should return object or list.");

        public static ProblemDescription CE0357__RESOURCE_NAME_SHOULD_BE_WELLFORMED_URI_STRING =>
            FixedText("CE0357", "CE0357__RESOURCE_NAME_SHOULD_BE_WELLFORMED_URI_STRING", "Resource name should be wellformed uri string.");

        public static ProblemDescription CE0361__WEBSERVICE_MAPPINGS_ARE_NOT_SUPPORTED_IN_REST_CALLS =>
            FixedText("CE0361", "CE0361__WEBSERVICE_MAPPINGS_ARE_NOT_SUPPORTED_IN_REST_CALLS", "Webservice mappings are not supported in rest calls.");

        public static ProblemDescription CE0364__EXPRESSION_FOR_CLIENT_CERTIFICATE_SHOULD_BE_STRING =>
            FixedText("CE0364", "CE0364__EXPRESSION_FOR_CLIENT_CERTIFICATE_SHOULD_BE_STRING", "Expression for client certificate should be string.");

        public static ProblemDescription CE0373__IMPORT_MAPPING_MUST_BE_SELECTED_FOR_SECURITY_HEADER =>
            FixedText("CE0373", "CE0373__IMPORT_MAPPING_MUST_BE_SELECTED_FOR_SECURITY_HEADER", "Import mapping must be selected for security header.");

        public static ProblemDescription CE0374__MICROFLOW_MUST_BE_SELECTED_TO_PROCESS_SECURITY_HEADER =>
            FixedText("CE0374", "CE0374__MICROFLOW_MUST_BE_SELECTED_TO_PROCESS_SECURITY_HEADER", "Microflow must be selected to process security header.");

        /// <summary>
        /// "Equal to one" is part of the text. No count is attached, so the number of mappings
        /// found is not shown.
        /// </summary>
        public static ProblemDescription CE0375__NUMBER_OF_MAPPINGS_IN_IMPORT_MAPPING_MUST_BE_EQUAL_TO_ONE =>
            FixedText("CE0375", "CE0375__NUMBER_OF_MAPPINGS_IN_IMPORT_MAPPING_MUST_BE_EQUAL_TO_ONE", "Number of mappings in import mapping must be equal to one.");

        public static ProblemDescription CE0376__SECURITY_HEADER_MICROFLOW_MUST_CONTAIN_EXACTLY_ONE_INPUT_PARAMETER =>
            FixedText("CE0376", "CE0376__SECURITY_HEADER_MICROFLOW_MUST_CONTAIN_EXACTLY_ONE_INPUT_PARAMETER", "Security header microflow must contain exactly one input parameter.");

        /// <summary>
        /// No service name is carried. The description only states that none was specified.
        /// </summary>
        public static ProblemDescription CE0385__WEB_SERVICE_NOT_SPECIFIED =>
            FixedText("CE0385", "CE0385__WEB_SERVICE_NOT_SPECIFIED", "Web service not specified.");

        public static ProblemDescription CE0391__VALIDATE_AGAINST_WSDL_NOT_SUPPORTED_WHEN_CONSUMED_WEB_SERVICE_EXPECTS_BINARY_ELEMENTS_TO_BE_SENT_AS_MTOM_ATTACHMENTS =>
            FixedText("CE0391", "CE0391__VALIDATE_AGAINST_WSDL_NOT_SUPPORTED_WHEN_CONSUMED_WEB_SERVICE_EXPECTS_BINARY_ELEMENTS_TO_BE_SENT_AS_MTOM_ATTACHMENTS", "Validate against wsdl not supported when consumed web service expects binary elements to be sent as mtom attachments.");

        public static ProblemDescription CE0393__NO_EXPORT_MAPPING_PARAMETER_SPECIFIED =>
            FixedText("CE0393", "CE0393__NO_EXPORT_MAPPING_PARAMETER_SPECIFIED", "No export mapping parameter specified.");

        public static ProblemDescription CE0395__EXPORT_MAPPING_PARAMETER_SPECIFIED_EVEN_THOUGH_IT_HAS_NO_PARAMETER =>
            FixedText("CE0395", "CE0395__EXPORT_MAPPING_PARAMETER_SPECIFIED_EVEN_THOUGH_IT_HAS_NO_PARAMETER", "Export mapping parameter specified even though it has no parameter.");

        public static ProblemDescription CE0397__PLEASE_REIMPORT_SERVICE_DESCRIPTION =>
            FixedText("CE0397", "CE0397__PLEASE_REIMPORT_SERVICE_DESCRIPTION", "Please reimport service description.");

        public static ProblemDescription CE0398__THIS_VERSION_FEATURES_IMPROVEMENTS_IN_HANDLING_OF_WEB_SERVICES =>
            FixedText("CE0398", "CE0398__THIS_VERSION_FEATURES_IMPROVEMENTS_IN_HANDLING_OF_WEB_SERVICES", "This version features improvements in handling of web services.");

        public static ProblemDescription CE0399__NO_ATTRIBUTE_PATH_SPECIFIED =>
            FixedText("CE0399", "CE0399__NO_ATTRIBUTE_PATH_SPECIFIED", "No attribute path specified.");

        public static ProblemDescription CE0400__SELECTED_ATTRIBUTE_FOR_CONDITION_FOR_VISIBLE_NOT_OF_TYPE_BOOLEAN_OR_ENUMERATION =>
            FixedText("CE0400", "CE0400__SELECTED_ATTRIBUTE_FOR_CONDITION_FOR_VISIBLE_NOT_OF_TYPE_BOOLEAN_OR_ENUMERATION", "Selected attribute for condition for visible not of type boolean or enumeration.");

        public static ProblemDescription CE0401__CONDITION_FOR_VISIBLE_NEEDS_TO_BE_UPDATED =>
            FixedText("CE0401", "CE0401__CONDITION_FOR_VISIBLE_NEEDS_TO_BE_UPDATED", "Condition for visible needs to be updated.");

        public static ProblemDescription CE0407__NO_ENTITY_PATH_SPECIFIED =>
            FixedText("CE0407", "CE0407__NO_ENTITY_PATH_SPECIFIED", "No entity path specified.");

        /// <summary>
        /// CE0408 and CE0409 are the two sides of one rule: at least one of width and height, but
        /// not both. Each side has its own code.
        /// </summary>
        public static ProblemDescription CE0408__WIDTH_OR_HEIGHT_MUST_BE_SPECIFIED =>
            FixedText("CE0408", "CE0408__WIDTH_OR_HEIGHT_MUST_BE_SPECIFIED", "Width or height must be specified.");

        public static ProblemDescription CE0409__WIDTH_AND_HEIGHT_CANNOT_BOTH_BE_SPECIFIED =>
            FixedText("CE0409", "CE0409__WIDTH_AND_HEIGHT_CANNOT_BOTH_BE_SPECIFIED", "Width and height cannot both be specified.");

        public static ProblemDescription CE0410__NO_DEFAULT_IMAGE_SELECTED =>
            FixedText("CE0410", "CE0410__NO_DEFAULT_IMAGE_SELECTED", "No default image selected.");

        public static ProblemDescription CE0411__NO_FILE_DOCUMENT_SELECTED =>
            FixedText("CE0411", "CE0411__NO_FILE_DOCUMENT_SELECTED", "No file document selected.");

        public static ProblemDescription CE0413__NO_LANGUAGE_SELECTED =>
            FixedText("CE0413", "CE0413__NO_LANGUAGE_SELECTED", "No language selected.");

        public static ProblemDescription CE0415__NO_TEMPLATE_SELECTED =>
            FixedText("CE0415", "CE0415__NO_TEMPLATE_SELECTED", "No template selected.");

        public static ProblemDescription CE0416__DATA_SOURCE_MICROFLOW_ONLY_ALLOWED_ON_NESTED_DATA_GRID_CONNECTED_TO_ENTITY_NOT_PATH =>
            FixedText("CE0416", "CE0416__DATA_SOURCE_MICROFLOW_ONLY_ALLOWED_ON_NESTED_DATA_GRID_CONNECTED_TO_ENTITY_NOT_PATH", "Data source microflow only allowed on nested data grid connected to entity not path.");

        public static ProblemDescription CE0417__NESTED_DATA_GRID_MUST_EITHER_BE_CONNECTED_TO_ENTITY_PATH_OR_HAVE_DATA_SOURCE_MICROFLOW =>
            FixedText("CE0417", "CE0417__NESTED_DATA_GRID_MUST_EITHER_BE_CONNECTED_TO_ENTITY_PATH_OR_HAVE_DATA_SOURCE_MICROFLOW", "Nested data grid must either be connected to entity path or have data source microflow.");

        public static ProblemDescription CE0421__DATA_SOURCE_MICROFLOW_ONLY_ALLOWED_ON_NESTED_DATA_VIEW_CONNECTED_TO_ENTITY_NOT_PATH =>
            FixedText("CE0421", "CE0421__DATA_SOURCE_MICROFLOW_ONLY_ALLOWED_ON_NESTED_DATA_VIEW_CONNECTED_TO_ENTITY_NOT_PATH", "Data source microflow only allowed on nested data view connected to entity not path.");

        public static ProblemDescription CE0422__NESTED_DATA_VIEW_MUST_EITHER_BE_CONNECTED_TO_ENTITY_PATH_OR_HAVE_DATA_SOURCE_MICROFLOW =>
            FixedText("CE0422", "CE0422__NESTED_DATA_VIEW_MUST_EITHER_BE_CONNECTED_TO_ENTITY_PATH_OR_HAVE_DATA_SOURCE_MICROFLOW", "Nested data view must either be connected to entity path or have data source microflow.");

        /// <summary>
        /// CE0424, CE0426 and CE0427 report an empty data view, footer and header under three codes
        /// with the same two-word text shape.
        /// </summary>
        public static ProblemDescription CE0424__DATA_VIEW_EMPTY =>
            FixedText("CE0424", "CE0424__DATA_VIEW_EMPTY", "Data view empty.");

        public static ProblemDescription CE0425__RENDER_XHTML_CAN_ONLY_BE_TRUE_FOR_ATTRIBUTES_OF_TYPE_STRING =>
            FixedText("CE0425", "CE0425__RENDER_XHTML_CAN_ONLY_BE_TRUE_FOR_ATTRIBUTES_OF_TYPE_STRING", "Render xhtml can only be true for attributes of type string.");

        public static ProblemDescription CE0426__FOOTER_EMPTY =>
            FixedText("CE0426", "CE0426__FOOTER_EMPTY", "Footer empty.");

        public static ProblemDescription CE0427__HEADER_EMPTY =>
            FixedText("CE0427", "CE0427__HEADER_EMPTY", "Header empty.");

        public static ProblemDescription CE0428__PAGE_BREAKS_CAN_ONLY_BE_PLACED_IN_TABLE_CELL_IF_THIS_CELL_MERGED_OVER_ENTIRE_ROW =>
            FixedText("CE0428", "CE0428__PAGE_BREAKS_CAN_ONLY_BE_PLACED_IN_TABLE_CELL_IF_THIS_CELL_MERGED_OVER_ENTIRE_ROW", "Page breaks can only be placed in table cell if this cell merged over entire row.");

        public static ProblemDescription CE0429__CONDITIONAL_FORMATTING_CAN_NOT_BE_SET_ON_ROW_THAT_CONTAINS_CELLS_WHICH_ARE_MERGED_WITH_UPPER_OR_LOWER_CELLS =>
            FixedText("CE0429", "CE0429__CONDITIONAL_FORMATTING_CAN_NOT_BE_SET_ON_ROW_THAT_CONTAINS_CELLS_WHICH_ARE_MERGED_WITH_UPPER_OR_LOWER_CELLS", "Conditional formatting can not be set on row that contains cells which are merged with upper or lower cells.");

        public static ProblemDescription CE0430__ALL_CELLS_OF_THIS_ROW_ARE_MERGED_WITH_NEXT_ROW =>
            FixedText("CE0430", "CE0430__ALL_CELLS_OF_THIS_ROW_ARE_MERGED_WITH_NEXT_ROW", "All cells of this row are merged with next row.");

        public static ProblemDescription CE0431__ALL_CELLS_OF_THIS_COLUMN_ARE_MERGED_WITH_NEXT_COLUMN =>
            FixedText("CE0431", "CE0431__ALL_CELLS_OF_THIS_COLUMN_ARE_MERGED_WITH_NEXT_COLUMN", "All cells of this column are merged with next column.");

        public static ProblemDescription CE0433__TOP_LEVEL_TEMPLATE_GRID_CANNOT_HAVE_DATA_SOURCE_MICROFLOW_BECAUSE_IT_WILL_RECEIVE_ITS_DATA_AS_PARAMETER_FROM_GENERATE_DOCUMENT_ACTION =>
            FixedText("CE0433", "CE0433__TOP_LEVEL_TEMPLATE_GRID_CANNOT_HAVE_DATA_SOURCE_MICROFLOW_BECAUSE_IT_WILL_RECEIVE_ITS_DATA_AS_PARAMETER_FROM_GENERATE_DOCUMENT_ACTION", "Top level template grid cannot have data source microflow because it will receive its data as parameter from generate document action.");

        public static ProblemDescription CE0434__NESTED_TEMPLATE_GRID_MUST_EITHER_BE_CONNECTED_TO_ENTITY_PATH_OR_HAVE_DATA_SOURCE_MICROFLOW =>
            FixedText("CE0434", "CE0434__NESTED_TEMPLATE_GRID_MUST_EITHER_BE_CONNECTED_TO_ENTITY_PATH_OR_HAVE_DATA_SOURCE_MICROFLOW", "Nested template grid must either be connected to entity path or have data source microflow.");

        public static ProblemDescription CE0439__DONT_MIX_SYSTEM_ID_WITH_ALTERNATE_ID =>
            FixedText("CE0439", "CE0439__DONT_MIX_SYSTEM_ID_WITH_ALTERNATE_ID", "Dont mix system id with alternate id.");

        public static ProblemDescription CE0451__OPERATOR_CONTAINS_ONLY_VALID_FOR_ATTRIBUTES_OF_TYPE_STRING =>
            FixedText("CE0451", "CE0451__OPERATOR_CONTAINS_ONLY_VALID_FOR_ATTRIBUTES_OF_TYPE_STRING", "Operator contains only valid for attributes of type string.");

        public static ProblemDescription CE0452__OPERATOR_STARTS_WITH_ONLY_VALID_FOR_ATTRIBUTES_OF_TYPE_STRING =>
            FixedText("CE0452", "CE0452__OPERATOR_STARTS_WITH_ONLY_VALID_FOR_ATTRIBUTES_OF_TYPE_STRING", "Operator starts with only valid for attributes of type string.");

        public static ProblemDescription CE0453__OPERATOR_CONTAINS_NOT_VALID_FOR_SEARCH_FIELDS_COMPARING_DATE =>
            FixedText("CE0453", "CE0453__OPERATOR_CONTAINS_NOT_VALID_FOR_SEARCH_FIELDS_COMPARING_DATE", "Operator contains not valid for search fields comparing date.");

        public static ProblemDescription CE0460__SELECT_ENTITY_OF_WHICH_THIS_BUTTON_SHOULD_CREATE_OBJECT =>
            FixedText("CE0460", "CE0460__SELECT_ENTITY_OF_WHICH_THIS_BUTTON_SHOULD_CREATE_OBJECT", "Select entity of which this button should create object.");

        public static ProblemDescription CE0477__DATA_VIEW_WITH_PAGE_PARAMETER_AS_DATA_SOURCE_CAN_ONLY_APPEAR_ON_PAGE =>
            FixedText("CE0477", "CE0477__DATA_VIEW_WITH_PAGE_PARAMETER_AS_DATA_SOURCE_CAN_ONLY_APPEAR_ON_PAGE", "Data view with page parameter as data source can only appear on page.");

        public static ProblemDescription CE0479__DATA_VIEW_WITH_SNIPPET_PARAMETER_AS_DATA_SOURCE_CAN_ONLY_APPEAR_ON_SNIPPET =>
            FixedText("CE0479", "CE0479__DATA_VIEW_WITH_SNIPPET_PARAMETER_AS_DATA_SOURCE_CAN_ONLY_APPEAR_ON_SNIPPET", "Data view with snippet parameter as data source can only appear on snippet.");

        public static ProblemDescription CE0505__CALLING_NANOFLOW_FROM_GRID_ACTION_BUTTON_NOT_YET_SUPPORTED =>
            FixedText("CE0505", "CE0505__CALLING_NANOFLOW_FROM_GRID_ACTION_BUTTON_NOT_YET_SUPPORTED", "Calling nanoflow from grid action button not yet supported.");

        public static ProblemDescription CE0520__NONDEFAULT_BUTTON_THAT_OPERATES_ON_SELECTION_CANNOT_BE_USED_IF_SELECTION_MODE_OF_GRID_NO_SELECTION =>
            FixedText("CE0520", "CE0520__NONDEFAULT_BUTTON_THAT_OPERATES_ON_SELECTION_CANNOT_BE_USED_IF_SELECTION_MODE_OF_GRID_NO_SELECTION", "Nondefault button that operates on selection cannot be used if selection mode of grid no selection.");

        /// <summary>
        /// CE0563, CE0564 and CE0565 cover three separate URL rules, each with its own code, and
        /// none carries the offending URL.
        /// </summary>
        public static ProblemDescription CE0563__URL_CONTAINS_INVALID_CHARACTERS =>
            FixedText("CE0563", "CE0563__URL_CONTAINS_INVALID_CHARACTERS", "Url contains invalid characters.");

        public static ProblemDescription CE0564__URLS_WITH_EMPTY_SEGMENT_ARE_NOT_ALLOWED =>
            FixedText("CE0564", "CE0564__URLS_WITH_EMPTY_SEGMENT_ARE_NOT_ALLOWED", "Urls with empty segment are not allowed.");

        public static ProblemDescription CE0565__RELATIVE_URLS_ARE_NOT_ALLOWED =>
            FixedText("CE0565", "CE0565__RELATIVE_URLS_ARE_NOT_ALLOWED", "Relative urls are not allowed.");

        public static ProblemDescription CE0585__NO_DATA_SET_COLUMN_CHOSEN =>
            FixedText("CE0585", "CE0585__NO_DATA_SET_COLUMN_CHOSEN", "No data set column chosen.");

        public static ProblemDescription CE0602__ZOOM_MAPPING_NEEDS_TO_BE_UPDATED =>
            FixedText("CE0602", "CE0602__ZOOM_MAPPING_NEEDS_TO_BE_UPDATED", "Zoom mapping needs to be updated.");

        public static ProblemDescription CE0603__ZOOM_MAPPING_REFERS_TO_NONEXISTING_COLUMNS =>
            FixedText("CE0603", "CE0603__ZOOM_MAPPING_REFERS_TO_NONEXISTING_COLUMNS", "Zoom mapping refers to nonexisting columns.");

        /// <summary>
        /// CE0622 to CE0627 form a series on select pages and grid selection modes. Each rule has
        /// its own code and key rather than one entry with a value.
        /// </summary>
        public static ProblemDescription CE0622__CLICK_ACTION_MUST_BE_SET_TO_NONE_WHEN_PAGE_USED_FOR_SELECTING =>
            FixedText("CE0622", "CE0622__CLICK_ACTION_MUST_BE_SET_TO_NONE_WHEN_PAGE_USED_FOR_SELECTING", "Click action must be set to none when page used for selecting.");

        public static ProblemDescription CE0623__GRID_OF_SELECT_PAGE_SHOULD_CONTAIN_SELECT_BUTTON =>
            FixedText("CE0623", "CE0623__GRID_OF_SELECT_PAGE_SHOULD_CONTAIN_SELECT_BUTTON", "Grid of select page should contain select button.");

        public static ProblemDescription CE0624__SELECTION_MODE_OF_GRID_CANNOT_BE_MULTI_SELECTION_OR_SIMPLE_MULTI_SELECTION_BECAUSE_GRID_USED_ON_SELECT_PAGE_OF_REFERENCE_SELECTOR =>
            FixedText("CE0624", "CE0624__SELECTION_MODE_OF_GRID_CANNOT_BE_MULTI_SELECTION_OR_SIMPLE_MULTI_SELECTION_BECAUSE_GRID_USED_ON_SELECT_PAGE_OF_REFERENCE_SELECTOR", "Selection mode of grid cannot be multi selection or simple multi selection because grid used on select page of reference selector.");

        public static ProblemDescription CE0625__SELECT_BUTTON_SHOULD_BE_DEFAULT_BUTTON_IF_SELECTION_MODE_OF_GRID_NO_SELECTION_BECAUSE_GRID_USED_ON_SELECT_PAGE_OF_REFERENCE_SELECTOR =>
            FixedText("CE0625", "CE0625__SELECT_BUTTON_SHOULD_BE_DEFAULT_BUTTON_IF_SELECTION_MODE_OF_GRID_NO_SELECTION_BECAUSE_GRID_USED_ON_SELECT_PAGE_OF_REFERENCE_SELECTOR", "Select button should be default button if selection mode of grid no selection because grid used on select page of reference selector.");

        public static ProblemDescription CE0626__SELECTION_MODE_OF_GRID_SHOULD_BE_MULTI_SELECTION_OR_SIMPLE_MULTISELECTION_BECAUSE_IT_USED_ON_SELECT_PAGE_OF_INPUT_REFERENCE_SET_SELECTOR =>
            FixedText("CE0626", "CE0626__SELECTION_MODE_OF_GRID_SHOULD_BE_MULTI_SELECTION_OR_SIMPLE_MULTISELECTION_BECAUSE_IT_USED_ON_SELECT_PAGE_OF_INPUT_REFERENCE_SET_SELECTOR", "Selection mode of grid should be multi selection or simple multiselection because it used on select page of input reference set selector.");

        public static ProblemDescription CE0627__SELECT_BUTTON_SHOULD_BE_DEFAULT_BUTTON_IF_SELECTION_MODE_OF_GRID_NO_SELECTION_BECAUSE_GRID_USED_ON_SELECT_PAGE_OF_REFERENCE_SET_SELECTOR_ADD_BUTTO =>
            FixedText("CE0627", "CE0627__SELECT_BUTTON_SHOULD_BE_DEFAULT_BUTTON_IF_SELECTION_MODE_OF_GRID_NO_SELECTION_BECAUSE_GRID_USED_ON_SELECT_PAGE_OF_REFERENCE_SET_SELECTOR_ADD_BUTTO", "Select button should be default button if selection mode of grid no selection because grid used on select page of reference set selector add butto.");

        public static ProblemDescription CE0638__COLUMN_MUST_HAVE_SUPPORTED_ATTRIBUTE_TYPE =>
            FixedText("CE0638", "CE0638__COLUMN_MUST_HAVE_SUPPORTED_ATTRIBUTE_TYPE", "Column must have supported attribute type.");

        public static ProblemDescription CE0639__NO_VARIABLE_SELECTED =>
            FixedText("CE0639", "CE0639__NO_VARIABLE_SELECTED", "No variable selected.");

        public static ProblemDescription CE0656__REPOSITORY_SERVICE_UNAVAILABLE =>
            FixedText("CE0656", "CE0656__REPOSITORY_SERVICE_UNAVAILABLE", "Repository service unavailable.");

        public static ProblemDescription CE0663__ENTITY_CONSTRAINTS_CUSTOM_WIDGETS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE0663", "CE0663__ENTITY_CONSTRAINTS_CUSTOM_WIDGETS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Entity constraints custom widgets cannot used pages that accessible through offlinebased navigation profile.");

        public static ProblemDescription CE0679__THERE_ARE_NO_DETAILS_FOR_THIS_SERVICE =>
            FixedText("CE0679", "CE0679__THERE_ARE_NO_DETAILS_FOR_THIS_SERVICE", "There are no details for this service.");

        public static ProblemDescription CE0680__THERE_NO_METADATA_FOR_THIS_SERVICE =>
            FixedText("CE0680", "CE0680__THERE_NO_METADATA_FOR_THIS_SERVICE", "There no metadata for this service.");

        public static ProblemDescription CE0699__ENTITY_NOT_PUBLISHED_IN_ANY_ENVIRONMENTS =>
            FixedText("CE0699", "CE0699__ENTITY_NOT_PUBLISHED_IN_ANY_ENVIRONMENTS", "Entity not published in any environments.");

        public static ProblemDescription CE0709__FLOW_NOT_ACCEPTED_BY_ORIGIN_OR_DESTINATION =>
            FixedText("CE0709", "CE0709__FLOW_NOT_ACCEPTED_BY_ORIGIN_OR_DESTINATION", "Flow not accepted by origin or destination.");

        public static ProblemDescription CE0710__MAIN_FLOW_CANNOT_JOIN_ERROR_FLOW_OR_END_IN_ERROR_EVENT =>
            FixedText("CE0710", "CE0710__MAIN_FLOW_CANNOT_JOIN_ERROR_FLOW_OR_END_IN_ERROR_EVENT", "Main flow cannot join error flow or end in error event.");

        public static ProblemDescription CE0711__FLOW_ORIGINATING_FROM_ERROR_HANDLER_WITH_ROLLBACK_SHOULD_NOT_RETURN_TO_MAIN_FLOW =>
            FixedText("CE0711", "CE0711__FLOW_ORIGINATING_FROM_ERROR_HANDLER_WITH_ROLLBACK_SHOULD_NOT_RETURN_TO_MAIN_FLOW", "Flow originating from error handler with rollback should not return to main flow.");

        /// <summary>
        /// CE0725 says only "Name cannot be empty"; it does not say which name. Codes such as
        /// CE0339 and CE6530 cover specific names.
        /// </summary>
        public static ProblemDescription CE0725__NAME_CANNOT_BE_EMPTY =>
            FixedText("CE0725", "CE0725__NAME_CANNOT_BE_EMPTY", "Name cannot be empty.");

        public static ProblemDescription CE0726__YOU_CANNOT_USE_CURLY_BRACES_IN_NAME_OF_PARAMETER =>
            FixedText("CE0726", "CE0726__YOU_CANNOT_USE_CURLY_BRACES_IN_NAME_OF_PARAMETER", "You cannot use curly braces in name of parameter.");

        public static ProblemDescription CE0727__YOU_CANNOT_HAVE_MORE_THAN_ONE_PATH_PARAMETER_WHEN_IMPORT_MAPPING_EXPECTS_PARAMETER =>
            FixedText("CE0727", "CE0727__YOU_CANNOT_HAVE_MORE_THAN_ONE_PATH_PARAMETER_WHEN_IMPORT_MAPPING_EXPECTS_PARAMETER", "You cannot have more than one path parameter when import mapping expects parameter.");

        public static ProblemDescription CE0728__REST_OPERATION_CANNOT_HAVE_MORE_THAN_ONE_BODY_PARAMETER =>
            FixedText("CE0728", "CE0728__REST_OPERATION_CANNOT_HAVE_MORE_THAN_ONE_BODY_PARAMETER", "Rest operation cannot have more than one body parameter.");

        public static ProblemDescription CE0729__SERVICE_NAME_SHOULD_NOT_BE_EMPTY =>
            FixedText("CE0729", "CE0729__SERVICE_NAME_SHOULD_NOT_BE_EMPTY", "Service name should not be empty.");

        public static ProblemDescription CE0732__TARGET_NAMESPACE_NOT_SPECIFIED =>
            FixedText("CE0732", "CE0732__TARGET_NAMESPACE_NOT_SPECIFIED", "Target namespace not specified.");

        public static ProblemDescription CE0733__TARGET_NAMESPACE_NOT_VALID_URI =>
            FixedText("CE0733", "CE0733__TARGET_NAMESPACE_NOT_VALID_URI", "Target namespace not valid uri.");

        /// <summary>
        /// CE0758 and CE0759 describe the rule without the value that broke it, since fixed entries
        /// take no arguments.
        /// </summary>
        public static ProblemDescription CE0758__VALUE_SHOULD_BE_EMPTY_OR_NUMBER =>
            FixedText("CE0758", "CE0758__VALUE_SHOULD_BE_EMPTY_OR_NUMBER", "Value should be empty or number.");

        public static ProblemDescription CE0759__VALUE_TOO_LARGE =>
            FixedText("CE0759", "CE0759__VALUE_TOO_LARGE", "Value too large.");

        /// <summary>
        /// CE0771 does not name the duplicated value. The Filled entries CE0089 and CE0090 are the
        /// ones that carry a value for outgoing flows.
        /// </summary>
        public static ProblemDescription CE0771__VALUE_ALREADY_HANDLED_BY_ANOTHER_SEQUENCE_FLOW =>
            FixedText("CE0771", "CE0771__VALUE_ALREADY_HANDLED_BY_ANOTHER_SEQUENCE_FLOW", "Value already handled by another sequence flow.");

        public static ProblemDescription CE0772__SELECTED_VALUE_NOT_VALID =>
            FixedText("CE0772", "CE0772__SELECTED_VALUE_NOT_VALID", "Selected value not valid.");

        public static ProblemDescription CE0783__PROXY_SETTINGS_MUST_SPECIFIED_USING_CONSTANTS_CONFIGURATION_MICROFLOW_NOT_BOTH =>
            FixedText("CE0783", "CE0783__PROXY_SETTINGS_MUST_SPECIFIED_USING_CONSTANTS_CONFIGURATION_MICROFLOW_NOT_BOTH", "Proxy settings must specified using constants configuration microflow not both.");

        public static ProblemDescription CE0797__ATTRIBUTES_OF_TYPE_BINARY_CANNOT_BE_CHANGED =>
            FixedText("CE0797", "CE0797__ATTRIBUTES_OF_TYPE_BINARY_CANNOT_BE_CHANGED", "Attributes of type binary cannot be changed.");

        public static ProblemDescription CE0805__FOLLOWING_MULTIPLE_ASSOCIATIONS_NOT_ALLOWED_FOR_THIS_DATA_SOURCE =>
            FixedText("CE0805", "CE0805__FOLLOWING_MULTIPLE_ASSOCIATIONS_NOT_ALLOWED_FOR_THIS_DATA_SOURCE", "Following multiple associations not allowed for this data source.");

        public static ProblemDescription CE0899__URL_MUST_NOT_START_WITH_SLASH =>
            FixedText("CE0899", "CE0899__URL_MUST_NOT_START_WITH_SLASH", "Url must not start with slash.");

        public static ProblemDescription CE0984__LIST_VIEWS_WITH_TEMPLATES_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE0984", "CE0984__LIST_VIEWS_WITH_TEMPLATES_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "List views with templates not supported pages that accessible through offlinebased navigation profile.");

        /// <summary>
        /// CE1083 and CE2332 are the two halves of one rule, username without password and password
        /// without username, under unrelated codes.
        /// </summary>
        public static ProblemDescription CE1083__BROKER_USERNAME_REQUIRED_PASSWORD_SPECIFIED =>
            FixedText("CE1083", "CE1083__BROKER_USERNAME_REQUIRED_PASSWORD_SPECIFIED", "Broker username required password specified.");

        public static ProblemDescription CE1135__SERVICE_MUST_SPECIFIED_USING_CONSTANT_CONFIGURATION_MICROFLOW_NOT_BOTH =>
            FixedText("CE1135", "CE1135__SERVICE_MUST_SPECIFIED_USING_CONSTANT_CONFIGURATION_MICROFLOW_NOT_BOTH", "Service must specified using constant configuration microflow not both.");

        public static ProblemDescription CE1202__ASSOCIATIONS_WITH_OWNER_BOTH_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE1202", "CE1202__ASSOCIATIONS_WITH_OWNER_BOTH_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Associations with owner both cannot used pages that accessible through offlinebased navigation profile.");

        public static ProblemDescription CE1477__ATTRIBUTE_PATHS_CANNOT_USED_SORTING_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE1477", "CE1477__ATTRIBUTE_PATHS_CANNOT_USED_SORTING_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Attribute paths cannot used sorting pages that accessible through offlinebased navigation profile.");

        public static ProblemDescription CE1564__INVALID_NOT_FOUND_MICROFLOW =>
            FixedText("CE1564", "CE1564__INVALID_NOT_FOUND_MICROFLOW", "Invalid not found microflow.");

        public static ProblemDescription CE1824__USER_ENTITY_PROPERTY_SHOULD_BE_SYSTEM_USER =>
            FixedText("CE1824", "CE1824__USER_ENTITY_PROPERTY_SHOULD_BE_SYSTEM_USER", "User entity property should be system user.");

        public static ProblemDescription CE1825__WORKFLOW_PROPERTY_REQUIRED =>
            FixedText("CE1825", "CE1825__WORKFLOW_PROPERTY_REQUIRED", "Workflow property required.");

        public static ProblemDescription CE1826__WORKFLOW_CALL__CONTEXT_OBJECT_PROPERTY_REQUIRED =>
            FixedText("CE1826", "CE1826__WORKFLOW_CALL__CONTEXT_OBJECT_PROPERTY_REQUIRED", "Workflow call context object property required.");

        public static ProblemDescription CE1830__OUTCOME_PROPERTY_REQUIRED =>
            FixedText("CE1830", "CE1830__OUTCOME_PROPERTY_REQUIRED", "Outcome property required.");

        public static ProblemDescription CE1832__USER_TASK_PROPERTY_REQUIRED =>
            FixedText("CE1832", "CE1832__USER_TASK_PROPERTY_REQUIRED", "User task property required.");

        public static ProblemDescription CE1834__PAGE_PROPERTY_IS_REQUIRED =>
            FixedText("CE1834", "CE1834__PAGE_PROPERTY_IS_REQUIRED", "Page property is required.");

        /// <summary>
        /// "At least two" is written in the text. The number of paths found is not attached.
        /// </summary>
        public static ProblemDescription CE1845__PARALLEL_SPLIT_SHOULD_HAVE_AT_LEAST_TWO_OUTGOING_PATHS =>
            FixedText("CE1845", "CE1845__PARALLEL_SPLIT_SHOULD_HAVE_AT_LEAST_TWO_OUTGOING_PATHS", "Parallel split should have at least two outgoing paths.");

        public static ProblemDescription CE1848__USER_TASK_NEEDS_MODULE_ROLES =>
            FixedText("CE1848", "CE1848__USER_TASK_NEEDS_MODULE_ROLES", "User task needs module roles.");

        public static ProblemDescription CE1850__WORKFLOW_PARAMETER_IS_REQUIRED =>
            FixedText("CE1850", "CE1850__WORKFLOW_PARAMETER_IS_REQUIRED", "Workflow parameter is required.");

        public static ProblemDescription CE1859__WORKFLOW_USER_TASK_XPATH_REQUIRED =>
            FixedText("CE1859", "CE1859__WORKFLOW_USER_TASK_XPATH_REQUIRED", "Workflow user task xpath required.");

        public static ProblemDescription CE1860__WORKFLOW_PARAMETER_SHOULD_BE_PERSISTABLE =>
            FixedText("CE1860", "CE1860__WORKFLOW_PARAMETER_SHOULD_BE_PERSISTABLE", "Workflow parameter should be persistable.");

        public static ProblemDescription CE1862__WORKFLOW_JUMP_TO_DETAILS_IS_REQUIRED =>
            FixedText("CE1862", "CE1862__WORKFLOW_JUMP_TO_DETAILS_IS_REQUIRED", "Workflow jump to details is required.");

        public static ProblemDescription CE1865__USER_TASK_OUTCOME_VALUE_IS_REQUIRED =>
            FixedText("CE1865", "CE1865__USER_TASK_OUTCOME_VALUE_IS_REQUIRED", "User task outcome value is required.");

        public static ProblemDescription CE1866__USER_TASK_COMPLETION_FALLBACK_OUTCOME_VALUE_IS_REQUIRED =>
            FixedText("CE1866", "CE1866__USER_TASK_COMPLETION_FALLBACK_OUTCOME_VALUE_IS_REQUIRED", "User task completion fallback outcome value is required.");

        public static ProblemDescription CE1867__USER_TASK_COMPLETION_VETO_OUTCOME_VALUE_IS_REQUIRED =>
            FixedText("CE1867", "CE1867__USER_TASK_COMPLETION_VETO_OUTCOME_VALUE_IS_REQUIRED", "User task completion veto outcome value is required.");

        /// <summary>
        /// CE1868 says exactly two outcomes for veto and CE1869 says at least two for majority; the
        /// counts exist only in the text.
        /// </summary>
        public static ProblemDescription CE1868__USER_TASK_COMPLETION_VETO_MUST_HAVE_TWO_OUTCOMES =>
            FixedText("CE1868", "CE1868__USER_TASK_COMPLETION_VETO_MUST_HAVE_TWO_OUTCOMES", "User task completion veto must have two outcomes.");

        public static ProblemDescription CE1869__USER_TASK_COMPLETION_MAJORITY_MUST_HAVE_AT_LEAST_TWO_OUTCOMES =>
            FixedText("CE1869", "CE1869__USER_TASK_COMPLETION_MAJORITY_MUST_HAVE_AT_LEAST_TWO_OUTCOMES", "User task completion majority must have at least two outcomes.");

        public static ProblemDescription CE1870__WORKFLOW_PARAMETER_IS_NOT_BEING_USED_BY_ANY_WORKFLOW =>
            FixedText("CE1870", "CE1870__WORKFLOW_PARAMETER_IS_NOT_BEING_USED_BY_ANY_WORKFLOW", "Workflow parameter is not being used by any workflow.");

        public static ProblemDescription CE1871__PARAMETERS_OF_WORKFLOW_HAVE_CHANGED =>
            FixedText("CE1871", "CE1871__PARAMETERS_OF_WORKFLOW_HAVE_CHANGED", "Parameters of workflow have changed.");

        public static ProblemDescription CE1872__USER_TASK_COMPLETION_THRESHOLD_AMOUNT_CANNOT_BE_HIGHER_THAN_ABSOLUTE_PARTICIPANT_INPUT_AMOUNT =>
            FixedText("CE1872", "CE1872__USER_TASK_COMPLETION_THRESHOLD_AMOUNT_CANNOT_BE_HIGHER_THAN_ABSOLUTE_PARTICIPANT_INPUT_AMOUNT", "User task completion threshold amount cannot be higher than absolute participant input amount.");

        public static ProblemDescription CE1970__WORKFLOW_OBJECT_PROPERTY_REQUIRED =>
            FixedText("CE1970", "CE1970__WORKFLOW_OBJECT_PROPERTY_REQUIRED", "Workflow object property required.");

        public static ProblemDescription CE2009__ENTITY_PROPERTY_REQUIRED =>
            FixedText("CE2009", "CE2009__ENTITY_PROPERTY_REQUIRED", "Entity property required.");

        public static ProblemDescription CE2282__ATTRIBUTE_PATHS_GRID_COLUMNS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE2282", "CE2282__ATTRIBUTE_PATHS_GRID_COLUMNS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Attribute paths grid columns cannot used pages that accessible through offlinebased navigation profile.");

        public static ProblemDescription CE2332__BROKER_PASSWORD_REQUIRED_USERNAME_SPECIFIED =>
            FixedText("CE2332", "CE2332__BROKER_PASSWORD_REQUIRED_USERNAME_SPECIFIED", "Broker password required username specified.");

        public static ProblemDescription CE3033__ASSOCIATIONS_RELATED_VIEW_ENTITIES_CANNOT_PUBLISHED =>
            FixedText("CE3033", "CE3033__ASSOCIATIONS_RELATED_VIEW_ENTITIES_CANNOT_PUBLISHED", "Associations related view entities cannot published.");

        public static ProblemDescription CE3469__INVALID_PATH =>
            FixedText("CE3469", "CE3469__INVALID_PATH", "Invalid path.");

        /// <summary>
        /// CE3471, CE6550 and CE0899 all concern a leading slash but have separate codes and keys,
        /// so a check must pick the one its caller expects.
        /// </summary>
        public static ProblemDescription CE3471__PATH_STARTS_WITH_SLASH =>
            FixedText("CE3471", "CE3471__PATH_STARTS_WITH_SLASH", "Path starts with slash.");

        public static ProblemDescription CE3596__PUBLISHING_OBJECT_VIEW_ENTITY_NOT_POSSIBLE =>
            FixedText("CE3596", "CE3596__PUBLISHING_OBJECT_VIEW_ENTITY_NOT_POSSIBLE", "Publishing object view entity not possible.");

        public static ProblemDescription CE3852__GRIDS_WITH_SEARCH_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE3852", "CE3852__GRIDS_WITH_SEARCH_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Grids with search not supported pages that accessible through offlinebased navigation profile.");

        public static ProblemDescription CE4581__PUBLISHED_ENUMERATION_NOT_USED =>
            FixedText("CE4581", "CE4581__PUBLISHED_ENUMERATION_NOT_USED", "Published enumeration not used.");

        public static ProblemDescription CE4582__PUBLISHED_ENUMERATIONS_ODATA_3 =>
            FixedText("CE4582", "CE4582__PUBLISHED_ENUMERATIONS_ODATA_3", "Published enumerations odata 3.");

        public static ProblemDescription CE4614__LIST_VIEWS_WITH_SEARCH_FIELD_CONTAINING_STEPS_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE4614", "CE4614__LIST_VIEWS_WITH_SEARCH_FIELD_CONTAINING_STEPS_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "List views with search field containing steps not supported pages that accessible through offlinebased navigation profile.");

        public static ProblemDescription CE4777__ENTITY_PATHS_WITH_MULTIPLE_STEPS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE4777", "CE4777__ENTITY_PATHS_WITH_MULTIPLE_STEPS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Entity paths with multiple steps cannot used pages that accessible through offlinebased navigation profile.");

        public static ProblemDescription CE4963__EXTERNAL_ENTITIES_CANNOT_SPECIALIZED =>
            FixedText("CE4963", "CE4963__EXTERNAL_ENTITIES_CANNOT_SPECIALIZED", "External entities cannot specialized.");

        public static ProblemDescription CE4995__PERSISTABLE_ENTITIES_NOT_ALLOWED_RETURN_VALUES_WHEN_CALLING_MICROFLOW_FROM_NANOFLOW_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE4995", "CE4995__PERSISTABLE_ENTITIES_NOT_ALLOWED_RETURN_VALUES_WHEN_CALLING_MICROFLOW_FROM_NANOFLOW_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Persistable entities not allowed return values when calling microflow from nanoflow pages that accessible through offlinebased navigation profile.");

        public static ProblemDescription CE5048__CALCULATED_ATTRIBUTES_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE5048", "CE5048__CALCULATED_ATTRIBUTES_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Calculated attributes cannot used pages that accessible through offlinebased navigation profile.");

        /// <summary>
        /// CE5112 asks for a value without naming the field. It is a fixed entry, so no context is
        /// attached.
        /// </summary>
        public static ProblemDescription CE5112__PLEASE_SPECIFY_VALUE =>
            FixedText("CE5112", "CE5112__PLEASE_SPECIFY_VALUE", "Please specify value.");

        public static ProblemDescription CE5129__DB2_DATABASE_NO_LONGER_SUPPORTED =>
            FixedText("CE5129", "CE5129__DB2_DATABASE_NO_LONGER_SUPPORTED", "Db2 database no longer supported.");

        public static ProblemDescription CE5130__AN_ATTRIBUTE_OF_A_REMOTE_ENTITY_CAN_ONLY_BE_COMPARED_TO_A_LITERAL_OR_A_VARIABLE =>
            FixedText("CE5130", "CE5130__AN_ATTRIBUTE_OF_A_REMOTE_ENTITY_CAN_ONLY_BE_COMPARED_TO_A_LITERAL_OR_A_VARIABLE", "An attribute of a remote entity can only be compared to a literal or a variable.");

        public static ProblemDescription CE5132__NESTED_CONSTRAINTS_ARE_NOT_SUPPORTED_FOR_REMOTE_ENTITY =>
            FixedText("CE5132", "CE5132__NESTED_CONSTRAINTS_ARE_NOT_SUPPORTED_FOR_REMOTE_ENTITY", "Nested constraints are not supported for remote entity.");

        public static ProblemDescription CE5133__CONSTRAINTS_ON_ASSOCIATIONS_ARE_NOT_SUPPORTED_FOR_REMOTE_ENTITIES =>
            FixedText("CE5133", "CE5133__CONSTRAINTS_ON_ASSOCIATIONS_ARE_NOT_SUPPORTED_FOR_REMOTE_ENTITIES", "Constraints on associations are not supported for remote entities.");

        public static ProblemDescription CE5257__EDIT_BUTTONS_WITH_PAGES_SPECIALIZATIONS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE5257", "CE5257__EDIT_BUTTONS_WITH_PAGES_SPECIALIZATIONS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Edit buttons with pages specializations cannot used pages that accessible through offlinebased navigation profile.");

        public static ProblemDescription CE5693__SERVICE_THAT_SUPPORTS_GRAPHQL_MUST_PUBLISH_LEAST_READABLE_ENTITY =>
            FixedText("CE5693", "CE5693__SERVICE_THAT_SUPPORTS_GRAPHQL_MUST_PUBLISH_LEAST_READABLE_ENTITY", "Service that supports graphql must publish least readable entity.");

        public static ProblemDescription CE5815__CANT_USE_BOOLEAN_FUNCTIONS_IN_THIS_POSITION =>
            FixedText("CE5815", "CE5815__CANT_USE_BOOLEAN_FUNCTIONS_IN_THIS_POSITION", "Cant use boolean functions in this position.");

        public static ProblemDescription CE5816__CANT_USE_AGGREGATION_FUNCTIONS_IN_THIS_POSITION =>
            FixedText("CE5816", "CE5816__CANT_USE_AGGREGATION_FUNCTIONS_IN_THIS_POSITION", "Cant use aggregation functions in this position.");

        public static ProblemDescription CE5929__BROKER_REQUIRED =>
            FixedText("CE5929", "CE5929__BROKER_REQUIRED", "Broker required.");

        public static ProblemDescription CE6001__CROSSMODULE_ASSOCIATIONS_TO_SYSTEM_MODULE_MUST_HAVE_OWNER_PROPERTY_SET_TO_DEFAULT =>
            FixedText("CE6001", "CE6001__CROSSMODULE_ASSOCIATIONS_TO_SYSTEM_MODULE_MUST_HAVE_OWNER_PROPERTY_SET_TO_DEFAULT", "Crossmodule associations to system module must have owner property set to default.");

        public static ProblemDescription CE6002__IMAGE_HAS_UNKNOWN_FORMAT =>
            FixedText("CE6002", "CE6002__IMAGE_HAS_UNKNOWN_FORMAT", "Image has unknown format.");

        /// <summary>
        /// The key ends in __CREATE_CHANGE_ACTION, and in the English text this becomes "create
        /// change action" appended to the base sentence.
        /// </summary>
        public static ProblemDescription CE6005__NO_OBJECT_NAME_SPECIFIED__CREATE_CHANGE_ACTION =>
            FixedText("CE6005", "CE6005__NO_OBJECT_NAME_SPECIFIED__CREATE_CHANGE_ACTION", "No object name specified create change action.");

        public static ProblemDescription CE6006__ENUMERATIONS_WITH_SVG_IMAGES_ARE_NOT_SUPPORTED_IN_DOCUMENT_TEMPLATES =>
            FixedText("CE6006", "CE6006__ENUMERATIONS_WITH_SVG_IMAGES_ARE_NOT_SUPPORTED_IN_DOCUMENT_TEMPLATES", "Enumerations with svg images are not supported in document templates.");

        public static ProblemDescription CE6007__SVG_IMAGES_ARE_NOT_SUPPORTED_IN_DOCUMENT_TEMPLATES =>
            FixedText("CE6007", "CE6007__SVG_IMAGES_ARE_NOT_SUPPORTED_IN_DOCUMENT_TEMPLATES", "Svg images are not supported in document templates.");

        public static ProblemDescription CE6008__PUBLISHING_NON_PERSISTABLE_ENTITIES_ONLY_SUPPORTED_FOR_ODATA_4 =>
            FixedText("CE6008", "CE6008__PUBLISHING_NON_PERSISTABLE_ENTITIES_ONLY_SUPPORTED_FOR_ODATA_4", "Publishing non persistable entities only supported for odata 4.");

        public static ProblemDescription CE6009__SETTING_CONTENTTYPE_FOR_FORMDATA_REQUEST_NOT_SUPPORTED =>
            FixedText("CE6009", "CE6009__SETTING_CONTENTTYPE_FOR_FORMDATA_REQUEST_NOT_SUPPORTED", "Setting contenttype for formdata request not supported.");

        public static ProblemDescription CE6010__KEY_CANNOT_BE_EMPTY =>
            FixedText("CE6010", "CE6010__KEY_CANNOT_BE_EMPTY", "Key cannot be empty.");

        public static ProblemDescription CE6011__TYPE_OF_OUTPUT_VARIABLE_DOES_NOT_MATCH_RETURN_TYPE_OF_OPERATION =>
            FixedText("CE6011", "CE6011__TYPE_OF_OUTPUT_VARIABLE_DOES_NOT_MATCH_RETURN_TYPE_OF_OPERATION", "Type of output variable does not match return type of operation.");

        public static ProblemDescription CE6012__PLEASE_SELECT_ENTITY =>
            FixedText("CE6012", "CE6012__PLEASE_SELECT_ENTITY", "Please select entity.");

        /// <summary>
        /// The English text matches CE0335 word for word, but code CE6014 and its key are separate,
        /// so either can be translated without affecting the other.
        /// </summary>
        public static ProblemDescription CE6014__AUTHENTICATION_MICROFLOW_CAN_ONLY_TAKE_SYSTEM =>
            FixedText("CE6014", "CE6014__AUTHENTICATION_MICROFLOW_CAN_ONLY_TAKE_SYSTEM", "Authentication microflow can only take system.");

        /// <summary>
        /// CE6015 also has a Filled entry keyed
        /// CE6015__EXPOSED_ASSOCIATION_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER. The two share a code
        /// but not a key or text.
        /// </summary>
        public static ProblemDescription CE6015__NAME_OF_EXPOSED_ASSOCIATION_CANNOT_BE_EMPTY =>
            FixedText("CE6015", "CE6015__NAME_OF_EXPOSED_ASSOCIATION_CANNOT_BE_EMPTY", "Name of exposed association cannot be empty.");

        public static ProblemDescription CE6016__JAVA_ACTION_CAN_ONLY_HAVE_JAVA_ACTION_PARAMETERS =>
            FixedText("CE6016", "CE6016__JAVA_ACTION_CAN_ONLY_HAVE_JAVA_ACTION_PARAMETERS", "Java action can only have java action parameters.");

        public static ProblemDescription CE6018__JAVASCRIPT_ACTION_CAN_ONLY_HAVE_JAVASCRIPT_ACTION_PARAMETERS =>
            FixedText("CE6018", "CE6018__JAVASCRIPT_ACTION_CAN_ONLY_HAVE_JAVASCRIPT_ACTION_PARAMETERS", "Javascript action can only have javascript action parameters.");

        public static ProblemDescription CE6022__NATIVE_ACCESSIBILITY_CANNOT_BE_USED_INSIDE_WEB_PAGES =>
            FixedText("CE6022", "CE6022__NATIVE_ACCESSIBILITY_CANNOT_BE_USED_INSIDE_WEB_PAGES", "Native accessibility cannot be used inside web pages.");

        public static ProblemDescription CE6026__NATIVE_PAGE_CANNOT_BE_USED_AS_ZOOMING_PAGE =>
            FixedText("CE6026", "CE6026__NATIVE_PAGE_CANNOT_BE_USED_AS_ZOOMING_PAGE", "Native page cannot be used as zooming page.");

        public static ProblemDescription CE6027__REPORT_CHART_WIDGET_NOT_SUPPORTED_IN_ZENRANIX_ =>
            FixedText("CE6027", "CE6027__REPORT_CHART_WIDGET_NOT_SUPPORTED_IN_ZENRANIX_", "Report chart widget not supported in zenranix.");

        public static ProblemDescription CE6028__REPORT_WIDGET_DEPRECATED_IN_ZENRANIX_ =>
            FixedText("CE6028", "CE6028__REPORT_WIDGET_DEPRECATED_IN_ZENRANIX_", "Report widget deprecated in zenranix.");

        public static ProblemDescription CE6035__ERROR_HANDLING_TYPE_NOT_SUPPORTED =>
            FixedText("CE6035", "CE6035__ERROR_HANDLING_TYPE_NOT_SUPPORTED", "Error handling type not supported.");

        public static ProblemDescription CE6087__DESIGN_PROPERTIES_HAVE_BEEN_RENAMED_AND_NEED_TO_BE_UPDATED =>
            FixedText("CE6087", "CE6087__DESIGN_PROPERTIES_HAVE_BEEN_RENAMED_AND_NEED_TO_BE_UPDATED", "Design properties have been renamed and need to be updated.");

        public static ProblemDescription CE6092__ATLAS_UPGRADE_CONFLICTS =>
            FixedText("CE6092", "CE6092__ATLAS_UPGRADE_CONFLICTS", "Atlas upgrade conflicts.");

        /// <summary>
        /// CE6100 and CE6101 put a second double underscore inside the key, so the English text
        /// reads "atlas2 recompile" with the two parts joined by a space.
        /// </summary>
        public static ProblemDescription CE6100__THEME_IS_UPDATED_TO_ATLAS2__RECOMPILE =>
            FixedText("CE6100", "CE6100__THEME_IS_UPDATED_TO_ATLAS2__RECOMPILE", "Theme is updated to atlas2 recompile.");

        public static ProblemDescription CE6101__THEME_IS_UPDATED_TO_ATLAS2__CHECK_CUSTOM_STYLING_AND_RECOMPILE =>
            FixedText("CE6101", "CE6101__THEME_IS_UPDATED_TO_ATLAS2__CHECK_CUSTOM_STYLING_AND_RECOMPILE", "Theme is updated to atlas2 check custom styling and recompile.");

        public static ProblemDescription CE6102__ATLAS_MODIFIED__CHECK_YOUR_THEME =>
            FixedText("CE6102", "CE6102__ATLAS_MODIFIED__CHECK_YOUR_THEME", "Atlas modified check your theme.");

        public static ProblemDescription CE6103__NO_ATLAS_FOUND__CHECK_YOUR_THEME =>
            FixedText("CE6103", "CE6103__NO_ATLAS_FOUND__CHECK_YOUR_THEME", "No atlas found check your theme.");

        public static ProblemDescription CE6120__REMOTE_ENTITY_KEY_INCOMPATIBLE_DATA_TYPE =>
            FixedText("CE6120", "CE6120__REMOTE_ENTITY_KEY_INCOMPATIBLE_DATA_TYPE", "Remote entity key incompatible data type.");

        public static ProblemDescription CE6121__REMOTE_ENTITY_KEY_INCOMPATIBLE_DATA_TYPE_UNLIMITED_STRING =>
            FixedText("CE6121", "CE6121__REMOTE_ENTITY_KEY_INCOMPATIBLE_DATA_TYPE_UNLIMITED_STRING", "Remote entity key incompatible data type unlimited string.");

        public static ProblemDescription CE6154__LIST_VIEWS_WITH_SEARCH_FIELD_CONTAINING_NUMERIC_ATTRIBUTES_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE6154", "CE6154__LIST_VIEWS_WITH_SEARCH_FIELD_CONTAINING_NUMERIC_ATTRIBUTES_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "List views with search field containing numeric attributes not supported pages that accessible through offlinebased navigation profile.");

        public static ProblemDescription CE6206__ATTRIBUTE_PATHS_WITH_MULTIPLE_STEPS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE6206", "CE6206__ATTRIBUTE_PATHS_WITH_MULTIPLE_STEPS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Attribute paths with multiple steps cannot used pages that accessible through offlinebased navigation profile.");

        /// <summary>
        /// CE6522 also has a Filled entry with a different key that carries an identifier length.
        /// This fixed form states the rule without a number.
        /// </summary>
        public static ProblemDescription CE6522__EXPOSED_SET_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_OR_DIGITS_AND_HAVE_MAXIMUM_LENGTH =>
            FixedText("CE6522", "CE6522__EXPOSED_SET_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_OR_DIGITS_AND_HAVE_MAXIMUM_LENGTH", "Exposed set name should start with letter followed by letters or digits and have maximum length.");

        public static ProblemDescription CE6529__CATALOG_APPEARS_TO_BE_UNAVAILABLE =>
            FixedText("CE6529", "CE6529__CATALOG_APPEARS_TO_BE_UNAVAILABLE", "Catalog appears to be unavailable.");

        /// <summary>
        /// CE6530 and CE6015 both report an empty exposed name, one in general and one for an
        /// association, under separate keys.
        /// </summary>
        public static ProblemDescription CE6530__EXPOSED_NAME_CANNOT_BE_EMPTY =>
            FixedText("CE6530", "CE6530__EXPOSED_NAME_CANNOT_BE_EMPTY", "Exposed name cannot be empty.");

        public static ProblemDescription CE6533__JSON_SNIPPET_NOT_VALID =>
            FixedText("CE6533", "CE6533__JSON_SNIPPET_NOT_VALID", "Json snippet not valid.");

        public static ProblemDescription CE6535__STRUCTURE_NOT_CONSISTENT_WITH_SNIPPET =>
            FixedText("CE6535", "CE6535__STRUCTURE_NOT_CONSISTENT_WITH_SNIPPET", "Structure not consistent with snippet.");

        public static ProblemDescription CE6541__REST_SERVICE_OPERATION_WITH_BODY_PARAMETER_NEEDS_IMPORT_MAPPING =>
            FixedText("CE6541", "CE6541__REST_SERVICE_OPERATION_WITH_BODY_PARAMETER_NEEDS_IMPORT_MAPPING", "Rest service operation with body parameter needs import mapping.");

        public static ProblemDescription CE6542__IMPORT_MAPPING_RETURNS_LIST_BUT_BODY_PARAMETER_IS_OBJECT =>
            FixedText("CE6542", "CE6542__IMPORT_MAPPING_RETURNS_LIST_BUT_BODY_PARAMETER_IS_OBJECT", "Import mapping returns list but body parameter is object.");

        public static ProblemDescription CE6543__IMPORT_MAPPING_RETURNS_OBJECT_BUT_BODY_PARAMETER_SHOULD_BE_LIST =>
            FixedText("CE6543", "CE6543__IMPORT_MAPPING_RETURNS_OBJECT_BUT_BODY_PARAMETER_SHOULD_BE_LIST", "Import mapping returns object but body parameter should be list.");

        public static ProblemDescription CE6548__OPERATION_PATH_IS_NOT_VALID =>
            FixedText("CE6548", "CE6548__OPERATION_PATH_IS_NOT_VALID", "Operation path is not valid.");

        public static ProblemDescription CE6550__PATH_SHOULD_NOT_START_WITH_A_SLASH =>
            FixedText("CE6550", "CE6550__PATH_SHOULD_NOT_START_WITH_A_SLASH", "Path should not start with a slash.");

        public static ProblemDescription CE6551__PATH_SHOULD_NOT_END_WITH_A_SLASH =>
            FixedText("CE6551", "CE6551__PATH_SHOULD_NOT_END_WITH_A_SLASH", "Path should not end with a slash.");

        public static ProblemDescription CE6552__LOCATION_SHOULD_END_WITH_A_SLASH =>
            FixedText("CE6552", "CE6552__LOCATION_SHOULD_END_WITH_A_SLASH", "Location should end with a slash.");

        public static ProblemDescription CE6575__ASSOCIATION_BETWEEN_DIFFERENT_REMOTE_SOURCES =>
            FixedText("CE6575", "CE6575__ASSOCIATION_BETWEEN_DIFFERENT_REMOTE_SOURCES", "Association between different remote sources.");

        public static ProblemDescription CE6579__HTTP_RESPONSE_PARAMETER_DOES_NOT_GET_EXPOSED =>
            FixedText("CE6579", "CE6579__HTTP_RESPONSE_PARAMETER_DOES_NOT_GET_EXPOSED", "Http response parameter does not get exposed.");

        public static ProblemDescription CE6597__LOCAL_ASSOCIATION_BETWEEN_EXTERNAL_SOURCES =>
            FixedText("CE6597", "CE6597__LOCAL_ASSOCIATION_BETWEEN_EXTERNAL_SOURCES", "Local association between external sources.");

        public static ProblemDescription CE6600__CUSTOM_AUTHENTICATION_IS_ENABLED =>
            FixedText("CE6600", "CE6600__CUSTOM_AUTHENTICATION_IS_ENABLED", "Custom authentication is enabled.");

        public static ProblemDescription CE6601__AUTHENTICATION_MICROFLOW_WITH_CUSTOM_AUTHENTICATION_DISABLED =>
            FixedText("CE6601", "CE6601__AUTHENTICATION_MICROFLOW_WITH_CUSTOM_AUTHENTICATION_DISABLED", "Authentication microflow with custom authentication disabled.");

        public static ProblemDescription CE6602__AUTHENTICATION_MICROFLOW_PARAMETERS_WITH_CUSTOM_AUTHENTICATION_DISABLED =>
            FixedText("CE6602", "CE6602__AUTHENTICATION_MICROFLOW_PARAMETERS_WITH_CUSTOM_AUTHENTICATION_DISABLED", "Authentication microflow parameters with custom authentication disabled.");

        public static ProblemDescription CE6603__CANNOT_READ_FROM_SOURCE =>
            FixedText("CE6603", "CE6603__CANNOT_READ_FROM_SOURCE", "Cannot read from source.");

        public static ProblemDescription CE6604__PUBLISHED_ASSOCIATION_END_REFERS_TO_NON_READABLE_ENTITY =>
            FixedText("CE6604", "CE6604__PUBLISHED_ASSOCIATION_END_REFERS_TO_NON_READABLE_ENTITY", "Published association end refers to non readable entity.");

        public static ProblemDescription CE6609__REMOTE_ENTITY_WITH_SAME_REMOTE_SOURCE_ALREADY_EXISTS =>
            FixedText("CE6609", "CE6609__REMOTE_ENTITY_WITH_SAME_REMOTE_SOURCE_ALREADY_EXISTS", "Remote entity with same remote source already exists.");

        public static ProblemDescription CE6632__ODATA_QUERY_SEGMENT_NOT_SUPPORTED =>
            FixedText("CE6632", "CE6632__ODATA_QUERY_SEGMENT_NOT_SUPPORTED", "Odata query segment not supported.");

        public static ProblemDescription CE6665__INTERRUPTING_BOUNDARY_MISSING_ENDING_ACTIVITY =>
            FixedText("CE6665", "CE6665__INTERRUPTING_BOUNDARY_MISSING_ENDING_ACTIVITY", "Interrupting boundary missing ending activity.");

        /// <summary>
        /// CE6669 to CE6671 state the start and end activity flow rules. The required counts of
        /// none and exactly one exist only in the text.
        /// </summary>
        public static ProblemDescription CE6669__START_ACTIVITY_CANNOT_HAVE_INCOMING_FLOWS =>
            FixedText("CE6669", "CE6669__START_ACTIVITY_CANNOT_HAVE_INCOMING_FLOWS", "Start activity cannot have incoming flows.");

        public static ProblemDescription CE6670__START_ACTIVITY_MUST_HAVE_EXACTLY_ONE_OUTGOING_FLOW =>
            FixedText("CE6670", "CE6670__START_ACTIVITY_MUST_HAVE_EXACTLY_ONE_OUTGOING_FLOW", "Start activity must have exactly one outgoing flow.");

        public static ProblemDescription CE6671__END_ACTIVITY_CANNOT_HAVE_OUTGOING_FLOWS =>
            FixedText("CE6671", "CE6671__END_ACTIVITY_CANNOT_HAVE_OUTGOING_FLOWS", "End activity cannot have outgoing flows.");

        /// <summary>
        /// CE6674, CE6675 and CE6676 cover a missing, a wrong and a reused flow outcome without
        /// naming the outcome.
        /// </summary>
        public static ProblemDescription CE6674__FLOW_OUTCOME_IS_REQUIRED =>
            FixedText("CE6674", "CE6674__FLOW_OUTCOME_IS_REQUIRED", "Flow outcome is required.");

        public static ProblemDescription CE6675__WRONG_FLOW_OUTCOME =>
            FixedText("CE6675", "CE6675__WRONG_FLOW_OUTCOME", "Wrong flow outcome.");

        public static ProblemDescription CE6676__FLOW_OUTCOME_ALREADY_USED =>
            FixedText("CE6676", "CE6676__FLOW_OUTCOME_ALREADY_USED", "Flow outcome already used.");

        /// <summary>
        /// CE7035 and CE7036 differ only in "exposed name" versus "exposed set name"; neither
        /// carries the duplicated name.
        /// </summary>
        public static ProblemDescription CE7035__PUBLISHED_ODATA_RESOURCE_WITH_SAME_EXPOSED_NAME_EXISTS =>
            FixedText("CE7035", "CE7035__PUBLISHED_ODATA_RESOURCE_WITH_SAME_EXPOSED_NAME_EXISTS", "Published odata resource with same exposed name exists.");

        public static ProblemDescription CE7036__PUBLISHED_ODATA_RESOURCE_WITH_SAME_EXPOSED_SET_NAME_EXISTS =>
            FixedText("CE7036", "CE7036__PUBLISHED_ODATA_RESOURCE_WITH_SAME_EXPOSED_SET_NAME_EXISTS", "Published odata resource with same exposed set name exists.");

        /// <summary>
        /// CE9700 and CE9701 differ in whether an empty default is allowed, and that difference
        /// lives only in the two texts.
        /// </summary>
        public static ProblemDescription CE9700__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_SHOULD_BE_A_WHOLE_NUMBER =>
            FixedText("CE9700", "CE9700__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_SHOULD_BE_A_WHOLE_NUMBER", "Numeric attribute default value should be a whole number.");

        public static ProblemDescription CE9701__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_SHOULD_BE_A_EMTPY_OR_A_WHOLE_NUMBER =>
            FixedText("CE9701", "CE9701__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_SHOULD_BE_A_EMTPY_OR_A_WHOLE_NUMBER", "Numeric attribute default value should be a emtpy or a whole number.");

        public static ProblemDescription CE9703__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_MUST_BE_HIGHER_THAN_MINIMUM_VALUE =>
            FixedText("CE9703", "CE9703__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_MUST_BE_HIGHER_THAN_MINIMUM_VALUE", "Numeric attribute default value must be higher than minimum value.");

        public static ProblemDescription CE9704__DECIMAL_ATTRIBUTE_DEFAULT_VALUE_OUT_OF_RANGE =>
            FixedText("CE9704", "CE9704__DECIMAL_ATTRIBUTE_DEFAULT_VALUE_OUT_OF_RANGE", "Decimal attribute default value out of range.");

        /// <summary>
        /// This is the last fixed CE entry. The CE entries below take values and go through Filled,
        /// each passing its own new dictionary.
        /// </summary>
        public static ProblemDescription CE9899__AUTONUMBER_ATTRIBUTES_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE =>
            FixedText("CE9899", "CE9899__AUTONUMBER_ATTRIBUTES_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Autonumber attributes cannot used pages that accessible through offlinebased navigation profile.");

        /// <summary>
        /// The one value is stored under TYPE_AND_NAME, the parameter name in upper case, which is
        /// also the placeholder written in the English template. The dictionary key and the
        /// placeholder have the same spelling.
        /// </summary>
        public static ProblemDescription CE0006__XPATH_CONSTRAINT_ON_ACCESS_RULE_ON_NOT_ALLOWED_BECAUSE_IT_NOT_PERSISTABLE(string type_and_name) =>
            Filled("CE0006", "CE0006__XPATH_CONSTRAINT_ON_ACCESS_RULE_ON_NOT_ALLOWED_BECAUSE_IT_NOT_PERSISTABLE", "Xpath constraint on access rule on not allowed because it not persistable: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// Example: CE0009__THIS_ACTION_NOT_SUPPORTED_IN("Nanoflow") builds a dictionary with TYPE
        /// mapped to "Nanoflow" and hands it to Filled together with the template "This action not
        /// supported in: {TYPE}.".
        /// </summary>
        public static ProblemDescription CE0009__THIS_ACTION_NOT_SUPPORTED_IN(string type) =>
            Filled("CE0009", "CE0009__THIS_ACTION_NOT_SUPPORTED_IN", "This action not supported in: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// Example: CE0013__INPUT_VARIABLE_MUST_BE_OF_TYPE_LIST("Items") maps
        /// INPUT_LIST_VARIABLE_NAME to "Items". The same dictionary fills the English template and,
        /// if present, the translation.
        /// </summary>
        public static ProblemDescription CE0013__INPUT_VARIABLE_MUST_BE_OF_TYPE_LIST(string input_list_variable_name) =>
            Filled("CE0013", "CE0013__INPUT_VARIABLE_MUST_BE_OF_TYPE_LIST", "Input variable must be of type list: {INPUT_LIST_VARIABLE_NAME}.", new Dictionary<string, string> { { "INPUT_LIST_VARIABLE_NAME", input_list_variable_name } });

        /// <summary>
        /// All three arguments are strings in the order variable name, entity, association, so
        /// swapping two still compiles and only shows in the text. Example: ("Order",
        /// "Sales.Order", "Sales.Order_Customer") maps START_VARIABLE_NAME, ENTITY and
        /// ASSOCIATION_ID in that order.
        /// </summary>
        public static ProblemDescription CE0020__VARIABLE_OF_TYPE_NOT_CONNECTED_TO_ASSOCIATION(string start_variable_name, string entity, string association_id) =>
            Filled("CE0020", "CE0020__VARIABLE_OF_TYPE_NOT_CONNECTED_TO_ASSOCIATION", "Variable of type not connected to association: {START_VARIABLE_NAME}, {ENTITY}, {ASSOCIATION_ID}.", new Dictionary<string, string> { { "START_VARIABLE_NAME", start_variable_name }, { "ENTITY", entity }, { "ASSOCIATION_ID", association_id } });

        /// <summary>
        /// TYPE is a key used by many entries, but each call builds its own dictionary, so values
        /// from one description never reach another.
        /// </summary>
        public static ProblemDescription CE0021__ATTRIBUTES_OF_TYPE_ARE_ONLY_SUPPORTED_IN_PERSISTABLE_ENTITIES(string type) =>
            Filled("CE0021", "CE0021__ATTRIBUTES_OF_TYPE_ARE_ONLY_SUPPORTED_IN_PERSISTABLE_ENTITIES", "Attributes of type are only supported in persistable entities: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// The value goes under SECOND_LIST_OR_OBJECT_VARIABLE_NAME. That key must match the
        /// placeholder in the template exactly, including the word SECOND.
        /// </summary>
        public static ProblemDescription CE0023__SELECTED_VARIABLE_MUST_BE_OF_TYPE_OBJECT_OR_LIST(string second_list_or_object_variable_name) =>
            Filled("CE0023", "CE0023__SELECTED_VARIABLE_MUST_BE_OF_TYPE_OBJECT_OR_LIST", "Selected variable must be of type object or list: {SECOND_LIST_OR_OBJECT_VARIABLE_NAME}.", new Dictionary<string, string> { { "SECOND_LIST_OR_OBJECT_VARIABLE_NAME", second_list_or_object_variable_name } });

        /// <summary>
        /// The variable name appears twice, so the second copy is stored as
        /// SECOND_LIST_OR_OBJECT_VARIABLE_NAME_2. A collection initializer that adds the same key
        /// twice throws ArgumentException when the method runs, so every placeholder needs a
        /// distinct name.
        /// </summary>
        public static ProblemDescription CE0024__TYPE_OF_SECOND_VARIABLE_NOT_A_SPECIALIZATION_OF_TYPE_OF_SECOND_VARIABLE(string second_list_or_object_variable_name, string second_var_data_type, string second_list_or_object_variable_name_2, string list_data_type) =>
            Filled("CE0024", "CE0024__TYPE_OF_SECOND_VARIABLE_NOT_A_SPECIALIZATION_OF_TYPE_OF_SECOND_VARIABLE", "Type of second variable not a specialization of type of second variable: {SECOND_LIST_OR_OBJECT_VARIABLE_NAME}, {SECOND_VAR_DATA_TYPE}, {SECOND_LIST_OR_OBJECT_VARIABLE_NAME_2}, {LIST_DATA_TYPE}.", new Dictionary<string, string> { { "SECOND_LIST_OR_OBJECT_VARIABLE_NAME", second_list_or_object_variable_name }, { "SECOND_VAR_DATA_TYPE", second_var_data_type }, { "SECOND_LIST_OR_OBJECT_VARIABLE_NAME_2", second_list_or_object_variable_name_2 }, { "LIST_DATA_TYPE", list_data_type } });

        /// <summary>
        /// Example: ("Binary") maps TYPE to "Binary". A null argument is stored as a null value,
        /// because Dictionary allows null values.
        /// </summary>
        public static ProblemDescription CE0027__ATTRIBUTE_OF_TYPE_CANNOT_BE_CALCULATED_BY_MICROFLOW(string type) =>
            Filled("CE0027", "CE0027__ATTRIBUTE_OF_TYPE_CANNOT_BE_CALCULATED_BY_MICROFLOW", "Attribute of type cannot be calculated by microflow: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// TYPE_AND_NAME is a single string, so the caller has to join type and name before
        /// calling. Example: "attribute 'Total'" goes in as one value.
        /// </summary>
        public static ProblemDescription CE0028__CANNOT_BE_USED_DURING_ITS_OWN_CALCULATION(string type_and_name) =>
            Filled("CE0028", "CE0028__CANNOT_BE_USED_DURING_ITS_OWN_CALCULATION", "Cannot be used during its own calculation: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// The dictionary gets one entry, TYPE, taken unchanged from the argument. Any formatting
        /// of the type has to happen in the caller.
        /// </summary>
        public static ProblemDescription CE0033__TYPE_PROPERTY_OF_THIS_MEMBER_CANNOT_BE(string type) =>
            Filled("CE0033", "CE0033__TYPE_PROPERTY_OF_THIS_MEMBER_CANNOT_BE", "Type property of this member cannot be: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// The order is variable name, then value. Example: ("List1", "Integer/Long") maps
        /// DELETE_VARIABLE_NAME to "List1" and VALUE to "Integer/Long".
        /// </summary>
        public static ProblemDescription CE0041__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT_OR_LIST(string delete_variable_name, string value) =>
            Filled("CE0041", "CE0041__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT_OR_LIST", "Variable of type but should be of type object or list: {DELETE_VARIABLE_NAME}, {VALUE}.", new Dictionary<string, string> { { "DELETE_VARIABLE_NAME", delete_variable_name }, { "VALUE", value } });

        /// <summary>
        /// DUPLICATE holds whatever the caller found twice. The entry does not say how many times
        /// it occurred.
        /// </summary>
        public static ProblemDescription CE0043__DUPLICATE_VALUE_FOR_CONSTANT(string duplicate) =>
            Filled("CE0043", "CE0043__DUPLICATE_VALUE_FOR_CONSTANT", "Duplicate value for constant: {DUPLICATE}.", new Dictionary<string, string> { { "DUPLICATE", duplicate } });

        /// <summary>
        /// The same DUPLICATE key is used as in CE0043, but each call allocates a new dictionary,
        /// so the two never interfere.
        /// </summary>
        public static ProblemDescription CE0044__DUPLICATE_CUSTOM_SERVER_SETTING(string duplicate) =>
            Filled("CE0044", "CE0044__DUPLICATE_CUSTOM_SERVER_SETTING", "Duplicate custom server setting: {DUPLICATE}.", new Dictionary<string, string> { { "DUPLICATE", duplicate } });

        /// <summary>
        /// CE0046 carries only the data type. CE0047 below also carries the value that was shown.
        /// </summary>
        public static ProblemDescription CE0046__INVALID_DATA_TYPE(string type) =>
            Filled("CE0046", "CE0046__INVALID_DATA_TYPE", "Invalid data type: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// Example: ("Decimal", "1,5") maps DATA_TYPE to "Decimal" and DISPLAY_VALUE to "1,5"; the
        /// value text is kept exactly as passed.
        /// </summary>
        public static ProblemDescription CE0047__INVALID_VALUE(string data_type, string display_value) =>
            Filled("CE0047", "CE0047__INVALID_VALUE", "Invalid value: {DATA_TYPE}, {DISPLAY_VALUE}.", new Dictionary<string, string> { { "DATA_TYPE", data_type }, { "DISPLAY_VALUE", display_value } });

        /// <summary>
        /// IDENTIFIER is filled in as given, so the caller decides whether a module-qualified name
        /// or a bare name appears.
        /// </summary>
        public static ProblemDescription CE0054__CONSTANT_IS_NOT_EXPOSED_TO_CLIENT(string identifier) =>
            Filled("CE0054", "CE0054__CONSTANT_IS_NOT_EXPOSED_TO_CLIENT", "Constant is not exposed to client: {IDENTIFIER}.", new Dictionary<string, string> { { "IDENTIFIER", identifier } });

        /// <summary>
        /// ENTITY is a plain string and is not checked against the model here; any text passed in
        /// is shown.
        /// </summary>
        public static ProblemDescription CE0056__ENTITY_CANNOT_BE_RETRIEVED_FROM_DATABASE_BECAUSE_IT_NONPERSISTABLE(string entity) =>
            Filled("CE0056", "CE0056__ENTITY_CANNOT_BE_RETRIEVED_FROM_DATABASE_BECAUSE_IT_NONPERSISTABLE", "Entity cannot be retrieved from database because it nonpersistable: {ENTITY}.", new Dictionary<string, string> { { "ENTITY", entity } });

        /// <summary>
        /// DELETE_VARIABLE_NAME is the same key as in CE0041, but filled per call, so the two
        /// entries keep separate values.
        /// </summary>
        public static ProblemDescription CE0058__CANNOT_DELETE_RESERVED_OBJECT(string delete_variable_name) =>
            Filled("CE0058", "CE0058__CANNOT_DELETE_RESERVED_OBJECT", "Cannot delete reserved object: {DELETE_VARIABLE_NAME}.", new Dictionary<string, string> { { "DELETE_VARIABLE_NAME", delete_variable_name } });

        /// <summary>
        /// ADMIN_USER_NAME is placed into the text unchanged, so whatever the caller passes appears
        /// in the rendered description.
        /// </summary>
        public static ProblemDescription CE0059__IT_NOT_ALLOWED_TO_USE_ADMINISTRATOR_USER_NAME_AS_DEMO_USER_NAME(string admin_user_name) =>
            Filled("CE0059", "CE0059__IT_NOT_ALLOWED_TO_USE_ADMINISTRATOR_USER_NAME_AS_DEMO_USER_NAME", "It not allowed to use administrator user name as demo user name: {ADMIN_USER_NAME}.", new Dictionary<string, string> { { "ADMIN_USER_NAME", admin_user_name } });

        /// <summary>
        /// The maximum length reaches this method as a string, so the caller formats the number
        /// first. Example: a limit of 50 is passed as "50" and stored under MAX_USER_NAME_LENGTH.
        /// </summary>
        public static ProblemDescription CE0060__DEMO_USER_NAME_CANNOT_BE_LONGER_THAN_CHARACTERS(string max_user_name_length) =>
            Filled("CE0060", "CE0060__DEMO_USER_NAME_CANNOT_BE_LONGER_THAN_CHARACTERS", "Demo user name cannot be longer than characters: {MAX_USER_NAME_LENGTH}.", new Dictionary<string, string> { { "MAX_USER_NAME_LENGTH", max_user_name_length } });

        /// <summary>
        /// Example: ("microflow", "Validate") maps TYPE to "microflow" and LOCAL_IDENTIFIER_NAME to
        /// "Validate". The type comes first in both the parameters and the template.
        /// </summary>
        public static ProblemDescription CE0063__THERE_NO_CALLED(string type, string local_identifier_name) =>
            Filled("CE0063", "CE0063__THERE_NO_CALLED", "There no called: {TYPE}, {LOCAL_IDENTIFIER_NAME}.", new Dictionary<string, string> { { "TYPE", type }, { "LOCAL_IDENTIFIER_NAME", local_identifier_name } });

        /// <summary>
        /// This has the same parameters and keys as CE0063 but a different code, key and text, so
        /// "none found" and "more than one found" are told apart by which method is called.
        /// </summary>
        public static ProblemDescription CE0064__THERE_MORE_THAN_ONE_CALLED(string type, string local_identifier_name) =>
            Filled("CE0064", "CE0064__THERE_MORE_THAN_ONE_CALLED", "There more than one called: {TYPE}, {LOCAL_IDENTIFIER_NAME}.", new Dictionary<string, string> { { "TYPE", type }, { "LOCAL_IDENTIFIER_NAME", local_identifier_name } });

        /// <summary>
        /// The order is name, then container. Example: ("Customer", "Sales") maps NAME to
        /// "Customer" and CONTAINER_NAME to "Sales".
        /// </summary>
        public static ProblemDescription CE0065__DUPLICATE_NAME_IN_MODULE(string name, string container_name) =>
            Filled("CE0065", "CE0065__DUPLICATE_NAME_IN_MODULE", "Duplicate name in module: {NAME}, {CONTAINER_NAME}.", new Dictionary<string, string> { { "NAME", name }, { "CONTAINER_NAME", container_name } });

        /// <summary>
        /// The parameter is called key, so the dictionary key is KEY. This is the placeholder name,
        /// not the translation key passed to Filled.
        /// </summary>
        public static ProblemDescription CE0069__DUPLICATE_MEMBER_NAME(string key) =>
            Filled("CE0069", "CE0069__DUPLICATE_MEMBER_NAME", "Duplicate member name: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// TYPE_AND_NAME again arrives as one joined string from the caller.
        /// </summary>
        public static ProblemDescription CE0070__VALIDATIONS_RULES_ARE_NOT_ALLOWED_ON_BECAUSE_IT_NOT_PERSISTABLE(string type_and_name) =>
            Filled("CE0070", "CE0070__VALIDATIONS_RULES_ARE_NOT_ALLOWED_ON_BECAUSE_IT_NOT_PERSISTABLE", "Validations rules are not allowed on because it not persistable: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// CE0070, CE0071 and CE0073 share the TYPE_AND_NAME key and differ only in code, key and
        /// template.
        /// </summary>
        public static ProblemDescription CE0071__MAY_NOT_HAVE_INDEXES_BECAUSE_IT_NOT_PERSISTABLE(string type_and_name) =>
            Filled("CE0071", "CE0071__MAY_NOT_HAVE_INDEXES_BECAUSE_IT_NOT_PERSISTABLE", "May not have indexes because it not persistable: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// Example: ("entity 'Temp'") maps TYPE_AND_NAME to that text. The entry does not check
        /// that the entity is nonpersistable.
        /// </summary>
        public static ProblemDescription CE0073__NONPERSISTABLE_ENTITY_CONTAINS_ACCESS_RULES(string type_and_name) =>
            Filled("CE0073", "CE0073__NONPERSISTABLE_ENTITY_CONTAINS_ACCESS_RULES", "Nonpersistable entity contains access rules: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// CONDITION_TYPE carries the type that was found. The expected types are written into the
        /// template itself.
        /// </summary>
        public static ProblemDescription CE0078__CONDITION_SHOULD_BE_OF_TYPE_BOOLEAN_OR_ENUMERATION_BUT_OF_TYPE(string condition_type) =>
            Filled("CE0078", "CE0078__CONDITION_SHOULD_BE_OF_TYPE_BOOLEAN_OR_ENUMERATION_BUT_OF_TYPE", "Condition should be of type boolean or enumeration but of type: {CONDITION_TYPE}.", new Dictionary<string, string> { { "CONDITION_TYPE", condition_type } });

        /// <summary>
        /// This key has three underscores after the code, and the lookup uses it exactly as
        /// written. The parameter v becomes the placeholder V.
        /// </summary>
        public static ProblemDescription CE0079___CONDITION_VALUE_SHOULD_BE_CONFIGURED_IN_PROPERTIES_FOR_OUTGOING_FLOW(string v) =>
            Filled("CE0079", "CE0079___CONDITION_VALUE_SHOULD_BE_CONFIGURED_IN_PROPERTIES_FOR_OUTGOING_FLOW", "Condition value should be configured in properties for outgoing flow: {V}.", new Dictionary<string, string> { { "V", v } });

        /// <summary>
        /// KEY is the duplicated folder name as the caller gives it. No path is added here.
        /// </summary>
        public static ProblemDescription CE0081__DUPLICATE_FOLDER(string key) =>
            Filled("CE0081", "CE0081__DUPLICATE_FOLDER", "Duplicate folder: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// CLASS_NAMES is one string, so the caller joins the names in the cycle before calling.
        /// Example: "A, B, A".
        /// </summary>
        public static ProblemDescription CE0082__CYCLIC_INHERITANCE(string class_names) =>
            Filled("CE0082", "CE0082__CYCLIC_INHERITANCE", "Cyclic inheritance: {CLASS_NAMES}.", new Dictionary<string, string> { { "CLASS_NAMES", class_names } });

        /// <summary>
        /// The parameter c_name becomes the placeholder C_NAME, following the rule that each
        /// placeholder is its parameter name in upper case.
        /// </summary>
        public static ProblemDescription CE0083__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_WHICH_VALUE_COMPUTED_BY_MICROFLOW(string c_name) =>
            Filled("CE0083", "CE0083__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_WHICH_VALUE_COMPUTED_BY_MICROFLOW", "Index cannot contain attribute of which value computed by microflow: {C_NAME}.", new Dictionary<string, string> { { "C_NAME", c_name } });

        /// <summary>
        /// CE0087 and CE0088 both carry SPLIT_VARIABLE_NAME, so the same variable name can be
        /// reported as missing or as having the wrong type.
        /// </summary>
        public static ProblemDescription CE0087__DOESNT_EXIST(string split_variable_name) =>
            Filled("CE0087", "CE0087__DOESNT_EXIST", "Doesnt exist: {SPLIT_VARIABLE_NAME}.", new Dictionary<string, string> { { "SPLIT_VARIABLE_NAME", split_variable_name } });

        /// <summary>
        /// The expected type "object" is part of the template. Only the variable name is supplied.
        /// </summary>
        public static ProblemDescription CE0088__MUST_BE_OF_TYPE_OBJECT(string split_variable_name) =>
            Filled("CE0088", "CE0088__MUST_BE_OF_TYPE_OBJECT", "Must be of type object: {SPLIT_VARIABLE_NAME}.", new Dictionary<string, string> { { "SPLIT_VARIABLE_NAME", split_variable_name } });

        /// <summary>
        /// This has the same English text as CE0090 except for the placeholder: here VALUE, there
        /// IDENTIFIER. The keys and codes differ as well.
        /// </summary>
        public static ProblemDescription CE0089__VALUE_SHOULD_BE_CONFIGURED_FOR_OUTGOING_FLOW(string value) =>
            Filled("CE0089", "CE0089__VALUE_SHOULD_BE_CONFIGURED_FOR_OUTGOING_FLOW", "Value should be configured for outgoing flow: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// IDENTIFIER rather than VALUE is the placeholder here, so a translation written for
        /// CE0089 would not fill in correctly if moved under this key.
        /// </summary>
        public static ProblemDescription CE0090__VALUE_SHOULD_BE_CONFIGURED_FOR_OUTGOING_FLOW(string identifier) =>
            Filled("CE0090", "CE0090__VALUE_SHOULD_BE_CONFIGURED_FOR_OUTGOING_FLOW", "Value should be configured for outgoing flow: {IDENTIFIER}.", new Dictionary<string, string> { { "IDENTIFIER", identifier } });

        /// <summary>
        /// The two names are stored as TYPE_AND_NAME and TYPE_AND_NAME_2; the suffix avoids a
        /// duplicate key in the initializer. Example: ("attribute 'A'", "entity 'B'") fills the
        /// member first and the owner second.
        /// </summary>
        public static ProblemDescription CE0092__NOT_MEMBER_OF(string type_and_name, string type_and_name_2) =>
            Filled("CE0092", "CE0092__NOT_MEMBER_OF", "Not member of: {TYPE_AND_NAME}, {TYPE_AND_NAME_2}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name }, { "TYPE_AND_NAME_2", type_and_name_2 } });

        /// <summary>
        /// DESCRIPTION holds the caller's text for the duplicated language, passed through
        /// unchanged.
        /// </summary>
        public static ProblemDescription CE0095__DUPLICATE_LANGUAGE(string description) =>
            Filled("CE0095", "CE0095__DUPLICATE_LANGUAGE", "Duplicate language: {DESCRIPTION}.", new Dictionary<string, string> { { "DESCRIPTION", description } });

        /// <summary>
        /// Example: ("Orders") maps LIST_VARIABLE_NAME to "Orders".
        /// </summary>
        public static ProblemDescription CE0097__SELECTED_VARIABLE_MUST_BE_OF_TYPE_LIST(string list_variable_name) =>
            Filled("CE0097", "CE0097__SELECTED_VARIABLE_MUST_BE_OF_TYPE_LIST", "Selected variable must be of type list: {LIST_VARIABLE_NAME}.", new Dictionary<string, string> { { "LIST_VARIABLE_NAME", list_variable_name } });

        /// <summary>
        /// VALUE is the only key. The meaning of the value depends entirely on the caller.
        /// </summary>
        public static ProblemDescription CE0099__LOOP_PROPERTY_REQUIRED(string value) =>
            Filled("CE0099", "CE0099__LOOP_PROPERTY_REQUIRED", "Loop property required: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// The order is name, then type. Example: ("Orders", "Object") maps LIST_VARIABLE_NAME to
        /// "Orders" and DATA_TYPE to "Object".
        /// </summary>
        public static ProblemDescription CE0100__OF_TYPE_BUT_SHOULD_BE_OF_TYPE_LIST(string list_variable_name, string data_type) =>
            Filled("CE0100", "CE0100__OF_TYPE_BUT_SHOULD_BE_OF_TYPE_LIST", "Of type but should be of type list: {LIST_VARIABLE_NAME}, {DATA_TYPE}.", new Dictionary<string, string> { { "LIST_VARIABLE_NAME", list_variable_name }, { "DATA_TYPE", data_type } });

        /// <summary>
        /// The allowed types arrive as one prepared string under GET_ALLOWED_RETURN_TYPES, so any
        /// joining or ordering of the list is done by the caller.
        /// </summary>
        public static ProblemDescription CE0103__RETURN_TYPE_SHOULD_BE_ONE_OF_FOLLOWING_TYPES(string get_allowed_return_types) =>
            Filled("CE0103", "CE0103__RETURN_TYPE_SHOULD_BE_ONE_OF_FOLLOWING_TYPES", "Return type should be one of following types: {GET_ALLOWED_RETURN_TYPES}.", new Dictionary<string, string> { { "GET_ALLOWED_RETURN_TYPES", get_allowed_return_types } });

        /// <summary>
        /// TYPE names the kind of element that cannot be reached, as passed.
        /// </summary>
        public static ProblemDescription CE0104__UNREACHABLE(string type) =>
            Filled("CE0104", "CE0104__UNREACHABLE", "Unreachable: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// Example: ("Action activity") maps TYPE to that text. The required end event is stated in
        /// the template.
        /// </summary>
        public static ProblemDescription CE0105__CANNOT_BE_LAST_OBJECT_OF_FLOW_IT_SHOULD_END_WITH_END_EVENT(string type) =>
            Filled("CE0105", "CE0105__CANNOT_BE_LAST_OBJECT_OF_FLOW_IT_SHOULD_END_WITH_END_EVENT", "Cannot be last object of flow it should end with end event: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// This one-value overload and the two-value overload below share code and key, so both get
        /// the same translation. A translation that uses {EXTRA_EXPLANATION} is filled here from a
        /// dictionary that holds only TYPE.
        /// </summary>
        public static ProblemDescription CE0106__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED(string type) =>
            Filled("CE0106", "CE0106__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED", "At least one allowed role must be selected: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// This adds EXTRA_EXPLANATION next to TYPE under the same key as the one-value overload.
        /// Callers choose the overload by whether they have an explanation.
        /// </summary>
        public static ProblemDescription CE0106__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED(string type, string extra_explanation) =>
            Filled("CE0106", "CE0106__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED", "At least one allowed role must be selected: {TYPE}, {EXTRA_EXPLANATION}.", new Dictionary<string, string> { { "TYPE", type }, { "EXTRA_EXPLANATION", extra_explanation } });

        /// <summary>
        /// TYPE names the flow kind. The "single start event" rule is in the text, and no count is
        /// passed.
        /// </summary>
        public static ProblemDescription CE0107__SHOULD_CONTAIN_SINGLE_START_EVENT(string type) =>
            Filled("CE0107", "CE0107__SHOULD_CONTAIN_SINGLE_START_EVENT", "Should contain single start event: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// CE0108 and CE0109 share the key USED_VARIABLE, so one variable name can be reported as
        /// out of scope or as undefined.
        /// </summary>
        public static ProblemDescription CE0108__VARIABLE_DEFINED_BUT_NOT_IN_SCOPE_AT_THIS_LOCATION(string used_variable) =>
            Filled("CE0108", "CE0108__VARIABLE_DEFINED_BUT_NOT_IN_SCOPE_AT_THIS_LOCATION", "Variable defined but not in scope at this location: {USED_VARIABLE}.", new Dictionary<string, string> { { "USED_VARIABLE", used_variable } });

        /// <summary>
        /// Example: ("Total") maps USED_VARIABLE to "Total".
        /// </summary>
        public static ProblemDescription CE0109__UNDEFINED_VARIABLE(string used_variable) =>
            Filled("CE0109", "CE0109__UNDEFINED_VARIABLE", "Undefined variable: {USED_VARIABLE}.", new Dictionary<string, string> { { "USED_VARIABLE", used_variable } });

        /// <summary>
        /// VARIABLE_NAME is the reserved name that was used, passed as is.
        /// </summary>
        public static ProblemDescription CE0110__VARIABLE_NAME_RESERVED(string variable_name) =>
            Filled("CE0110", "CE0110__VARIABLE_NAME_RESERVED", "Variable name reserved: {VARIABLE_NAME}.", new Dictionary<string, string> { { "VARIABLE_NAME", variable_name } });

        /// <summary>
        /// VARIABLE_DEFINITION_NAME carries the duplicated name. The entry does not carry where the
        /// first definition is.
        /// </summary>
        public static ProblemDescription CE0111__DUPLICATE_VARIABLE_NAME(string variable_definition_name) =>
            Filled("CE0111", "CE0111__DUPLICATE_VARIABLE_NAME", "Duplicate variable name: {VARIABLE_DEFINITION_NAME}.", new Dictionary<string, string> { { "VARIABLE_DEFINITION_NAME", variable_definition_name } });

        /// <summary>
        /// CE0113 has two keys: this one takes VALUE, the next one takes TYPE. They share a code
        /// but are translated separately.
        /// </summary>
        public static ProblemDescription CE0113__CALLABLE_DOCUMENT_PROPERTY_REQUIRED(string value) =>
            Filled("CE0113", "CE0113__CALLABLE_DOCUMENT_PROPERTY_REQUIRED", "Callable document property required: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// This is the second CE0113 key, with TYPE instead of VALUE, so the two texts take
        /// different placeholders even though the code is the same.
        /// </summary>
        public static ProblemDescription CE0113__FLOW_PROPERTY_REQUIRED(string type) =>
            Filled("CE0113", "CE0113__FLOW_PROPERTY_REQUIRED", "Flow property required: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// The order is type, then PLURALIZE, which the caller prepares as ready text; this method
        /// does no pluralizing of its own.
        /// </summary>
        public static ProblemDescription CE0114__FLOW_THAT_DOES_NOT_APPLY_ENTITY_ACCESS_CAN_ONLY_CALL_FLOWS_RULES_THAT_ALSO_DO_NOT_APPLY_ENTITY_ACCESS(string type, string pluralize) =>
            Filled("CE0114", "CE0114__FLOW_THAT_DOES_NOT_APPLY_ENTITY_ACCESS_CAN_ONLY_CALL_FLOWS_RULES_THAT_ALSO_DO_NOT_APPLY_ENTITY_ACCESS", "Flow that does not apply entity access can only call flows rules that also do not apply entity access: {TYPE}, {PLURALIZE}.", new Dictionary<string, string> { { "TYPE", type }, { "PLURALIZE", pluralize } });

        /// <summary>
        /// This Filled CE0115 carries the callee name. The fixed CE0115 entry has a different key
        /// and no value.
        /// </summary>
        public static ProblemDescription CE0115__ARGUMENTS_PASSED_TO_DOCUMENT_DO_NOT_MATCH_EXPECTED_PARAMETERS_AND_NEED_TO_BE_REFRESHED(string callee_name) =>
            Filled("CE0115", "CE0115__ARGUMENTS_PASSED_TO_DOCUMENT_DO_NOT_MATCH_EXPECTED_PARAMETERS_AND_NEED_TO_BE_REFRESHED", "Arguments passed to document do not match expected parameters and need to be refreshed: {CALLEE_NAME}.", new Dictionary<string, string> { { "CALLEE_NAME", callee_name } });

        /// <summary>
        /// ARG and WHY are both caller text. Example: ("data source", "it is called during
        /// rendering") fills them in that order.
        /// </summary>
        public static ProblemDescription CE0120__MICROFLOW_WITH_SIDE_EFFECTS_NOT_ALLOWED_IN_OR_SUBFLOW_THEREOF_BECAUSE(string arg, string why) =>
            Filled("CE0120", "CE0120__MICROFLOW_WITH_SIDE_EFFECTS_NOT_ALLOWED_IN_OR_SUBFLOW_THEREOF_BECAUSE", "Microflow with side effects not allowed in or subflow thereof because: {ARG}, {WHY}.", new Dictionary<string, string> { { "ARG", arg }, { "WHY", why } });

        /// <summary>
        /// This uses the same ARG and WHY keys as CE0120 but a different code and template, for
        /// actions rather than microflows.
        /// </summary>
        public static ProblemDescription CE0121__ACTION_WITH_SIDE_EFFECTS_NOT_ALLOWED_IN_OR_SUBFLOW_THEREOF_BECAUSE(string arg, string why) =>
            Filled("CE0121", "CE0121__ACTION_WITH_SIDE_EFFECTS_NOT_ALLOWED_IN_OR_SUBFLOW_THEREOF_BECAUSE", "Action with side effects not allowed in or subflow thereof because: {ARG}, {WHY}.", new Dictionary<string, string> { { "ARG", arg }, { "WHY", why } });

        /// <summary>
        /// Example: ("Home", "Pages") maps NAME to "Home" and KEY to "Pages". KEY is again a
        /// placeholder, not the lookup key.
        /// </summary>
        public static ProblemDescription CE0122__DUPLICATE_DOCUMENT_NAME(string name, string key) =>
            Filled("CE0122", "CE0122__DUPLICATE_DOCUMENT_NAME", "Duplicate document name: {NAME}, {KEY}.", new Dictionary<string, string> { { "NAME", name }, { "KEY", key } });

        /// <summary>
        /// DUPLICATE_MODULE_ROLE_NAME holds the clashing role name, unchanged.
        /// </summary>
        public static ProblemDescription CE0123__DUPLICATE_MODULE_ROLE_NAME(string duplicate_module_role_name) =>
            Filled("CE0123", "CE0123__DUPLICATE_MODULE_ROLE_NAME", "Duplicate module role name: {DUPLICATE_MODULE_ROLE_NAME}.", new Dictionary<string, string> { { "DUPLICATE_MODULE_ROLE_NAME", duplicate_module_role_name } });

        /// <summary>
        /// DUPLICATE_IMAGE is the image name found twice.
        /// </summary>
        public static ProblemDescription CE0124__DUPLICATE_IMAGE_NAME(string duplicate_image) =>
            Filled("CE0124", "CE0124__DUPLICATE_IMAGE_NAME", "Duplicate image name: {DUPLICATE_IMAGE}.", new Dictionary<string, string> { { "DUPLICATE_IMAGE", duplicate_image } });

        /// <summary>
        /// TYPE is filled in as passed, for example "Java action call".
        /// </summary>
        public static ProblemDescription CE0125__NOT_SUPPORTED_YET_IN_NANOFLOWS(string type) =>
            Filled("CE0125", "CE0125__NOT_SUPPORTED_YET_IN_NANOFLOWS", "Not supported yet in nanoflows: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// WIDGET_NAME identifies the widget with the missing value. Which value is missing is not
        /// carried.
        /// </summary>
        public static ProblemDescription CE0126__MISSING_VALUE(string widget_name) =>
            Filled("CE0126", "CE0126__MISSING_VALUE", "Missing value: {WIDGET_NAME}.", new Dictionary<string, string> { { "WIDGET_NAME", widget_name } });

        /// <summary>
        /// DUPLICATE_USER_ROLE_NAME is reported unchanged, like the module-role entry CE0123.
        /// </summary>
        public static ProblemDescription CE0131__DUPLICATE_USER_ROLE_NAME(string duplicate_user_role_name) =>
            Filled("CE0131", "CE0131__DUPLICATE_USER_ROLE_NAME", "Duplicate user role name: {DUPLICATE_USER_ROLE_NAME}.", new Dictionary<string, string> { { "DUPLICATE_USER_ROLE_NAME", duplicate_user_role_name } });

        /// <summary>
        /// KEY holds the duplicated demo user name.
        /// </summary>
        public static ProblemDescription CE0132__DUPLICATE_DEMO_USER_NAME(string key) =>
            Filled("CE0132", "CE0132__DUPLICATE_DEMO_USER_NAME", "Duplicate demo user name: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// VALUE holds the caller's description of where the conflicts are.
        /// </summary>
        public static ProblemDescription CE0137__THERE_ARE_MERGE_CONFLICTS_IN_THIS(string value) =>
            Filled("CE0137", "CE0137__THERE_ARE_MERGE_CONFLICTS_IN_THIS", "There are merge conflicts in this: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// The order is name, then type. Example: ("Input", "List of Sales.Order") maps
        /// VALIDATION_VARIABLE_NAME first and DATA_TYPE second.
        /// </summary>
        public static ProblemDescription CE0138__OF_TYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT(string validation_variable_name, string data_type) =>
            Filled("CE0138", "CE0138__OF_TYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT", "Of type but should be of type object: {VALIDATION_VARIABLE_NAME}, {DATA_TYPE}.", new Dictionary<string, string> { { "VALIDATION_VARIABLE_NAME", validation_variable_name }, { "DATA_TYPE", data_type } });

        /// <summary>
        /// SELECT is the caller's prepared text, placed after the fixed prefix of the template.
        /// </summary>
        public static ProblemDescription CE0150__FOR_SECURITY_REASONS_ATTRIBUTES(string select) =>
            Filled("CE0150", "CE0150__FOR_SECURITY_REASONS_ATTRIBUTES", "For security reasons attributes: {SELECT}.", new Dictionary<string, string> { { "SELECT", select } });

        /// <summary>
        /// Example: ("Amount", "Sales.Order") maps ATTRIBUTE_ID_NAME to "Amount" and CONTAINER_NAME
        /// to "Sales.Order".
        /// </summary>
        public static ProblemDescription CE0158__ATTRIBUTE_NOT_ATTRIBUTE_OF_ENTITY_OR_GENERALIZATION(string attribute_id_name, string container_name) =>
            Filled("CE0158", "CE0158__ATTRIBUTE_NOT_ATTRIBUTE_OF_ENTITY_OR_GENERALIZATION", "Attribute not attribute of entity or generalization: {ATTRIBUTE_ID_NAME}, {CONTAINER_NAME}.", new Dictionary<string, string> { { "ATTRIBUTE_ID_NAME", attribute_id_name }, { "CONTAINER_NAME", container_name } });

        /// <summary>
        /// PARAMETER_DUPLICATE holds the repeated parameter name.
        /// </summary>
        public static ProblemDescription CE0164__DUPLICATE_PARAMETER_NAME(string parameter_duplicate) =>
            Filled("CE0164", "CE0164__DUPLICATE_PARAMETER_NAME", "Duplicate parameter name: {PARAMETER_DUPLICATE}.", new Dictionary<string, string> { { "PARAMETER_DUPLICATE", parameter_duplicate } });

        /// <summary>
        /// TYPE names the required property, as passed.
        /// </summary>
        public static ProblemDescription CE0166__PROPERTY_REQUIRED(string type) =>
            Filled("CE0166", "CE0166__PROPERTY_REQUIRED", "Property required: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// The parameter n_ot_empty becomes the key N_OT_EMPTY, the parameter name in upper case;
        /// the template uses the same spelling.
        /// </summary>
        public static ProblemDescription CE0171__CAN_ONLY_BE_ENABLED_WHEN_AT_LEAST_ONE_OTHER_CONSTRAINT_ENABLED(string n_ot_empty) =>
            Filled("CE0171", "CE0171__CAN_ONLY_BE_ENABLED_WHEN_AT_LEAST_ONE_OTHER_CONSTRAINT_ENABLED", "Can only be enabled when at least one other constraint enabled: {N_OT_EMPTY}.", new Dictionary<string, string> { { "N_OT_EMPTY", n_ot_empty } });

        /// <summary>
        /// DUPLICATE_COLUMN_NAME holds the clashing column name.
        /// </summary>
        public static ProblemDescription CE0172__DUPLICATE_COLUMN_NAME(string duplicate_column_name) =>
            Filled("CE0172", "CE0172__DUPLICATE_COLUMN_NAME", "Duplicate column name: {DUPLICATE_COLUMN_NAME}.", new Dictionary<string, string> { { "DUPLICATE_COLUMN_NAME", duplicate_column_name } });

        /// <summary>
        /// FRIENDLY_ERROR_MESSAGE is inserted whole, so a long message appears in full after the
        /// fixed prefix.
        /// </summary>
        public static ProblemDescription CE0174__ERRORS_IN_OQL_QUERY(string friendly_error_message) =>
            Filled("CE0174", "CE0174__ERRORS_IN_OQL_QUERY", "Errors in oql query: {FRIENDLY_ERROR_MESSAGE}.", new Dictionary<string, string> { { "FRIENDLY_ERROR_MESSAGE", friendly_error_message } });

        /// <summary>
        /// Three strings in order element name, parent name, occurrence. Example: ("Line", "Order",
        /// "0..*") maps NAME, DIRECT_PARENT_NAME and OCCURRENCE in that order.
        /// </summary>
        public static ProblemDescription CE0248__BETWEEN_VALUE_MAPPING_AND_PARENT_MAPPING_SCHEMA_ELEMENT_WITH_OCCURRENCE(string name, string direct_parent_name, string occurrence) =>
            Filled("CE0248", "CE0248__BETWEEN_VALUE_MAPPING_AND_PARENT_MAPPING_SCHEMA_ELEMENT_WITH_OCCURRENCE", "Between value mapping and parent mapping schema element with occurrence: {NAME}, {DIRECT_PARENT_NAME}, {OCCURRENCE}.", new Dictionary<string, string> { { "NAME", name }, { "DIRECT_PARENT_NAME", direct_parent_name }, { "OCCURRENCE", occurrence } });

        /// <summary>
        /// GET_CAPTION holds the handling caption the caller produced.
        /// </summary>
        public static ProblemDescription CE0249__OBJECT_ELEMENT_CANNOT_HAVE_KEY_DEFINED_IF_OBJECT_HANDLING_SET_TO(string get_caption) =>
            Filled("CE0249", "CE0249__OBJECT_ELEMENT_CANNOT_HAVE_KEY_DEFINED_IF_OBJECT_HANDLING_SET_TO", "Object element cannot have key defined if object handling set to: {GET_CAPTION}.", new Dictionary<string, string> { { "GET_CAPTION", get_caption } });

        /// <summary>
        /// TYPE_AND_NAME again arrives joined by the caller.
        /// </summary>
        public static ProblemDescription CE0251__SEARCHING_FOR_OBJECT_NOT_ALLOWED_FOR_BECAUSE_IT_NOT_PERSISTABLE(string type_and_name) =>
            Filled("CE0251", "CE0251__SEARCHING_FOR_OBJECT_NOT_ALLOWED_FOR_BECAUSE_IT_NOT_PERSISTABLE", "Searching for object not allowed for because it not persistable: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// ATTRIBUTE_NAME is the attribute mapped more than once. The count is not carried.
        /// </summary>
        public static ProblemDescription CE0252__ATTRIBUTE_MAPPED_MORE_THAN_ONCE(string attribute_name) =>
            Filled("CE0252", "CE0252__ATTRIBUTE_MAPPED_MORE_THAN_ONCE", "Attribute mapped more than once: {ATTRIBUTE_NAME}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name } });

        /// <summary>
        /// FULL_ELEMENT_NAME is shown as given, so the caller decides how much of the path to
        /// include.
        /// </summary>
        public static ProblemDescription CE0253__SHOULD_NOT_HAVE_ASSOCIATION_BECAUSE_ITS_PARENT_ELEMENT_DOES_NOT_HAVE_ONE(string full_element_name) =>
            Filled("CE0253", "CE0253__SHOULD_NOT_HAVE_ASSOCIATION_BECAUSE_ITS_PARENT_ELEMENT_DOES_NOT_HAVE_ONE", "Should not have association because its parent element does not have one: {FULL_ELEMENT_NAME}.", new Dictionary<string, string> { { "FULL_ELEMENT_NAME", full_element_name } });

        /// <summary>
        /// Example: ("Order/Line", "Sales.Line_Order") maps FULL_ELEMENT_NAME and ASSOCIATION_ID in
        /// that order.
        /// </summary>
        public static ProblemDescription CE0254__SHOULD_HAVE_SAME_ASSOCIATION_AS_ITS_PARENT_ELEMENT(string full_element_name, string association_id) =>
            Filled("CE0254", "CE0254__SHOULD_HAVE_SAME_ASSOCIATION_AS_ITS_PARENT_ELEMENT", "Should have same association as its parent element: {FULL_ELEMENT_NAME}, {ASSOCIATION_ID}.", new Dictionary<string, string> { { "FULL_ELEMENT_NAME", full_element_name }, { "ASSOCIATION_ID", association_id } });

        /// <summary>
        /// This has the same three keys as CE0248 but a different code and template, so the two
        /// cases can be translated differently.
        /// </summary>
        public static ProblemDescription CE0255__BETWEEN_VALUE_MAPPING_AND_PARENT_MAPPING_SCHEMA_ELEMENT_WITH_WRONG_OCCURRENCE(string name, string direct_parent_name, string occurrence) =>
            Filled("CE0255", "CE0255__BETWEEN_VALUE_MAPPING_AND_PARENT_MAPPING_SCHEMA_ELEMENT_WITH_WRONG_OCCURRENCE", "Between value mapping and parent mapping schema element with wrong occurrence: {NAME}, {DIRECT_PARENT_NAME}, {OCCURRENCE}.", new Dictionary<string, string> { { "NAME", name }, { "DIRECT_PARENT_NAME", direct_parent_name }, { "OCCURRENCE", occurrence } });

        /// <summary>
        /// LOCAL_NAME takes the place of DIRECT_PARENT_NAME here, so a translation moved over from
        /// CE0255 would need its placeholder renamed.
        /// </summary>
        public static ProblemDescription CE0256__BETWEEN_VALUE_MAPPING_AND_PARENT_ELEMENT_SCHEMA_ELEMENT_WITH_WRONG_OCCURRENCE(string name, string local_name, string occurrence) =>
            Filled("CE0256", "CE0256__BETWEEN_VALUE_MAPPING_AND_PARENT_ELEMENT_SCHEMA_ELEMENT_WITH_WRONG_OCCURRENCE", "Between value mapping and parent element schema element with wrong occurrence: {NAME}, {LOCAL_NAME}, {OCCURRENCE}.", new Dictionary<string, string> { { "NAME", name }, { "LOCAL_NAME", local_name }, { "OCCURRENCE", occurrence } });

        /// <summary>
        /// The English template is the same as CE6503's, but code and key differ, so each can be
        /// translated on its own.
        /// </summary>
        public static ProblemDescription CE0257__CANNOT_MAP_TO_BECAUSE_IT(string type_and_name, string error_message) =>
            Filled("CE0257", "CE0257__CANNOT_MAP_TO_BECAUSE_IT", "Cannot map to because it: {TYPE_AND_NAME}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// The order is the expected domain type, then the converter's return type. Example:
        /// ("Integer", "String").
        /// </summary>
        public static ProblemDescription CE0260__CONVERTER_RETURN_TYPE_SHOULD_MATCH_ATTRIBUTE_TYPE_BUT_OF_TYPE(string domain_type, string return_type) =>
            Filled("CE0260", "CE0260__CONVERTER_RETURN_TYPE_SHOULD_MATCH_ATTRIBUTE_TYPE_BUT_OF_TYPE", "Converter return type should match attribute type but of type: {DOMAIN_TYPE}, {RETURN_TYPE}.", new Dictionary<string, string> { { "DOMAIN_TYPE", domain_type }, { "RETURN_TYPE", return_type } });

        /// <summary>
        /// DATA_TYPE is the single parameter type the converter should take.
        /// </summary>
        public static ProblemDescription CE0261__CONVERTER_SHOULD_TAKE_EXACTLY_ONE_PARAMETER_OF_TYPE(string data_type) =>
            Filled("CE0261", "CE0261__CONVERTER_SHOULD_TAKE_EXACTLY_ONE_PARAMETER_OF_TYPE", "Converter should take exactly one parameter of type: {DATA_TYPE}.", new Dictionary<string, string> { { "DATA_TYPE", data_type } });

        /// <summary>
        /// NAME is the value element being set as key.
        /// </summary>
        public static ProblemDescription CE0263__VALUE_ELEMENT_CANNOT_BE_SET_AS_KEY_BECAUSE_IT_BINARY_TYPE(string name) =>
            Filled("CE0263", "CE0263__VALUE_ELEMENT_CANNOT_BE_SET_AS_KEY_BECAUSE_IT_BINARY_TYPE", "Value element cannot be set as key because it binary type: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// CE0265 has two keys, this one for entities and the next for resources. They share KEY as
        /// their placeholder.
        /// </summary>
        public static ProblemDescription CE0265__MULTIPLE_ODATA_ENTITIES_EXPOSE_SAME_PATH(string key) =>
            Filled("CE0265", "CE0265__MULTIPLE_ODATA_ENTITIES_EXPOSE_SAME_PATH", "Multiple odata entities expose same path: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// This second CE0265 key differs from the first only in "resources", and is translated
        /// separately.
        /// </summary>
        public static ProblemDescription CE0265__MULTIPLE_ODATA_RESOURCES_EXPOSE_SAME_PATH(string key) =>
            Filled("CE0265", "CE0265__MULTIPLE_ODATA_RESOURCES_EXPOSE_SAME_PATH", "Multiple odata resources expose same path: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// KEY holds the service name found more than once.
        /// </summary>
        public static ProblemDescription CE0268__MULTIPLE_SERVICES_NAMED_FOUND(string key) =>
            Filled("CE0268", "CE0268__MULTIPLE_SERVICES_NAMED_FOUND", "Multiple services named found: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// ITEM1 and ITEM2 carry the two versions in the order given. Example: ("1.0", "2.0").
        /// </summary>
        public static ProblemDescription CE0269__MULTIPLE_SERVICE_VERSIONS_FOUND(string item1, string item2) =>
            Filled("CE0269", "CE0269__MULTIPLE_SERVICE_VERSIONS_FOUND", "Multiple service versions found: {ITEM1}, {ITEM2}.", new Dictionary<string, string> { { "ITEM1", item1 }, { "ITEM2", item2 } });

        /// <summary>
        /// PARAMETER_NAME is the parameter missing a value element.
        /// </summary>
        public static ProblemDescription CE0278__MISSING_VALUE_ELEMENT_FOR_PARAMETER_IN_OBJECT_HANDLING_MICROFLOW(string parameter_name) =>
            Filled("CE0278", "CE0278__MISSING_VALUE_ELEMENT_FOR_PARAMETER_IN_OBJECT_HANDLING_MICROFLOW", "Missing value element for parameter in object handling microflow: {PARAMETER_NAME}.", new Dictionary<string, string> { { "PARAMETER_NAME", parameter_name } });

        /// <summary>
        /// The order is element name, then parameter name. Example: ("Code", "Id").
        /// </summary>
        public static ProblemDescription CE0281__UNKNOWN_VALUE_ELEMENT_SELECTED_FOR_PARAMETER_OF_OBJECT_HANDLING_MICROFLOW(string get_element_name, string parameter_name) =>
            Filled("CE0281", "CE0281__UNKNOWN_VALUE_ELEMENT_SELECTED_FOR_PARAMETER_OF_OBJECT_HANDLING_MICROFLOW", "Unknown value element selected for parameter of object handling microflow: {GET_ELEMENT_NAME}, {PARAMETER_NAME}.", new Dictionary<string, string> { { "GET_ELEMENT_NAME", get_element_name }, { "PARAMETER_NAME", parameter_name } });

        /// <summary>
        /// The order is name, type, then the allowed types as one string. Example: ("Id",
        /// "Decimal", "Integer, Long").
        /// </summary>
        public static ProblemDescription CE0282__MICROFLOW_PARAMETER_OF_TYPE(string parameter_name, string type, string datatypes) =>
            Filled("CE0282", "CE0282__MICROFLOW_PARAMETER_OF_TYPE", "Microflow parameter of type: {PARAMETER_NAME}, {TYPE}, {DATATYPES}.", new Dictionary<string, string> { { "PARAMETER_NAME", parameter_name }, { "TYPE", type }, { "DATATYPES", datatypes } });

        /// <summary>
        /// CE0283 and CE0284 share PARAMETER_NAME and split a missing argument from an invalid one.
        /// </summary>
        public static ProblemDescription CE0283__MISSING_ARGUMENT_FOR_PARAMETER_IN_MICROFLOW_FOR_OBTAINING_OBJECTS(string parameter_name) =>
            Filled("CE0283", "CE0283__MISSING_ARGUMENT_FOR_PARAMETER_IN_MICROFLOW_FOR_OBTAINING_OBJECTS", "Missing argument for parameter in microflow for obtaining objects: {PARAMETER_NAME}.", new Dictionary<string, string> { { "PARAMETER_NAME", parameter_name } });

        /// <summary>
        /// This is the same single key as CE0283, with a different code and template.
        /// </summary>
        public static ProblemDescription CE0284__INVALID_ARGUMENT_FOR_PARAMETER_IN_MICROFLOW_FOR_OBTAINING_OBJECTS(string parameter_name) =>
            Filled("CE0284", "CE0284__INVALID_ARGUMENT_FOR_PARAMETER_IN_MICROFLOW_FOR_OBTAINING_OBJECTS", "Invalid argument for parameter in microflow for obtaining objects: {PARAMETER_NAME}.", new Dictionary<string, string> { { "PARAMETER_NAME", parameter_name } });

        /// <summary>
        /// ASSOCIATION_ID is shown as given.
        /// </summary>
        public static ProblemDescription CE0295__ASSOCIATION_NOT_ALLOWED(string association_id) =>
            Filled("CE0295", "CE0295__ASSOCIATION_NOT_ALLOWED", "Association not allowed: {ASSOCIATION_ID}.", new Dictionary<string, string> { { "ASSOCIATION_ID", association_id } });

        /// <summary>
        /// DATATYPE is one word with no underscore, so the placeholder is DATATYPE, not DATA_TYPE
        /// as used elsewhere.
        /// </summary>
        public static ProblemDescription CE0297__RETURN_TYPE_OF_MICROFLOW_FOR_OBTAINING_OBJECTS_SHOULD_BE(string datatype) =>
            Filled("CE0297", "CE0297__RETURN_TYPE_OF_MICROFLOW_FOR_OBTAINING_OBJECTS_SHOULD_BE", "Return type of microflow for obtaining objects should be: {DATATYPE}.", new Dictionary<string, string> { { "DATATYPE", datatype } });

        /// <summary>
        /// ENTITY_FULL_NAME is expected to be the qualified name, though any string is accepted.
        /// </summary>
        public static ProblemDescription CE0303__NONPERSISTENT_ENTITY_CANNOT_BE_EXPOSED_THROUGH_REST_RESOURCE(string entity_full_name) =>
            Filled("CE0303", "CE0303__NONPERSISTENT_ENTITY_CANNOT_BE_EXPOSED_THROUGH_REST_RESOURCE", "Nonpersistent entity cannot be exposed through rest resource: {ENTITY_FULL_NAME}.", new Dictionary<string, string> { { "ENTITY_FULL_NAME", entity_full_name } });

        /// <summary>
        /// ENTITY_ID holds whatever identifier text the caller passes.
        /// </summary>
        public static ProblemDescription CE0304__ENTITY_ALREADY_PUBLISHED_IN_THIS_SERVICE(string entity_id) =>
            Filled("CE0304", "CE0304__ENTITY_ALREADY_PUBLISHED_IN_THIS_SERVICE", "Entity already published in this service: {ENTITY_ID}.", new Dictionary<string, string> { { "ENTITY_ID", entity_id } });

        /// <summary>
        /// LOWER_CASE_FIRST is the caller's prepared text. Any case change is done before calling,
        /// not here.
        /// </summary>
        public static ProblemDescription CE0307__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED_FOR_ODATA_SERVICE_TO_BE_ACCESSIBLE(string lower_case_first) =>
            Filled("CE0307", "CE0307__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED_FOR_ODATA_SERVICE_TO_BE_ACCESSIBLE", "At least one allowed role must be selected for odata service to be accessible: {LOWER_CASE_FIRST}.", new Dictionary<string, string> { { "LOWER_CASE_FIRST", lower_case_first } });

        /// <summary>
        /// The order is attribute, then entity. Example: ("Code", "Product").
        /// </summary>
        public static ProblemDescription CE0309__ODATA_ATTRIBUTES_PART_OF_KEY_MUST_BE_NON_NULLABLE(string attribute_id_name, string entity_name) =>
            Filled("CE0309", "CE0309__ODATA_ATTRIBUTES_PART_OF_KEY_MUST_BE_NON_NULLABLE", "Odata attributes part of key must be non nullable: {ATTRIBUTE_ID_NAME}, {ENTITY_NAME}.", new Dictionary<string, string> { { "ATTRIBUTE_ID_NAME", attribute_id_name }, { "ENTITY_NAME", entity_name } });

        /// <summary>
        /// Three strings in order microflow parameter, microflow, operation. Example: ("Id",
        /// "GetOrder", "get").
        /// </summary>
        public static ProblemDescription CE0310__PARAMETER_OF_MICROFLOW_NOT_CONTAINED_IN_OPERATION(string microflow_parameter_name, string microflow_name, string name) =>
            Filled("CE0310", "CE0310__PARAMETER_OF_MICROFLOW_NOT_CONTAINED_IN_OPERATION", "Parameter of microflow not contained in operation: {MICROFLOW_PARAMETER_NAME}, {MICROFLOW_NAME}, {NAME}.", new Dictionary<string, string> { { "MICROFLOW_PARAMETER_NAME", microflow_parameter_name }, { "MICROFLOW_NAME", microflow_name }, { "NAME", name } });

        /// <summary>
        /// The order is operation type, operation parameter name, microflow type, microflow name.
        /// Two type strings sit in the first and third positions, so a swap compiles and shows only
        /// in the text.
        /// </summary>
        public static ProblemDescription CE0311__TYPE_OF_PARAMETER_IN_OPERATION_CANNOT_BE_USED_FOR_PARAMETER_TYPE_IN_MICROFLOW(string type, string name, string type_2, string microflow_name) =>
            Filled("CE0311", "CE0311__TYPE_OF_PARAMETER_IN_OPERATION_CANNOT_BE_USED_FOR_PARAMETER_TYPE_IN_MICROFLOW", "Type of parameter in operation cannot be used for parameter type in microflow: {TYPE}, {NAME}, {TYPE_2}, {MICROFLOW_NAME}.", new Dictionary<string, string> { { "TYPE", type }, { "NAME", name }, { "TYPE_2", type_2 }, { "MICROFLOW_NAME", microflow_name } });

        /// <summary>
        /// The order is return type, then operation name. Example: ("Sales.Order", "getOrder").
        /// </summary>
        public static ProblemDescription CE0314__RETURN_TYPE_IN_OPERATION_REFERS_TO_ENTITY_THAT_DOES_NOT_EXIST_IN_DOMAIN_MODEL(string return_type, string name) =>
            Filled("CE0314", "CE0314__RETURN_TYPE_IN_OPERATION_REFERS_TO_ENTITY_THAT_DOES_NOT_EXIST_IN_DOMAIN_MODEL", "Return type in operation refers to entity that does not exist in domain model: {RETURN_TYPE}, {NAME}.", new Dictionary<string, string> { { "RETURN_TYPE", return_type }, { "NAME", name } });

        /// <summary>
        /// RETURN_TYPE, NAME and NAME_2 follow the parameter order; NAME_2 avoids a duplicate key
        /// next to NAME.
        /// </summary>
        public static ProblemDescription CE0315__RETURN_TYPE_IN_OPERATION_NEED_TO_BE_UPDATED_BECAUSE_ITS_TYPE_HAS_CHANGED_TO(string return_type, string name, string name_2) =>
            Filled("CE0315", "CE0315__RETURN_TYPE_IN_OPERATION_NEED_TO_BE_UPDATED_BECAUSE_ITS_TYPE_HAS_CHANGED_TO", "Return type in operation need to be updated because its type has changed to: {RETURN_TYPE}, {NAME}, {NAME_2}.", new Dictionary<string, string> { { "RETURN_TYPE", return_type }, { "NAME", name }, { "NAME_2", name_2 } });

        /// <summary>
        /// PARAMETER_NAME names the parameter that no longer exists.
        /// </summary>
        public static ProblemDescription CE0321__DOES_NOT_EXIST_ANYMORE(string parameter_name) =>
            Filled("CE0321", "CE0321__DOES_NOT_EXIST_ANYMORE", "Does not exist anymore: {PARAMETER_NAME}.", new Dictionary<string, string> { { "PARAMETER_NAME", parameter_name } });

        /// <summary>
        /// PARAMETER_NAME is the parameter that cannot be optional. The boolean type is in the
        /// template.
        /// </summary>
        public static ProblemDescription CE0322__CANNOT_BE_OPTIONAL_AS_IT_OF_TYPE_BOOLEAN(string parameter_name) =>
            Filled("CE0322", "CE0322__CANNOT_BE_OPTIONAL_AS_IT_OF_TYPE_BOOLEAN", "Cannot be optional as it of type boolean: {PARAMETER_NAME}.", new Dictionary<string, string> { { "PARAMETER_NAME", parameter_name } });

        /// <summary>
        /// TYPE holds the missing or renamed parameter type.
        /// </summary>
        public static ProblemDescription CE0323__TYPE_OF_PARAMETER_MISSING_OR_RENAMED(string type) =>
            Filled("CE0323", "CE0323__TYPE_OF_PARAMETER_MISSING_OR_RENAMED", "Type of parameter missing or renamed: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// NAME is the duplicated resource name.
        /// </summary>
        public static ProblemDescription CE0331__DUPLICATE_RESOURCE_NAME(string name) =>
            Filled("CE0331", "CE0331__DUPLICATE_RESOURCE_NAME", "Duplicate resource name: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// AUTHENTICATION_MICROFLOW_NAME is shown as given.
        /// </summary>
        public static ProblemDescription CE0334__AUTHENTICATION_MICROFLOW_SHOULD_RETURN_USER(string authentication_microflow_name) =>
            Filled("CE0334", "CE0334__AUTHENTICATION_MICROFLOW_SHOULD_RETURN_USER", "Authentication microflow should return user: {AUTHENTICATION_MICROFLOW_NAME}.", new Dictionary<string, string> { { "AUTHENTICATION_MICROFLOW_NAME", authentication_microflow_name } });

        /// <summary>
        /// ARTICLE is the caller's prepared text, inserted unchanged.
        /// </summary>
        public static ProblemDescription CE0336__MICROFLOW_NOT_PRESENT_IN_CUSTOM_AUTHENTICATION_PARAMETER_LIST(string article) =>
            Filled("CE0336", "CE0336__MICROFLOW_NOT_PRESENT_IN_CUSTOM_AUTHENTICATION_PARAMETER_LIST", "Microflow not present in custom authentication parameter list: {ARTICLE}.", new Dictionary<string, string> { { "ARTICLE", article } });

        /// <summary>
        /// The order is name, version, SHOW. Example: ("Orders", "v1", "…") fills them in that
        /// order.
        /// </summary>
        public static ProblemDescription CE0337__PUBLISHED_REST_SERVICES_AND_HAVE_SAME_NAME_AND_VERSION(string name, string version, string show) =>
            Filled("CE0337", "CE0337__PUBLISHED_REST_SERVICES_AND_HAVE_SAME_NAME_AND_VERSION", "Published rest services and have same name and version: {NAME}, {VERSION}, {SHOW}.", new Dictionary<string, string> { { "NAME", name }, { "VERSION", version }, { "SHOW", show } });

        /// <summary>
        /// The order is path parameter, its type, then the microflow parameter type. Example:
        /// ("id", "String", "Integer").
        /// </summary>
        public static ProblemDescription CE0345__DATA_TYPE_MISMATCH(string path_parameter_name, string type, string parameter_data_type) =>
            Filled("CE0345", "CE0345__DATA_TYPE_MISMATCH", "Data type mismatch: {PATH_PARAMETER_NAME}, {TYPE}, {PARAMETER_DATA_TYPE}.", new Dictionary<string, string> { { "PATH_PARAMETER_NAME", path_parameter_name }, { "TYPE", type }, { "PARAMETER_DATA_TYPE", parameter_data_type } });

        /// <summary>
        /// PARAMETERS_VERB and PARAMETERS_STRING are prepared by the caller, so agreement of the
        /// verb with the count is the caller's job.
        /// </summary>
        public static ProblemDescription CE0350__MICROFLOW_HAS_OF_OPERATION(string microflow_name, string parameters_verb, string parameters_string) =>
            Filled("CE0350", "CE0350__MICROFLOW_HAS_OF_OPERATION", "Microflow has of operation: {MICROFLOW_NAME}, {PARAMETERS_VERB}, {PARAMETERS_STRING}.", new Dictionary<string, string> { { "MICROFLOW_NAME", microflow_name }, { "PARAMETERS_VERB", parameters_verb }, { "PARAMETERS_STRING", parameters_string } });

        /// <summary>
        /// The parameters are THE_PARAMETER, OTHER_PARAMETERS and TO_UPPER_STRING, in that order;
        /// any upper-casing is done before the call.
        /// </summary>
        public static ProblemDescription CE0351__HTTP_METHOD_CANNOT_HAVE_BODY(string the_parameter, string other_parameters, string to_upper_string) =>
            Filled("CE0351", "CE0351__HTTP_METHOD_CANNOT_HAVE_BODY", "Http method cannot have body: {THE_PARAMETER}, {OTHER_PARAMETERS}, {TO_UPPER_STRING}.", new Dictionary<string, string> { { "THE_PARAMETER", the_parameter }, { "OTHER_PARAMETERS", other_parameters }, { "TO_UPPER_STRING", to_upper_string } });

        /// <summary>
        /// The order is the parameter, then the joined list of parameter names.
        /// </summary>
        public static ProblemDescription CE0352__OPERATION_PATH_CONTAINS_IN_PARAMETER_LIST(string the_parameter, string parameter_names_string) =>
            Filled("CE0352", "CE0352__OPERATION_PATH_CONTAINS_IN_PARAMETER_LIST", "Operation path contains in parameter list: {THE_PARAMETER}, {PARAMETER_NAMES_STRING}.", new Dictionary<string, string> { { "THE_PARAMETER", the_parameter }, { "PARAMETER_NAMES_STRING", parameter_names_string } });

        /// <summary>
        /// The order is export mapping, return type, microflow. Example: ("ExportOrder", "List of
        /// Sales.Line", "GetLines").
        /// </summary>
        public static ProblemDescription CE0356__EXPORT_MAPPING_DOES_NOT_SUPPORT_MAPPING_TYPE_RETURNED_BY_MICROFLOW(string export_mapping_name, string return_type, string microflow_name) =>
            Filled("CE0356", "CE0356__EXPORT_MAPPING_DOES_NOT_SUPPORT_MAPPING_TYPE_RETURNED_BY_MICROFLOW", "Export mapping does not support mapping type returned by microflow: {EXPORT_MAPPING_NAME}, {RETURN_TYPE}, {MICROFLOW_NAME}.", new Dictionary<string, string> { { "EXPORT_MAPPING_NAME", export_mapping_name }, { "RETURN_TYPE", return_type }, { "MICROFLOW_NAME", microflow_name } });

        /// <summary>
        /// The order is resource name, then the conflicting locations as one prepared string.
        /// </summary>
        public static ProblemDescription CE0358__RESOURCE_HAS_OPERATIONS_WITH_CONFLICTING_PATHS(string name, string operation_locations) =>
            Filled("CE0358", "CE0358__RESOURCE_HAS_OPERATIONS_WITH_CONFLICTING_PATHS", "Resource has operations with conflicting paths: {NAME}, {OPERATION_LOCATIONS}.", new Dictionary<string, string> { { "NAME", name }, { "OPERATION_LOCATIONS", operation_locations } });

        /// <summary>
        /// KEY is the duplicated service version text.
        /// </summary>
        public static ProblemDescription CE0359__DUPLICATE_PUBLISHED_SERVICE_VERSION(string key) =>
            Filled("CE0359", "CE0359__DUPLICATE_PUBLISHED_SERVICE_VERSION", "Duplicate published service version: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// CE0362 and CE0363 share VARIABLE_DATA_TYPE and report two different return-type rules.
        /// </summary>
        public static ProblemDescription CE0362__SYSTEM_ENTITY_NOT_ALLOWED_AS_RETURN_TYPE(string variable_data_type) =>
            Filled("CE0362", "CE0362__SYSTEM_ENTITY_NOT_ALLOWED_AS_RETURN_TYPE", "System entity not allowed as return type: {VARIABLE_DATA_TYPE}.", new Dictionary<string, string> { { "VARIABLE_DATA_TYPE", variable_data_type } });

        /// <summary>
        /// VARIABLE_DATA_TYPE is the type found. The required generalization is written in the
        /// template.
        /// </summary>
        public static ProblemDescription CE0363__RETURN_TYPE_MUST_BE_SPECIALIZATION_OF_FILEDOCUMENT(string variable_data_type) =>
            Filled("CE0363", "CE0363__RETURN_TYPE_MUST_BE_SPECIALIZATION_OF_FILEDOCUMENT", "Return type must be specialization of filedocument: {VARIABLE_DATA_TYPE}.", new Dictionary<string, string> { { "VARIABLE_DATA_TYPE", variable_data_type } });

        /// <summary>
        /// REQUEST_DESCRIPTION and REQUEST_DESCRIPTION_2 keep the two descriptions apart as
        /// separate keys.
        /// </summary>
        public static ProblemDescription CE0369__CANNOT_USE_SIMPLE_REQUEST_AS_OPERATIONS_COMPLEX(string request_description, string request_description_2) =>
            Filled("CE0369", "CE0369__CANNOT_USE_SIMPLE_REQUEST_AS_OPERATIONS_COMPLEX", "Cannot use simple request as operations complex: {REQUEST_DESCRIPTION}, {REQUEST_DESCRIPTION_2}.", new Dictionary<string, string> { { "REQUEST_DESCRIPTION", request_description }, { "REQUEST_DESCRIPTION_2", request_description_2 } });

        /// <summary>
        /// NAME is the duplicated entry name in the published service.
        /// </summary>
        public static ProblemDescription CE0371__DUPLICATE_ENTRIES_WITH_NAME_IN_PUBLISHED_SERVICE(string name) =>
            Filled("CE0371", "CE0371__DUPLICATE_ENTRIES_WITH_NAME_IN_PUBLISHED_SERVICE", "Duplicate entries with name in published service: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// ENTITY_ID_NAME is the expected parameter type, as passed.
        /// </summary>
        public static ProblemDescription CE0377__PARAMETER_TYPE_OF_SECURITY_HEADER_MICROFLOW_MUST_OF_TYPE_OR_GENERALIZATION_THEREOF(string entity_id_name) =>
            Filled("CE0377", "CE0377__PARAMETER_TYPE_OF_SECURITY_HEADER_MICROFLOW_MUST_OF_TYPE_OR_GENERALIZATION_THEREOF", "Parameter type of security header microflow must of type or generalization thereof: {ENTITY_ID_NAME}.", new Dictionary<string, string> { { "ENTITY_ID_NAME", entity_id_name } });

        /// <summary>
        /// USER_ID_NAME is the expected return type, as passed.
        /// </summary>
        public static ProblemDescription CE0378__RETURN_TYPE_OF_SECURITY_HEADER_MICROFLOW_MUST_BE_EQUAL_TO_OR_SPECIALIZATION_THEREOF(string user_id_name) =>
            Filled("CE0378", "CE0378__RETURN_TYPE_OF_SECURITY_HEADER_MICROFLOW_MUST_BE_EQUAL_TO_OR_SPECIALIZATION_THEREOF", "Return type of security header microflow must be equal to or specialization thereof: {USER_ID_NAME}.", new Dictionary<string, string> { { "USER_ID_NAME", user_id_name } });

        /// <summary>
        /// The order is association, then identifier. Example: ("Sales.Order_Customer",
        /// "Sales.Customer").
        /// </summary>
        public static ProblemDescription CE0379__ASSOCIATION_ORIGINALLY_CONNECTED_PLEASE_RECONNECT_ASSOCIATION_WITH_THIS_ENTITY(string association_id, string identifier) =>
            Filled("CE0379", "CE0379__ASSOCIATION_ORIGINALLY_CONNECTED_PLEASE_RECONNECT_ASSOCIATION_WITH_THIS_ENTITY", "Association originally connected please reconnect association with this entity: {ASSOCIATION_ID}, {IDENTIFIER}.", new Dictionary<string, string> { { "ASSOCIATION_ID", association_id }, { "IDENTIFIER", identifier } });

        /// <summary>
        /// The order is operation name, then the joined type and name of the service.
        /// </summary>
        public static ProblemDescription CE0386__OPERATION_DOES_NOT_EXIST_IN(string operation_name, string type_and_name) =>
            Filled("CE0386", "CE0386__OPERATION_DOES_NOT_EXIST_IN", "Operation does not exist in: {OPERATION_NAME}, {TYPE_AND_NAME}.", new Dictionary<string, string> { { "OPERATION_NAME", operation_name }, { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// OPERATION_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE0387__OPERATION_HAS_ENCODED_BODY_PART_AND_VALIDATION_NOT_SUPPORTED(string operation_name) =>
            Filled("CE0387", "CE0387__OPERATION_HAS_ENCODED_BODY_PART_AND_VALIDATION_NOT_SUPPORTED", "Operation has encoded body part and validation not supported: {OPERATION_NAME}.", new Dictionary<string, string> { { "OPERATION_NAME", operation_name } });

        /// <summary>
        /// CE0389 and CE0392 both take TYPE_AND_NAME but report output and parameter mapping under
        /// separate codes.
        /// </summary>
        public static ProblemDescription CE0389__FOR_OUTPUT_SHOULD_MAP_RETURN_VALUE_OF_WEB_SERVICE_OPERATION(string type_and_name) =>
            Filled("CE0389", "CE0389__FOR_OUTPUT_SHOULD_MAP_RETURN_VALUE_OF_WEB_SERVICE_OPERATION", "For output should map return value of web service operation: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// TYPE_AND_NAME is the parameter that should be mapped.
        /// </summary>
        public static ProblemDescription CE0392__SHOULD_MAP_PARAMETER_OF_WEB_SERVICE(string type_and_name) =>
            Filled("CE0392", "CE0392__SHOULD_MAP_PARAMETER_OF_WEB_SERVICE", "Should map parameter of web service: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// The order is the expected parameter types as one string, then the actual type.
        /// </summary>
        public static ProblemDescription CE0394__PARAMETER_OF_EXPORT_MAPPING_SHOULD_BE_OF_TYPE_BUT_OF_TYPE(string parameter_data_types, string data_type) =>
            Filled("CE0394", "CE0394__PARAMETER_OF_EXPORT_MAPPING_SHOULD_BE_OF_TYPE_BUT_OF_TYPE", "Parameter of export mapping should be of type but of type: {PARAMETER_DATA_TYPES}, {DATA_TYPE}.", new Dictionary<string, string> { { "PARAMETER_DATA_TYPES", parameter_data_types }, { "DATA_TYPE", data_type } });

        /// <summary>
        /// LOCATION holds the caller's text for the required item.
        /// </summary>
        public static ProblemDescription CE0396__CANNOT_BE_UNCHECKED_BECAUSE_IT_REQUIRED(string location) =>
            Filled("CE0396", "CE0396__CANNOT_BE_UNCHECKED_BECAUSE_IT_REQUIRED", "Cannot be unchecked because it required: {LOCATION}.", new Dictionary<string, string> { { "LOCATION", location } });

        /// <summary>
        /// TYPE_AND_NAME is the calculated item used for sorting.
        /// </summary>
        public static ProblemDescription CE0405__SORTING_ON_CALCULATED_NOT_SUPPORTED(string type_and_name) =>
            Filled("CE0405", "CE0405__SORTING_ON_CALCULATED_NOT_SUPPORTED", "Sorting on calculated not supported: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// KEY is the duplicated widget name.
        /// </summary>
        public static ProblemDescription CE0406__DUPLICATE_WIDGET_NAME(string key) =>
            Filled("CE0406", "CE0406__DUPLICATE_WIDGET_NAME", "Duplicate widget name: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// The order is variable name, then type. Example: ("File", "Sales.Invoice").
        /// </summary>
        public static ProblemDescription CE0412__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_FILEDOCUMENT_OR_SUB_ENTITY_THEREOF(string file_variable_name, string data_type) =>
            Filled("CE0412", "CE0412__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_FILEDOCUMENT_OR_SUB_ENTITY_THEREOF", "Variable of type but should be of type filedocument or sub entity thereof: {FILE_VARIABLE_NAME}, {DATA_TYPE}.", new Dictionary<string, string> { { "FILE_VARIABLE_NAME", file_variable_name }, { "DATA_TYPE", data_type } });

        /// <summary>
        /// This has the same shape as CE0412 with LANGUAGE_VARIABLE_NAME as the first key.
        /// </summary>
        public static ProblemDescription CE0414__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_LANGUAGE_OR_SUB_ENTITY_THEREOF(string language_variable_name, string data_type) =>
            Filled("CE0414", "CE0414__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_LANGUAGE_OR_SUB_ENTITY_THEREOF", "Variable of type but should be of type language or sub entity thereof: {LANGUAGE_VARIABLE_NAME}, {DATA_TYPE}.", new Dictionary<string, string> { { "LANGUAGE_VARIABLE_NAME", language_variable_name }, { "DATA_TYPE", data_type } });

        /// <summary>
        /// The parameter is called unknown, so the key is UNKNOWN; it comes first, before
        /// RETURN_TYPE.
        /// </summary>
        public static ProblemDescription CE0418__RETURN_TYPE_OF_DATA_SOURCE_MICROFLOW_SHOULD_BE_LIST_OF_BUT(string unknown, string return_type) =>
            Filled("CE0418", "CE0418__RETURN_TYPE_OF_DATA_SOURCE_MICROFLOW_SHOULD_BE_LIST_OF_BUT", "Return type of data source microflow should be list of but: {UNKNOWN}, {RETURN_TYPE}.", new Dictionary<string, string> { { "UNKNOWN", unknown }, { "RETURN_TYPE", return_type } });

        /// <summary>
        /// IDENTIFIER is the expected single parameter type.
        /// </summary>
        public static ProblemDescription CE0419__DATA_SOURCE_MICROFLOW_SHOULD_HAVE_SINGLE_PARAMETER_OF_TYPE(string identifier) =>
            Filled("CE0419", "CE0419__DATA_SOURCE_MICROFLOW_SHOULD_HAVE_SINGLE_PARAMETER_OF_TYPE", "Data source microflow should have single parameter of type: {IDENTIFIER}.", new Dictionary<string, string> { { "IDENTIFIER", identifier } });

        /// <summary>
        /// The order is RESOLVE, then RETURN_TYPE, matching CE0418's shape under a different key.
        /// </summary>
        public static ProblemDescription CE0423__RETURN_TYPE_OF_DATA_SOURCE_MICROFLOW_SHOULD_BE_BUT(string resolve, string return_type) =>
            Filled("CE0423", "CE0423__RETURN_TYPE_OF_DATA_SOURCE_MICROFLOW_SHOULD_BE_BUT", "Return type of data source microflow should be but: {RESOLVE}, {RETURN_TYPE}.", new Dictionary<string, string> { { "RESOLVE", resolve }, { "RETURN_TYPE", return_type } });

        /// <summary>
        /// TYPE is the widget kind not allowed in a template grid.
        /// </summary>
        public static ProblemDescription CE0432__NOT_ALLOWED_IN_TEMPLATE_GRID(string type) =>
            Filled("CE0432", "CE0432__NOT_ALLOWED_IN_TEMPLATE_GRID", "Not allowed in template grid: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// The order is FILE_DOCUMENT_ID, then DATA_TYPE.
        /// </summary>
        public static ProblemDescription CE0480__VARIABLE_TYPE_SHOULD_BE_FILE_DOCUMENT_OR_A_SPECIALIZATION_OR_AN_EXTERNAL_FILE_ENTITY_BUT_GOT_SOMETHING_ELSE(string file_document_id, string data_type) =>
            Filled("CE0480", "CE0480__VARIABLE_TYPE_SHOULD_BE_FILE_DOCUMENT_OR_A_SPECIALIZATION_OR_AN_EXTERNAL_FILE_ENTITY_BUT_GOT_SOMETHING_ELSE", "Variable type should be file document or a specialization or an external file entity but got something else: {FILE_DOCUMENT_ID}, {DATA_TYPE}.", new Dictionary<string, string> { { "FILE_DOCUMENT_ID", file_document_id }, { "DATA_TYPE", data_type } });

        /// <summary>
        /// DUPLICATENAME is written as one word, so the key has no underscore.
        /// </summary>
        public static ProblemDescription CE0495__DUPLICATE_NAME(string duplicatename) =>
            Filled("CE0495", "CE0495__DUPLICATE_NAME", "Duplicate name: {DUPLICATENAME}.", new Dictionary<string, string> { { "DUPLICATENAME", duplicatename } });

        /// <summary>
        /// VALUE and VALUE_2 carry the two entities in parameter order. Example: ("Sales.Order",
        /// "System.FileDocument").
        /// </summary>
        public static ProblemDescription CE0499__ENTITY_NOT_SPECIALIZATION_OF_ENTITY(string value, string value_2) =>
            Filled("CE0499", "CE0499__ENTITY_NOT_SPECIALIZATION_OF_ENTITY", "Entity not specialization of entity: {VALUE}, {VALUE_2}.", new Dictionary<string, string> { { "VALUE", value }, { "VALUE_2", value_2 } });

        /// <summary>
        /// ATTR_NAME is the non-sortable attribute.
        /// </summary>
        public static ProblemDescription CE0500__SORTING_ON_NON_SORTABLE_NOT_SUPPORTED(string attr_name) =>
            Filled("CE0500", "CE0500__SORTING_ON_NON_SORTABLE_NOT_SUPPORTED", "Sorting on non sortable not supported: {ATTR_NAME}.", new Dictionary<string, string> { { "ATTR_NAME", attr_name } });

        /// <summary>
        /// GET_ENTITY is the entity name produced by the caller.
        /// </summary>
        public static ProblemDescription CE0506__XPATH_DATA_SOURCE_CANNOT_BE_BASED_ON_ENTITY_BECAUSE_IT_NOT_PERSISTABLE(string get_entity) =>
            Filled("CE0506", "CE0506__XPATH_DATA_SOURCE_CANNOT_BE_BASED_ON_ENTITY_BECAUSE_IT_NOT_PERSISTABLE", "Xpath data source cannot be based on entity because it not persistable: {GET_ENTITY}.", new Dictionary<string, string> { { "GET_ENTITY", get_entity } });

        /// <summary>
        /// TYPE_AND_NAME identifies what has more than one create button.
        /// </summary>
        public static ProblemDescription CE0519__MORE_THAN_ONE_CREATE_BUTTON_FOR(string type_and_name) =>
            Filled("CE0519", "CE0519__MORE_THAN_ONE_CREATE_BUTTON_FOR", "More than one create button for: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// CE0551 to CE0554 share one shape, a flow name and a single key, and differ in microflow
        /// versus nanoflow and list versus object.
        /// </summary>
        public static ProblemDescription CE0551__MICROFLOW_DOES_NOT_RETURN_LIST(string microflow_name) =>
            Filled("CE0551", "CE0551__MICROFLOW_DOES_NOT_RETURN_LIST", "Microflow does not return list: {MICROFLOW_NAME}.", new Dictionary<string, string> { { "MICROFLOW_NAME", microflow_name } });

        /// <summary>
        /// MICROFLOW_NAME is the same key as in CE0551. Only the code, the key and the template
        /// differ.
        /// </summary>
        public static ProblemDescription CE0552__MICROFLOW_DOES_NOT_RETURN_OBJECT(string microflow_name) =>
            Filled("CE0552", "CE0552__MICROFLOW_DOES_NOT_RETURN_OBJECT", "Microflow does not return object: {MICROFLOW_NAME}.", new Dictionary<string, string> { { "MICROFLOW_NAME", microflow_name } });

        /// <summary>
        /// NANOFLOW_NAME replaces MICROFLOW_NAME here, so translations cannot be copied between the
        /// two without renaming the placeholder.
        /// </summary>
        public static ProblemDescription CE0553__NANOFLOW_DOES_NOT_RETURN_LIST(string nanoflow_name) =>
            Filled("CE0553", "CE0553__NANOFLOW_DOES_NOT_RETURN_LIST", "Nanoflow does not return list: {NANOFLOW_NAME}.", new Dictionary<string, string> { { "NANOFLOW_NAME", nanoflow_name } });

        /// <summary>
        /// This has the same key as CE0553, with "object" instead of "list" in the template.
        /// </summary>
        public static ProblemDescription CE0554__NANOFLOW_DOES_NOT_RETURN_OBJECT(string nanoflow_name) =>
            Filled("CE0554", "CE0554__NANOFLOW_DOES_NOT_RETURN_OBJECT", "Nanoflow does not return object: {NANOFLOW_NAME}.", new Dictionary<string, string> { { "NANOFLOW_NAME", nanoflow_name } });

        /// <summary>
        /// The order is description, then type and name. Example: ("Commit object", "nanoflow
        /// 'Load'").
        /// </summary>
        public static ProblemDescription CE0555__USING_NANOFLOW_CONTAINING_ACTION_ACTIVITY_WITH_SIDE_EFFECT_AS_DATA_SOURCE(string description, string type_and_name) =>
            Filled("CE0555", "CE0555__USING_NANOFLOW_CONTAINING_ACTION_ACTIVITY_WITH_SIDE_EFFECT_AS_DATA_SOURCE", "Using nanoflow containing action activity with side effect as data source: {DESCRIPTION}, {TYPE_AND_NAME}.", new Dictionary<string, string> { { "DESCRIPTION", description }, { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// The order is page, then expected parameter. Example: ("Order_Edit", "Sales.Order").
        /// </summary>
        public static ProblemDescription CE0569__SELECTED_PAGE_EXPECTS_OBJECT_OF_TYPE__PAGE_SETTINGS(string page_name, string expected_page_parameter) =>
            Filled("CE0569", "CE0569__SELECTED_PAGE_EXPECTS_OBJECT_OF_TYPE__PAGE_SETTINGS", "Selected page expects object of type page settings: {PAGE_NAME}, {EXPECTED_PAGE_PARAMETER}.", new Dictionary<string, string> { { "PAGE_NAME", page_name }, { "EXPECTED_PAGE_PARAMETER", expected_page_parameter } });

        /// <summary>
        /// Four values, URL, T1, URL_2, T2, in pairs of URL and owner; _2 avoids a duplicate URL
        /// key.
        /// </summary>
        public static ProblemDescription CE0570__URL_NOT_UNIQUE(string url, string t1, string url_2, string t2) =>
            Filled("CE0570", "CE0570__URL_NOT_UNIQUE", "Url not unique: {URL}, {T1}, {URL_2}, {T2}.", new Dictionary<string, string> { { "URL", url }, { "T1", t1 }, { "URL_2", url_2 }, { "T2", t2 } });

        /// <summary>
        /// The order is callee description, then description.
        /// </summary>
        public static ProblemDescription CE0571__SELECT_A_NANO_OR_MICROFLOW(string callee_description, string description) =>
            Filled("CE0571", "CE0571__SELECT_A_NANO_OR_MICROFLOW", "Select a nano or microflow: {CALLEE_DESCRIPTION}, {DESCRIPTION}.", new Dictionary<string, string> { { "CALLEE_DESCRIPTION", callee_description }, { "DESCRIPTION", description } });

        /// <summary>
        /// DATA_SET_COLUMN is the missing column name.
        /// </summary>
        public static ProblemDescription CE0586__DATA_SET_COLUMN_NOT_AVAILABLE_IN_DATA_SET(string data_set_column) =>
            Filled("CE0586", "CE0586__DATA_SET_COLUMN_NOT_AVAILABLE_IN_DATA_SET", "Data set column not available in data set: {DATA_SET_COLUMN}.", new Dictionary<string, string> { { "DATA_SET_COLUMN", data_set_column } });

        /// <summary>
        /// ITEM is the column used more than once.
        /// </summary>
        public static ProblemDescription CE0604__ZOOM_MAPPING_USES_COLUMN_MORE_THAN_ONCE(string item) =>
            Filled("CE0604", "CE0604__ZOOM_MAPPING_USES_COLUMN_MORE_THAN_ONCE", "Zoom mapping uses column more than once: {ITEM}.", new Dictionary<string, string> { { "ITEM", item } });

        /// <summary>
        /// The allowed widget types arrive pre-joined under COMMA_SEP_ALLOWED_WIDGET_TYPES.
        /// </summary>
        public static ProblemDescription CE0620__SELECT_PAGE_SHOULD_CONTAIN_EXACTLY_ONE(string comma_sep_allowed_widget_types) =>
            Filled("CE0620", "CE0620__SELECT_PAGE_SHOULD_CONTAIN_EXACTLY_ONE", "Select page should contain exactly one: {COMMA_SEP_ALLOWED_WIDGET_TYPES}.", new Dictionary<string, string> { { "COMMA_SEP_ALLOWED_WIDGET_TYPES", comma_sep_allowed_widget_types } });

        /// <summary>
        /// GET_CAPTION is the error handling type caption the caller produced.
        /// </summary>
        public static ProblemDescription CE0644__WRONG_ERROR_HANDLING_TYPE_INSIDE_LOOPED_ACTIVITY(string get_caption) =>
            Filled("CE0644", "CE0644__WRONG_ERROR_HANDLING_TYPE_INSIDE_LOOPED_ACTIVITY", "Wrong error handling type inside looped activity: {GET_CAPTION}.", new Dictionary<string, string> { { "GET_CAPTION", get_caption } });

        /// <summary>
        /// IDENTIFIER_FULL_NAME and IDENTIFIER_FULL_NAME_2 follow the parameter order.
        /// </summary>
        public static ProblemDescription CE0698__BINARY_VALUES_ARE_NOT_SUPPORTED_IN_NANOFLOWS(string identifier_full_name, string identifier_full_name_2) =>
            Filled("CE0698", "CE0698__BINARY_VALUES_ARE_NOT_SUPPORTED_IN_NANOFLOWS", "Binary values are not supported in nanoflows: {IDENTIFIER_FULL_NAME}, {IDENTIFIER_FULL_NAME_2}.", new Dictionary<string, string> { { "IDENTIFIER_FULL_NAME", identifier_full_name }, { "IDENTIFIER_FULL_NAME_2", identifier_full_name_2 } });

        /// <summary>
        /// CE0712 to CE0720 all carry LANGUAGE_SUFFIX, so each placeholder error can name the
        /// language it came from.
        /// </summary>
        public static ProblemDescription CE0712__BRACE_SHOULD_BE_FOLLOWED_BY_NUMBER_OF_DIGITS_OR_ANOTHER_BRACE(string language_suffix) =>
            Filled("CE0712", "CE0712__BRACE_SHOULD_BE_FOLLOWED_BY_NUMBER_OF_DIGITS_OR_ANOTHER_BRACE", "Brace should be followed by number of digits or another brace: {LANGUAGE_SUFFIX}.", new Dictionary<string, string> { { "LANGUAGE_SUFFIX", language_suffix } });

        /// <summary>
        /// LANGUAGE_SUFFIX is the only value.
        /// </summary>
        public static ProblemDescription CE0713__MISSING_CLOSE_BRACE_AT_END_OF_STRING(string language_suffix) =>
            Filled("CE0713", "CE0713__MISSING_CLOSE_BRACE_AT_END_OF_STRING", "Missing close brace at end of string: {LANGUAGE_SUFFIX}.", new Dictionary<string, string> { { "LANGUAGE_SUFFIX", language_suffix } });

        /// <summary>
        /// This has the same key as CE0713, with a different template.
        /// </summary>
        public static ProblemDescription CE0714__PLACEHOLDER_SHOULD_END_IN_CLOSING_BRACE(string language_suffix) =>
            Filled("CE0714", "CE0714__PLACEHOLDER_SHOULD_END_IN_CLOSING_BRACE", "Placeholder should end in closing brace: {LANGUAGE_SUFFIX}.", new Dictionary<string, string> { { "LANGUAGE_SUFFIX", language_suffix } });

        /// <summary>
        /// LANGUAGE_SUFFIX is passed unchanged. The rule that indices start at one is in the
        /// template.
        /// </summary>
        public static ProblemDescription CE0716__PLACE_HOLDER_INDICES_START_AT_ONE_(string language_suffix) =>
            Filled("CE0716", "CE0716__PLACE_HOLDER_INDICES_START_AT_ONE_", "Place holder indices start at one: {LANGUAGE_SUFFIX}.", new Dictionary<string, string> { { "LANGUAGE_SUFFIX", language_suffix } });

        /// <summary>
        /// The index reaches this method as text. Example: an index of 12 is passed as "12" under
        /// INDEX_STRING, with the language suffix second.
        /// </summary>
        public static ProblemDescription CE0717__PLACEHOLDER_INDEX_TOO_BIG(string index_string, string language_suffix) =>
            Filled("CE0717", "CE0717__PLACEHOLDER_INDEX_TOO_BIG", "Placeholder index too big: {INDEX_STRING}, {LANGUAGE_SUFFIX}.", new Dictionary<string, string> { { "INDEX_STRING", index_string }, { "LANGUAGE_SUFFIX", language_suffix } });

        /// <summary>
        /// Numbers arrive as strings. Example: ("3", "2", "nl_NL") maps MAX_INDEX to "3",
        /// PARAMETER_COUNT to "2" and LANGUAGE_SUFFIX to "nl_NL".
        /// </summary>
        public static ProblemDescription CE0720__PLACEHOLDER_INDEX_GREATER_THAN(string max_index, string parameter_count, string language_suffix) =>
            Filled("CE0720", "CE0720__PLACEHOLDER_INDEX_GREATER_THAN", "Placeholder index greater than: {MAX_INDEX}, {PARAMETER_COUNT}, {LANGUAGE_SUFFIX}.", new Dictionary<string, string> { { "MAX_INDEX", max_index }, { "PARAMETER_COUNT", parameter_count }, { "LANGUAGE_SUFFIX", language_suffix } });

        /// <summary>
        /// CONDITION_TYPE is the type the value must have.
        /// </summary>
        public static ProblemDescription CE0773__VALUE_MUST_BE_OF_TYPE(string condition_type) =>
            Filled("CE0773", "CE0773__VALUE_MUST_BE_OF_TYPE", "Value must be of type: {CONDITION_TYPE}.", new Dictionary<string, string> { { "CONDITION_TYPE", condition_type } });

        /// <summary>
        /// ENTITY_ID is the value that is not an entity.
        /// </summary>
        public static ProblemDescription CE0774__VALUE_IS_NOT_ENTITY(string entity_id) =>
            Filled("CE0774", "CE0774__VALUE_IS_NOT_ENTITY", "Value is not entity: {ENTITY_ID}.", new Dictionary<string, string> { { "ENTITY_ID", entity_id } });

        /// <summary>
        /// CE0812 to CE0815 share TARGET_WIDGET_NAME, MODULE_NAME and VERSION in different
        /// combinations, each under its own code.
        /// </summary>
        public static ProblemDescription CE0812__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_NOT_FOUND_DOWNLOAD_MODULE(string module_name) =>
            Filled("CE0812", "CE0812__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_NOT_FOUND_DOWNLOAD_MODULE", "Content generation widget not supported and target widget not found download module: {MODULE_NAME}.", new Dictionary<string, string> { { "MODULE_NAME", module_name } });

        /// <summary>
        /// TARGET_WIDGET_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE0813__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_NOT_FOUND(string target_widget_name) =>
            Filled("CE0813", "CE0813__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_NOT_FOUND", "Content generation widget not supported and target widget not found: {TARGET_WIDGET_NAME}.", new Dictionary<string, string> { { "TARGET_WIDGET_NAME", target_widget_name } });

        /// <summary>
        /// The order is version, widget, module. Example: ("2.1.0", "Chart", "Charts").
        /// </summary>
        public static ProblemDescription CE0814__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_IS_NOT_UP_TO_DATE_DONWLOAD_MODULE(string version, string target_widget_name, string module_name) =>
            Filled("CE0814", "CE0814__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_IS_NOT_UP_TO_DATE_DONWLOAD_MODULE", "Content generation widget not supported and target widget is not up to date donwload module: {VERSION}, {TARGET_WIDGET_NAME}, {MODULE_NAME}.", new Dictionary<string, string> { { "VERSION", version }, { "TARGET_WIDGET_NAME", target_widget_name }, { "MODULE_NAME", module_name } });

        /// <summary>
        /// This is CE0814's shape without MODULE_NAME.
        /// </summary>
        public static ProblemDescription CE0815__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_IS_NOT_UP_TO_DATE(string version, string target_widget_name) =>
            Filled("CE0815", "CE0815__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_IS_NOT_UP_TO_DATE", "Content generation widget not supported and target widget is not up to date: {VERSION}, {TARGET_WIDGET_NAME}.", new Dictionary<string, string> { { "VERSION", version }, { "TARGET_WIDGET_NAME", target_widget_name } });

        /// <summary>
        /// ERROR_MESSAGE is inserted whole after the fixed prefix.
        /// </summary>
        public static ProblemDescription CE0831__ENTITY_PATH_ERROR(string error_message) =>
            Filled("CE0831", "CE0831__ENTITY_PATH_ERROR", "Entity path error: {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// The order is actual type, then VALUE.
        /// </summary>
        public static ProblemDescription CE0837__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OF_TYPE_EXPECTEDTYPE(string actual_type, string value) =>
            Filled("CE0837", "CE0837__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OF_TYPE_EXPECTEDTYPE", "Microflow expression of type actualtype but should be of type expectedtype: {ACTUAL_TYPE}, {VALUE}.", new Dictionary<string, string> { { "ACTUAL_TYPE", actual_type }, { "VALUE", value } });

        /// <summary>
        /// ACTUAL_TYPE is the only value. The expected "object" is in the template.
        /// </summary>
        public static ProblemDescription CE0838__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OBJECT(string actual_type) =>
            Filled("CE0838", "CE0838__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OBJECT", "Microflow expression of type actualtype but should be object: {ACTUAL_TYPE}.", new Dictionary<string, string> { { "ACTUAL_TYPE", actual_type } });

        /// <summary>
        /// CONSUMED_SERVICE names the service that already holds the entity.
        /// </summary>
        public static ProblemDescription CE0843__THIS_ENTITY_ALREADY_IN_YOUR_PROJECT_IN_SERVICE_CONSUMEDSERVICE(string consumed_service) =>
            Filled("CE0843", "CE0843__THIS_ENTITY_ALREADY_IN_YOUR_PROJECT_IN_SERVICE_CONSUMEDSERVICE", "This entity already in your project in service consumedservice: {CONSUMED_SERVICE}.", new Dictionary<string, string> { { "CONSUMED_SERVICE", consumed_service } });

        /// <summary>
        /// The order is actual type, then expected type. Example: ("String", "Integer/Long").
        /// </summary>
        public static ProblemDescription CE0844__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OF_TYPE_TYPES(string actual_type, string expected_type) =>
            Filled("CE0844", "CE0844__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OF_TYPE_TYPES", "Microflow expression of type actualtype but should be of type types: {ACTUAL_TYPE}, {EXPECTED_TYPE}.", new Dictionary<string, string> { { "ACTUAL_TYPE", actual_type }, { "EXPECTED_TYPE", expected_type } });

        /// <summary>
        /// NAME is the parameter lacking a type.
        /// </summary>
        public static ProblemDescription CE0845__PLEASE_ENTER_TYPE_FOR_PARAMETER_NAME(string name) =>
            Filled("CE0845", "CE0845__PLEASE_ENTER_TYPE_FOR_PARAMETER_NAME", "Please enter type for parameter name: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// The order is name, then type.
        /// </summary>
        public static ProblemDescription CE0846__PARAMETER_NAME_HAS_TYPE_DATATYPE_WHICH_NOT_SUPPORTED(string name, string data_type) =>
            Filled("CE0846", "CE0846__PARAMETER_NAME_HAS_TYPE_DATATYPE_WHICH_NOT_SUPPORTED", "Parameter name has type datatype which not supported: {NAME}, {DATA_TYPE}.", new Dictionary<string, string> { { "NAME", name }, { "DATA_TYPE", data_type } });

        /// <summary>
        /// The order is name, data type, parameter type, which differs from the key's word order,
        /// where PARAMETERTYPE comes first.
        /// </summary>
        public static ProblemDescription CE0847__PARAMETERTYPE_PARAMETER_NAME_HAS_TYPE_DATATYPE(string name, string data_type, string parameter_type) =>
            Filled("CE0847", "CE0847__PARAMETERTYPE_PARAMETER_NAME_HAS_TYPE_DATATYPE", "Parametertype parameter name has type datatype: {NAME}, {DATA_TYPE}, {PARAMETER_TYPE}.", new Dictionary<string, string> { { "NAME", name }, { "DATA_TYPE", data_type }, { "PARAMETER_TYPE", parameter_type } });

        /// <summary>
        /// TYPE_AND_NAME identifies the unknown element.
        /// </summary>
        public static ProblemDescription CE0850__UNKNOWN_DESCRIPTION(string type_and_name) =>
            Filled("CE0850", "CE0850__UNKNOWN_DESCRIPTION", "Unknown description: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// The order is element, then error message.
        /// </summary>
        public static ProblemDescription CE0852__DESCRIPTION_CANNOT_BE_CHANGED(string type_and_name, string error_message) =>
            Filled("CE0852", "CE0852__DESCRIPTION_CANNOT_BE_CHANGED", "Description cannot be changed: {TYPE_AND_NAME}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// TYPE_AND_NAME and TYPE_AND_NAME_2 are the unreachable element and its origin, in
        /// parameter order.
        /// </summary>
        public static ProblemDescription CE0854__DESCRIPTION_NOT_REACHABLE_FROM_DESCRIPTION(string type_and_name, string type_and_name_2) =>
            Filled("CE0854", "CE0854__DESCRIPTION_NOT_REACHABLE_FROM_DESCRIPTION", "Description not reachable from description: {TYPE_AND_NAME}, {TYPE_AND_NAME_2}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name }, { "TYPE_AND_NAME_2", type_and_name_2 } });

        /// <summary>
        /// The order is ROLLBACK_VARIABLE_NAME, then DATA_TYPE.
        /// </summary>
        public static ProblemDescription CE0856__VARIABLE_ROLLBACKVARIABLENAME_OF_TYPE_ROLLBACKVARIABLEDATATYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT(string rollback_variable_name, string data_type) =>
            Filled("CE0856", "CE0856__VARIABLE_ROLLBACKVARIABLENAME_OF_TYPE_ROLLBACKVARIABLEDATATYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT", "Variable rollbackvariablename of type rollbackvariabledatatype but should be of type object: {ROLLBACK_VARIABLE_NAME}, {DATA_TYPE}.", new Dictionary<string, string> { { "ROLLBACK_VARIABLE_NAME", rollback_variable_name }, { "DATA_TYPE", data_type } });

        /// <summary>
        /// This adds ERROR_MESSAGE after the two values of CE0856.
        /// </summary>
        public static ProblemDescription CE0857__VARIABLE_ROLLBACKVARIABLENAME_OF_TYPE_ROLLBACKVARIABLEDATATYPE_WHICH_CANNOT_BE_ROLLED_BACKCANROLLBACKERRORMESSAGE(string rollback_variable_name, string data_type, string error_message) =>
            Filled("CE0857", "CE0857__VARIABLE_ROLLBACKVARIABLENAME_OF_TYPE_ROLLBACKVARIABLEDATATYPE_WHICH_CANNOT_BE_ROLLED_BACKCANROLLBACKERRORMESSAGE", "Variable rollbackvariablename of type rollbackvariabledatatype which cannot be rolled backcanrollbackerrormessage: {ROLLBACK_VARIABLE_NAME}, {DATA_TYPE}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ROLLBACK_VARIABLE_NAME", rollback_variable_name }, { "DATA_TYPE", data_type }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// TYPE_AND_NAME identifies the unknown association.
        /// </summary>
        public static ProblemDescription CE1050__UNKNOWN_ASSOCIATION(string type_and_name) =>
            Filled("CE1050", "CE1050__UNKNOWN_ASSOCIATION", "Unknown association: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// The order is association, then error message.
        /// </summary>
        public static ProblemDescription CE1060__ASSOCIATION_CANNOT_BE_CHANGED(string type_and_name, string error_message) =>
            Filled("CE1060", "CE1060__ASSOCIATION_CANNOT_BE_CHANGED", "Association cannot be changed: {TYPE_AND_NAME}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// LENGTH reaches this method as text. Example: a length of 20 is passed as "20".
        /// </summary>
        public static ProblemDescription CE1119__GUID_ALWAYS_STRING_CHARACTERS_THIS_ATTRIBUTE_CHARACTERS_LONG(string length) =>
            Filled("CE1119", "CE1119__GUID_ALWAYS_STRING_CHARACTERS_THIS_ATTRIBUTE_CHARACTERS_LONG", "Guid always string characters this attribute characters long: {LENGTH}.", new Dictionary<string, string> { { "LENGTH", length } });

        /// <summary>
        /// LOCAL_VARIABLE_ID_NAME is the missing variable.
        /// </summary>
        public static ProblemDescription CE1151__MISSING_LOCALVARIABLE(string local_variable_id_name) =>
            Filled("CE1151", "CE1151__MISSING_LOCALVARIABLE", "Missing localvariable: {LOCAL_VARIABLE_ID_NAME}.", new Dictionary<string, string> { { "LOCAL_VARIABLE_ID_NAME", local_variable_id_name } });

        /// <summary>
        /// CE1152 and CE1153 differ only in page versus snippet, each with its own key.
        /// </summary>
        public static ProblemDescription CE1152__MISSING_PAGE_PARAMETER(string source_page_parameter_id_name) =>
            Filled("CE1152", "CE1152__MISSING_PAGE_PARAMETER", "Missing page parameter: {SOURCE_PAGE_PARAMETER_ID_NAME}.", new Dictionary<string, string> { { "SOURCE_PAGE_PARAMETER_ID_NAME", source_page_parameter_id_name } });

        /// <summary>
        /// SOURCE_SNIPPET_PARAMETER_ID_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE1153__MISSING_SNIPPET_PARAMETER(string source_snippet_parameter_id_name) =>
            Filled("CE1153", "CE1153__MISSING_SNIPPET_PARAMETER", "Missing snippet parameter: {SOURCE_SNIPPET_PARAMETER_ID_NAME}.", new Dictionary<string, string> { { "SOURCE_SNIPPET_PARAMETER_ID_NAME", source_snippet_parameter_id_name } });

        /// <summary>
        /// TYPE names the feature that is not allowed on such pages.
        /// </summary>
        public static ProblemDescription CE1347__CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE(string type) =>
            Filled("CE1347", "CE1347__CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE", "Cannot used pages that accessible through offlinebased navigation profile: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// Five strings in order origin description, destination description, origin type, caption,
        /// destination type. The two type values are separated by the caption, so keep the order
        /// when calling.
        /// </summary>
        public static ProblemDescription CE1406__NOT_ALLOWED_BECAUSE_ONLY_PROTECTED_MODULES_ALLOWED_REFERENCE_ELEMENTS(string origin_description, string destination_description, string origin_description_type, string get_caption, string destination_description_type) =>
            Filled("CE1406", "CE1406__NOT_ALLOWED_BECAUSE_ONLY_PROTECTED_MODULES_ALLOWED_REFERENCE_ELEMENTS", "Not allowed because only protected modules allowed reference elements: {ORIGIN_DESCRIPTION}, {DESTINATION_DESCRIPTION}, {ORIGIN_DESCRIPTION_TYPE}, {GET_CAPTION}, {DESTINATION_DESCRIPTION_TYPE}.", new Dictionary<string, string> { { "ORIGIN_DESCRIPTION", origin_description }, { "DESTINATION_DESCRIPTION", destination_description }, { "ORIGIN_DESCRIPTION_TYPE", origin_description_type }, { "GET_CAPTION", get_caption }, { "DESTINATION_DESCRIPTION_TYPE", destination_description_type } });

        /// <summary>
        /// PREFIX is the forbidden prefix that was found.
        /// </summary>
        public static ProblemDescription CE1527__LOCATION_SHOULD_NOT_START_WITH_PREFIX(string prefix) =>
            Filled("CE1527", "CE1527__LOCATION_SHOULD_NOT_START_WITH_PREFIX", "Location should not start with prefix: {PREFIX}.", new Dictionary<string, string> { { "PREFIX", prefix } });

        /// <summary>
        /// COMMAS_AND is a list the caller has already joined.
        /// </summary>
        public static ProblemDescription CE1540__ONLY_FOLLOWING_SYSTEM_ENTITIES_SPECIALIZED(string commas_and) =>
            Filled("CE1540", "CE1540__ONLY_FOLLOWING_SYSTEM_ENTITIES_SPECIALIZED", "Only following system entities specialized: {COMMAS_AND}.", new Dictionary<string, string> { { "COMMAS_AND", commas_and } });

        /// <summary>
        /// The order is page name, then type.
        /// </summary>
        public static ProblemDescription CE1568__SELECTED_PAGE_EXPECTS_OBJECT_TYPE_WHICH_NOT_AVAILABLE_HERE(string page_name, string type) =>
            Filled("CE1568", "CE1568__SELECTED_PAGE_EXPECTS_OBJECT_TYPE_WHICH_NOT_AVAILABLE_HERE", "Selected page expects object type which not available here: {PAGE_NAME}, {TYPE}.", new Dictionary<string, string> { { "PAGE_NAME", page_name }, { "TYPE", type } });

        /// <summary>
        /// P_NAME follows the upper-case rule for the parameter p_name.
        /// </summary>
        public static ProblemDescription CE1571__NO_ARGUMENT_HAS_BEEN_SELECTED_FOR_PARAMETER(string p_name) =>
            Filled("CE1571", "CE1571__NO_ARGUMENT_HAS_BEEN_SELECTED_FOR_PARAMETER", "No argument has been selected for parameter: {P_NAME}.", new Dictionary<string, string> { { "P_NAME", p_name } });

        /// <summary>
        /// Five values in order S, FIRST_LIST, CALLEE_DESCRIPTION, S2, NAME. S and S2 are separate
        /// keys, so both can be filled in.
        /// </summary>
        public static ProblemDescription CE1573__PARAMETER_SELECTED_MICROFLOW_EXPECTING_NO_ARGUMENTS_AVAILABLE(string s, string first_list, string callee_description, string s2, string name) =>
            Filled("CE1573", "CE1573__PARAMETER_SELECTED_MICROFLOW_EXPECTING_NO_ARGUMENTS_AVAILABLE", "Parameter selected microflow expecting no arguments available: {S}, {FIRST_LIST}, {CALLEE_DESCRIPTION}, {S2}, {NAME}.", new Dictionary<string, string> { { "S", s }, { "FIRST_LIST", first_list }, { "CALLEE_DESCRIPTION", callee_description }, { "S2", s2 }, { "NAME", name } });

        /// <summary>
        /// DATA_TYPE is the unsupported type.
        /// </summary>
        public static ProblemDescription CE1600__THE_VALUE_IS_OF_TYPE_WHICH_IS_NOT_SUPPORTED(string data_type) =>
            Filled("CE1600", "CE1600__THE_VALUE_IS_OF_TYPE_WHICH_IS_NOT_SUPPORTED", "The value is of type which is not supported: {DATA_TYPE}.", new Dictionary<string, string> { { "DATA_TYPE", data_type } });

        /// <summary>
        /// VALUE, VALUE_2, ERROR_MESSAGE follow the parameter order.
        /// </summary>
        public static ProblemDescription CE1613__SELECTED__USAGE_CHECK(string value, string value_2, string error_message) =>
            Filled("CE1613", "CE1613__SELECTED__USAGE_CHECK", "Selected usage check: {VALUE}, {VALUE_2}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "VALUE", value }, { "VALUE_2", value_2 }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// The order is specialization, then generalization.
        /// </summary>
        public static ProblemDescription CE1686__SPECIALIZATION_SHOULD_HAVE_OFFLINE_SYNCHRONIZATION_MODE_GENERALIZATION__OFFLINE_SYNCHRONIZATION_MODE(string specialization_full_name, string generalization_full_name) =>
            Filled("CE1686", "CE1686__SPECIALIZATION_SHOULD_HAVE_OFFLINE_SYNCHRONIZATION_MODE_GENERALIZATION__OFFLINE_SYNCHRONIZATION_MODE", "Specialization should have offline synchronization mode generalization offline synchronization mode: {SPECIALIZATION_FULL_NAME}, {GENERALIZATION_FULL_NAME}.", new Dictionary<string, string> { { "SPECIALIZATION_FULL_NAME", specialization_full_name }, { "GENERALIZATION_FULL_NAME", generalization_full_name } });

        /// <summary>
        /// ASSOCIATION_ID is the association that cannot be included.
        /// </summary>
        public static ProblemDescription CE1690__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ASSOCIATION_NOT_NAVIGABLE_FROM_CHILD_SIDE(string association_id) =>
            Filled("CE1690", "CE1690__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ASSOCIATION_NOT_NAVIGABLE_FROM_CHILD_SIDE", "Cannot include this association because association not navigable from child side: {ASSOCIATION_ID}.", new Dictionary<string, string> { { "ASSOCIATION_ID", association_id } });

        /// <summary>
        /// The order is module name, then the comma-separated details.
        /// </summary>
        public static ProblemDescription CE1707__INTERNAL_ERROR_IN_PROTECTED_MODULE(string implementation_module_name, string comma_separated) =>
            Filled("CE1707", "CE1707__INTERNAL_ERROR_IN_PROTECTED_MODULE", "Internal error in protected module: {IMPLEMENTATION_MODULE_NAME}, {COMMA_SEPARATED}.", new Dictionary<string, string> { { "IMPLEMENTATION_MODULE_NAME", implementation_module_name }, { "COMMA_SEPARATED", comma_separated } });

        /// <summary>
        /// The order is module menu name, then language code.
        /// </summary>
        public static ProblemDescription CE1708__TRANSLATION_ERROR_IN_PROTECTED_MODULE(string module_menu_name, string language_code) =>
            Filled("CE1708", "CE1708__TRANSLATION_ERROR_IN_PROTECTED_MODULE", "Translation error in protected module: {MODULE_MENU_NAME}, {LANGUAGE_CODE}.", new Dictionary<string, string> { { "MODULE_MENU_NAME", module_menu_name }, { "LANGUAGE_CODE", language_code } });

        /// <summary>
        /// TENSOR_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE1790__MLKIT_MAPPING_MISSING_VALUES_DYNAMIC_MULTITASK_MAPPING(string tensor_name) =>
            Filled("CE1790", "CE1790__MLKIT_MAPPING_MISSING_VALUES_DYNAMIC_MULTITASK_MAPPING", "Mlkit mapping missing values dynamic multitask mapping: {TENSOR_NAME}.", new Dictionary<string, string> { { "TENSOR_NAME", tensor_name } });

        /// <summary>
        /// ENTITY_FULL_NAME is the wrong context object type.
        /// </summary>
        public static ProblemDescription CE1827__WRONG_CONTEXT_OBJECT_TYPE(string entity_full_name) =>
            Filled("CE1827", "CE1827__WRONG_CONTEXT_OBJECT_TYPE", "Wrong context object type: {ENTITY_FULL_NAME}.", new Dictionary<string, string> { { "ENTITY_FULL_NAME", entity_full_name } });

        /// <summary>
        /// USER_TASK holds the user task text passed in.
        /// </summary>
        public static ProblemDescription CE1833__WRONG_USER_TASK_TYPE(string user_task) =>
            Filled("CE1833", "CE1833__WRONG_USER_TASK_TYPE", "Wrong user task type: {USER_TASK}.", new Dictionary<string, string> { { "USER_TASK", user_task } });

        /// <summary>
        /// TYPE_NAME identifies the page template.
        /// </summary>
        public static ProblemDescription CE1839__A_WORKFLOW_PAGE_TEMPLATE_REQUIRES_EXACTLY_TWO_NESTED_DATA_VIEWS(string type_name) =>
            Filled("CE1839", "CE1839__A_WORKFLOW_PAGE_TEMPLATE_REQUIRES_EXACTLY_TWO_NESTED_DATA_VIEWS", "A workflow page template requires exactly two nested data views: {TYPE_NAME}.", new Dictionary<string, string> { { "TYPE_NAME", type_name } });

        /// <summary>
        /// GET_PLACEHOLDER_CAPTION is the missing placeholder's caption.
        /// </summary>
        public static ProblemDescription CE1840__A_PLACEHOLDER_FOR_IS_MISSING_IN_THE_NESTED_DATA_VIEW(string get_placeholder_caption) =>
            Filled("CE1840", "CE1840__A_PLACEHOLDER_FOR_IS_MISSING_IN_THE_NESTED_DATA_VIEW", "A placeholder for is missing in the nested data view: {GET_PLACEHOLDER_CAPTION}.", new Dictionary<string, string> { { "GET_PLACEHOLDER_CAPTION", get_placeholder_caption } });

        /// <summary>
        /// The order is type, then user task.
        /// </summary>
        public static ProblemDescription CE1843__A_WORKFLOW_ACTION_MUST_BE_PLACED_IN_DATA_CONTAINER_CONNECTED_TO(string type, string workflow_user_task_full_name) =>
            Filled("CE1843", "CE1843__A_WORKFLOW_ACTION_MUST_BE_PLACED_IN_DATA_CONTAINER_CONNECTED_TO", "A workflow action must be placed in data container connected to: {TYPE}, {WORKFLOW_USER_TASK_FULL_NAME}.", new Dictionary<string, string> { { "TYPE", type }, { "WORKFLOW_USER_TASK_FULL_NAME", workflow_user_task_full_name } });

        /// <summary>
        /// The order is VALUE, then PATH_DESCRIPTION_VALUE.
        /// </summary>
        public static ProblemDescription CE1844__ACTIVITY_CANNOT_BE_PLACED_INSIDE(string value, string path_description_value) =>
            Filled("CE1844", "CE1844__ACTIVITY_CANNOT_BE_PLACED_INSIDE", "Activity cannot be placed inside: {VALUE}, {PATH_DESCRIPTION_VALUE}.", new Dictionary<string, string> { { "VALUE", value }, { "PATH_DESCRIPTION_VALUE", path_description_value } });

        /// <summary>
        /// WORKFLOW holds the workflow text passed in.
        /// </summary>
        public static ProblemDescription CE1847__WRONG_WORKFLOW_TYPE(string workflow) =>
            Filled("CE1847", "CE1847__WRONG_WORKFLOW_TYPE", "Wrong workflow type: {WORKFLOW}.", new Dictionary<string, string> { { "WORKFLOW", workflow } });

        /// <summary>
        /// WORKFLOW_JUMP_TO_DETAILS is the only value.
        /// </summary>
        public static ProblemDescription CE1861__WRONG_WORKFLOW_JUMP_TO_DETAILS_TYPE(string workflow_jump_to_details) =>
            Filled("CE1861", "CE1861__WRONG_WORKFLOW_JUMP_TO_DETAILS_TYPE", "Wrong workflow jump to details type: {WORKFLOW_JUMP_TO_DETAILS}.", new Dictionary<string, string> { { "WORKFLOW_JUMP_TO_DETAILS", workflow_jump_to_details } });

        /// <summary>
        /// OUTCOME_VALUE is the incompatible outcome.
        /// </summary>
        public static ProblemDescription CE1863__USER_TASK_PAGE_CONTAINS_INCOMPATIBLE_OUTCOMES(string outcome_value) =>
            Filled("CE1863", "CE1863__USER_TASK_PAGE_CONTAINS_INCOMPATIBLE_OUTCOMES", "User task page contains incompatible outcomes: {OUTCOME_VALUE}.", new Dictionary<string, string> { { "OUTCOME_VALUE", outcome_value } });

        /// <summary>
        /// VALUE is the duplicated outcome.
        /// </summary>
        public static ProblemDescription CE1864__USER_TASK_OUTCOME_CONTAINS_DUPLICATE_OUTCOMES(string value) =>
            Filled("CE1864", "CE1864__USER_TASK_OUTCOME_CONTAINS_DUPLICATE_OUTCOMES", "User task outcome contains duplicate outcomes: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// The order is path, then error message.
        /// </summary>
        public static ProblemDescription CE1893__PROTECTED_MODULE_COULD_NOT_BE_LOADED(string path, string error_message) =>
            Filled("CE1893", "CE1893__PROTECTED_MODULE_COULD_NOT_BE_LOADED", "Protected module could not be loaded: {PATH}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "PATH", path }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// ENTITY_ID_FULL_NAME is the entity that must be persistable.
        /// </summary>
        public static ProblemDescription CE2010__ENTITY_PROPERTY_MUST_BE_PERSISTABLE_ENTITY(string entity_id_full_name) =>
            Filled("CE2010", "CE2010__ENTITY_PROPERTY_MUST_BE_PERSISTABLE_ENTITY", "Entity property must be persistable entity: {ENTITY_ID_FULL_NAME}.", new Dictionary<string, string> { { "ENTITY_ID_FULL_NAME", entity_id_full_name } });

        /// <summary>
        /// CE2011 and CE2012 share ENTITY_FULL_NAME and SPECIALIZATIONS and differ in offline
        /// versus online.
        /// </summary>
        public static ProblemDescription CE2011__CANNOT_QUERY_OFFLINE_GENERALIZATION_WITH_SPECIALIZATIONS_HAVING_ONLINE_SYNC_MODE(string entity_full_name, string specializations) =>
            Filled("CE2011", "CE2011__CANNOT_QUERY_OFFLINE_GENERALIZATION_WITH_SPECIALIZATIONS_HAVING_ONLINE_SYNC_MODE", "Cannot query offline generalization with specializations having online sync mode: {ENTITY_FULL_NAME}, {SPECIALIZATIONS}.", new Dictionary<string, string> { { "ENTITY_FULL_NAME", entity_full_name }, { "SPECIALIZATIONS", specializations } });

        /// <summary>
        /// This has the same keys as CE2011 with the sync modes reversed in the template.
        /// </summary>
        public static ProblemDescription CE2012__CANNOT_QUERY_ONLINE_GENERALIZATION_WITH_SPECIALIZATIONS_HAVING_OFFLINE_SYNC_MODE(string entity_full_name, string specializations) =>
            Filled("CE2012", "CE2012__CANNOT_QUERY_ONLINE_GENERALIZATION_WITH_SPECIALIZATIONS_HAVING_OFFLINE_SYNC_MODE", "Cannot query online generalization with specializations having offline sync mode: {ENTITY_FULL_NAME}, {SPECIALIZATIONS}.", new Dictionary<string, string> { { "ENTITY_FULL_NAME", entity_full_name }, { "SPECIALIZATIONS", specializations } });

        /// <summary>
        /// SELECT and DISTINCT are caller texts placed in parameter order.
        /// </summary>
        public static ProblemDescription CE2239__FOLLOWING_ARGUMENTS_SHOULD_HAVE_SAME_ENTITY_TYPE_HOWEVER_MORE_THAN_ENTITY_TYPE_BEING_PASSED_NAMELY(string select, string distinct) =>
            Filled("CE2239", "CE2239__FOLLOWING_ARGUMENTS_SHOULD_HAVE_SAME_ENTITY_TYPE_HOWEVER_MORE_THAN_ENTITY_TYPE_BEING_PASSED_NAMELY", "Following arguments should have same entity type however more than entity type being passed namely: {SELECT}, {DISTINCT}.", new Dictionary<string, string> { { "SELECT", select }, { "DISTINCT", distinct } });

        /// <summary>
        /// ERROR_MESSAGE is inserted whole.
        /// </summary>
        public static ProblemDescription CE2421__ATTRIBUTE_PATH_ERROR(string error_message) =>
            Filled("CE2421", "CE2421__ATTRIBUTE_PATH_ERROR", "Attribute path error: {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// REQUIRED_MESSAGE is the only value.
        /// </summary>
        public static ProblemDescription CE2633__NANO_OR_MICROFLOW_CALLEE_ID_NULL(string required_message) =>
            Filled("CE2633", "CE2633__NANO_OR_MICROFLOW_CALLEE_ID_NULL", "Nano or microflow callee id null: {REQUIRED_MESSAGE}.", new Dictionary<string, string> { { "REQUIRED_MESSAGE", required_message } });

        /// <summary>
        /// ERROR_MESSAGE holds the caller's failure text.
        /// </summary>
        public static ProblemDescription CE2729__SECURITY_CHECK_FAILED(string error_message) =>
            Filled("CE2729", "CE2729__SECURITY_CHECK_FAILED", "Security check failed: {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// ITEM1 is the exposed name found more than once.
        /// </summary>
        public static ProblemDescription CE2881__EXPOSED_NAME_OCCURS_MORE_THAN_ONCE_THIS_SERVICE(string item1) =>
            Filled("CE2881", "CE2881__EXPOSED_NAME_OCCURS_MORE_THAN_ONCE_THIS_SERVICE", "Exposed name occurs more than once this service: {ITEM1}.", new Dictionary<string, string> { { "ITEM1", item1 } });

        /// <summary>
        /// The order is identifier, then association.
        /// </summary>
        public static ProblemDescription CE2979__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_NOT_PARENT_ASSOCIATION(string identifier, string association_id) =>
            Filled("CE2979", "CE2979__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_NOT_PARENT_ASSOCIATION", "Cannot include this association because entity not parent association: {IDENTIFIER}, {ASSOCIATION_ID}.", new Dictionary<string, string> { { "IDENTIFIER", identifier }, { "ASSOCIATION_ID", association_id } });

        /// <summary>
        /// Four strings alternating entity and sync mode: other entity, its mode, this entity, its
        /// mode. The _2 suffix keeps the second mode key distinct.
        /// </summary>
        public static ProblemDescription CE2994__CANNOT_REFER_ENTITY_IN_XPATH_CONSTRAINT_WITH_CONFLICTING_SYNC_MODE(string other_side_entity_full_name, string describe_sync_mode, string entity_id_full_name, string describe_sync_mode_2) =>
            Filled("CE2994", "CE2994__CANNOT_REFER_ENTITY_IN_XPATH_CONSTRAINT_WITH_CONFLICTING_SYNC_MODE", "Cannot refer entity in xpath constraint with conflicting sync mode: {OTHER_SIDE_ENTITY_FULL_NAME}, {DESCRIBE_SYNC_MODE}, {ENTITY_ID_FULL_NAME}, {DESCRIBE_SYNC_MODE_2}.", new Dictionary<string, string> { { "OTHER_SIDE_ENTITY_FULL_NAME", other_side_entity_full_name }, { "DESCRIBE_SYNC_MODE", describe_sync_mode }, { "ENTITY_ID_FULL_NAME", entity_id_full_name }, { "DESCRIBE_SYNC_MODE_2", describe_sync_mode_2 } });

        /// <summary>
        /// Five strings in order association, association again, sync mode, entity, second sync
        /// mode. The _2 keys avoid duplicate keys.
        /// </summary>
        public static ProblemDescription CE2995__CANNOT_REFER_ASSOCIATION_IN_XPATH_CONSTRAINT_OWNED_BY_ENTITY_WITH_CONFLICTING_SYNC_MODE(string other_side_association_full_name, string other_side_association_full_name_2, string describe_sync_mode, string entity_id_full_name, string describe_sync_mode_2) =>
            Filled("CE2995", "CE2995__CANNOT_REFER_ASSOCIATION_IN_XPATH_CONSTRAINT_OWNED_BY_ENTITY_WITH_CONFLICTING_SYNC_MODE", "Cannot refer association in xpath constraint owned by entity with conflicting sync mode: {OTHER_SIDE_ASSOCIATION_FULL_NAME}, {OTHER_SIDE_ASSOCIATION_FULL_NAME_2}, {DESCRIBE_SYNC_MODE}, {ENTITY_ID_FULL_NAME}, {DESCRIBE_SYNC_MODE_2}.", new Dictionary<string, string> { { "OTHER_SIDE_ASSOCIATION_FULL_NAME", other_side_association_full_name }, { "OTHER_SIDE_ASSOCIATION_FULL_NAME_2", other_side_association_full_name_2 }, { "DESCRIBE_SYNC_MODE", describe_sync_mode }, { "ENTITY_ID_FULL_NAME", entity_id_full_name }, { "DESCRIBE_SYNC_MODE_2", describe_sync_mode_2 } });

        /// <summary>
        /// IDENTIFIER and IDENTIFIER_2 are the two entities in parameter order.
        /// </summary>
        public static ProblemDescription CE3075__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_ENTITY_ORIGINATE_FROM_DIFFERENT_ODATA_SERVICES(string identifier, string identifier_2) =>
            Filled("CE3075", "CE3075__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_ENTITY_ORIGINATE_FROM_DIFFERENT_ODATA_SERVICES", "Cannot include this association because entity entity originate from different odata services: {IDENTIFIER}, {IDENTIFIER_2}.", new Dictionary<string, string> { { "IDENTIFIER", identifier }, { "IDENTIFIER_2", identifier_2 } });

        /// <summary>
        /// ERROR_MESSAGE is the only value.
        /// </summary>
        public static ProblemDescription CE3169__MAPPING_ELEMENT_INTERNAL_ERROR(string error_message) =>
            Filled("CE3169", "CE3169__MAPPING_ELEMENT_INTERNAL_ERROR", "Mapping element internal error: {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// The order is schema entity, then remote name.
        /// </summary>
        public static ProblemDescription CE3242__ATTRIBUTE_REMOVED_FROM_EXTERNAL_ENTITY(string schema_entity_name, string remote_name) =>
            Filled("CE3242", "CE3242__ATTRIBUTE_REMOVED_FROM_EXTERNAL_ENTITY", "Attribute removed from external entity: {SCHEMA_ENTITY_NAME}, {REMOTE_NAME}.", new Dictionary<string, string> { { "SCHEMA_ENTITY_NAME", schema_entity_name }, { "REMOTE_NAME", remote_name } });

        /// <summary>
        /// The order is remote name, service name, then the consumed service name.
        /// </summary>
        public static ProblemDescription CE3243__ENTITY_REMOVED_FROM_SERVICE(string remote_name, string service_name, string consumed_kafka_service_name) =>
            Filled("CE3243", "CE3243__ENTITY_REMOVED_FROM_SERVICE", "Entity removed from service: {REMOTE_NAME}, {SERVICE_NAME}, {CONSUMED_KAFKA_SERVICE_NAME}.", new Dictionary<string, string> { { "REMOTE_NAME", remote_name }, { "SERVICE_NAME", service_name }, { "CONSUMED_KAFKA_SERVICE_NAME", consumed_kafka_service_name } });

        /// <summary>
        /// SEPARATED holds the caller's joined list of the cycle.
        /// </summary>
        public static ProblemDescription CE3349__CIRCULAR_DEPENDENCY_OQL(string separated) =>
            Filled("CE3349", "CE3349__CIRCULAR_DEPENDENCY_OQL", "Circular dependency oql: {SEPARATED}.", new Dictionary<string, string> { { "SEPARATED", separated } });

        /// <summary>
        /// EXPORT_TYPE and EXPORT_TYPE_2 follow the parameter order.
        /// </summary>
        public static ProblemDescription CE3401__IMPOSSIBLE_CREATE_MODULETYPE_MODULES_FROM_MYFIRSTMODULE(string export_type, string export_type_2) =>
            Filled("CE3401", "CE3401__IMPOSSIBLE_CREATE_MODULETYPE_MODULES_FROM_MYFIRSTMODULE", "Impossible create moduletype modules from myfirstmodule: {EXPORT_TYPE}, {EXPORT_TYPE_2}.", new Dictionary<string, string> { { "EXPORT_TYPE", export_type }, { "EXPORT_TYPE_2", export_type_2 } });

        /// <summary>
        /// The prefixes arrive already formatted as one string.
        /// </summary>
        public static ProblemDescription CE3472__PATH_STARTS_WITH_RESERVED_PREFIX(string illegal_path_prefixes_formatted) =>
            Filled("CE3472", "CE3472__PATH_STARTS_WITH_RESERVED_PREFIX", "Path starts with reserved prefix: {ILLEGAL_PATH_PREFIXES_FORMATTED}.", new Dictionary<string, string> { { "ILLEGAL_PATH_PREFIXES_FORMATTED", illegal_path_prefixes_formatted } });

        /// <summary>
        /// HANDLER_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE3473__PATH_IS_USED_DOCUMENTATION_PATH(string handler_name) =>
            Filled("CE3473", "CE3473__PATH_IS_USED_DOCUMENTATION_PATH", "Path is used documentation path: {HANDLER_NAME}.", new Dictionary<string, string> { { "HANDLER_NAME", handler_name } });

        /// <summary>
        /// KEY is the shared path prefix.
        /// </summary>
        public static ProblemDescription CE3474__PATH_PREFIX_CANNOT_BE_USED_BY_MULTIPLE_SERVICE_TYPES(string key) =>
            Filled("CE3474", "CE3474__PATH_PREFIX_CANNOT_BE_USED_BY_MULTIPLE_SERVICE_TYPES", "Path prefix cannot be used by multiple service types: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// Four strings in order microflow return type, microflow, operation return type,
        /// operation; the two return types are first and third.
        /// </summary>
        public static ProblemDescription CE3569__RETURN_TYPE_MICROFLOW_CANNOT_USED_RETURN_TYPE_OPERATION(string return_type, string microflow_name, string return_type_2, string name) =>
            Filled("CE3569", "CE3569__RETURN_TYPE_MICROFLOW_CANNOT_USED_RETURN_TYPE_OPERATION", "Return type microflow cannot used return type operation: {RETURN_TYPE}, {MICROFLOW_NAME}, {RETURN_TYPE_2}, {NAME}.", new Dictionary<string, string> { { "RETURN_TYPE", return_type }, { "MICROFLOW_NAME", microflow_name }, { "RETURN_TYPE_2", return_type_2 }, { "NAME", name } });

        /// <summary>
        /// IDENTIFIER is the entity that is not an external entity.
        /// </summary>
        public static ProblemDescription CE3791__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_NOT_EXTERNAL_ODATA_ENTITY(string identifier) =>
            Filled("CE3791", "CE3791__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_NOT_EXTERNAL_ODATA_ENTITY", "Cannot include this association because entity not external odata entity: {IDENTIFIER}.", new Dictionary<string, string> { { "IDENTIFIER", identifier } });

        /// <summary>
        /// VALUE identifies the element with duplicate translations.
        /// </summary>
        public static ProblemDescription CE3945__ELEMENT_HAS_DUPLICATE_TRANSLATIONS(string value) =>
            Filled("CE3945", "CE3945__ELEMENT_HAS_DUPLICATE_TRANSLATIONS", "Element has duplicate translations: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// COMMA_SEPARATED is the pre-joined list of duplicate properties.
        /// </summary>
        public static ProblemDescription CE3946__APPEARANCE_HAS_DUPLICATE_DESIGN_PROPERTIES(string comma_separated) =>
            Filled("CE3946", "CE3946__APPEARANCE_HAS_DUPLICATE_DESIGN_PROPERTIES", "Appearance has duplicate design properties: {COMMA_SEPARATED}.", new Dictionary<string, string> { { "COMMA_SEPARATED", comma_separated } });

        /// <summary>
        /// VALUE is the duplicated color setting.
        /// </summary>
        public static ProblemDescription CE3947__PROJECT_SETTINGS_HAVE_DUPLICATE_DEFAULT_ACTION_COLORS(string value) =>
            Filled("CE3947", "CE3947__PROJECT_SETTINGS_HAVE_DUPLICATE_DEFAULT_ACTION_COLORS", "Project settings have duplicate default action colors: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// SCHEMA_ENTITY_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE4265__MISSING_TOPIC_NAME_ENTITY(string schema_entity_name) =>
            Filled("CE4265", "CE4265__MISSING_TOPIC_NAME_ENTITY", "Missing topic name entity: {SCHEMA_ENTITY_NAME}.", new Dictionary<string, string> { { "SCHEMA_ENTITY_NAME", schema_entity_name } });

        /// <summary>
        /// The order is version, module name, display name.
        /// </summary>
        public static ProblemDescription CE4271__VERSION_MODULE_NOT_COMPATIBLE_WITH_THIS_ZENRANIX_VERSION(string app_store_version, string module_name, string module_display_name) =>
            Filled("CE4271", "CE4271__VERSION_MODULE_NOT_COMPATIBLE_WITH_THIS_ZENRANIX_VERSION", "Version module not compatible with this zenranix version: {APP_STORE_VERSION}, {MODULE_NAME}, {MODULE_DISPLAY_NAME}.", new Dictionary<string, string> { { "APP_STORE_VERSION", app_store_version }, { "MODULE_NAME", module_name }, { "MODULE_DISPLAY_NAME", module_display_name } });

        /// <summary>
        /// VALUE and NUM are both strings, so the count is formatted by the caller. Example:
        /// ("120", "100") fills VALUE and NUM in that order.
        /// </summary>
        public static ProblemDescription CE4567__TOO_MANY_CONSUMED_SERVICES_IN_MODEL(string value, string num) =>
            Filled("CE4567", "CE4567__TOO_MANY_CONSUMED_SERVICES_IN_MODEL", "Too many consumed services in model: {VALUE}, {NUM}.", new Dictionary<string, string> { { "VALUE", value }, { "NUM", num } });

        /// <summary>
        /// VALUE, ENUMERATION_ID, VALUE_2 follow the parameter order.
        /// </summary>
        public static ProblemDescription CE4580__PUBLISHED_ENUMERATION_MISMATCH(string value, string enumeration_id, string value_2) =>
            Filled("CE4580", "CE4580__PUBLISHED_ENUMERATION_MISMATCH", "Published enumeration mismatch: {VALUE}, {ENUMERATION_ID}, {VALUE_2}.", new Dictionary<string, string> { { "VALUE", value }, { "ENUMERATION_ID", enumeration_id }, { "VALUE_2", value_2 } });

        /// <summary>
        /// ENUMERATION_ID_FULL_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE4583__ENUMERATION_NOT_PUBLISHED(string enumeration_id_full_name) =>
            Filled("CE4583", "CE4583__ENUMERATION_NOT_PUBLISHED", "Enumeration not published: {ENUMERATION_ID_FULL_NAME}.", new Dictionary<string, string> { { "ENUMERATION_ID_FULL_NAME", enumeration_id_full_name } });

        /// <summary>
        /// VALUE is the repeated enumeration value.
        /// </summary>
        public static ProblemDescription CE4585__ENUMERATION_VALUES_SHOULD_BE_UNIQUE(string value) =>
            Filled("CE4585", "CE4585__ENUMERATION_VALUES_SHOULD_BE_UNIQUE", "Enumeration values should be unique: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// Two comma-separated lists around the enumeration name, in the order first list, name,
        /// second list.
        /// </summary>
        public static ProblemDescription CE4590__CONSUMED_ENUMERATION_VALUES_MISMATCH(string comma_separated, string schema_enum_full_name, string comma_separated_2) =>
            Filled("CE4590", "CE4590__CONSUMED_ENUMERATION_VALUES_MISMATCH", "Consumed enumeration values mismatch: {COMMA_SEPARATED}, {SCHEMA_ENUM_FULL_NAME}, {COMMA_SEPARATED_2}.", new Dictionary<string, string> { { "COMMA_SEPARATED", comma_separated }, { "SCHEMA_ENUM_FULL_NAME", schema_enum_full_name }, { "COMMA_SEPARATED_2", comma_separated_2 } });

        /// <summary>
        /// CONSUMED_ODATA_SERVICE_ID is the only value.
        /// </summary>
        public static ProblemDescription CE4596__CONSUMED_ENUMERATION_NOT_IN_SERVICE(string consumed_odata_service_id) =>
            Filled("CE4596", "CE4596__CONSUMED_ENUMERATION_NOT_IN_SERVICE", "Consumed enumeration not in service: {CONSUMED_ODATA_SERVICE_ID}.", new Dictionary<string, string> { { "CONSUMED_ODATA_SERVICE_ID", consumed_odata_service_id } });

        /// <summary>
        /// Four values in order VALUE, ENUMERATION_ID, ENUMERATION_FULL_NAME, SOURCE_DOCUMENT_ID.
        /// </summary>
        public static ProblemDescription CE4597__CONSUMED_ENUMERATION_SHOULD_MATCH(string value, string enumeration_id, string enumeration_full_name, string source_document_id) =>
            Filled("CE4597", "CE4597__CONSUMED_ENUMERATION_SHOULD_MATCH", "Consumed enumeration should match: {VALUE}, {ENUMERATION_ID}, {ENUMERATION_FULL_NAME}, {SOURCE_DOCUMENT_ID}.", new Dictionary<string, string> { { "VALUE", value }, { "ENUMERATION_ID", enumeration_id }, { "ENUMERATION_FULL_NAME", enumeration_full_name }, { "SOURCE_DOCUMENT_ID", source_document_id } });

        /// <summary>
        /// ORIGINAL_TYPE is the type that cannot be localized.
        /// </summary>
        public static ProblemDescription CE4598__CANNOT_LOCALIZE(string original_type) =>
            Filled("CE4598", "CE4598__CANNOT_LOCALIZE", "Cannot localize: {ORIGINAL_TYPE}.", new Dictionary<string, string> { { "ORIGINAL_TYPE", original_type } });

        /// <summary>
        /// VALUE holds the error text passed in.
        /// </summary>
        public static ProblemDescription CE4899__TEXT_ERROR__TEXT(string value) =>
            Filled("CE4899", "CE4899__TEXT_ERROR__TEXT", "Text error text: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// The order is callee, then return type.
        /// </summary>
        public static ProblemDescription CE5012__INCORRECT_RETURN_TYPE(string callee_description, string return_type) =>
            Filled("CE5012", "CE5012__INCORRECT_RETURN_TYPE", "Incorrect return type: {CALLEE_DESCRIPTION}, {RETURN_TYPE}.", new Dictionary<string, string> { { "CALLEE_DESCRIPTION", callee_description }, { "RETURN_TYPE", return_type } });

        /// <summary>
        /// ATTRIBUTE_NAME is the binary attribute.
        /// </summary>
        public static ProblemDescription CE5013__BINARY_ATTRIBUTE_CANNOT_BE_EXPOSED_THROUGH_ODATA_ENTITY(string attribute_name) =>
            Filled("CE5013", "CE5013__BINARY_ATTRIBUTE_CANNOT_BE_EXPOSED_THROUGH_ODATA_ENTITY", "Binary attribute cannot be exposed through odata entity: {ATTRIBUTE_NAME}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name } });

        /// <summary>
        /// PARAMETER_NAMES_STRING is the caller's joined list.
        /// </summary>
        public static ProblemDescription CE5014__PATH_PARAMETERS_OUT_OF_ORDER(string parameter_names_string) =>
            Filled("CE5014", "CE5014__PATH_PARAMETERS_OUT_OF_ORDER", "Path parameters out of order: {PARAMETER_NAMES_STRING}.", new Dictionary<string, string> { { "PARAMETER_NAMES_STRING", parameter_names_string } });

        /// <summary>
        /// DETAILS is the only value.
        /// </summary>
        public static ProblemDescription CE5015__MAPPING_DOES_NOT_ALIGN_WITH_UNDERLYING_SCHEMA_ANYMORE(string details) =>
            Filled("CE5015", "CE5015__MAPPING_DOES_NOT_ALIGN_WITH_UNDERLYING_SCHEMA_ANYMORE", "Mapping does not align with underlying schema anymore: {DETAILS}.", new Dictionary<string, string> { { "DETAILS", details } });

        /// <summary>
        /// CE5020 and CE5021 share ATTRIBUTE_NAME and ERROR_MESSAGE and differ in sortable versus
        /// filterable.
        /// </summary>
        public static ProblemDescription CE5020__SORTABLE_WHEN_NOT_SORTABLE(string attribute_name, string error_message) =>
            Filled("CE5020", "CE5020__SORTABLE_WHEN_NOT_SORTABLE", "Sortable when not sortable: {ATTRIBUTE_NAME}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// This has the same keys as CE5020 with a different code and template.
        /// </summary>
        public static ProblemDescription CE5021__FILTERABLE_WHEN_NOT_FILTERABLE(string attribute_name, string error_message) =>
            Filled("CE5021", "CE5021__FILTERABLE_WHEN_NOT_FILTERABLE", "Filterable when not filterable: {ATTRIBUTE_NAME}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// UPPER_CASE_FIRST is the caller's prepared text. Any capitalizing is done before calling.
        /// </summary>
        public static ProblemDescription CE5111__CUSTOM_LOCATION_NOT_SPECIFIED(string upper_case_first) =>
            Filled("CE5111", "CE5111__CUSTOM_LOCATION_NOT_SPECIFIED", "Custom location not specified: {UPPER_CASE_FIRST}.", new Dictionary<string, string> { { "UPPER_CASE_FIRST", upper_case_first } });

        /// <summary>
        /// NAME is the duplicated definition name. The template's final word is fixed text and is
        /// not replaced by the name.
        /// </summary>
        public static ProblemDescription CE5113__MESSAGE_DEFINITIONS_SHOULD_HAVE_UNIQUE_NAMES_BUT_THERE_ARE_MULTIPLE_MESSAGE_DEFINITIONS_NAMED_PERSON(string name) =>
            Filled("CE5113", "CE5113__MESSAGE_DEFINITIONS_SHOULD_HAVE_UNIQUE_NAMES_BUT_THERE_ARE_MULTIPLE_MESSAGE_DEFINITIONS_NAMED_PERSON", "Message definitions should have unique names but there are multiple message definitions named person: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// SERVICE1 and SERVICE2 carry the overlapping services in parameter order.
        /// </summary>
        public static ProblemDescription CE5116__LOCATION_OF_SERVICES_OVERLAPPING(string service1, string service2) =>
            Filled("CE5116", "CE5116__LOCATION_OF_SERVICES_OVERLAPPING", "Location of services overlapping: {SERVICE1}, {SERVICE2}.", new Dictionary<string, string> { { "SERVICE1", service1 }, { "SERVICE2", service2 } });

        /// <summary>
        /// This overload passes an empty dictionary, and its template has no placeholder. It shares
        /// code and key with the three-value overload below, so both get the same translation,
        /// which here is filled from no values.
        /// </summary>
        public static ProblemDescription CE5117__VARIABLE_TYPE_CANNOT_BE_COMMITED() =>
            Filled("CE5117", "CE5117__VARIABLE_TYPE_CANNOT_BE_COMMITED", "Variable type cannot be commited.", new Dictionary<string, string> {  });

        /// <summary>
        /// The three-value CE5117 overload. Example: ("Order", "Sales.Order", "it is not
        /// persistable") maps COMMIT_VARIABLE_NAME, DATA_TYPE and ERROR_MESSAGE in that order.
        /// </summary>
        public static ProblemDescription CE5117__VARIABLE_TYPE_CANNOT_BE_COMMITED(string commit_variable_name, string data_type, string error_message) =>
            Filled("CE5117", "CE5117__VARIABLE_TYPE_CANNOT_BE_COMMITED", "Variable type cannot be commited: {COMMIT_VARIABLE_NAME}, {DATA_TYPE}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "COMMIT_VARIABLE_NAME", commit_variable_name }, { "DATA_TYPE", data_type }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// This overload passes an empty dictionary, like the empty CE5117 overload, and shares its
        /// key with the three-value overload below.
        /// </summary>
        public static ProblemDescription CE5118__VARIABLE_TYPE_CANNOT_BE_DELETED() =>
            Filled("CE5118", "CE5118__VARIABLE_TYPE_CANNOT_BE_DELETED", "Variable type cannot be deleted.", new Dictionary<string, string> {  });

        /// <summary>
        /// The order is NAME, STR, ERROR_MESSAGE. STR carries the type text, and it is filled under
        /// the same key as the empty overload.
        /// </summary>
        public static ProblemDescription CE5118__VARIABLE_TYPE_CANNOT_BE_DELETED(string name, string str, string error_message) =>
            Filled("CE5118", "CE5118__VARIABLE_TYPE_CANNOT_BE_DELETED", "Variable type cannot be deleted: {NAME}, {STR}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "NAME", name }, { "STR", str }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// The order is association, source, second source.
        /// </summary>
        public static ProblemDescription CE5120__CANNOT_USE_ASSOCIATION_IN_XPATH(string association_id, string source, string source_2) =>
            Filled("CE5120", "CE5120__CANNOT_USE_ASSOCIATION_IN_XPATH", "Cannot use association in xpath: {ASSOCIATION_ID}, {SOURCE}, {SOURCE_2}.", new Dictionary<string, string> { { "ASSOCIATION_ID", association_id }, { "SOURCE", source }, { "SOURCE_2", source_2 } });

        /// <summary>
        /// The order is VALUE, then ERROR_MESSAGE.
        /// </summary>
        public static ProblemDescription CE5140__ENTITY_CANNOT_BE_OWNER_OF_AN_ASSOCIATION(string value, string error_message) =>
            Filled("CE5140", "CE5140__ENTITY_CANNOT_BE_OWNER_OF_AN_ASSOCIATION", "Entity cannot be owner of an association: {VALUE}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "VALUE", value }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// The order is function, entity, error message.
        /// </summary>
        public static ProblemDescription CE5160__FUNCTION_FOR_ENTITY_IS_NOT_ALLOWED(string function_name, string entity, string error_message) =>
            Filled("CE5160", "CE5160__FUNCTION_FOR_ENTITY_IS_NOT_ALLOWED", "Function for entity is not allowed: {FUNCTION_NAME}, {ENTITY}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "FUNCTION_NAME", function_name }, { "ENTITY", entity }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// SERVICE_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE5221__THERE_ISSUE_WITH_SERVICE_FEED_DEFINITION_SERVICE(string service_name) =>
            Filled("CE5221", "CE5221__THERE_ISSUE_WITH_SERVICE_FEED_DEFINITION_SERVICE", "There issue with service feed definition service: {SERVICE_NAME}.", new Dictionary<string, string> { { "SERVICE_NAME", service_name } });

        /// <summary>
        /// Four strings in order target, its caption, source, its caption. The two captions are
        /// GET_CAPTION and GET_CAPTION_2.
        /// </summary>
        public static ProblemDescription CE5400__EXPORT_LEVEL_OF_TARGET_SHOULD_BE_EXPORT_LEVEL_BECAUSE(string target_description, string get_caption, string source_description, string get_caption_2) =>
            Filled("CE5400", "CE5400__EXPORT_LEVEL_OF_TARGET_SHOULD_BE_EXPORT_LEVEL_BECAUSE", "Export level of target should be export level because: {TARGET_DESCRIPTION}, {GET_CAPTION}, {SOURCE_DESCRIPTION}, {GET_CAPTION_2}.", new Dictionary<string, string> { { "TARGET_DESCRIPTION", target_description }, { "GET_CAPTION", get_caption }, { "SOURCE_DESCRIPTION", source_description }, { "GET_CAPTION_2", get_caption_2 } });

        /// <summary>
        /// The order is container type, then missing parameter.
        /// </summary>
        public static ProblemDescription CE5601__URL_MISSES_PARAMETER(string container_type, string missing_parameter_name) =>
            Filled("CE5601", "CE5601__URL_MISSES_PARAMETER", "Url misses parameter: {CONTAINER_TYPE}, {MISSING_PARAMETER_NAME}.", new Dictionary<string, string> { { "CONTAINER_TYPE", container_type }, { "MISSING_PARAMETER_NAME", missing_parameter_name } });

        /// <summary>
        /// URL holds the text that could not be parsed, unchanged.
        /// </summary>
        public static ProblemDescription CE5603__URL_CANNOT_BE_PARSED(string url) =>
            Filled("CE5603", "CE5603__URL_CANNOT_BE_PARSED", "Url cannot be parsed: {URL}.", new Dictionary<string, string> { { "URL", url } });

        /// <summary>
        /// The order is container type, then duplicated name.
        /// </summary>
        public static ProblemDescription CE5604__ONLY_ONE_URL_PARAMETER_PER_CONTAINER_PARAMETER(string container_type, string duplicate_name_name) =>
            Filled("CE5604", "CE5604__ONLY_ONE_URL_PARAMETER_PER_CONTAINER_PARAMETER", "Only one url parameter per container parameter: {CONTAINER_TYPE}, {DUPLICATE_NAME_NAME}.", new Dictionary<string, string> { { "CONTAINER_TYPE", container_type }, { "DUPLICATE_NAME_NAME", duplicate_name_name } });

        /// <summary>
        /// ENTITY_ID_FULL_NAME is the nonpersistable entity.
        /// </summary>
        public static ProblemDescription CE5605__ONLY_PERSISTABLE_ENTITIES_CAN_BE_USED_IN_AN_URL(string entity_id_full_name) =>
            Filled("CE5605", "CE5605__ONLY_PERSISTABLE_ENTITIES_CAN_BE_USED_IN_AN_URL", "Only persistable entities can be used in an url: {ENTITY_ID_FULL_NAME}.", new Dictionary<string, string> { { "ENTITY_ID_FULL_NAME", entity_id_full_name } });

        /// <summary>
        /// SOURCE is the unresolved segment.
        /// </summary>
        public static ProblemDescription CE5606__URL_SEGMENT_CANNOT_BE_RESOLVED_TO_ATTRIBUTE(string source) =>
            Filled("CE5606", "CE5606__URL_SEGMENT_CANNOT_BE_RESOLVED_TO_ATTRIBUTE", "Url segment cannot be resolved to attribute: {SOURCE}.", new Dictionary<string, string> { { "SOURCE", source } });

        /// <summary>
        /// The order is attribute, then type.
        /// </summary>
        public static ProblemDescription CE5607__ATTRIBUTE_TYPE_NOT_ALLOWED(string not_allowed_attribute_full_name, string get_data_type) =>
            Filled("CE5607", "CE5607__ATTRIBUTE_TYPE_NOT_ALLOWED", "Attribute type not allowed: {NOT_ALLOWED_ATTRIBUTE_FULL_NAME}, {GET_DATA_TYPE}.", new Dictionary<string, string> { { "NOT_ALLOWED_ATTRIBUTE_FULL_NAME", not_allowed_attribute_full_name }, { "GET_DATA_TYPE", get_data_type } });

        /// <summary>
        /// NPE_PARAMETER_NAME follows the upper-case rule for npe_parameter_name. KIND comes
        /// second.
        /// </summary>
        public static ProblemDescription CE5611__PARAMETER_TYPE_NOT_ALLOWED(string npe_parameter_name, string kind) =>
            Filled("CE5611", "CE5611__PARAMETER_TYPE_NOT_ALLOWED", "Parameter type not allowed: {NPE_PARAMETER_NAME}, {KIND}.", new Dictionary<string, string> { { "NPE_PARAMETER_NAME", npe_parameter_name }, { "KIND", kind } });

        /// <summary>
        /// The order is container type, then query string parameter.
        /// </summary>
        public static ProblemDescription CE5612__SEARCH_PARAMETERS_CANNOT_BE_URL_PARAMETERS(string container_type, string query_string_parameter_name) =>
            Filled("CE5612", "CE5612__SEARCH_PARAMETERS_CANNOT_BE_URL_PARAMETERS", "Search parameters cannot be url parameters: {CONTAINER_TYPE}, {QUERY_STRING_PARAMETER_NAME}.", new Dictionary<string, string> { { "CONTAINER_TYPE", container_type }, { "QUERY_STRING_PARAMETER_NAME", query_string_parameter_name } });

        /// <summary>
        /// CE5809 to CE5814 all take the function name under NAME and differ only in the argument
        /// rule in the template.
        /// </summary>
        public static ProblemDescription CE5809__AGGREGATION_FUNCTION_TAKES_ONE_OR_TWO_ARGUMENTS(string name) =>
            Filled("CE5809", "CE5809__AGGREGATION_FUNCTION_TAKES_ONE_OR_TWO_ARGUMENTS", "Aggregation function takes one or two arguments: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// NAME is the function. The boolean rule for the second argument is in the template.
        /// </summary>
        public static ProblemDescription CE5810__AGGREGATION_FUNCTION_ACCEPTS_ONLY_BOOLEAN_AS_SECOND_ARGUMENT(string name) =>
            Filled("CE5810", "CE5810__AGGREGATION_FUNCTION_ACCEPTS_ONLY_BOOLEAN_AS_SECOND_ARGUMENT", "Aggregation function accepts only boolean as second argument: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// This has the same NAME key as CE5809, with the numeric first-argument rule.
        /// </summary>
        public static ProblemDescription CE5811__AGGREGATION_FUNCTION_ACCEPTS_ONLY_NUMERIC_TYPE_AS_FIRST_ARGUMENT(string name) =>
            Filled("CE5811", "CE5811__AGGREGATION_FUNCTION_ACCEPTS_ONLY_NUMERIC_TYPE_AS_FIRST_ARGUMENT", "Aggregation function accepts only numeric type as first argument: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// This widens CE5811's rule to string and datetime in the template only. The key is
        /// unchanged.
        /// </summary>
        public static ProblemDescription CE5812__AGGREGATION_FUNCTION_ACCEPTS_ONLY_NUMERIC_STRING_OR_DATETIME_TYPE_AS_FIRST_ARGUMENT(string name) =>
            Filled("CE5812", "CE5812__AGGREGATION_FUNCTION_ACCEPTS_ONLY_NUMERIC_STRING_OR_DATETIME_TYPE_AS_FIRST_ARGUMENT", "Aggregation function accepts only numeric string or datetime type as first argument: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// This adds boolean to CE5812's list, again only in the template.
        /// </summary>
        public static ProblemDescription CE5813__AGGREGATION_FUNCTION_ACCEPTS_ONLY_NUMERIC_STRING_BOOLEAN_OR_DATETIME_TYPE_AS_FIRST_ARGUMENT(string name) =>
            Filled("CE5813", "CE5813__AGGREGATION_FUNCTION_ACCEPTS_ONLY_NUMERIC_STRING_BOOLEAN_OR_DATETIME_TYPE_AS_FIRST_ARGUMENT", "Aggregation function accepts only numeric string boolean or datetime type as first argument: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// NAME is the function. The location-path rule is in the template.
        /// </summary>
        public static ProblemDescription CE5814__AGGREGATION_FUNCTION_ACCEPTS_ONLY_LOCATION_PATHS_AS_FIRST_ARGUMENT(string name) =>
            Filled("CE5814", "CE5814__AGGREGATION_FUNCTION_ACCEPTS_ONLY_LOCATION_PATHS_AS_FIRST_ARGUMENT", "Aggregation function accepts only location paths as first argument: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// The maximum length is passed as text. Example: 128 is passed as "128". This Filled
        /// CE6015 has a different key from the fixed CE6015 entry.
        /// </summary>
        public static ProblemDescription CE6015__EXPOSED_ASSOCIATION_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(string identifier_max_length) =>
            Filled("CE6015", "CE6015__EXPOSED_ASSOCIATION_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER", "Exposed association name must be a valid odata identifier: {IDENTIFIER_MAX_LENGTH}.", new Dictionary<string, string> { { "IDENTIFIER_MAX_LENGTH", identifier_max_length } });

        /// <summary>
        /// REMOTE_ENTITY_ID is the only value.
        /// </summary>
        public static ProblemDescription CE6036__ENTITY_NOT_PART_OF_METADATA(string remote_entity_id) =>
            Filled("CE6036", "CE6036__ENTITY_NOT_PART_OF_METADATA", "Entity not part of metadata: {REMOTE_ENTITY_ID}.", new Dictionary<string, string> { { "REMOTE_ENTITY_ID", remote_entity_id } });

        /// <summary>
        /// KEY_NAMES is the caller's list of keys, not a count.
        /// </summary>
        public static ProblemDescription CE6037__INCORRECT_NUMBER_OF_KEYS(string key_names) =>
            Filled("CE6037", "CE6037__INCORRECT_NUMBER_OF_KEYS", "Incorrect number of keys: {KEY_NAMES}.", new Dictionary<string, string> { { "KEY_NAMES", key_names } });

        /// <summary>
        /// DISPLAY is the entity as the caller displays it.
        /// </summary>
        public static ProblemDescription CE6038__MUST_HAVE_INTEGER_KEY(string display) =>
            Filled("CE6038", "CE6038__MUST_HAVE_INTEGER_KEY", "Must have integer key: {DISPLAY}.", new Dictionary<string, string> { { "DISPLAY", display } });

        /// <summary>
        /// TYPE names the flow kind.
        /// </summary>
        public static ProblemDescription CE6051__DESCRIPTION_USING_BOTH_WEB_AND_NATIVE_AND_WEB_ACTIVITIES_TOGETHER(string type) =>
            Filled("CE6051", "CE6051__DESCRIPTION_USING_BOTH_WEB_AND_NATIVE_AND_WEB_ACTIVITIES_TOGETHER", "Description using both web and native and web activities together: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// DATA_SET_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6054__DATA_SET_ACCESS_NEEDS_TO_BE_UPDATED_FOR_DATA_SET_DATASET(string data_set_name) =>
            Filled("CE6054", "CE6054__DATA_SET_ACCESS_NEEDS_TO_BE_UPDATED_FOR_DATA_SET_DATASET", "Data set access needs to be updated for data set dataset: {DATA_SET_NAME}.", new Dictionary<string, string> { { "DATA_SET_NAME", data_set_name } });

        /// <summary>
        /// NAME is the unknown time zone text.
        /// </summary>
        public static ProblemDescription CE6055__UNKNOWN_TIMEZONE_IN_OQL_QUERY(string name) =>
            Filled("CE6055", "CE6055__UNKNOWN_TIMEZONE_IN_OQL_QUERY", "Unknown timezone in oql query: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// PATH_TEXT is the prohibited path.
        /// </summary>
        public static ProblemDescription CE6056__PROHIBITED_PATH_IN_OUTER_JOIN(string path_text) =>
            Filled("CE6056", "CE6056__PROHIBITED_PATH_IN_OUTER_JOIN", "Prohibited path in outer join: {PATH_TEXT}.", new Dictionary<string, string> { { "PATH_TEXT", path_text } });

        /// <summary>
        /// The order is platform, then the lower-cased text prepared by the caller.
        /// </summary>
        public static ProblemDescription CE6091__NAVIGATING_TO_PAGE_PAGE_NOT_SUPPORTED_IN_PLATFORM_CONTEXT(string get_platform, string to_lower_string) =>
            Filled("CE6091", "CE6091__NAVIGATING_TO_PAGE_PAGE_NOT_SUPPORTED_IN_PLATFORM_CONTEXT", "Navigating to page page not supported in platform context: {GET_PLATFORM}, {TO_LOWER_STRING}.", new Dictionary<string, string> { { "GET_PLATFORM", get_platform }, { "TO_LOWER_STRING", to_lower_string } });

        /// <summary>
        /// ALL_ERRORS is one string holding every error the caller collected.
        /// </summary>
        public static ProblemDescription CE6094__THEME_SETTINGS_INVALID(string all_errors) =>
            Filled("CE6094", "CE6094__THEME_SETTINGS_INVALID", "Theme settings invalid: {ALL_ERRORS}.", new Dictionary<string, string> { { "ALL_ERRORS", all_errors } });

        /// <summary>
        /// Parent comes first here and child second, the reverse of CE6097. Both are strings, so a
        /// swap compiles and only shows in the text.
        /// </summary>
        public static ProblemDescription CE6096__PARENT_NAVIGATION_PROPERTY_CANNOT_BE_EMPTY(string parent_name, string child_name) =>
            Filled("CE6096", "CE6096__PARENT_NAVIGATION_PROPERTY_CANNOT_BE_EMPTY", "Parent navigation property cannot be empty: {PARENT_NAME}, {CHILD_NAME}.", new Dictionary<string, string> { { "PARENT_NAME", parent_name }, { "CHILD_NAME", child_name } });

        /// <summary>
        /// Child comes first here and parent second, the reverse of CE6096.
        /// </summary>
        public static ProblemDescription CE6097__CHILD_NAVIGATION_PROPERTY_CANNOT_BE_EMPTY(string child_name, string parent_name) =>
            Filled("CE6097", "CE6097__CHILD_NAVIGATION_PROPERTY_CANNOT_BE_EMPTY", "Child navigation property cannot be empty: {CHILD_NAME}, {PARENT_NAME}.", new Dictionary<string, string> { { "CHILD_NAME", child_name }, { "PARENT_NAME", parent_name } });

        /// <summary>
        /// TO_LOWER_INVARIANT is prepared by the caller. No case change happens here.
        /// </summary>
        public static ProblemDescription CE6098__NO_LIMITTEXT_SPECIFIED(string to_lower_invariant) =>
            Filled("CE6098", "CE6098__NO_LIMITTEXT_SPECIFIED", "No limittext specified: {TO_LOWER_INVARIANT}.", new Dictionary<string, string> { { "TO_LOWER_INVARIANT", to_lower_invariant } });

        /// <summary>
        /// The order is data type, type and name, then the expected type.
        /// </summary>
        public static ProblemDescription CE6099__SCHEMA_DATA_TYPE_NOT_COMPATIBLE_WITH_DESCRIPTION_OF_EXPECTED_TYPE(string data_type, string type_and_name, string type) =>
            Filled("CE6099", "CE6099__SCHEMA_DATA_TYPE_NOT_COMPATIBLE_WITH_DESCRIPTION_OF_EXPECTED_TYPE", "Schema data type not compatible with description of expected type: {DATA_TYPE}, {TYPE_AND_NAME}, {TYPE}.", new Dictionary<string, string> { { "DATA_TYPE", data_type }, { "TYPE_AND_NAME", type_and_name }, { "TYPE", type } });

        /// <summary>
        /// CONTAINER identifies the association's container.
        /// </summary>
        public static ProblemDescription CE6104__INVALID_ASSOCIATION_NOT_PUBLISHED_BY_SERVICE(string container) =>
            Filled("CE6104", "CE6104__INVALID_ASSOCIATION_NOT_PUBLISHED_BY_SERVICE", "Invalid association not published by service: {CONTAINER}.", new Dictionary<string, string> { { "CONTAINER", container } });

        /// <summary>
        /// GET_QUALIFIED_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6300__EXPOSING_OBJECT_ID_FOR_NPE_IS_NOT_ALLOWED(string get_qualified_name) =>
            Filled("CE6300", "CE6300__EXPOSING_OBJECT_ID_FOR_NPE_IS_NOT_ALLOWED", "Exposing object id for npe is not allowed: {GET_QUALIFIED_NAME}.", new Dictionary<string, string> { { "GET_QUALIFIED_NAME", get_qualified_name } });

        /// <summary>
        /// TENSOR_NAME is the tensor whose shape could not be calculated.
        /// </summary>
        public static ProblemDescription CE6367__CANNOT_CALCULATE_STATIC_TENSOR_SHAPE_PROVIDE_CORRECT_INPUT_SHAPES(string tensor_name) =>
            Filled("CE6367", "CE6367__CANNOT_CALCULATE_STATIC_TENSOR_SHAPE_PROVIDE_CORRECT_INPUT_SHAPES", "Cannot calculate static tensor shape provide correct input shapes: {TENSOR_NAME}.", new Dictionary<string, string> { { "TENSOR_NAME", tensor_name } });

        /// <summary>
        /// The order is type, then action message.
        /// </summary>
        public static ProblemDescription CE6500__DESCRIPTION_ACTION(string type, string action_message) =>
            Filled("CE6500", "CE6500__DESCRIPTION_ACTION", "Description action: {TYPE}, {ACTION_MESSAGE}.", new Dictionary<string, string> { { "TYPE", type }, { "ACTION_MESSAGE", action_message } });

        /// <summary>
        /// The English template is the same as CE0257's, under a separate code and key.
        /// </summary>
        public static ProblemDescription CE6503__CANNOT_MAP_TO_BECAUSE_IT(string type_and_name, string error_message) =>
            Filled("CE6503", "CE6503__CANNOT_MAP_TO_BECAUSE_IT", "Cannot map to because it: {TYPE_AND_NAME}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// The order is type and name, then error message.
        /// </summary>
        public static ProblemDescription CE6505__CANNOT_BE_PUBLISHED_AS_PART_OF_PARAMETER_AS_IT(string type_and_name, string error_message) =>
            Filled("CE6505", "CE6505__CANNOT_BE_PUBLISHED_AS_PART_OF_PARAMETER_AS_IT", "Cannot be published as part of parameter as it: {TYPE_AND_NAME}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// KEY is the duplicated exposed association name.
        /// </summary>
        public static ProblemDescription CE6506__DUPLICATE_EXPOSED_ASSOCIATION_NAME(string key) =>
            Filled("CE6506", "CE6506__DUPLICATE_EXPOSED_ASSOCIATION_NAME", "Duplicate exposed association name: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// The two names are stored under the same base key, with _2 on the second to keep keys
        /// distinct.
        /// </summary>
        public static ProblemDescription CE6507__TWO_SIDES_OF_EXPOSED_ASSOCIATION_SHOULD_HAVE_SAME_NAME(string exposed_association_name, string exposed_association_name_2) =>
            Filled("CE6507", "CE6507__TWO_SIDES_OF_EXPOSED_ASSOCIATION_SHOULD_HAVE_SAME_NAME", "Two sides of exposed association should have same name: {EXPOSED_ASSOCIATION_NAME}, {EXPOSED_ASSOCIATION_NAME_2}.", new Dictionary<string, string> { { "EXPOSED_ASSOCIATION_NAME", exposed_association_name }, { "EXPOSED_ASSOCIATION_NAME_2", exposed_association_name_2 } });

        /// <summary>
        /// The order is entity, then error message.
        /// </summary>
        public static ProblemDescription CE6509__ENTITY_CANT_BE_CREATED(string entity_id, string error_message) =>
            Filled("CE6509", "CE6509__ENTITY_CANT_BE_CREATED", "Entity cant be created: {ENTITY_ID}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ENTITY_ID", entity_id }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// Five strings: list widget, origin, origin again, list widget again, expected entity. The
        /// repeats use _2 keys, so each position can carry different text.
        /// </summary>
        public static ProblemDescription CE6517__LISTWIDGETDESCRIPTION_IN_SELECT_PAGE_OF_ORIGINDESCRIPTION_MUST(string list_widget_description, string origin_description, string origin_description_2, string list_widget_description_2, string expected_entity_description) =>
            Filled("CE6517", "CE6517__LISTWIDGETDESCRIPTION_IN_SELECT_PAGE_OF_ORIGINDESCRIPTION_MUST", "Listwidgetdescription in select page of origindescription must: {LIST_WIDGET_DESCRIPTION}, {ORIGIN_DESCRIPTION}, {ORIGIN_DESCRIPTION_2}, {LIST_WIDGET_DESCRIPTION_2}, {EXPECTED_ENTITY_DESCRIPTION}.", new Dictionary<string, string> { { "LIST_WIDGET_DESCRIPTION", list_widget_description }, { "ORIGIN_DESCRIPTION", origin_description }, { "ORIGIN_DESCRIPTION_2", origin_description_2 }, { "LIST_WIDGET_DESCRIPTION_2", list_widget_description_2 }, { "EXPECTED_ENTITY_DESCRIPTION", expected_entity_description } });

        /// <summary>
        /// Four strings: attribute, entity, generalization, generalization again.
        /// </summary>
        public static ProblemDescription CE6518__UNIQUE_VALIDATION_RULES_FOR_ATTRIBUTE_VALIDATEDATTRIBUTE_ARE_NOT_ALLOWED_ON_ENTITY(string validated_attribute_name, string entity_full_name, string generalization_full_name, string generalization_full_name_2) =>
            Filled("CE6518", "CE6518__UNIQUE_VALIDATION_RULES_FOR_ATTRIBUTE_VALIDATEDATTRIBUTE_ARE_NOT_ALLOWED_ON_ENTITY", "Unique validation rules for attribute validatedattribute are not allowed on entity: {VALIDATED_ATTRIBUTE_NAME}, {ENTITY_FULL_NAME}, {GENERALIZATION_FULL_NAME}, {GENERALIZATION_FULL_NAME_2}.", new Dictionary<string, string> { { "VALIDATED_ATTRIBUTE_NAME", validated_attribute_name }, { "ENTITY_FULL_NAME", entity_full_name }, { "GENERALIZATION_FULL_NAME", generalization_full_name }, { "GENERALIZATION_FULL_NAME_2", generalization_full_name_2 } });

        /// <summary>
        /// Four prepared strings: one upper-cased first, then three lower-cased texts under
        /// TO_LOWER_INVARIANT, _2 and _3.
        /// </summary>
        public static ProblemDescription CE6520__LIMITTEXT_AND_OFFSETTEXT_ARE_NOT_SPECIFIED(string upper_case_first, string to_lower_invariant, string to_lower_invariant_2, string to_lower_invariant_3) =>
            Filled("CE6520", "CE6520__LIMITTEXT_AND_OFFSETTEXT_ARE_NOT_SPECIFIED", "Limittext and offsettext are not specified: {UPPER_CASE_FIRST}, {TO_LOWER_INVARIANT}, {TO_LOWER_INVARIANT_2}, {TO_LOWER_INVARIANT_3}.", new Dictionary<string, string> { { "UPPER_CASE_FIRST", upper_case_first }, { "TO_LOWER_INVARIANT", to_lower_invariant }, { "TO_LOWER_INVARIANT_2", to_lower_invariant_2 }, { "TO_LOWER_INVARIANT_3", to_lower_invariant_3 } });

        /// <summary>
        /// The length is passed as text. This Filled CE6522 has a different key from the fixed
        /// CE6522 entry.
        /// </summary>
        public static ProblemDescription CE6522__EXPOSED_SET_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(string identifier_max_length) =>
            Filled("CE6522", "CE6522__EXPOSED_SET_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER", "Exposed set name must be a valid odata identifier: {IDENTIFIER_MAX_LENGTH}.", new Dictionary<string, string> { { "IDENTIFIER_MAX_LENGTH", identifier_max_length } });

        /// <summary>
        /// CE6523 has two Filled keys: this one takes IDENTIFIER_MAX_LENGTH, the next takes
        /// P_ATH_MAX_LENGTH.
        /// </summary>
        public static ProblemDescription CE6523__EXPOSED_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(string identifier_max_length) =>
            Filled("CE6523", "CE6523__EXPOSED_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER", "Exposed name must be a valid odata identifier: {IDENTIFIER_MAX_LENGTH}.", new Dictionary<string, string> { { "IDENTIFIER_MAX_LENGTH", identifier_max_length } });

        /// <summary>
        /// P_ATH_MAX_LENGTH follows the upper-case rule for p_ath_max_length. It is a different key
        /// from the previous CE6523 entry.
        /// </summary>
        public static ProblemDescription CE6523__EXPOSED_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_OR_DIGITS_AND_HAVE_MAXIMUM_LENGTH(string p_ath_max_length) =>
            Filled("CE6523", "CE6523__EXPOSED_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_OR_DIGITS_AND_HAVE_MAXIMUM_LENGTH", "Exposed name should start with letter followed by letters or digits and have maximum length: {P_ATH_MAX_LENGTH}.", new Dictionary<string, string> { { "P_ATH_MAX_LENGTH", p_ath_max_length } });

        /// <summary>
        /// R_ESOLVE_MESSAGE follows the upper-case rule for r_esolve_message. SELECT comes second.
        /// </summary>
        public static ProblemDescription CE6524__YOUR_DOMAIN_MODEL_HAS_CHANGED_AND_NO_LONGER_CONSISTENT_WITH_MESSAGE_DEFINITION(string r_esolve_message, string select) =>
            Filled("CE6524", "CE6524__YOUR_DOMAIN_MODEL_HAS_CHANGED_AND_NO_LONGER_CONSISTENT_WITH_MESSAGE_DEFINITION", "Your domain model has changed and no longer consistent with message definition: {R_ESOLVE_MESSAGE}, {SELECT}.", new Dictionary<string, string> { { "R_ESOLVE_MESSAGE", r_esolve_message }, { "SELECT", select } });

        /// <summary>
        /// The maximum summary length is passed as text. Example: 500 is passed as "500".
        /// </summary>
        public static ProblemDescription CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN(string max_summary_length) =>
            Filled("CE6525", "CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN", "For maximum readability summary should not be longer than: {MAX_SUMMARY_LENGTH}.", new Dictionary<string, string> { { "MAX_SUMMARY_LENGTH", max_summary_length } });

        /// <summary>
        /// CE6526 has two Filled keys: this one takes IDENTIFIER_MAX_LENGTH, the next takes VALUE.
        /// </summary>
        public static ProblemDescription CE6526__NAMESPACE_NAME_MUST_BE_VALID(string identifier_max_length) =>
            Filled("CE6526", "CE6526__NAMESPACE_NAME_MUST_BE_VALID", "Namespace name must be valid: {IDENTIFIER_MAX_LENGTH}.", new Dictionary<string, string> { { "IDENTIFIER_MAX_LENGTH", identifier_max_length } });

        /// <summary>
        /// This second CE6526 key takes VALUE, so its translation uses a different placeholder from
        /// the first.
        /// </summary>
        public static ProblemDescription CE6526__NAMESPACE_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_DIGITS_OR_DOTS_WITH_MAXIMUM_LENGTH(string value) =>
            Filled("CE6526", "CE6526__NAMESPACE_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_DIGITS_OR_DOTS_WITH_MAXIMUM_LENGTH", "Namespace name should start with letter followed by letters digits or dots with maximum length: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// The order is association, entity, second entity.
        /// </summary>
        public static ProblemDescription CE6531__ENTITY_MODULE_NOT_PUBLISHED(string association_id, string entity_id, string entity_id_2) =>
            Filled("CE6531", "CE6531__ENTITY_MODULE_NOT_PUBLISHED", "Entity module not published: {ASSOCIATION_ID}, {ENTITY_ID}, {ENTITY_ID_2}.", new Dictionary<string, string> { { "ASSOCIATION_ID", association_id }, { "ENTITY_ID", entity_id }, { "ENTITY_ID_2", entity_id_2 } });

        /// <summary>
        /// ASSOCIATION_ID is the only value.
        /// </summary>
        public static ProblemDescription CE6532__ASSOCIATION_MODULE_CANNOT_BE_EXPOSED(string association_id) =>
            Filled("CE6532", "CE6532__ASSOCIATION_MODULE_CANNOT_BE_EXPOSED", "Association module cannot be exposed: {ASSOCIATION_ID}.", new Dictionary<string, string> { { "ASSOCIATION_ID", association_id } });

        /// <summary>
        /// The order is parameter, its type, then the mapping's expected type.
        /// </summary>
        public static ProblemDescription CE6536__PARAMETER_HAS_TYPE_BUT_MAPPING_EXPECTS_TYPE(string name, string data_type, string parameter_data_type) =>
            Filled("CE6536", "CE6536__PARAMETER_HAS_TYPE_BUT_MAPPING_EXPECTS_TYPE", "Parameter has type but mapping expects type: {NAME}, {DATA_TYPE}, {PARAMETER_DATA_TYPE}.", new Dictionary<string, string> { { "NAME", name }, { "DATA_TYPE", data_type }, { "PARAMETER_DATA_TYPE", parameter_data_type } });

        /// <summary>
        /// The order is parameter name, then path. Example: ("id", "orders/{orderId}").
        /// </summary>
        public static ProblemDescription CE6537__PATH_PARAMETER_DOES_NOT_APPEAR_IN_THE_PATH(string name, string path) =>
            Filled("CE6537", "CE6537__PATH_PARAMETER_DOES_NOT_APPEAR_IN_THE_PATH", "Path parameter does not appear in the path: {NAME}, {PATH}.", new Dictionary<string, string> { { "NAME", name }, { "PATH", path } });

        /// <summary>
        /// NAME is the parameter not passed on.
        /// </summary>
        public static ProblemDescription CE6538__PARAMETER_IS_NOT_PASSED_TO_A_MICROFLOW_PARAMETER(string name) =>
            Filled("CE6538", "CE6538__PARAMETER_IS_NOT_PASSED_TO_A_MICROFLOW_PARAMETER", "Parameter is not passed to a microflow parameter: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// The order is name, operation type, microflow type.
        /// </summary>
        public static ProblemDescription CE6539__PARAMETER_HAS_TYPE_IN_OPERATION_BUT_TYPE_IN_MICROFLOW(string name, string data_type, string type) =>
            Filled("CE6539", "CE6539__PARAMETER_HAS_TYPE_IN_OPERATION_BUT_TYPE_IN_MICROFLOW", "Parameter has type in operation but type in microflow: {NAME}, {DATA_TYPE}, {TYPE}.", new Dictionary<string, string> { { "NAME", name }, { "DATA_TYPE", data_type }, { "TYPE", type } });

        /// <summary>
        /// The order is microflow parameter, then the operation parameter already bound to it.
        /// </summary>
        public static ProblemDescription CE6540__MICROFLOW_PARAMETER_ALREADY_GETS_ITS_VALUE_FROM_OPERATION_PARAMETER(string microflow_parameter_name, string existing_parameter_with_same_microflow_parameter_name) =>
            Filled("CE6540", "CE6540__MICROFLOW_PARAMETER_ALREADY_GETS_ITS_VALUE_FROM_OPERATION_PARAMETER", "Microflow parameter already gets its value from operation parameter: {MICROFLOW_PARAMETER_NAME}, {EXISTING_PARAMETER_WITH_SAME_MICROFLOW_PARAMETER_NAME}.", new Dictionary<string, string> { { "MICROFLOW_PARAMETER_NAME", microflow_parameter_name }, { "EXISTING_PARAMETER_WITH_SAME_MICROFLOW_PARAMETER_NAME", existing_parameter_with_same_microflow_parameter_name } });

        /// <summary>
        /// Five strings: list text, mapping entity, list text again, microflow entity, mapping
        /// option text.
        /// </summary>
        public static ProblemDescription CE6544__IMPORT_MAPPING_RETURNS_BUT_MICROFLOW_EXPECTS(string list_string, string mapping_entity_full_name, string list_string_2, string entity_type_full_name, string explain_mapping_option) =>
            Filled("CE6544", "CE6544__IMPORT_MAPPING_RETURNS_BUT_MICROFLOW_EXPECTS", "Import mapping returns but microflow expects: {LIST_STRING}, {MAPPING_ENTITY_FULL_NAME}, {LIST_STRING_2}, {ENTITY_TYPE_FULL_NAME}, {EXPLAIN_MAPPING_OPTION}.", new Dictionary<string, string> { { "LIST_STRING", list_string }, { "MAPPING_ENTITY_FULL_NAME", mapping_entity_full_name }, { "LIST_STRING_2", list_string_2 }, { "ENTITY_TYPE_FULL_NAME", entity_type_full_name }, { "EXPLAIN_MAPPING_OPTION", explain_mapping_option } });

        /// <summary>
        /// NAME is the parameter name that already exists.
        /// </summary>
        public static ProblemDescription CE6546__PARAMETER_NAMED_ALREADY_EXISTS(string name) =>
            Filled("CE6546", "CE6546__PARAMETER_NAMED_ALREADY_EXISTS", "Parameter named already exists: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// EX_MESSAGE holds the caller's exception message text.
        /// </summary>
        public static ProblemDescription CE6547__XML_SCHEMA_ERROR(string ex_message) =>
            Filled("CE6547", "CE6547__XML_SCHEMA_ERROR", "Xml schema error: {EX_MESSAGE}.", new Dictionary<string, string> { { "EX_MESSAGE", ex_message } });

        /// <summary>
        /// VALUE is the duplicated name in the path.
        /// </summary>
        public static ProblemDescription CE6549__OPERATION_PATH_SHOULD_NOT_HAVE_DUPLICATE_NAMES(string value) =>
            Filled("CE6549", "CE6549__OPERATION_PATH_SHOULD_NOT_HAVE_DUPLICATE_NAMES", "Operation path should not have duplicate names: {VALUE}.", new Dictionary<string, string> { { "VALUE", value } });

        /// <summary>
        /// EXPOSED_NAME is the rejected name.
        /// </summary>
        public static ProblemDescription CE6555__IS_NOT_A_VALID_EXTERNAL_NAME(string exposed_name) =>
            Filled("CE6555", "CE6555__IS_NOT_A_VALID_EXTERNAL_NAME", "Is not a valid external name: {EXPOSED_NAME}.", new Dictionary<string, string> { { "EXPOSED_NAME", exposed_name } });

        /// <summary>
        /// The order is display name, exposed name, second display name.
        /// </summary>
        public static ProblemDescription CE6556__HAS_EXTERNAL_NAME_BUT_HAS_SAME_EXTERNAL_NAME(string display_name, string exposed_name, string display_name_2) =>
            Filled("CE6556", "CE6556__HAS_EXTERNAL_NAME_BUT_HAS_SAME_EXTERNAL_NAME", "Has external name but has same external name: {DISPLAY_NAME}, {EXPOSED_NAME}, {DISPLAY_NAME_2}.", new Dictionary<string, string> { { "DISPLAY_NAME", display_name }, { "EXPOSED_NAME", exposed_name }, { "DISPLAY_NAME_2", display_name_2 } });

        /// <summary>
        /// EXPOSED_ITEM_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6557__IS_NOT_A_VALID_EXTERNAL_SINGLE_ITEM_NAME(string exposed_item_name) =>
            Filled("CE6557", "CE6557__IS_NOT_A_VALID_EXTERNAL_SINGLE_ITEM_NAME", "Is not a valid external single item name: {EXPOSED_ITEM_NAME}.", new Dictionary<string, string> { { "EXPOSED_ITEM_NAME", exposed_item_name } });

        /// <summary>
        /// ORIGINAL_NAME is the item that is not an attribute.
        /// </summary>
        public static ProblemDescription CE6558__IS_NOT_AN_ATTRIBUTE_SO_SHOULD_NOT_HAVE_EXAMPLE_VALUE(string original_name) =>
            Filled("CE6558", "CE6558__IS_NOT_AN_ATTRIBUTE_SO_SHOULD_NOT_HAVE_EXAMPLE_VALUE", "Is not an attribute so should not have example value: {ORIGINAL_NAME}.", new Dictionary<string, string> { { "ORIGINAL_NAME", original_name } });

        /// <summary>
        /// ENTITY_ID is the entity that no longer exists.
        /// </summary>
        public static ProblemDescription CE6559__ENTITY_NO_LONGER_EXISTS(string entity_id) =>
            Filled("CE6559", "CE6559__ENTITY_NO_LONGER_EXISTS", "Entity no longer exists: {ENTITY_ID}.", new Dictionary<string, string> { { "ENTITY_ID", entity_id } });

        /// <summary>
        /// The order is the current name, then the previous name.
        /// </summary>
        public static ProblemDescription CE6560__ENTITY_WAS_PREVIOUSLY_CALLED(string entity_id_full_name, string original_name) =>
            Filled("CE6560", "CE6560__ENTITY_WAS_PREVIOUSLY_CALLED", "Entity was previously called: {ENTITY_ID_FULL_NAME}, {ORIGINAL_NAME}.", new Dictionary<string, string> { { "ENTITY_ID_FULL_NAME", entity_id_full_name }, { "ORIGINAL_NAME", original_name } });

        /// <summary>
        /// ATTRIBUTE_ID is the only value.
        /// </summary>
        public static ProblemDescription CE6561__ATTRIBUTE_NO_LONGER_EXISTS(string attribute_id) =>
            Filled("CE6561", "CE6561__ATTRIBUTE_NO_LONGER_EXISTS", "Attribute no longer exists: {ATTRIBUTE_ID}.", new Dictionary<string, string> { { "ATTRIBUTE_ID", attribute_id } });

        /// <summary>
        /// The order is entity, then attribute.
        /// </summary>
        public static ProblemDescription CE6562__ENTITY_NO_LONGER_INHERITS_ATTRIBUTE(string entity_id_full_name, string attribute_id_name) =>
            Filled("CE6562", "CE6562__ENTITY_NO_LONGER_INHERITS_ATTRIBUTE", "Entity no longer inherits attribute: {ENTITY_ID_FULL_NAME}, {ATTRIBUTE_ID_NAME}.", new Dictionary<string, string> { { "ENTITY_ID_FULL_NAME", entity_id_full_name }, { "ATTRIBUTE_ID_NAME", attribute_id_name } });

        /// <summary>
        /// The order is the current name, then the previous name, as in CE6560.
        /// </summary>
        public static ProblemDescription CE6563__ATTRIBUTE_WAS_PREVIOUSLY_CALLED(string attribute_id_full_name, string original_name) =>
            Filled("CE6563", "CE6563__ATTRIBUTE_WAS_PREVIOUSLY_CALLED", "Attribute was previously called: {ATTRIBUTE_ID_FULL_NAME}, {ORIGINAL_NAME}.", new Dictionary<string, string> { { "ATTRIBUTE_ID_FULL_NAME", attribute_id_full_name }, { "ORIGINAL_NAME", original_name } });

        /// <summary>
        /// The order is attribute, then its previous type.
        /// </summary>
        public static ProblemDescription CE6564__ATTRIBUTE_WAS_PREVIOUSLY_OF_TYPE(string attribute_id_full_name, string primitive_type) =>
            Filled("CE6564", "CE6564__ATTRIBUTE_WAS_PREVIOUSLY_OF_TYPE", "Attribute was previously of type: {ATTRIBUTE_ID_FULL_NAME}, {PRIMITIVE_TYPE}.", new Dictionary<string, string> { { "ATTRIBUTE_ID_FULL_NAME", attribute_id_full_name }, { "PRIMITIVE_TYPE", primitive_type } });

        /// <summary>
        /// ORIGINAL_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6565__NAME_IS_ATTRIBUTE_SO_SHOULD_NOT_HAVE_EXTERNAL_SINGLE_ITEM_NAME(string original_name) =>
            Filled("CE6565", "CE6565__NAME_IS_ATTRIBUTE_SO_SHOULD_NOT_HAVE_EXTERNAL_SINGLE_ITEM_NAME", "Name is attribute so should not have external single item name: {ORIGINAL_NAME}.", new Dictionary<string, string> { { "ORIGINAL_NAME", original_name } });

        /// <summary>
        /// ERROR_MESSAGE holds the parse error text.
        /// </summary>
        public static ProblemDescription CE6566__EXPOSED_ATTRIBUTE_GENERIC_PARSE_ERROR(string error_message) =>
            Filled("CE6566", "CE6566__EXPOSED_ATTRIBUTE_GENERIC_PARSE_ERROR", "Exposed attribute generic parse error: {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// ASSOCIATION_ID_FULL_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6567__ASSOCIATION_NO_LONGER_EXISTS(string association_id_full_name) =>
            Filled("CE6567", "CE6567__ASSOCIATION_NO_LONGER_EXISTS", "Association no longer exists: {ASSOCIATION_ID_FULL_NAME}.", new Dictionary<string, string> { { "ASSOCIATION_ID_FULL_NAME", association_id_full_name } });

        /// <summary>
        /// The order is entity, then association.
        /// </summary>
        public static ProblemDescription CE6568__ENTITY_NO_LONGER_PART_OF_ASSOCIATION(string entity_id_full_name, string association_id_name) =>
            Filled("CE6568", "CE6568__ENTITY_NO_LONGER_PART_OF_ASSOCIATION", "Entity no longer part of association: {ENTITY_ID_FULL_NAME}, {ASSOCIATION_ID_NAME}.", new Dictionary<string, string> { { "ENTITY_ID_FULL_NAME", entity_id_full_name }, { "ASSOCIATION_ID_NAME", association_id_name } });

        /// <summary>
        /// The order is association, then entity.
        /// </summary>
        public static ProblemDescription CE6569__ASSOCIATION_USED_TO_REFER_TO(string association_id_name, string entity_id) =>
            Filled("CE6569", "CE6569__ASSOCIATION_USED_TO_REFER_TO", "Association used to refer to: {ASSOCIATION_ID_NAME}, {ENTITY_ID}.", new Dictionary<string, string> { { "ASSOCIATION_ID_NAME", association_id_name }, { "ENTITY_ID", entity_id } });

        /// <summary>
        /// The order is association, then its previous step name.
        /// </summary>
        public static ProblemDescription CE6570__ASSOCIATION_PREVIOUSLY_CALLED(string association_id_name, string last_step_name) =>
            Filled("CE6570", "CE6570__ASSOCIATION_PREVIOUSLY_CALLED", "Association previously called: {ASSOCIATION_ID_NAME}, {LAST_STEP_NAME}.", new Dictionary<string, string> { { "ASSOCIATION_ID_NAME", association_id_name }, { "LAST_STEP_NAME", last_step_name } });

        /// <summary>
        /// ASSOCIATION_ID_FULL_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6571__OCCURRENCE_HAS_CHANGED(string association_id_full_name) =>
            Filled("CE6571", "CE6571__OCCURRENCE_HAS_CHANGED", "Occurrence has changed: {ASSOCIATION_ID_FULL_NAME}.", new Dictionary<string, string> { { "ASSOCIATION_ID_FULL_NAME", association_id_full_name } });

        /// <summary>
        /// The order is entity, then error message.
        /// </summary>
        public static ProblemDescription CE6572__ENTITY_CANT_BE_DELETED(string entity, string error_message) =>
            Filled("CE6572", "CE6572__ENTITY_CANT_BE_DELETED", "Entity cant be deleted: {ENTITY}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ENTITY", entity }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// The order is association, then service.
        /// </summary>
        public static ProblemDescription CE6576__ASSOCIATION_WAS_NOT_GENERATED_BY_SERVICE(string association_id, string consumed_odata_service_id) =>
            Filled("CE6576", "CE6576__ASSOCIATION_WAS_NOT_GENERATED_BY_SERVICE", "Association was not generated by service: {ASSOCIATION_ID}, {CONSUMED_ODATA_SERVICE_ID}.", new Dictionary<string, string> { { "ASSOCIATION_ID", association_id }, { "CONSUMED_ODATA_SERVICE_ID", consumed_odata_service_id } });

        /// <summary>
        /// The order is entity, then container.
        /// </summary>
        public static ProblemDescription CE6577__ENTITY_WAS_NOT_GENERATED_BY_SERVICE(string entity, string container_id) =>
            Filled("CE6577", "CE6577__ENTITY_WAS_NOT_GENERATED_BY_SERVICE", "Entity was not generated by service: {ENTITY}, {CONTAINER_ID}.", new Dictionary<string, string> { { "ENTITY", entity }, { "CONTAINER_ID", container_id } });

        /// <summary>
        /// KEY is the duplicated exposed name.
        /// </summary>
        public static ProblemDescription CE6581__DUPLICATE_EXPOSED_NAME(string key) =>
            Filled("CE6581", "CE6581__DUPLICATE_EXPOSED_NAME", "Duplicate exposed name: {KEY}.", new Dictionary<string, string> { { "KEY", key } });

        /// <summary>
        /// The order is display name, then entity.
        /// </summary>
        public static ProblemDescription CE6583__CANNOT_PUBLISH_ATTRIBUTE(string display_name, string entity_full_name) =>
            Filled("CE6583", "CE6583__CANNOT_PUBLISH_ATTRIBUTE", "Cannot publish attribute: {DISPLAY_NAME}, {ENTITY_FULL_NAME}.", new Dictionary<string, string> { { "DISPLAY_NAME", display_name }, { "ENTITY_FULL_NAME", entity_full_name } });

        /// <summary>
        /// The order is association, then entity.
        /// </summary>
        public static ProblemDescription CE6584__CANNOT_PUBLISH_ASSOCIATION(string association_id, string entity_id) =>
            Filled("CE6584", "CE6584__CANNOT_PUBLISH_ASSOCIATION", "Cannot publish association: {ASSOCIATION_ID}, {ENTITY_ID}.", new Dictionary<string, string> { { "ASSOCIATION_ID", association_id }, { "ENTITY_ID", entity_id } });

        /// <summary>
        /// ENTITY_ID is the only value.
        /// </summary>
        public static ProblemDescription CE6585__ID_MUST_BE_PUBLISHED(string entity_id) =>
            Filled("CE6585", "CE6585__ID_MUST_BE_PUBLISHED", "Id must be published: {ENTITY_ID}.", new Dictionary<string, string> { { "ENTITY_ID", entity_id } });

        /// <summary>
        /// The order is capability, then entity.
        /// </summary>
        public static ProblemDescription CE6587__CAPABILITY_MICROFLOW_PARAMETERS(string persistable_capability, string container_entity_id) =>
            Filled("CE6587", "CE6587__CAPABILITY_MICROFLOW_PARAMETERS", "Capability microflow parameters: {PERSISTABLE_CAPABILITY}, {CONTAINER_ENTITY_ID}.", new Dictionary<string, string> { { "PERSISTABLE_CAPABILITY", persistable_capability }, { "CONTAINER_ENTITY_ID", container_entity_id } });

        /// <summary>
        /// PERSISTABLE_CAPABILITY is the only value.
        /// </summary>
        public static ProblemDescription CE6588__CAPABILITY_MICROFLOW_RETURN_TYPE(string persistable_capability) =>
            Filled("CE6588", "CE6588__CAPABILITY_MICROFLOW_RETURN_TYPE", "Capability microflow return type: {PERSISTABLE_CAPABILITY}.", new Dictionary<string, string> { { "PERSISTABLE_CAPABILITY", persistable_capability } });

        /// <summary>
        /// ERROR_MESSAGE holds the caller's failure text.
        /// </summary>
        public static ProblemDescription CE6589__CANNOT_WRITE_TO_SOURCE(string error_message) =>
            Filled("CE6589", "CE6589__CANNOT_WRITE_TO_SOURCE", "Cannot write to source: {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// CE6590 and CE6591 share ERROR_MESSAGE and differ in create versus delete.
        /// </summary>
        public static ProblemDescription CE6590__ENTITY_ACCESS_RULE_SHOULD_NOT_ALLOW_CREATE(string error_message) =>
            Filled("CE6590", "CE6590__ENTITY_ACCESS_RULE_SHOULD_NOT_ALLOW_CREATE", "Entity access rule should not allow create: {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// This has the same key as CE6590, under a different code.
        /// </summary>
        public static ProblemDescription CE6591__ENTITY_ACCESS_RULE_SHOULD_NOT_ALLOW_DELETE(string error_message) =>
            Filled("CE6591", "CE6591__ENTITY_ACCESS_RULE_SHOULD_NOT_ALLOW_DELETE", "Entity access rule should not allow delete: {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// The order is attribute, then error message.
        /// </summary>
        public static ProblemDescription CE6592__ATTRIBUTE_CANNOT_HAVE_WRITE_RIGHTS(string attr_name, string error_message) =>
            Filled("CE6592", "CE6592__ATTRIBUTE_CANNOT_HAVE_WRITE_RIGHTS", "Attribute cannot have write rights: {ATTR_NAME}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ATTR_NAME", attr_name }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// The order is association, then error message.
        /// </summary>
        public static ProblemDescription CE6593__ASSOCIATION_CANNOT_HAVE_WRITE_RIGHTS(string assoc_name, string error_message) =>
            Filled("CE6593", "CE6593__ASSOCIATION_CANNOT_HAVE_WRITE_RIGHTS", "Association cannot have write rights: {ASSOC_NAME}, {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ASSOC_NAME", assoc_name }, { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// ERROR_MESSAGE is the only value.
        /// </summary>
        public static ProblemDescription CE6594__ACCESS_RULE_SHOULD_NOT_HAVE_XPATH_CONSTRAINT(string error_message) =>
            Filled("CE6594", "CE6594__ACCESS_RULE_SHOULD_NOT_HAVE_XPATH_CONSTRAINT", "Access rule should not have xpath constraint: {ERROR_MESSAGE}.", new Dictionary<string, string> { { "ERROR_MESSAGE", error_message } });

        /// <summary>
        /// CONTAINER_ENTITY_ID is the only value.
        /// </summary>
        public static ProblemDescription CE6598__CAPABILITY_MICROFLOW_PARAMETERS_NON_PERSISTABLE_INSERT(string container_entity_id) =>
            Filled("CE6598", "CE6598__CAPABILITY_MICROFLOW_PARAMETERS_NON_PERSISTABLE_INSERT", "Capability microflow parameters non persistable insert: {CONTAINER_ENTITY_ID}.", new Dictionary<string, string> { { "CONTAINER_ENTITY_ID", container_entity_id } });

        /// <summary>
        /// PERSISTABLE_CAPABILITY is the only value.
        /// </summary>
        public static ProblemDescription CE6599__CAPABILITY_MICROFLOW_PARAMETERS_NON_PERSISTABLE_OTHER(string persistable_capability) =>
            Filled("CE6599", "CE6599__CAPABILITY_MICROFLOW_PARAMETERS_NON_PERSISTABLE_OTHER", "Capability microflow parameters non persistable other: {PERSISTABLE_CAPABILITY}.", new Dictionary<string, string> { { "PERSISTABLE_CAPABILITY", persistable_capability } });

        /// <summary>
        /// ENTITY_TYPE_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6610__NO_CONSUMED_SERVICE_FOUND(string entity_type_name) =>
            Filled("CE6610", "CE6610__NO_CONSUMED_SERVICE_FOUND", "No consumed service found: {ENTITY_TYPE_NAME}.", new Dictionary<string, string> { { "ENTITY_TYPE_NAME", entity_type_name } });

        /// <summary>
        /// The order is container, then service.
        /// </summary>
        public static ProblemDescription CE6611__CONSUMED_SERVICE_DOES_NOT_CONTAIN_SPECIFIED_VIRTUAL_ENTITY(string container_name, string consumed_odata_service_name) =>
            Filled("CE6611", "CE6611__CONSUMED_SERVICE_DOES_NOT_CONTAIN_SPECIFIED_VIRTUAL_ENTITY", "Consumed service does not contain specified virtual entity: {CONTAINER_NAME}, {CONSUMED_ODATA_SERVICE_NAME}.", new Dictionary<string, string> { { "CONTAINER_NAME", container_name }, { "CONSUMED_ODATA_SERVICE_NAME", consumed_odata_service_name } });

        /// <summary>
        /// The order is attribute, then entity type.
        /// </summary>
        public static ProblemDescription CE6612__ATTRIBUTE_OF_VIRTUAL_ENTITY_HAS_NO_MAPPED_VALUE(string attribute_name, string entity_type_name) =>
            Filled("CE6612", "CE6612__ATTRIBUTE_OF_VIRTUAL_ENTITY_HAS_NO_MAPPED_VALUE", "Attribute of virtual entity has no mapped value: {ATTRIBUTE_NAME}, {ENTITY_TYPE_NAME}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name }, { "ENTITY_TYPE_NAME", entity_type_name } });

        /// <summary>
        /// The order is association, then entity type.
        /// </summary>
        public static ProblemDescription CE6613__ASSOCIATION_OF_VIRTUAL_ENTITY_HAS_NO_MAPPED_NAVIGATION(string association_name, string entity_type_name) =>
            Filled("CE6613", "CE6613__ASSOCIATION_OF_VIRTUAL_ENTITY_HAS_NO_MAPPED_NAVIGATION", "Association of virtual entity has no mapped navigation: {ASSOCIATION_NAME}, {ENTITY_TYPE_NAME}.", new Dictionary<string, string> { { "ASSOCIATION_NAME", association_name }, { "ENTITY_TYPE_NAME", entity_type_name } });

        /// <summary>
        /// The order is attribute, then entity.
        /// </summary>
        public static ProblemDescription CE6614__ATTRIBUTE_HAS_NO_MAPPED_ENTITY(string attribute_name, string entity_name) =>
            Filled("CE6614", "CE6614__ATTRIBUTE_HAS_NO_MAPPED_ENTITY", "Attribute has no mapped entity: {ATTRIBUTE_NAME}, {ENTITY_NAME}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name }, { "ENTITY_NAME", entity_name } });

        /// <summary>
        /// This has the same shape as CE6614 with a different code and template.
        /// </summary>
        public static ProblemDescription CE6615__ATTRIBUTE_HAS_NO_REMOTE_ATTRIBUTE(string attribute_name, string entity_name) =>
            Filled("CE6615", "CE6615__ATTRIBUTE_HAS_NO_REMOTE_ATTRIBUTE", "Attribute has no remote attribute: {ATTRIBUTE_NAME}, {ENTITY_NAME}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name }, { "ENTITY_NAME", entity_name } });

        /// <summary>
        /// The order is attribute, remote type, original type.
        /// </summary>
        public static ProblemDescription CE6616__ATTRIBUTE_HAS_WRONG_TYPE(string attribute_name, string remote_data_type, string original_type) =>
            Filled("CE6616", "CE6616__ATTRIBUTE_HAS_WRONG_TYPE", "Attribute has wrong type: {ATTRIBUTE_NAME}, {REMOTE_DATA_TYPE}, {ORIGINAL_TYPE}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name }, { "REMOTE_DATA_TYPE", remote_data_type }, { "ORIGINAL_TYPE", original_type } });

        /// <summary>
        /// The order is container, then entity.
        /// </summary>
        public static ProblemDescription CE6617__ASSOCIATION_HAS_NO_MAPPED_ENTITY(string container_name, string entity_name) =>
            Filled("CE6617", "CE6617__ASSOCIATION_HAS_NO_MAPPED_ENTITY", "Association has no mapped entity: {CONTAINER_NAME}, {ENTITY_NAME}.", new Dictionary<string, string> { { "CONTAINER_NAME", container_name }, { "ENTITY_NAME", entity_name } });

        /// <summary>
        /// The order is remote navigation property, child, parent.
        /// </summary>
        public static ProblemDescription CE6618__ASSOCIATION_HAS_WRONG_NAVIGATION(string remote_child_navigation_property, string child_name, string parent_name) =>
            Filled("CE6618", "CE6618__ASSOCIATION_HAS_WRONG_NAVIGATION", "Association has wrong navigation: {REMOTE_CHILD_NAVIGATION_PROPERTY}, {CHILD_NAME}, {PARENT_NAME}.", new Dictionary<string, string> { { "REMOTE_CHILD_NAVIGATION_PROPERTY", remote_child_navigation_property }, { "CHILD_NAME", child_name }, { "PARENT_NAME", parent_name } });

        /// <summary>
        /// The order is container, type, multiplicity type.
        /// </summary>
        public static ProblemDescription CE6619__ASSOCIATION_HAS_WRONG_TYPE(string container_name, string type, string get_multiplicity_type) =>
            Filled("CE6619", "CE6619__ASSOCIATION_HAS_WRONG_TYPE", "Association has wrong type: {CONTAINER_NAME}, {TYPE}, {GET_MULTIPLICITY_TYPE}.", new Dictionary<string, string> { { "CONTAINER_NAME", container_name }, { "TYPE", type }, { "GET_MULTIPLICITY_TYPE", get_multiplicity_type } });

        /// <summary>
        /// This has CE6619's shape with OWNER in the middle.
        /// </summary>
        public static ProblemDescription CE6620__ASSOCIATION_HAS_WRONG_OWNER(string container_name, string owner, string get_multiplicity_type) =>
            Filled("CE6620", "CE6620__ASSOCIATION_HAS_WRONG_OWNER", "Association has wrong owner: {CONTAINER_NAME}, {OWNER}, {GET_MULTIPLICITY_TYPE}.", new Dictionary<string, string> { { "CONTAINER_NAME", container_name }, { "OWNER", owner }, { "GET_MULTIPLICITY_TYPE", get_multiplicity_type } });

        /// <summary>
        /// Both lengths come as text prepared by the caller. Example: ("Code", "200", "unlimited").
        /// </summary>
        public static ProblemDescription CE6621__ATTRIBUTE_HAS_WRONG_MAX_LENGTH(string attribute_name, string length_with_unlimited, string schema_max_length_with_unlimited) =>
            Filled("CE6621", "CE6621__ATTRIBUTE_HAS_WRONG_MAX_LENGTH", "Attribute has wrong max length: {ATTRIBUTE_NAME}, {LENGTH_WITH_UNLIMITED}, {SCHEMA_MAX_LENGTH_WITH_UNLIMITED}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name }, { "LENGTH_WITH_UNLIMITED", length_with_unlimited }, { "SCHEMA_MAX_LENGTH_WITH_UNLIMITED", schema_max_length_with_unlimited } });

        /// <summary>
        /// ATTRIBUTE_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6622__ATTRIBUTE_TYPE_IS_NOT_SUPPORTED(string attribute_name) =>
            Filled("CE6622", "CE6622__ATTRIBUTE_TYPE_IS_NOT_SUPPORTED", "Attribute type is not supported: {ATTRIBUTE_NAME}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name } });

        /// <summary>
        /// The order is attribute, remote type, original type, as in CE6616.
        /// </summary>
        public static ProblemDescription CE6623__ATTRIBUTE_REMOTE_TYPE_HAS_CHANGED(string attribute_name, string remote_type, string original_type) =>
            Filled("CE6623", "CE6623__ATTRIBUTE_REMOTE_TYPE_HAS_CHANGED", "Attribute remote type has changed: {ATTRIBUTE_NAME}, {REMOTE_TYPE}, {ORIGINAL_TYPE}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name }, { "REMOTE_TYPE", remote_type }, { "ORIGINAL_TYPE", original_type } });

        /// <summary>
        /// The order is attribute, then container.
        /// </summary>
        public static ProblemDescription CE6624__ADD_A_UNIQUE_VALIDATION_RULE(string attribute_id_name, string container) =>
            Filled("CE6624", "CE6624__ADD_A_UNIQUE_VALIDATION_RULE", "Add a unique validation rule: {ATTRIBUTE_ID_NAME}, {CONTAINER}.", new Dictionary<string, string> { { "ATTRIBUTE_ID_NAME", attribute_id_name }, { "CONTAINER", container } });

        /// <summary>
        /// CHILD_IDENTIFIER is the only value.
        /// </summary>
        public static ProblemDescription CE6625__DELETE_BEHAVIOR_NOT_ALLOWED_WITH_EXTERNAL_ENTITIES(string child_identifier) =>
            Filled("CE6625", "CE6625__DELETE_BEHAVIOR_NOT_ALLOWED_WITH_EXTERNAL_ENTITIES", "Delete behavior not allowed with external entities: {CHILD_IDENTIFIER}.", new Dictionary<string, string> { { "CHILD_IDENTIFIER", child_identifier } });

        /// <summary>
        /// Four strings: attribute, value, and two filterable texts. FILTERABLE_2 keeps the second
        /// distinct.
        /// </summary>
        public static ProblemDescription CE6630__CAPABILITY_MISMATCH(string attribute_name, string value, string filterable, string filterable_2) =>
            Filled("CE6630", "CE6630__CAPABILITY_MISMATCH", "Capability mismatch: {ATTRIBUTE_NAME}, {VALUE}, {FILTERABLE}, {FILTERABLE_2}.", new Dictionary<string, string> { { "ATTRIBUTE_NAME", attribute_name }, { "VALUE", value }, { "FILTERABLE", filterable }, { "FILTERABLE_2", filterable_2 } });

        /// <summary>
        /// GET_CAPTION and GET_CAPTION_2 carry the two version captions in parameter order.
        /// </summary>
        public static ProblemDescription CE6631__ODATA_VERSION_MISMATCH(string get_caption, string get_caption_2) =>
            Filled("CE6631", "CE6631__ODATA_VERSION_MISMATCH", "Odata version mismatch: {GET_CAPTION}, {GET_CAPTION_2}.", new Dictionary<string, string> { { "GET_CAPTION", get_caption }, { "GET_CAPTION_2", get_caption_2 } });

        /// <summary>
        /// CONTAINER_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6650__ENTITY_TYPE_HAS_ENTITY_SET(string container_name) =>
            Filled("CE6650", "CE6650__ENTITY_TYPE_HAS_ENTITY_SET", "Entity type has entity set: {CONTAINER_NAME}.", new Dictionary<string, string> { { "CONTAINER_NAME", container_name } });

        /// <summary>
        /// CE6659 and CE6661 both take CONTAINER_NAME and differ only in their template.
        /// </summary>
        public static ProblemDescription CE6659__ENTITY_SET_CANNOT_BE_EMPTY(string container_name) =>
            Filled("CE6659", "CE6659__ENTITY_SET_CANNOT_BE_EMPTY", "Entity set cannot be empty: {CONTAINER_NAME}.", new Dictionary<string, string> { { "CONTAINER_NAME", container_name } });

        /// <summary>
        /// CONTAINER_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6661__KEY_PART_NAME_CANNOT_BE_EMPTY(string container_name) =>
            Filled("CE6661", "CE6661__KEY_PART_NAME_CANNOT_BE_EMPTY", "Key part name cannot be empty: {CONTAINER_NAME}.", new Dictionary<string, string> { { "CONTAINER_NAME", container_name } });

        /// <summary>
        /// ENTITY_SET_NAME is the set that was not found.
        /// </summary>
        public static ProblemDescription CE6662__ENTITY_SET_NOT_FOUND(string entity_set_name) =>
            Filled("CE6662", "CE6662__ENTITY_SET_NOT_FOUND", "Entity set not found: {ENTITY_SET_NAME}.", new Dictionary<string, string> { { "ENTITY_SET_NAME", entity_set_name } });

        /// <summary>
        /// PATH_NAME is the only value.
        /// </summary>
        public static ProblemDescription CE6666__INTERRUPTING_BOUNDARY_MISSING_JUMP_ACTIVITY(string path_name) =>
            Filled("CE6666", "CE6666__INTERRUPTING_BOUNDARY_MISSING_JUMP_ACTIVITY", "Interrupting boundary missing jump activity: {PATH_NAME}.", new Dictionary<string, string> { { "PATH_NAME", path_name } });

        /// <summary>
        /// Four strings: value, joined list, type and name, second value.
        /// </summary>
        public static ProblemDescription CE6677__MICROFLOW_SELECTED_FOR_ASSIGNING_THIS_USER_TASK_SHOULD_ACCEPT(string value, string commas_and, string type_and_name, string value_2) =>
            Filled("CE6677", "CE6677__MICROFLOW_SELECTED_FOR_ASSIGNING_THIS_USER_TASK_SHOULD_ACCEPT", "Microflow selected for assigning this user task should accept: {VALUE}, {COMMAS_AND}, {TYPE_AND_NAME}, {VALUE_2}.", new Dictionary<string, string> { { "VALUE", value }, { "COMMAS_AND", commas_and }, { "TYPE_AND_NAME", type_and_name }, { "VALUE_2", value_2 } });

        /// <summary>
        /// The order is value, type and name, condition type.
        /// </summary>
        public static ProblemDescription CE6678__EXPECTED_A_MICROFLOW_RETURNING_BOOLEAN_ENUMERATION_OR_NOTHING(string value, string type_and_name, string condition_type) =>
            Filled("CE6678", "CE6678__EXPECTED_A_MICROFLOW_RETURNING_BOOLEAN_ENUMERATION_OR_NOTHING", "Expected a microflow returning boolean enumeration or nothing: {VALUE}, {TYPE_AND_NAME}, {CONDITION_TYPE}.", new Dictionary<string, string> { { "VALUE", value }, { "TYPE_AND_NAME", type_and_name }, { "CONDITION_TYPE", condition_type } });

        /// <summary>
        /// IDENTIFIER is the attribute not found in the service.
        /// </summary>
        public static ProblemDescription CE6730__ATTRIBUTE_IS_NOT_PART_OF_ENTITY_IN_SERVICE(string identifier) =>
            Filled("CE6730", "CE6730__ATTRIBUTE_IS_NOT_PART_OF_ENTITY_IN_SERVICE", "Attribute is not part of entity in service: {IDENTIFIER}.", new Dictionary<string, string> { { "IDENTIFIER", identifier } });

        /// <summary>
        /// All three counts are passed as text. Example: ("8", "12", "10") maps PARALLELISM,
        /// TOTAL_PARALLELISM and M_AXIMUM_PARALLELISM in that order.
        /// </summary>
        public static ProblemDescription CE7034__GIVEN_THREAD_COUNT_IS_HIGHER_THAN_THE_MAXIMUM_FOR_THE_QUEUE(string parallelism, string total_parallelism, string m_aximum_parallelism) =>
            Filled("CE7034", "CE7034__GIVEN_THREAD_COUNT_IS_HIGHER_THAN_THE_MAXIMUM_FOR_THE_QUEUE", "Given thread count is higher than the maximum for the queue: {PARALLELISM}, {TOTAL_PARALLELISM}, {M_AXIMUM_PARALLELISM}.", new Dictionary<string, string> { { "PARALLELISM", parallelism }, { "TOTAL_PARALLELISM", total_parallelism }, { "M_AXIMUM_PARALLELISM", m_aximum_parallelism } });

        /// <summary>
        /// The bounds are passed as text. Example: ("-2147483648", "2147483647") maps MIN_VALUE
        /// then MAX_VALUE.
        /// </summary>
        public static ProblemDescription CE9702__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_OUT_OF_RANGE(string min_value, string max_value) =>
            Filled("CE9702", "CE9702__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_OUT_OF_RANGE", "Numeric attribute default value out of range: {MIN_VALUE}, {MAX_VALUE}.", new Dictionary<string, string> { { "MIN_VALUE", min_value }, { "MAX_VALUE", max_value } });

        /// <summary>
        /// TYPE_AND_NAME is the only value. This is the last CE entry.
        /// </summary>
        public static ProblemDescription CE9810__PROJECT_LEVEL_ACCESS_RULE_DEPRECATION(string type_and_name) =>
            Filled("CE9810", "CE9810__PROJECT_LEVEL_ACCESS_RULE_DEPRECATION", "Project level access rule deprecation: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// The CW entries start here, in the same layout as the CE entries: fixed texts first, then
        /// entries that take values.
        /// </summary>
        public static ProblemDescription CW0029__MODULE_ROLE_NOT_PART_USER_ROLE =>
            FixedText("CW0029", "CW0029__MODULE_ROLE_NOT_PART_USER_ROLE", "Module role not part user role.");

        /// <summary>
        /// The code is "CW0046", and the key starts with the same prefix. The two literals are kept
        /// equal by convention only.
        /// </summary>
        public static ProblemDescription CW0046__CERTIFICATE_EXPIRED =>
            FixedText("CW0046", "CW0046__CERTIFICATE_EXPIRED", "Certificate expired.");

        public static ProblemDescription CW0134__STRICT_PAGE_URL_CHECKING_DISABLED =>
            FixedText("CW0134", "CW0134__STRICT_PAGE_URL_CHECKING_DISABLED", "Strict page url checking disabled.");

        public static ProblemDescription CW0158__EMPTY_MAPPING_SCHEMA_ELEMENTS_SELECTED =>
            FixedText("CW0158", "CW0158__EMPTY_MAPPING_SCHEMA_ELEMENTS_SELECTED", "Empty mapping schema elements selected.");

        /// <summary>
        /// CW0046 and CW0193 separate an expired certificate from an invalid one, and neither names
        /// the certificate.
        /// </summary>
        public static ProblemDescription CW0193__CERTIFICATE_NOT_VALID =>
            FixedText("CW0193", "CW0193__CERTIFICATE_NOT_VALID", "Certificate not valid.");

        public static ProblemDescription CW0212__TYPE_PARAMETER_NOT_USED =>
            FixedText("CW0212", "CW0212__TYPE_PARAMETER_NOT_USED", "Type parameter not used.");

        /// <summary>
        /// CW9501 and CW9502 concern the app id in a feedback widget; no id value is attached.
        /// </summary>
        public static ProblemDescription CW9501__FEEDBACK_WIDGET_WITH_APP_ID_IN_APP_WITHOUT_ID =>
            FixedText("CW9501", "CW9501__FEEDBACK_WIDGET_WITH_APP_ID_IN_APP_WITHOUT_ID", "Feedback widget with app id in app without id.");

        public static ProblemDescription CW9502__DIFFERENT_APP_ID_IN_FEEDBACK_WIDGET =>
            FixedText("CW9502", "CW9502__DIFFERENT_APP_ID_IN_FEEDBACK_WIDGET", "Different app id in feedback widget.");

        /// <summary>
        /// CW9513 and CW9514 report two deprecations under separate codes and keys.
        /// </summary>
        public static ProblemDescription CW9513__DOJO_CLIENT_IS_DEPRECATED =>
            FixedText("CW9513", "CW9513__DOJO_CLIENT_IS_DEPRECATED", "Dojo client is deprecated.");

        public static ProblemDescription CW9514__DOCUMENT_TEMPLATES_ARE_DEPRECATED =>
            FixedText("CW9514", "CW9514__DOCUMENT_TEMPLATES_ARE_DEPRECATED", "Document templates are deprecated.");

        /// <summary>
        /// The CW entries that take values start here and go through Filled like the CE ones.
        /// Example: ("Nanoflow") maps TYPE to "Nanoflow".
        /// </summary>
        public static ProblemDescription CW0010__MICROFLOW_DOES_NOT_DO_ANYTHING(string type) =>
            Filled("CW0010", "CW0010__MICROFLOW_DOES_NOT_DO_ANYTHING", "Microflow does not do anything: {TYPE}.", new Dictionary<string, string> { { "TYPE", type } });

        /// <summary>
        /// TYPE_AND_NAME is the activity with the side effect.
        /// </summary>
        public static ProblemDescription CW0040__ACTION_ACTIVITY_HAS_SIDE_EFFECT(string type_and_name) =>
            Filled("CW0040", "CW0040__ACTION_ACTIVITY_HAS_SIDE_EFFECT", "Action activity has side effect: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// XML_QUALIFIED_NAME is the only value. The limit is written in the template.
        /// </summary>
        public static ProblemDescription CW0060__ELEMENT_MAXIMUM_OCCURRENCE_GREATER_THAN_100(string xml_qualified_name) =>
            Filled("CW0060", "CW0060__ELEMENT_MAXIMUM_OCCURRENCE_GREATER_THAN_100", "Element maximum occurrence greater than 100: {XML_QUALIFIED_NAME}.", new Dictionary<string, string> { { "XML_QUALIFIED_NAME", xml_qualified_name } });

        /// <summary>
        /// VARIABLE_NAME is the unused variable.
        /// </summary>
        public static ProblemDescription CW0094__VARIABLE_NEVER_USED(string variable_name) =>
            Filled("CW0094", "CW0094__VARIABLE_NEVER_USED", "Variable never used: {VARIABLE_NAME}.", new Dictionary<string, string> { { "VARIABLE_NAME", variable_name } });

        /// <summary>
        /// TO_LOWER_INVARIANT is prepared by the caller. No case change happens here.
        /// </summary>
        public static ProblemDescription CW0098__NAME_COMMON_JAVA_PACKAGE_PREFIX(string to_lower_invariant) =>
            Filled("CW0098", "CW0098__NAME_COMMON_JAVA_PACKAGE_PREFIX", "Name common java package prefix: {TO_LOWER_INVARIANT}.", new Dictionary<string, string> { { "TO_LOWER_INVARIANT", to_lower_invariant } });

        /// <summary>
        /// The order is type, then identifier.
        /// </summary>
        public static ProblemDescription CW0114__ACCESSIBLE_THROUGH_SERVER_NOT_NECESSARY(string type, string identifier) =>
            Filled("CW0114", "CW0114__ACCESSIBLE_THROUGH_SERVER_NOT_NECESSARY", "Accessible through server not necessary: {TYPE}, {IDENTIFIER}.", new Dictionary<string, string> { { "TYPE", type }, { "IDENTIFIER", identifier } });

        /// <summary>
        /// TYPE_AND_NAME is the only value.
        /// </summary>
        public static ProblemDescription CW0149__ACCESS_RULES_EXIST_WITH_MODULE_ROLE_SYSTEMUSER(string type_and_name) =>
            Filled("CW0149", "CW0149__ACCESS_RULES_EXIST_WITH_MODULE_ROLE_SYSTEMUSER", "Access rules exist with module role systemuser: {TYPE_AND_NAME}.", new Dictionary<string, string> { { "TYPE_AND_NAME", type_and_name } });

        /// <summary>
        /// DEFAULT_TARGET_NAMESPACE is the namespace still in use.
        /// </summary>
        public static ProblemDescription CW0188__TARGET_NAMESPACE_IS_DEFAULT(string default_target_namespace) =>
            Filled("CW0188", "CW0188__TARGET_NAMESPACE_IS_DEFAULT", "Target namespace is default: {DEFAULT_TARGET_NAMESPACE}.", new Dictionary<string, string> { { "DEFAULT_TARGET_NAMESPACE", default_target_namespace } });

        /// <summary>
        /// IDENTIFIER is the entity being committed.
        /// </summary>
        public static ProblemDescription CW0207__COMMITTING_ENTITY_COULD_RESULT_IN_INFINITE_LOOP(string identifier) =>
            Filled("CW0207", "CW0207__COMMITTING_ENTITY_COULD_RESULT_IN_INFINITE_LOOP", "Committing entity could result in infinite loop: {IDENTIFIER}.", new Dictionary<string, string> { { "IDENTIFIER", identifier } });

        /// <summary>
        /// HASH_ALGORITHM is the selected algorithm name.
        /// </summary>
        public static ProblemDescription CW0250__SELECTED_HASH_ALGORITHM_NOT_RECOMMENDED(string hash_algorithm) =>
            Filled("CW0250", "CW0250__SELECTED_HASH_ALGORITHM_NOT_RECOMMENDED", "Selected hash algorithm not recommended: {HASH_ALGORITHM}.", new Dictionary<string, string> { { "HASH_ALGORITHM", hash_algorithm } });

        /// <summary>
        /// WARNING_MESSAGE is inserted whole.
        /// </summary>
        public static ProblemDescription CW0261__ELEMENT_WARNING_MESSAGE__MAPPING_ELEMENT(string warning_message) =>
            Filled("CW0261", "CW0261__ELEMENT_WARNING_MESSAGE__MAPPING_ELEMENT", "Element warning message mapping element: {WARNING_MESSAGE}.", new Dictionary<string, string> { { "WARNING_MESSAGE", warning_message } });

        /// <summary>
        /// MESSAGE is the only value.
        /// </summary>
        public static ProblemDescription CW0263__TEXT_WARNING__TEXT(string message) =>
            Filled("CW0263", "CW0263__TEXT_WARNING__TEXT", "Text warning text: {MESSAGE}.", new Dictionary<string, string> { { "MESSAGE", message } });

        /// <summary>
        /// GET_QUALIFIED_NAME is the only value, as in CE6300.
        /// </summary>
        public static ProblemDescription CW6301__EXPOSING_OBJECT_ID_IS_NOT_RECOMMENDED(string get_qualified_name) =>
            Filled("CW6301", "CW6301__EXPOSING_OBJECT_ID_IS_NOT_RECOMMENDED", "Exposing object id is not recommended: {GET_QUALIFIED_NAME}.", new Dictionary<string, string> { { "GET_QUALIFIED_NAME", get_qualified_name } });

        /// <summary>
        /// ENTITY_ID is the unused entity type.
        /// </summary>
        public static ProblemDescription CW7239__ENTITY_TYPE_NOT_USED(string entity_id) =>
            Filled("CW7239", "CW7239__ENTITY_TYPE_NOT_USED", "Entity type not used: {ENTITY_ID}.", new Dictionary<string, string> { { "ENTITY_ID", entity_id } });

        /// <summary>
        /// This key has three underscores after the code, and it is used exactly as written. The
        /// parameter x_name becomes X_NAME.
        /// </summary>
        public static ProblemDescription CW7446___DESIGN_PROPERTY_USE_OF_RESERVED_CATEGORY(string x_name) =>
            Filled("CW7446", "CW7446___DESIGN_PROPERTY_USE_OF_RESERVED_CATEGORY", "Design property use of reserved category: {X_NAME}.", new Dictionary<string, string> { { "X_NAME", x_name } });

        /// <summary>
        /// NAME is the custom image identifier.
        /// </summary>
        public static ProblemDescription CW9504__CUSTOM_IMAGE_IDENTIFIER(string name) =>
            Filled("CW9504", "CW9504__CUSTOM_IMAGE_IDENTIFIER", "Custom image identifier: {NAME}.", new Dictionary<string, string> { { "NAME", name } });

        /// <summary>
        /// The minimum version is passed as text under the key made from the parameter name, as it
        /// stands.
        /// </summary>
        public static ProblemDescription CW9508__MIN_ATLAS_CORE_VERSION_REQUIRED(string atlas_core_min_version_for_mx10) =>
            Filled("CW9508", "CW9508__MIN_ATLAS_CORE_VERSION_REQUIRED", "Min atlas core version required: {ATLAS_CORE_MIN_VERSION_FOR_MX10}.", new Dictionary<string, string> { { "ATLAS_CORE_MIN_VERSION_FOR_MX10", atlas_core_min_version_for_mx10 } });

        /// <summary>
        /// UNUSED_PARAMETER_NAME is the only value, and this is the last entry in the class.
        /// </summary>
        public static ProblemDescription CW9510__CONSUMED_REST_OPERATION_PARAMETER_IS_UNUSED(string unused_parameter_name) =>
            Filled("CW9510", "CW9510__CONSUMED_REST_OPERATION_PARAMETER_IS_UNUSED", "Consumed rest operation parameter is unused: {UNUSED_PARAMETER_NAME}.", new Dictionary<string, string> { { "UNUSED_PARAMETER_NAME", unused_parameter_name } });
    }
}
