/*
 * Builds ProblemDescription values for a block of CE-coded checks, each pairing a fixed English
 * message with an optional translated template taken from a shared translation catalog. Every
 * member follows one path. It puts caller values, if there are any, into a variables dictionary
 * and interpolates them into the English text. It then asks translationCatalog for a translation
 * under a key equal to the member name and wraps the result with CreateLocalizableString. When the
 * catalog value or its translation is null or empty, the message is English only; otherwise the
 * cleaned translation is passed as the template. Members that take no values are properties that
 * rebuild the description on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Internationalization.CustomCatalogs;

namespace Zenranix.Modeler.Common 
{
    public partial class ProblemDescriptions 
    {
        /// <summary>
        /// Builds the CE7070 description from one caller-supplied duplicates string, stored under
        /// DUPLICATES and not changed by this method, so any joining of several names has to happen
        /// before the call. It is the pattern that every parameterized factory in this partial
        /// class repeats.
        /// </summary>
        public static ProblemDescription CE7070__DUPLICATE_NAMES(string duplicates)
        {
            // The keys must equal the braced names in the English text below, and a translated
            // template refers to the values by these same names. The collection initializer calls
            // Add, so a repeated key would throw ArgumentException each time the method runs.
            var variables = new Dictionary<String, String>() {
                { "DUPLICATES", duplicates }
            };
            // The English text is built first and used in both branches below, so it is computed
            // even when a translation exists.
            var english = Interpolate("Duplicate names of {DUPLICATES}.", variables);

            // The null-conditional operator turns a null catalog Value into a null translation
            // instead of an exception, and the next line treats that the same as an empty string.
            // The key string equals the method name, so the two must be renamed together.
            var translation = translationCatalog.Value?.GetTranslation("CE7070__DUPLICATE_NAMES");
            // With no translation the message carries only the English text. With one, the raw
            // translation is cleaned, interpolated with the same variables dictionary, and cleaned
            // again, so text arriving through the variable values also passes through
            // CleanTemplate before it becomes the template.
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            // The code literal matches the prefix of both the method name and the catalog key.
            // Every factory here passes an empty string as the third argument.
            return new ProblemDescription("CE7070", message, "");
        }

        /// <summary>
        /// This is a property rather than a method because the message has no variables. Each read
        /// runs the getter again, so it performs a fresh catalog lookup and returns a new
        /// ProblemDescription instance instead of a cached one.
        /// </summary>
        public static ProblemDescription CE7072__INVALID_HEADER_NAME { 
            get {
                var translation = translationCatalog.Value?.GetTranslation("CE7072__INVALID_HEADER_NAME");
                // The English literal appears twice on this line, once per branch, and both copies
                // must be edited together or the untranslated and translated cases will carry
                // different source text. The translation is cleaned but not interpolated, since
                // there is nothing to substitute.
                var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString("Name may only contain letters, digits and punctuation symbols.") : CreateLocalizableString("Name may only contain letters, digits and punctuation symbols.", template: CleanTemplate(translation));
                // As with the parameterized factories, the code string must stay in step with the
                // prefix of the property name and the catalog key above.
                return new ProblemDescription("CE7072", message, ""); 
            }
        }
        /// <summary>
        /// CE7073 follows the same property pattern as CE7072: fixed English text, with a
        /// translation used only as a cleaned template.
        /// </summary>
        public static ProblemDescription CE7073__CONSTANT_NEEDS_TO_BE_DEFINED { 
            get {
                var translation = translationCatalog.Value?.GetTranslation("CE7073__CONSTANT_NEEDS_TO_BE_DEFINED");
                var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString("Constant needs to be defined.") : CreateLocalizableString("Constant needs to be defined.", template: CleanTemplate(translation));
                return new ProblemDescription("CE7073", message, ""); 
            }
        }

        /// <summary>
        /// Builds CE7075 from one value. The single quotes around the placeholder come from the
        /// English literal, not from parameter_name.
        /// </summary>
        public static ProblemDescription CE7075__QUERY_PARAMETER_VALUE_REQUIRED(string parameter_name)
        {
            var variables = new Dictionary<String, String>() {
                { "PARAMETER_NAME", parameter_name }
            };
            // Example: parameter_name = "page" gives a dictionary holding PARAMETER_NAME mapped to
            // "page", which Interpolate receives together with the text containing
            // '{PARAMETER_NAME}'.
            var english = Interpolate("The value for query parameter '{PARAMETER_NAME}' is required.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7075__QUERY_PARAMETER_VALUE_REQUIRED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7075", message, "");
        }

        /// <summary>
        /// CE7079 places the data source type at the very start of the sentence, ahead of all fixed
        /// text.
        /// </summary>
        public static ProblemDescription CE7079__DATA_SOURCE_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE(string datasourcetype)
        {
            // Unlike the upper-case keys elsewhere, this key is spelled datasourceType, and the
            // English text uses that exact spelling. A translation for this key has to use it too,
            // and a change on either side must be mirrored on the other.
            var variables = new Dictionary<String, String>() {
                { "datasourceType", datasourcetype }
            };
            var english = Interpolate("{datasourceType} data source cannot be used on pages that are accessible through an offline-based navigation profile.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7079__DATA_SOURCE_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7079", message, "");
        }

        /// <summary>
        /// CE7128 places additional_info after the fixed sentence, separated by a space that is
        /// part of the literal.
        /// </summary>
        public static ProblemDescription CE7128__RETURN_TYPE_CANNOT_DETERMINED_FROM_ARGUMENTS(string additional_info)
        {
            var variables = new Dictionary<String, String>() {
                { "ADDITIONAL_INFO", additional_info }
            };
            var english = Interpolate("The return type cannot be determined from the arguments. {ADDITIONAL_INFO}", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7128__RETURN_TYPE_CANNOT_DETERMINED_FROM_ARGUMENTS");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7128", message, "");
        }

        /// <summary>
        /// CE7158 is a fixed-text property. The character limit exists only inside the English
        /// literal, and nothing in this getter checks any length.
        /// </summary>
        public static ProblemDescription CE7158__PUBLISHED_KAFKA_RESOURCE_EXPOSED_NAME_TOO_LONG { 
            get {
                var translation = translationCatalog.Value?.GetTranslation("CE7158__PUBLISHED_KAFKA_RESOURCE_EXPOSED_NAME_TOO_LONG");
                // Both branches repeat the same long literal, so a wording change has to be made
                // in both places.
                var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString("The Published Kafka Resource's name cannot be longer than 63 characters, please choose a shorter name.") : CreateLocalizableString("The Published Kafka Resource's name cannot be longer than 63 characters, please choose a shorter name.", template: CleanTemplate(translation));
                return new ProblemDescription("CE7158", message, ""); 
            }
        }
        /// <summary>
        /// CE7159 puts the constants value after a colon at the end of the sentence, and the caller
        /// supplies the whole list as one string.
        /// </summary>
        public static ProblemDescription CE7159__PRIVATE_CONSTANT_VALUES_NOT_SPECIFIED(string constants)
        {
            var variables = new Dictionary<String, String>() {
                { "CONSTANTS", constants }
            };
            var english = Interpolate("The active configuration contains private constant values that require a value to be entered: {CONSTANTS}", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7159__PRIVATE_CONSTANT_VALUES_NOT_SPECIFIED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7159", message, "");
        }

        /// <summary>
        /// CE7198 takes two values. The percentage in the text is fixed wording, and this method
        /// does no arithmetic or range check on size or region.
        /// </summary>
        public static ProblemDescription CE7198__CANNOT_MORE_THAN_PERCENT(string size,string region)
        {
            var variables = new Dictionary<String, String>() {
                { "SIZE", size },
                { "REGION", region }
            };
            // Example: size = "Width" and region = "Container" fill the SIZE and REGION keys, and
            // the English text orders them as {SIZE} of {REGION}. A translated template is
            // interpolated with the same dictionary, so it can place the two names in a different
            // order.
            var english = Interpolate("{SIZE} of {REGION} cannot be more than 100 percent.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7198__CANNOT_MORE_THAN_PERCENT");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7198", message, "");
        }

        /// <summary>
        /// CE7210 puts not_allowed_widgets_types after a colon, so any list formatting is left to
        /// the caller.
        /// </summary>
        public static ProblemDescription CE7210__CANNOT_HAVE_LEGACY_WIDGET_WITH_ACTIVE_PAGE(string not_allowed_widgets_types)
        {
            var variables = new Dictionary<String, String>() {
                { "NOT_ALLOWED_WIDGETS_TYPES", not_allowed_widgets_types }
            };
            var english = Interpolate("The following widgets are not allowed to be used in a tab container with active tab attribute: {NOT_ALLOWED_WIDGETS_TYPES}", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7210__CANNOT_HAVE_LEGACY_WIDGET_WITH_ACTIVE_PAGE");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7210", message, "");
        }

        /// <summary>
        /// Fixed-text property for CE7230. Like the other properties, it has no variables
        /// dictionary and calls Interpolate on neither branch.
        /// </summary>
        public static ProblemDescription CE7230__DISABLE_SERVER_SIDE_PAGING_FOR_RESOLVER { 
            get {
                var translation = translationCatalog.Value?.GetTranslation("CE7230__DISABLE_SERVER_SIDE_PAGING_FOR_RESOLVER");
                var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString("Cannot use paging in combination with a Read microflow.") : CreateLocalizableString("Cannot use paging in combination with a Read microflow.", template: CleanTemplate(translation));
                return new ProblemDescription("CE7230", message, ""); 
            }
        }
        /// <summary>
        /// CE7231 and CE7232 are a matched pair whose English texts differ in a single word. Keep
        /// their codes and catalog keys distinct when editing either one.
        /// </summary>
        public static ProblemDescription CE7231__PAGING_WITHOUT_TOP { 
            get {
                var translation = translationCatalog.Value?.GetTranslation("CE7231__PAGING_WITHOUT_TOP");
                var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString("Cannot use paging without Top supported.") : CreateLocalizableString("Cannot use paging without Top supported.", template: CleanTemplate(translation));
                return new ProblemDescription("CE7231", message, ""); 
            }
        }
        /// <summary>
        /// Same shape as CE7231, but its key ends in PAGING_WITHOUT_SKIP, so the two never share a
        /// catalog entry.
        /// </summary>
        public static ProblemDescription CE7232__PAGING_WITHOUT_SKIP { 
            get {
                var translation = translationCatalog.Value?.GetTranslation("CE7232__PAGING_WITHOUT_SKIP");
                var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString("Cannot use paging without Skip supported.") : CreateLocalizableString("Cannot use paging without Skip supported.", template: CleanTemplate(translation));
                return new ProblemDescription("CE7232", message, ""); 
            }
        }
        /// <summary>
        /// Fixed-text property. The version number sits inside the English literal rather than in a
        /// variable, so a translation has to carry it itself.
        /// </summary>
        public static ProblemDescription CE7234__ONLY_ODATA_4_CAN_CALL_MICROFLOW_READABLE_ENTITIES { 
            get {
                var translation = translationCatalog.Value?.GetTranslation("CE7234__ONLY_ODATA_4_CAN_CALL_MICROFLOW_READABLE_ENTITIES");
                var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString("Readable entities can only call a microflow when the OData version is 4.") : CreateLocalizableString("Readable entities can only call a microflow when the OData version is 4.", template: CleanTemplate(translation));
                return new ProblemDescription("CE7234", message, ""); 
            }
        }
        /// <summary>
        /// Same pattern as CE7234, with the version number again fixed in the literal on both
        /// branches.
        /// </summary>
        public static ProblemDescription CE7238__ONLY_ODATA_4_CAN_HAVE_MORE_THAN_ONE_KEY_ATTRIBUTE { 
            get {
                var translation = translationCatalog.Value?.GetTranslation("CE7238__ONLY_ODATA_4_CAN_HAVE_MORE_THAN_ONE_KEY_ATTRIBUTE");
                var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString("You can only have more than one key attribute when the OData version is 4.") : CreateLocalizableString("You can only have more than one key attribute when the OData version is 4.", template: CleanTemplate(translation));
                return new ProblemDescription("CE7238", message, ""); 
            }
        }

        /// <summary>
        /// CE7240 uses three values. The dictionary's entry order does not need to follow the order
        /// in which the placeholders appear in the text, because the values are looked up by key.
        /// </summary>
        public static ProblemDescription CE7240__PARAMETER_ENTITY_NOT_PUBLISHED(string parameter_name,string entity_name,string microflow_name)
        {
            var variables = new Dictionary<String, String>() {
                { "PARAMETER_NAME", parameter_name },
                { "ENTITY_NAME", entity_name },
                { "MICROFLOW_NAME", microflow_name }
            };
            // Example: parameter_name "customer", entity_name "Customer" and microflow_name
            // "GetOrders" fill three separate keys, so one message covers all three names.
            var english = Interpolate("Parameter '{PARAMETER_NAME}' refers to entity '{ENTITY_NAME}', but that entity is not published in this service. Either add it to the list of published entities, or remove the parameter from microflow '{MICROFLOW_NAME}'.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7240__PARAMETER_ENTITY_NOT_PUBLISHED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7240", message, "");
        }

        /// <summary>
        /// CE7241 takes microflow_name before parameter_name, the reverse of the order in which
        /// CE7240 lists its own parameter and microflow. Both are plain strings, so a swapped call
        /// still compiles and only the message comes out wrong.
        /// </summary>
        public static ProblemDescription CE7241__PARAMETER_NOT_PUBLISHED(string microflow_name,string parameter_name)
        {
            var variables = new Dictionary<String, String>() {
                { "MICROFLOW_NAME", microflow_name },
                { "PARAMETER_NAME", parameter_name }
            };
            var english = Interpolate("The microflow '{MICROFLOW_NAME}' is published but its parameter '{PARAMETER_NAME}' is not published yet. Either add it to the list of published parameters, or remove the parameter from the microflow.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7241__PARAMETER_NOT_PUBLISHED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7241", message, "");
        }

        /// <summary>
        /// CE7242 takes three strings in the order they appear in the text: the parameter, then the
        /// published type, then the type found in the microflow. Swapping the two types compiles
        /// but inverts the message.
        /// </summary>
        public static ProblemDescription CE7242__PUBLISHED_PARAMETER_TYPES_MISMATCH(string parameter_name,string published_type,string type_in_microflow)
        {
            var variables = new Dictionary<String, String>() {
                { "PARAMETER_NAME", parameter_name },
                { "PUBLISHED_TYPE", published_type },
                { "TYPE_IN_MICROFLOW", type_in_microflow }
            };
            var english = Interpolate("Published parameter '{PARAMETER_NAME}' has type '{PUBLISHED_TYPE}' that does not match its corresponding microflow parameter's type '{TYPE_IN_MICROFLOW}'. Right-click to see resolution actions.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7242__PUBLISHED_PARAMETER_TYPES_MISMATCH");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7242", message, "");
        }

        /// <summary>
        /// CE7243 takes data_type, the parameter type named as not allowing the empty option. The
        /// method only builds the report and changes no state.
        /// </summary>
        public static ProblemDescription CE7243__PUBLISHED_PARAMETER_CANNOT_BE_EMPTY(string parameter_name,string data_type)
        {
            var variables = new Dictionary<String, String>() {
                { "PARAMETER_NAME", parameter_name },
                { "DATA_TYPE", data_type }
            };
            var english = Interpolate("Published parameter '{PARAMETER_NAME}' is marked as 'Can be empty' but parameters of type '{DATA_TYPE}' do not allow this by definition. Right-click to see resolution actions.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7243__PUBLISHED_PARAMETER_CANNOT_BE_EMPTY");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7243", message, "");
        }

        /// <summary>
        /// CE7244 takes microflow_name first and entity_name second, so check the signature order
        /// at each call site rather than copying it from CE7240.
        /// </summary>
        public static ProblemDescription CE7244__RETURN_TYPE_ENTITY_NOT_PUBLISHED(string microflow_name,string entity_name)
        {
            var variables = new Dictionary<String, String>() {
                { "MICROFLOW_NAME", microflow_name },
                { "ENTITY_NAME", entity_name }
            };
            var english = Interpolate("Published microflow '{MICROFLOW_NAME}' returns '{ENTITY_NAME}', but that entity is not published in this service. Either add it to the list of published entities, or change the return type of the microflow.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7244__RETURN_TYPE_ENTITY_NOT_PUBLISHED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7244", message, "");
        }

        /// <summary>
        /// CE7245 reports a change of return type: published_type is the earlier value and
        /// microflow_return_type the current one, matching the word order "Previously ... but now"
        /// in the text.
        /// </summary>
        public static ProblemDescription CE7245__RETURN_TYPES_MISMATCH(string microflow_name,string published_type,string microflow_return_type)
        {
            var variables = new Dictionary<String, String>() {
                { "MICROFLOW_NAME", microflow_name },
                { "PUBLISHED_TYPE", published_type },
                { "MICROFLOW_RETURN_TYPE", microflow_return_type }
            };
            var english = Interpolate("Previously, published microflow '{MICROFLOW_NAME}' returned '{PUBLISHED_TYPE}', but now it returns '{MICROFLOW_RETURN_TYPE}'. Right-click to see resolution actions.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7245__RETURN_TYPES_MISMATCH");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7245", message, "");
        }

        /// <summary>
        /// CE7246 uses the MICROFLOW_NAME and PUBLISHED_TYPE keys, as CE7245 does. Each method
        /// builds its own dictionary, so reusing a key name across methods causes no clash.
        /// </summary>
        public static ProblemDescription CE7246__RETURN_TYPE_NOT_SUPPORTED(string microflow_name,string published_type)
        {
            var variables = new Dictionary<String, String>() {
                { "MICROFLOW_NAME", microflow_name },
                { "PUBLISHED_TYPE", published_type }
            };
            var english = Interpolate("Published microflow '{MICROFLOW_NAME}' returns '{PUBLISHED_TYPE}', which is not supported.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7246__RETURN_TYPE_NOT_SUPPORTED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7246", message, "");
        }

        /// <summary>
        /// CE7247 wraps arbitrary caller-supplied error text in a CE7247 description, and its
        /// English template consists of nothing but the placeholder.
        /// </summary>
        public static ProblemDescription CE7247__ADD_ERROR_RESULT_ERROR__PROBLEMS_UTILS(string result_error)
        {
            var variables = new Dictionary<String, String>() {
                { "RESULT_ERROR", result_error }
            };
            // Example: result_error = "Value out of range" is stored under RESULT_ERROR, and the
            // template is only {RESULT_ERROR}, so the wording comes entirely from the caller
            // unless a translation adds text around it.
            var english = Interpolate("{RESULT_ERROR}", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7247__ADD_ERROR_RESULT_ERROR__PROBLEMS_UTILS");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7247", message, "");
        }

        /// <summary>
        /// CE7251 takes service and then action, the same order in which they appear in the text.
        /// </summary>
        public static ProblemDescription CE7251__ACTION_NOT_IN_CONTRACT(string service,string action)
        {
            var variables = new Dictionary<String, String>() {
                { "SERVICE", service },
                { "ACTION", action }
            };
            var english = Interpolate("Service '{SERVICE}' does not contain action '{ACTION}'.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7251__ACTION_NOT_IN_CONTRACT");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7251", message, "");
        }

        /// <summary>
        /// CE7252 names only the action, so the changed parameters themselves do not appear in the
        /// message.
        /// </summary>
        public static ProblemDescription CE7252__ACTION_PARAMETERS_UNALIGNED(string action)
        {
            var variables = new Dictionary<String, String>() {
                { "ACTION", action }
            };
            var english = Interpolate("The parameters for remote action '{ACTION}' have changed. Right-click to see ways to resolve this.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7252__ACTION_PARAMETERS_UNALIGNED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7252", message, "");
        }

        /// <summary>
        /// CE7253 takes type before parameter, so the first argument is the unsupported type, not
        /// the parameter name.
        /// </summary>
        public static ProblemDescription CE7253__ACTION_PARAMETER_TYPE_NOT_SUPPORTED(string type,string parameter)
        {
            var variables = new Dictionary<String, String>() {
                { "TYPE", type },
                { "PARAMETER", parameter }
            };
            var english = Interpolate("Type '{TYPE}' of parameter '{PARAMETER}' is not supported.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7253__ACTION_PARAMETER_TYPE_NOT_SUPPORTED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7253", message, "");
        }

        /// <summary>
        /// CE7254 takes a single value, which is quoted by the literal.
        /// </summary>
        public static ProblemDescription CE7254__ACTION_PARAMETER_HAS_NO_ARGUMENT(string parameter)
        {
            var variables = new Dictionary<String, String>() {
                { "PARAMETER", parameter }
            };
            var english = Interpolate("The parameter '{PARAMETER}' should have an argument specified.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7254__ACTION_PARAMETER_HAS_NO_ARGUMENT");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7254", message, "");
        }

        /// <summary>
        /// CE7255 ends with a REASON placeholder after a space in the literal, so the
        /// caller-supplied reason follows the fixed sentence.
        /// </summary>
        public static ProblemDescription CE7255__ACTION_NOT_SUPPORTED(string action,string service,string reason)
        {
            var variables = new Dictionary<String, String>() {
                { "ACTION", action },
                { "SERVICE", service },
                { "REASON", reason }
            };
            // Argument order is action, service, reason, the same order as the placeholders in
            // this text.
            var english = Interpolate("Action '{ACTION}' of service '{SERVICE}' is not supported. {REASON}", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7255__ACTION_NOT_SUPPORTED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7255", message, "");
        }

        /// <summary>
        /// In CE7256, service_type fills the slot after the word "The" in the second sentence, and
        /// microflow_name fills the first sentence.
        /// </summary>
        public static ProblemDescription CE7256__MICROFLOW_ENTITY_ACCESS_NOT_APPLIED(string microflow_name,string service_type)
        {
            var variables = new Dictionary<String, String>() {
                { "MICROFLOW_NAME", microflow_name },
                { "SERVICE_TYPE", service_type }
            };
            var english = Interpolate("Published microflow '{MICROFLOW_NAME}' does not apply entity access. The {SERVICE_TYPE} requires authentication, so the microflow must apply entity access.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7256__MICROFLOW_ENTITY_ACCESS_NOT_APPLIED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7256", message, "");
        }

        /// <summary>
        /// CE7257 takes a single parameter_name, so each call names exactly one exposed name.
        /// </summary>
        public static ProblemDescription CE7257__EXPOSED_PARAMETER_NAMES_MUST_BE_UNIQUE(string microflow_name,string parameter_name)
        {
            var variables = new Dictionary<String, String>() {
                { "MICROFLOW_NAME", microflow_name },
                { "PARAMETER_NAME", parameter_name }
            };
            var english = Interpolate("Published microflow '{MICROFLOW_NAME}' has more than one parameter with exposed name '{PARAMETER_NAME}'. Change one or more exposed parameter names to make them unique.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7257__EXPOSED_PARAMETER_NAMES_MUST_BE_UNIQUE");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7257", message, "");
        }

        /// <summary>
        /// Fixed-text property for CE7261. The text mentions resolution actions, but this getter
        /// only builds the message and attaches nothing else to the description.
        /// </summary>
        public static ProblemDescription CE7261__ACTION_RETURN_TYPE_SET { 
            get {
                var translation = translationCatalog.Value?.GetTranslation("CE7261__ACTION_RETURN_TYPE_SET");
                var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString("This action does not return anything, but it still has a return type set. Right-click to see ways to resolve this.") : CreateLocalizableString("This action does not return anything, but it still has a return type set. Right-click to see ways to resolve this.", template: CleanTemplate(translation));
                return new ProblemDescription("CE7261", message, ""); 
            }
        }

        /// <summary>
        /// CE7269 is the return-type counterpart of CE7252, and both take only the action name.
        /// </summary>
        public static ProblemDescription CE7269__ACTION_RETURN_TYPE_UNALIGNED(string action)
        {
            var variables = new Dictionary<String, String>() {
                { "ACTION", action }
            };
            var english = Interpolate("The return type for remote action '{ACTION}' has changed. Right-click to see ways to resolve this.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7269__ACTION_RETURN_TYPE_UNALIGNED");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7269", message, "");
        }

        /// <summary>
        /// CE7270 is a fixed-text property, rebuilt and looked up again on every read like the
        /// others.
        /// </summary>
        public static ProblemDescription CE7270__ACTION_RETURNS_NOTHING { 
            get {
                var translation = translationCatalog.Value?.GetTranslation("CE7270__ACTION_RETURNS_NOTHING");
                var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString("This action returns Nothing, so its return value cannot be used. Right-click to see ways to resolve this.") : CreateLocalizableString("This action returns Nothing, so its return value cannot be used. Right-click to see ways to resolve this.", template: CleanTemplate(translation));
                return new ProblemDescription("CE7270", message, ""); 
            }
        }

        /// <summary>
        /// CE7375 takes only the entity name. The attribute named in the text is fixed wording.
        /// </summary>
        public static ProblemDescription CE7375__ATTRIBUTE_ID_MUST_BE_PUBLISHED_AND_SELECTED_KEY_FOR_ASSOCIATED_OBJECT(string entity)
        {
            var variables = new Dictionary<String, String>() {
                { "ENTITY", entity }
            };
            var english = Interpolate("Attribute ID for entity '{ENTITY}' must be published and be the key when associations are exposed as an associated object id.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7375__ATTRIBUTE_ID_MUST_BE_PUBLISHED_AND_SELECTED_KEY_FOR_ASSOCIATED_OBJECT");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7375", message, "");
        }

        /// <summary>
        /// CE7410 and CE7411 use the PAGE_NAME and EXPECTED_TYPE keys, and CE7411 adds ACTUAL_TYPE
        /// for the parameter type the page really expects.
        /// </summary>
        public static ProblemDescription CE7410__SELECTED_PAGE_SHOULD_ACCEPT_PARAMETER_OF_TYPE(string page_name,string expected_type)
        {
            var variables = new Dictionary<String, String>() {
                { "PAGE_NAME", page_name },
                { "EXPECTED_TYPE", expected_type }
            };
            var english = Interpolate("The selected page '{PAGE_NAME}' should accept a parameter of type '{EXPECTED_TYPE}'.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7410__SELECTED_PAGE_SHOULD_ACCEPT_PARAMETER_OF_TYPE");
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7410", message, "");
        }

        /// <summary>
        /// Arguments run page, expected type, then actual type. Swapping the last two compiles but
        /// reverses the meaning of the message.
        /// </summary>
        public static ProblemDescription CE7411__SELECTED_PAGE_SHOULD_ACCEPT_PARAMETER_OF_TYPE_BUT_EXPECTS_PARAM_OF_TYPE(string page_name,string expected_type,string actual_type)
        {
            var variables = new Dictionary<String, String>() {
                { "PAGE_NAME", page_name },
                { "EXPECTED_TYPE", expected_type },
                { "ACTUAL_TYPE", actual_type }
            };
            var english = Interpolate("The selected page '{PAGE_NAME}' should accept a parameter of type '{EXPECTED_TYPE}', but expects a parameter of type '{ACTUAL_TYPE}' instead.", variables);

            var translation = translationCatalog.Value?.GetTranslation("CE7411__SELECTED_PAGE_SHOULD_ACCEPT_PARAMETER_OF_TYPE_BUT_EXPECTS_PARAM_OF_TYPE");
            // The translated branch interpolates with the same three-key dictionary, so a
            // translation refers to the values as PAGE_NAME, EXPECTED_TYPE and ACTUAL_TYPE, in
            // whatever order its grammar needs.
            var message = string.IsNullOrEmpty(translation) ? CreateLocalizableString(english) : CreateLocalizableString(english, template: CleanTemplate(Interpolate(CleanTemplate(translation), variables)));
            return new ProblemDescription("CE7411", message, "");
        }

    }
}
