/*
 * Builds the problem descriptions for codes CE6803 through CE7006. Each one pairs a code string
 * with a localizable description and a third argument, which is an empty string except in the two
 * theme index members. Every member follows the same path. It asks the shared translationCatalog
 * for an entry whose key is spelled like the member's own name, builds the English text, and gives
 * CreateLocalizableString either that text alone or that text plus a cleaned translation. Members
 * without arguments are static properties that redo this work on every read. Members with
 * arguments also build a key-to-value map that is used for both the English text and the
 * translation.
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
        /// Each read of this property does a fresh catalog lookup and returns a new
        /// ProblemDescription. Nothing is cached, so two reads give two separate objects, and a
        /// catalog that changes between reads is picked up on the next one.
        /// </summary>
        public static ProblemDescription CE6803__REFERENCES_ARE_NOT_ALLOWED_HERE
        {
            get
            {
                // The null-conditional makes template null when translationCatalog.Value is null.
                // That null then takes the English-only branch below, the same as a missing or
                // empty translation.
                var template = translationCatalog.Value?.GetTranslation("CE6803__REFERENCES_ARE_NOT_ALLOWED_HERE");
                // The English literal is written twice, once per branch, so edit both copies
                // together. Otherwise the untranslated and translated cases carry different source
                // text. Only the translated branch calls CleanTemplate, and there is no
                // interpolation because this message takes no arguments.
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("References are not allowed here.") : CreateLocalizableString("References are not allowed here.", CleanTemplate(template));
                // The code string matches the prefix of the lookup key. The third argument is
                // empty here, as in every member except CE6911 and CE6912.
                return new ProblemDescription("CE6803", description, "");
            }
        }
        /// <summary>
        /// Each argument is paired with a key whose spelling matches a brace name in the English
        /// text: association with ASSOCIATION and entity with ENTITY. A key spelled differently
        /// from its brace name no longer corresponds to it.
        /// </summary>
        public static ProblemDescription CE6804__ASSOCIATION_DOES_NOT_LEAD_TO_ENTITY(string association
                                                                                    , string entity)
        {
            // A collection initializer adds each pair in turn and would throw ArgumentException on
            // a repeated key. The two keys here are distinct. The Dictionary itself accepts null
            // string values, so a null argument does not fail at this line.
            var templateParameters = new Dictionary<string, string>{{ "ASSOCIATION", association }, { "ENTITY", entity }};
            // The English message is built before the lookup, so it is produced whether or not a
            // translation exists. It becomes the first argument to CreateLocalizableString in both
            // branches.
            var message = Interpolate("{ASSOCIATION} does not lead to {ENTITY}.", templateParameters);
            // The lookup key is a string literal and is not derived from the method name. Renaming
            // the method does not change which catalog entry is read, but editing the literal
            // does.
            var template = translationCatalog.Value?.GetTranslation("CE6804__ASSOCIATION_DOES_NOT_LEAD_TO_ENTITY");
            // In the translated branch the order is CleanTemplate on the raw template, then
            // Interpolate with the same map, then CleanTemplate again. The outer CleanTemplate
            // therefore also runs over whatever the association and entity arguments contributed.
            // The English branch calls neither CleanTemplate nor a second Interpolate.
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6804", description, "");
        }
        /// <summary>
        /// Same no-argument shape as CE6803. A null Value, a missing entry and an empty translation
        /// all select the English-only description.
        /// </summary>
        public static ProblemDescription CE6808__ODATA_CONSUME_CONFIGURATION_MF_RETURN_TYPE
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6808__ODATA_CONSUME_CONFIGURATION_MF_RETURN_TYPE");
                // The long English literal appears in both branches. A wording change has to be
                // made twice, and the catalog entry under the key above is what a translation
                // replaces.
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("The microflow that configures a consumed OData service should return a System.ConsumedODataConfiguration or a list of System.HttpHeader") : CreateLocalizableString("The microflow that configures a consumed OData service should return a System.ConsumedODataConfiguration or a list of System.HttpHeader", CleanTemplate(template));
                return new ProblemDescription("CE6808", description, "");
            }
        }
        /// <summary>
        /// A no-argument property like CE6808. The type name System.HttpResponse is fixed inside
        /// the literal, not passed in.
        /// </summary>
        public static ProblemDescription CE6809__ODATA_CONSUME_AUTHENTICATION_MF_NO_ARGUMENT
        {
            get
            {
                // The key literal matches the property name exactly. A catalog entry stored under
                // any other spelling is never found, and the English text is used instead.
                var template = translationCatalog.Value?.GetTranslation("CE6809__ODATA_CONSUME_AUTHENTICATION_MF_NO_ARGUMENT");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("The microflow that provides headers can only have one argument of type 'System.HttpResponse'") : CreateLocalizableString("The microflow that provides headers can only have one argument of type 'System.HttpResponse'", CleanTemplate(template));
                return new ProblemDescription("CE6809", description, "");
            }
        }
        /// <summary>
        /// The single argument filedoc_entity fills the FILEDOC_ENTITY key. The single quotes
        /// around the placeholder belong to the English text, so the argument only needs to carry
        /// the entity name itself.
        /// </summary>
        public static ProblemDescription CE6810__FILE_MANAGER_MUST_BE_PLACED_IN_DATAVIEW_THAT_IS_CONNECTED_TO_FILEDOC_ENTITY_OR_SPECIALIZATION(string filedoc_entity)
        {
            var templateParameters = new Dictionary<string, string>{{ "FILEDOC_ENTITY", filedoc_entity }};
            var message = Interpolate("A file manager must be placed in a data view or snippet that is connected to entity '{FILEDOC_ENTITY}' or a specialization.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6810__FILE_MANAGER_MUST_BE_PLACED_IN_DATAVIEW_THAT_IS_CONNECTED_TO_FILEDOC_ENTITY_OR_SPECIALIZATION");
            // The translation is interpolated with the same one-entry map, so a translated
            // template refers to the entity through that same FILEDOC_ENTITY key.
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6810", description, "");
        }
        /// <summary>
        /// The image argument is stored under the IMAGE key. The English text puts that value where
        /// it names the entity the uploader has to be connected to, inside single quotes.
        /// </summary>
        public static ProblemDescription CE6811__IMAGE_UPLOADER_MUST_PLACED_INSIDE_DATA_VIEW_SNIPPET_CONNECTED_ENTITY_SPECIALIZATION(string image)
        {
            var templateParameters = new Dictionary<string, string>{{ "IMAGE", image }};
            var message = Interpolate("An image uploader must be placed inside a data view or snippet connected to entity '{IMAGE}' or a specialization.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6811__IMAGE_UPLOADER_MUST_PLACED_INSIDE_DATA_VIEW_SNIPPET_CONNECTED_ENTITY_SPECIALIZATION");
            // This is the same clean, interpolate, clean sequence as the other parameterized
            // members. Only the map contents and the lookup key differ.
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6811", description, "");
        }
        /// <summary>
        /// A fixed message with no arguments. The attribute name 'Contents' is part of the literal
        /// in both branches.
        /// </summary>
        public static ProblemDescription CE6812__FILE_MANAGER_MUST_BE_PLACED_IN_DATAVIEW_THAT_IS_CONNECTED_TO_EXTERNAL_FILE_ENTITY
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6812__FILE_MANAGER_MUST_BE_PLACED_IN_DATAVIEW_THAT_IS_CONNECTED_TO_EXTERNAL_FILE_ENTITY");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("A file manager must be placed in a data view or snippet that is connected to an external entity with a binary 'Contents' attribute.") : CreateLocalizableString("A file manager must be placed in a data view or snippet that is connected to an external entity with a binary 'Contents' attribute.", CleanTemplate(template));
                return new ProblemDescription("CE6812", description, "");
            }
        }
        /// <summary>
        /// A fixed message. As with every property here, the returned object is rebuilt on each
        /// read.
        /// </summary>
        public static ProblemDescription CE6813__FILE_MANAGER_UPLOAD_OPTION_IS_NOT_SUPPORTED_FOR_EXTERNAL_FILE_ENTITY
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6813__FILE_MANAGER_UPLOAD_OPTION_IS_NOT_SUPPORTED_FOR_EXTERNAL_FILE_ENTITY");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("File manager 'Upload' option is not supported for external entities.") : CreateLocalizableString("File manager 'Upload' option is not supported for external entities.", CleanTemplate(template));
                return new ProblemDescription("CE6813", description, "");
            }
        }
        /// <summary>
        /// A fixed message that shares its wording pattern with CE6813. The two are separate
        /// entries, looked up under separate keys.
        /// </summary>
        public static ProblemDescription CE6814__DYNAMIC_IMAGE_VIEWER_THUMBNAIL_OPTION_IS_NOT_SUPPORTED_FOR_EXTERNAL_FILE_ENTITY
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6814__DYNAMIC_IMAGE_VIEWER_THUMBNAIL_OPTION_IS_NOT_SUPPORTED_FOR_EXTERNAL_FILE_ENTITY");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("Image viewer 'Thumbnail' option is not supported for external entities.") : CreateLocalizableString("Image viewer 'Thumbnail' option is not supported for external entities.", CleanTemplate(template));
                return new ProblemDescription("CE6814", description, "");
            }
        }
        /// <summary>
        /// A fixed message whose English text states the argument and return-type rule. Nothing
        /// here checks that rule; this only produces the description.
        /// </summary>
        public static ProblemDescription CE6815__ODATA_CONSUME_ERROR_HANDLER_MF
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6815__ODATA_CONSUME_ERROR_HANDLER_MF");
                // Both branches pass the identical English literal first. A translation, if found,
                // only adds the cleaned second argument.
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("The microflow for error handling must have exactly one argument of type 'System.HttpResponse' and return a String") : CreateLocalizableString("The microflow for error handling must have exactly one argument of type 'System.HttpResponse' and return a String", CleanTemplate(template));
                return new ProblemDescription("CE6815", description, "");
            }
        }
        /// <summary>
        /// The value argument fills VALUE, shown in single quotes. Like every argument in this file
        /// it is a string, so any other type has to be converted before the call.
        /// </summary>
        public static ProblemDescription CE6825__VALUE_MUST_BE_A_CONSTANT(string value)
        {
            var templateParameters = new Dictionary<string, string>{{ "VALUE", value }};
            var message = Interpolate("'{VALUE}' must be a constant", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6825__VALUE_MUST_BE_A_CONSTANT");
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6825", description, "");
        }
        /// <summary>
        /// The entity argument fills ENTITY. The key name ENTITY is reused in CE6804, but each
        /// method builds its own map, so the two do not interact.
        /// </summary>
        public static ProblemDescription CE6857__PROPERTY_REQUIRES_SURROUNDING_DATA_CONTAINER_WITH_ENTITY_OR_SPECIALIZATION(string entity)
        {
            var templateParameters = new Dictionary<string, string>{{ "ENTITY", entity }};
            var message = Interpolate("This property requires a surrounding data container with entity '{ENTITY}' or a specialization.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6857__PROPERTY_REQUIRES_SURROUNDING_DATA_CONTAINER_WITH_ENTITY_OR_SPECIALIZATION");
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6857", description, "");
        }
        /// <summary>
        /// A fixed message with no arguments. The version it mentions is part of the literal, so
        /// changing it means editing both copies below.
        /// </summary>
        public static ProblemDescription CE6858__LAYOUT_GRID_NEEDS_RECENT_ATLAS_UI
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6858__LAYOUT_GRID_NEEDS_RECENT_ATLAS_UI");
                // A null or empty lookup result selects the one-argument CreateLocalizableString
                // call. A non-empty one selects the two-argument call.
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("Please update Atlas UI to version 2.4 or higher to use Layout Grid on Native pages") : CreateLocalizableString("Please update Atlas UI to version 2.4 or higher to use Layout Grid on Native pages", CleanTemplate(template));
                return new ProblemDescription("CE6858", description, "");
            }
        }
        /// <summary>
        /// minimum_width is a string. A width such as 192 has to reach this method as the text 192,
        /// and this method does no number formatting of its own.
        /// </summary>
        public static ProblemDescription CE6859__IMAGE_SQUARE_PNG_AND_MINIMUM_WIDTH(string minimum_width)
        {
            var templateParameters = new Dictionary<string, string>{{ "MINIMUM_WIDTH", minimum_width }};
            var message = Interpolate("The selected image must be a square PNG image that is at least {MINIMUM_WIDTH} pixels wide.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6859__IMAGE_SQUARE_PNG_AND_MINIMUM_WIDTH");
            // The same map fills both the English message and the translated template, so the
            // width appears in either language from this one argument.
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6859", description, "");
        }
        /// <summary>
        /// The English literal contains escaped double quotes around the setting name. Both copies
        /// need the escapes kept for the literal to remain valid C#.
        /// </summary>
        public static ProblemDescription CE6860__APPLICATION_ICON_REQUIRED_FOR_ADD_TO_HOME_SCREEN
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6860__APPLICATION_ICON_REQUIRED_FOR_ADD_TO_HOME_SCREEN");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("An application icon is required when the \"Allow 'Add to Home screen' prompt\" setting is enabled in any navigation profile.") : CreateLocalizableString("An application icon is required when the \"Allow 'Add to Home screen' prompt\" setting is enabled in any navigation profile.", CleanTemplate(template));
                return new ProblemDescription("CE6860", description, "");
            }
        }
        /// <summary>
        /// A short fixed message with no arguments. The code string CE6893 and the key prefix have
        /// to stay in step by hand.
        /// </summary>
        public static ProblemDescription CE6893__TIMEOUT_CANNOT_BE_EMPTY
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6893__TIMEOUT_CANNOT_BE_EMPTY");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("Timeout cannot be empty") : CreateLocalizableString("Timeout cannot be empty", CleanTemplate(template));
                return new ProblemDescription("CE6893", description, "");
            }
        }
        /// <summary>
        /// A fixed message. The parenthetical remark is part of the literal and so is repeated in
        /// both branches.
        /// </summary>
        public static ProblemDescription CE6895__JSON_VALIDATION_NOT_SUPPORTED
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6895__JSON_VALIDATION_NOT_SUPPORTED");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("Setting 'Validate against schema' to 'Yes' is not supported for this import mapping (it's only supported for import mappings based on Xml schemas).") : CreateLocalizableString("Setting 'Validate against schema' to 'Yes' is not supported for this import mapping (it's only supported for import mappings based on Xml schemas).", CleanTemplate(template));
                return new ProblemDescription("CE6895", description, "");
            }
        }
        /// <summary>
        /// A fixed message with no arguments, following the same lookup-then-choose pattern.
        /// </summary>
        public static ProblemDescription CE6896__MULTIPLE_MAPPING_TYPE_SOURCES_NOT_SUPPORTED
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6896__MULTIPLE_MAPPING_TYPE_SOURCES_NOT_SUPPORTED");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("A mapping must have exactly one schema source.") : CreateLocalizableString("A mapping must have exactly one schema source.", CleanTemplate(template));
                return new ProblemDescription("CE6896", description, "");
            }
        }
        /// <summary>
        /// parameter_name fills PARAMETER_NAME, quoted in the English text. The rest of this long
        /// sentence is fixed.
        /// </summary>
        public static ProblemDescription CE6897__PERSISTABLE_ENTITIES_AS_PARAMETERS_ARE_NOT_ALLOWED_IN_MICROFLOW_FROM_NANOFLOW_CALLS(string parameter_name)
        {
            var templateParameters = new Dictionary<string, string>{{ "PARAMETER_NAME", parameter_name }};
            var message = Interpolate("Parameter '{PARAMETER_NAME}' is a persistable entity with an offline synchronization mode, which is not allowed in a microflow called from a nanoflow on pages that are accessible through an offline-based navigation profile.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6897__PERSISTABLE_ENTITIES_AS_PARAMETERS_ARE_NOT_ALLOWED_IN_MICROFLOW_FROM_NANOFLOW_CALLS");
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6897", description, "");
        }
        /// <summary>
        /// Two string arguments: parameter_name fills PARAMETER_NAME and path fills PATH, each
        /// inside single quotes in the English text. The signature spans two lines but is an
        /// ordinary two-parameter method.
        /// </summary>
        public static ProblemDescription CE6898__REACHABLE_PERSISTABLE_ENTITIES_FROM_NONPERSISTABLE_PARAMETERS_ARE_NOT_ALLOWED_IN_MICROFLOW_FROM_NANOFLOW_CALLS(string parameter_name
                                                                                                                                                               , string path)
        {
            var templateParameters = new Dictionary<string, string>{{ "PARAMETER_NAME", parameter_name }, { "PATH", path }};
            var message = Interpolate("Parameter '{PARAMETER_NAME}' is associated to a persistable entity with an offline synchronization mode over path '{PATH}', which is not allowed in a microflow called from a nanoflow on pages that are accessible through an offline-based navigation profile.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6898__REACHABLE_PERSISTABLE_ENTITIES_FROM_NONPERSISTABLE_PARAMETERS_ARE_NOT_ALLOWED_IN_MICROFLOW_FROM_NANOFLOW_CALLS");
            // Both map entries are available to the translated template through the same keys. A
            // translation may order the two values differently from the English sentence.
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6898", description, "");
        }
        /// <summary>
        /// entity_name fills ENTITY_NAME, presented as the return type, and path fills PATH. Unlike
        /// CE6898, the English text here does not mention an offline synchronization mode.
        /// </summary>
        public static ProblemDescription CE6899__REACHABLE_PERSISTABLE_ENTITIES_FROM_NONPERSISTABLE_ARE_NOT_ALLOWED_AS_RETURN_TYPE_IN_MICROFLOW_FROM_NANOFLOW_CALLS(string entity_name
                                                                                                                                                                           , string path)
        {
            var templateParameters = new Dictionary<string, string>{{ "ENTITY_NAME", entity_name }, { "PATH", path }};
            var message = Interpolate("Return type '{ENTITY_NAME}' is associated to a persistable entity over path '{PATH}', which is not allowed in a microflow called from a nanoflow on pages that are accessible through an offline-based navigation profile.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6899__REACHABLE_PERSISTABLE_ENTITIES_FROM_NONPERSISTABLE_ARE_NOT_ALLOWED_AS_RETURN_TYPE_IN_MICROFLOW_FROM_NANOFLOW_CALLS");
            // The same two-step cleaning surrounds Interpolate here. The PATH text therefore
            // passes through the outer CleanTemplate call in the translated branch only.
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6899", description, "");
        }
        /// <summary>
        /// variable_name fills VARIABLE_NAME inside single quotes. The English text names a delete
        /// action called from a nanoflow.
        /// </summary>
        public static ProblemDescription CE6900__NONPERSISTABLE_ENTITIES_ARE_NOT_ALLOWED_AS_VARIABLES_IN_OFFLINE_DELETE_ACTION(string variable_name)
        {
            var templateParameters = new Dictionary<string, string>{{ "VARIABLE_NAME", variable_name }};
            var message = Interpolate("Variable '{VARIABLE_NAME}' is a non-persistable entity, which is not allowed in a delete action called from a nanoflow on pages that are accessible through an offline-based navigation profile.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6900__NONPERSISTABLE_ENTITIES_ARE_NOT_ALLOWED_AS_VARIABLES_IN_OFFLINE_DELETE_ACTION");
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6900", description, "");
        }
        /// <summary>
        /// A fixed message with no arguments. The two caption names it mentions are literal text,
        /// not placeholders.
        /// </summary>
        public static ProblemDescription CE6901__LABEL_ARIA_LABEL_DEFINED_TOGETHER
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6901__LABEL_ARIA_LABEL_DEFINED_TOGETHER");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("Label caption and Screen reader caption cannot be defined together.") : CreateLocalizableString("Label caption and Screen reader caption cannot be defined together.", CleanTemplate(template));
                return new ProblemDescription("CE6901", description, "");
            }
        }
        /// <summary>
        /// A fixed message with no arguments, built the same way as the other properties in this
        /// file.
        /// </summary>
        public static ProblemDescription CE6902__INVALID_WSDL_DESCRIPTION
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6902__INVALID_WSDL_DESCRIPTION");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("WSDL Description is not valid") : CreateLocalizableString("WSDL Description is not valid", CleanTemplate(template));
                return new ProblemDescription("CE6902", description, "");
            }
        }
        /// <summary>
        /// entity_name fills ENTITY_NAME. In the English text the quoted name sits between commas
        /// mid-sentence rather than at the start.
        /// </summary>
        public static ProblemDescription CE6903__NONPERSISTABLE_ENTITIES_ARE_NOT_ALLOWED_IN_OFFLINE_DELETE_CLIENT_ACTION(string entity_name)
        {
            var templateParameters = new Dictionary<string, string>{{ "ENTITY_NAME", entity_name }};
            var message = Interpolate("Delete client action is not allowed with a non-persistable entity, '{ENTITY_NAME}', on pages that are accessible through an offline-based navigation profile.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6903__NONPERSISTABLE_ENTITIES_ARE_NOT_ALLOWED_IN_OFFLINE_DELETE_CLIENT_ACTION");
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6903", description, "");
        }
        /// <summary>
        /// not_allowed_associations_msg is inserted unquoted in the middle of the sentence, between
        /// "the following" and "which". The caller therefore supplies a ready-made phrase rather
        /// than a single name, and the grammar depends on that phrase.
        /// </summary>
        public static ProblemDescription CE6904__DELETING_PERSISTABLE_ENTITIES_WITH_ASSOCIATIONS_OF_NON_DEFAULT_DELETE_BEHAVIOR_IS_NOT_ALLOWED_IN_OFFLINE_PROFILES(string entity_name
                                                                                                                                                                           , string not_allowed_associations_msg)
        {
            var templateParameters = new Dictionary<string, string>{{ "ENTITY_NAME", entity_name }, { "NOT_ALLOWED_ASSOCIATIONS_MSG", not_allowed_associations_msg }};
            var message = Interpolate("Entity '{ENTITY_NAME}' has the following {NOT_ALLOWED_ASSOCIATIONS_MSG} which is not allowed to be deleted on pages that are accessible through an offline-based navigation profile.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6904__DELETING_PERSISTABLE_ENTITIES_WITH_ASSOCIATIONS_OF_NON_DEFAULT_DELETE_BEHAVIOR_IS_NOT_ALLOWED_IN_OFFLINE_PROFILES");
            // A translated template gets both entries, ENTITY_NAME and
            // NOT_ALLOWED_ASSOCIATIONS_MSG. The phrase it receives is the same caller-built text
            // used in English.
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6904", description, "");
        }
        /// <summary>
        /// index_file fills INDEX_FILE and starts the sentence unquoted. The third argument here is
        /// ConvertDocCategoryToUrl.ThemeIndexCustomizing instead of an empty string.
        /// </summary>
        public static ProblemDescription CE6911__THEME_INDEX_MISSING_CACHEBUST(string index_file)
        {
            var templateParameters = new Dictionary<string, string>{{ "INDEX_FILE", index_file }};
            var message = Interpolate("{INDEX_FILE} is missing the cachebust template tag(s). This likely means it has been hardcoded and the app might not function correctly when deploying new changes.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6911__THEME_INDEX_MISSING_CACHEBUST");
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            // This is one of only two members, with CE6912, whose third argument is
            // ConvertDocCategoryToUrl.ThemeIndexCustomizing rather than an empty string.
            return new ProblemDescription("CE6911", description, ConvertDocCategoryToUrl.ThemeIndexCustomizing);
        }
        /// <summary>
        /// Two arguments: index_file fills INDEX_FILE and client_type fills CLIENT_TYPE. The client
        /// type appears unquoted before the word "client".
        /// </summary>
        public static ProblemDescription CE6912__THEME_INDEX_INCORRECT(string index_file
                                                                       , string client_type)
        {
            var templateParameters = new Dictionary<string, string>{{ "INDEX_FILE", index_file }, { "CLIENT_TYPE", client_type }};
            var message = Interpolate("{INDEX_FILE} does not contain the expected elements for the {CLIENT_TYPE} client. This can happen when switching between the Dojo and React client without updating the template, or when manually editing the template.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6912__THEME_INDEX_INCORRECT");
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            // This shares the same documentation category argument as CE6911. Changing that
            // category affects both theme index descriptions.
            return new ProblemDescription("CE6912", description, ConvertDocCategoryToUrl.ThemeIndexCustomizing);
        }
        /// <summary>
        /// A fixed message that forms a pair with CE6962. This one covers the microflow-has-count,
        /// entity-not-countable direction.
        /// </summary>
        public static ProblemDescription CE6961__COUNTABLE_MICROFLOW_NON_COUNTABLE_ENTITY
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6961__COUNTABLE_MICROFLOW_NON_COUNTABLE_ENTITY");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("The read microflow has a System.ODataResponse parameter which includes a Count attribute, but the published entity is not marked as Countable. Either mark the published entity as Countable, or remove the System.ODataResponse parameter.") : CreateLocalizableString("The read microflow has a System.ODataResponse parameter which includes a Count attribute, but the published entity is not marked as Countable. Either mark the published entity as Countable, or remove the System.ODataResponse parameter.", CleanTemplate(template));
                return new ProblemDescription("CE6961", description, "");
            }
        }
        /// <summary>
        /// The opposite direction of CE6961: the entity is countable but the microflow lacks the
        /// parameter. It has its own code and its own key.
        /// </summary>
        public static ProblemDescription CE6962__COUNTABLE_ENTITY_NON_COUNTABLE_MICROFLOW
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6962__COUNTABLE_ENTITY_NON_COUNTABLE_MICROFLOW");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("The published entity is marked as Countable, but the read microflow does not have a parameter of type System.ODataResponse. This entity has a Count attribute which should be used to return the count of the result set.") : CreateLocalizableString("The published entity is marked as Countable, but the read microflow does not have a parameter of type System.ODataResponse. This entity has a Count attribute which should be used to return the count of the result set.", CleanTemplate(template));
                return new ProblemDescription("CE6962", description, "");
            }
        }
        /// <summary>
        /// A fixed message with no arguments. The literal is repeated in the translated branch's
        /// first argument.
        /// </summary>
        public static ProblemDescription CE6964__EXPOSED_NAME_CANNOT_BE_THE_SAME
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6964__EXPOSED_NAME_CANNOT_BE_THE_SAME");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("The exposed name cannot be the same as the exposed name of the containing entity.") : CreateLocalizableString("The exposed name cannot be the same as the exposed name of the containing entity.", CleanTemplate(template));
                return new ProblemDescription("CE6964", description, "");
            }
        }
        /// <summary>
        /// A fixed message. Each read performs its own catalog lookup like every property here.
        /// </summary>
        public static ProblemDescription CE6965__STRICT_MODE_ONLY_SUPPORTED_FOR_REACT_CLIENT
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE6965__STRICT_MODE_ONLY_SUPPORTED_FOR_REACT_CLIENT");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("Strict mode is only supported for the React client.") : CreateLocalizableString("Strict mode is only supported for the React client.", CleanTemplate(template));
                return new ProblemDescription("CE6965", description, "");
            }
        }
        /// <summary>
        /// The action argument fills ACTION, unquoted, so its text reads directly before the word
        /// "button" in the English sentence.
        /// </summary>
        public static ProblemDescription CE6967__ACTION_NOT_ALLOWED_ON_LAYOUTS_IN_STRICT_MODE(string action)
        {
            var templateParameters = new Dictionary<string, string>{{ "ACTION", action }};
            var message = Interpolate("Placing a {ACTION} button on layouts is not allowed in strict mode.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE6967__ACTION_NOT_ALLOWED_ON_LAYOUTS_IN_STRICT_MODE");
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE6967", description, "");
        }
        /// <summary>
        /// The container argument fills CONTAINER, unquoted. The English text completes the
        /// sentence around it.
        /// </summary>
        public static ProblemDescription CE7001__WIDGET_SHOULD_BE_PLACED_INSIDE(string container)
        {
            var templateParameters = new Dictionary<string, string>{{ "CONTAINER", container }};
            var message = Interpolate("Widget should be placed inside {CONTAINER} to use it as a source widget.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE7001__WIDGET_SHOULD_BE_PLACED_INSIDE");
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE7001", description, "");
        }
        /// <summary>
        /// The no-argument counterpart of CE7006. It reports a missing source variable without
        /// naming any attribute.
        /// </summary>
        public static ProblemDescription CE7005__NO_SOURCE_VARIABLE_HAS_BEEN_SELECTED
        {
            get
            {
                var template = translationCatalog.Value?.GetTranslation("CE7005__NO_SOURCE_VARIABLE_HAS_BEEN_SELECTED");
                LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString("No source variable has been selected. Select an available object.") : CreateLocalizableString("No source variable has been selected. Select an available object.", CleanTemplate(template));
                return new ProblemDescription("CE7005", description, "");
            }
        }
        /// <summary>
        /// attribute_path fills ATTRIBUTE_PATH in single quotes. This is the attribute-specific
        /// form of CE7005, with a separate code and catalog key.
        /// </summary>
        public static ProblemDescription CE7006__NO_SOURCE_VARIABLE_HAS_BEEN_SELECTED_FOR_ATTRIBUTE(string attribute_path)
        {
            var templateParameters = new Dictionary<string, string>{{ "ATTRIBUTE_PATH", attribute_path }};
            var message = Interpolate("No source variable has been selected for attribute '{ATTRIBUTE_PATH}'. Select the attribute again from an available object.", templateParameters);
            var template = translationCatalog.Value?.GetTranslation("CE7006__NO_SOURCE_VARIABLE_HAS_BEEN_SELECTED_FOR_ATTRIBUTE");
            // Same translated-branch order as above: clean the raw template, interpolate with the
            // one-entry map, then clean the result.
            LocalizableString description = string.IsNullOrEmpty(template) ? CreateLocalizableString(message) : CreateLocalizableString(message, CleanTemplate(Interpolate(CleanTemplate(template), templateParameters)));
            return new ProblemDescription("CE7006", description, "");
        }
    }
}
