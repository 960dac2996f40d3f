/*
 * Builds localized problem descriptions, with codes CE0177 to CE0242, for modeler consistency
 * checks; each one is a static member of a partial class. Members that take arguments are methods.
 * They put the arguments in a dictionary keyed by the braced tokens of an English template and
 * pass both to Interpolate. Members without arguments are get-only properties that use a fixed
 * English sentence and skip interpolation. Every member then looks up a translation in the shared
 * translationCatalog under its own full name, pairs any non-empty translation with the English
 * text in one LocalizableString, and wraps that in a new ProblemDescription carrying the short
 * code.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Common {
    
    public partial class ProblemDescriptions
    {
        /// <summary>
        /// This is the pattern every argument-taking method below repeats line for line. A change
        /// to the lookup, cleaning or fallback steps has to be copied into each method, because
        /// none of them shares a helper beyond Interpolate, CleanTemplate and
        /// CreateLocalizableString.
        /// </summary>
        public static ProblemDescription CE0177__CANNOT_USE_COMPLEX_REQUEST_AS_OPERATIONS_CHOICE_OR_INHERITANCE_ELEMENT(string request_description_1, string request_description_2)
        {
            // Each key is a token name without its braces, so REQUEST_DESCRIPTION_1 pairs with
            // {REQUEST_DESCRIPTION_1}. The same dictionary is reused for the translated template,
            // so a translation has to use the same token names as the English text.
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "REQUEST_DESCRIPTION_1",
                    request_description_1
                },
                {
                    "REQUEST_DESCRIPTION_2",
                    request_description_2
                }
            };
            // The English text is built first and unconditionally. It is the first argument in
            // both branches below, so a message exists even when no translation is found.
            string text = Interpolate("Cannot use complex request {REQUEST_DESCRIPTION_1}, as the operation's {REQUEST_DESCRIPTION_2} is a choice or inheritance element", dictionary);
            // The lookup key is the full member name, not the short code. If
            // translationCatalog.Value is null, the ?. operator yields null instead of throwing,
            // and that null selects the English-only branch.
            string translation = translationCatalog.Value?.GetTranslation("CE0177__CANNOT_USE_COMPLEX_REQUEST_AS_OPERATIONS_CHOICE_OR_INHERITANCE_ELEMENT");
            // Trace: null or "" from the lookup makes IsNullOrEmpty true, so the detail holds only
            // text. Any other string is cleaned, interpolated with the same dictionary and cleaned
            // again, then stored alongside text. The inner CleanTemplate runs before Interpolate,
            // so it acts on the raw translated template and not on the argument values.
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            // The code string is the member name's prefix before the double underscore. Each call
            // creates a new ProblemDescription; nothing is cached between calls.
            return new ProblemDescription("CE0177", detail);
        }
        /// <summary>
        /// Single-argument variant: the dictionary has one entry, and every later step matches
        /// CE0177.
        /// </summary>
        public static ProblemDescription CE0178__PARAMETER_MAPPING_NEEDS_TO_BE_REFRESHED(string request_description)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "REQUEST_DESCRIPTION",
                    request_description
                }
            };
            // The {REQUEST_DESCRIPTION} token opens the template, so the caller's description is
            // the subject of the sentence.
            string text = Interpolate("{REQUEST_DESCRIPTION} parameter mapping needs to be refreshed.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0178__PARAMETER_MAPPING_NEEDS_TO_BE_REFRESHED");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0178", detail);
        }
        /// <summary>
        /// The order of the arguments matters. In the English template, UTILITY_DESCRIPTION_1 names
        /// the item that is not of type String, and UTILITY_DESCRIPTION_2 names what that item
        /// supplies the location for.
        /// </summary>
        public static ProblemDescription CE0180__WHICH_USED_FOR_LOCATION_OF_NOT_OF_TYPE_STRING(string utility_description_1, string utility_description_2)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "UTILITY_DESCRIPTION_1",
                    utility_description_1
                },
                {
                    "UTILITY_DESCRIPTION_2",
                    utility_description_2
                }
            };
            string text = Interpolate("{UTILITY_DESCRIPTION_1}, which is used for the location of {UTILITY_DESCRIPTION_2}, is not of type String.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0180__WHICH_USED_FOR_LOCATION_OF_NOT_OF_TYPE_STRING");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0180", detail);
        }
        /// <summary>
        /// Argument-free members are properties, not methods. Each read runs the getter again,
        /// repeats the catalog lookup and returns a fresh ProblemDescription, so a change to
        /// translationCatalog.Value shows up on the next read.
        /// </summary>
        public static ProblemDescription CE0182__PLEASE_SELECT_CONSTANT_FOR_PROXY_HOST
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0182__PLEASE_SELECT_CONSTANT_FOR_PROXY_HOST");
                // With no tokens, there is no dictionary and no Interpolate call; the translation
                // is only cleaned. The English literal appears twice on this line, so both copies
                // must be edited together or the two branches will disagree.
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("Please select a constant for the proxy host.") : CreateLocalizableString("Please select a constant for the proxy host.", CleanTemplate(translation)));
                return new ProblemDescription("CE0182", detail);
            }
        }
        /// <summary>
        /// Same shape as CE0182; only the English sentence, the lookup key and the code differ.
        /// </summary>
        public static ProblemDescription CE0183__PLEASE_SELECT_CONSTANT_FOR_PROXY_PORT
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0183__PLEASE_SELECT_CONSTANT_FOR_PROXY_PORT");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("Please select a constant for the proxy port.") : CreateLocalizableString("Please select a constant for the proxy port.", CleanTemplate(translation)));
                return new ProblemDescription("CE0183", detail);
            }
        }
        /// <summary>
        /// Mirrors CE0185. This message covers a proxy password set without a username, and CE0185
        /// covers the reverse.
        /// </summary>
        public static ProblemDescription CE0184__PLEASE_SELECT_CONSTANT_FOR_PROXY_USERNAME_TO_GO_WITH_PROXY_PASSWORD
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0184__PLEASE_SELECT_CONSTANT_FOR_PROXY_USERNAME_TO_GO_WITH_PROXY_PASSWORD");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("Please select a constant for the proxy username to go with the proxy password.") : CreateLocalizableString("Please select a constant for the proxy username to go with the proxy password.", CleanTemplate(translation)));
                return new ProblemDescription("CE0184", detail);
            }
        }
        /// <summary>
        /// Counterpart of CE0184: this message covers a proxy username that has no matching
        /// password constant.
        /// </summary>
        public static ProblemDescription CE0185__PLEASE_SELECT_CONSTANT_FOR_PROXY_PASSWORD_TO_GO_WITH_PROXY_USERNAME
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0185__PLEASE_SELECT_CONSTANT_FOR_PROXY_PASSWORD_TO_GO_WITH_PROXY_USERNAME");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("Please select a constant for the proxy password to go with the proxy username.") : CreateLocalizableString("Please select a constant for the proxy password to go with the proxy username.", CleanTemplate(translation)));
                return new ProblemDescription("CE0185", detail);
            }
        }
        /// <summary>
        /// Covers the type of the proxy port constant, while CE0183 covers a missing one; both are
        /// fixed messages with no tokens.
        /// </summary>
        public static ProblemDescription CE0186__CONSTANT_FOR_PROXY_PORT_SHOULD_BE_INTEGER
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0186__CONSTANT_FOR_PROXY_PORT_SHOULD_BE_INTEGER");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("The constant for the proxy port should be an integer.") : CreateLocalizableString("The constant for the proxy port should be an integer.", CleanTemplate(translation)));
                return new ProblemDescription("CE0186", detail);
            }
        }
        /// <summary>
        /// The quotes around String are part of the literal English text, so they appear in the
        /// fallback message as written.
        /// </summary>
        public static ProblemDescription CE0187__ALLOWED_ORIGINS_MUST_BE_STRING
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0187__ALLOWED_ORIGINS_MUST_BE_STRING");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("Allowed origins must be a 'String'.") : CreateLocalizableString("Allowed origins must be a 'String'.", CleanTemplate(translation)));
                return new ProblemDescription("CE0187", detail);
            }
        }
        /// <summary>
        /// Same fixed-message shape as CE0187, with 'Integer' quoted inside the literal.
        /// </summary>
        public static ProblemDescription CE0188__MAX_AGE_MUST_BE_INTEGER
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0188__MAX_AGE_MUST_BE_INTEGER");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("Max age must be an 'Integer'.") : CreateLocalizableString("Max age must be an 'Integer'.", CleanTemplate(translation)));
                return new ProblemDescription("CE0188", detail);
            }
        }
        /// <summary>
        /// Two-token method, laid out like CE0177. The template already wraps both tokens in single
        /// quotes, so the dictionary values are placed between the quotes as they are.
        /// </summary>
        public static ProblemDescription CE0189__ENTITY_DOES_NOT_HAVE_ASSOCIATION_ENABLED(string container_entity, string association_id)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "CONTAINER_ENTITY",
                    container_entity
                },
                {
                    "ASSOCIATION_ID",
                    association_id
                }
            };
            // CONTAINER_ENTITY and ASSOCIATION_ID are the keys the dictionary above supplies. A
            // translated template that uses other token names gets no value from this dictionary.
            string text = Interpolate("Entity '{CONTAINER_ENTITY}' does not have association '{ASSOCIATION_ID}' enabled.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0189__ENTITY_DOES_NOT_HAVE_ASSOCIATION_ENABLED");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0189", detail);
        }
        /// <summary>
        /// Fixed-message property, but its constructor call below differs from every other member
        /// in this file.
        /// </summary>
        public static ProblemDescription CE0190__LEGACY_SCHEDULED_EVENT_REMOVED
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0190__LEGACY_SCHEDULED_EVENT_REMOVED");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("Scheduled events of type Legacy are removed; right click for possible remedies.") : CreateLocalizableString("Scheduled events of type Legacy are removed; right click for possible remedies.", CleanTemplate(translation)));
                // This is the only member here that passes a third argument,
                // ConvertDocCategoryToUrl.ScheduledEventMigration, to the ProblemDescription
                // constructor. All the others use the two-argument form with just the code and the
                // detail.
                return new ProblemDescription("CE0190", detail, ConvertDocCategoryToUrl.ScheduledEventMigration);
            }
        }
        /// <summary>
        /// Uses the same ENTITY and ATTRIBUTE_ID keys as CE0205. The two differ only in their code,
        /// lookup key and template wording, which here adds 'system' and 'enabled'.
        /// </summary>
        public static ProblemDescription CE0204__ENTITY_DOES_NOT_HAVE_SYSTEM_ATTRIBUTE_ENABLED(string entity, string attribute_id)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "ENTITY",
                    entity
                },
                {
                    "ATTRIBUTE_ID",
                    attribute_id
                }
            };
            // Both tokens sit inside single quotes in the template, so the caller passes names
            // without quotes.
            string text = Interpolate("Entity '{ENTITY}' does not have system attribute '{ATTRIBUTE_ID}' enabled.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0204__ENTITY_DOES_NOT_HAVE_SYSTEM_ATTRIBUTE_ENABLED");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0204", detail);
        }
        /// <summary>
        /// Reuses the key names of CE0204. The separate lookup key means each has its own
        /// translation entry, even though the dictionaries are built identically.
        /// </summary>
        public static ProblemDescription CE0205__ENTITY_DOES_NOT_HAVE_ATTRIBUTE(string entity, string attribute_id)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "ENTITY",
                    entity
                },
                {
                    "ATTRIBUTE_ID",
                    attribute_id
                }
            };
            string text = Interpolate("Entity '{ENTITY}' does not have attribute '{ATTRIBUTE_ID}'.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0205__ENTITY_DOES_NOT_HAVE_ATTRIBUTE");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0205", detail);
        }
        /// <summary>
        /// Single-token method; the attribute id appears quoted in the message, and its steps match
        /// CE0178.
        /// </summary>
        public static ProblemDescription CE0215__RETURN_ATTRIBUTE_CANNOT_BE_OPTIONAL_AND_NILLABLE_AT_SAME_TIME(string attribute_id)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "ATTRIBUTE_ID",
                    attribute_id
                }
            };
            string text = Interpolate("Return attribute '{ATTRIBUTE_ID}' cannot be optional and nillable at the same time.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0215__RETURN_ATTRIBUTE_CANNOT_BE_OPTIONAL_AND_NILLABLE_AT_SAME_TIME");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0215", detail);
        }
        /// <summary>
        /// Two-token method whose second token is placed differently from the other templates, as
        /// the template line shows.
        /// </summary>
        public static ProblemDescription CE0216__CANNOT_BE_PUBLISHED_AS_PART_OF_PARAMETER_AS_IT(string description, string result)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "DESCRIPTION",
                    description
                },
                {
                    "RESULT",
                    result
                }
            };
            // {RESULT} follows the word parameter with no space between them, so any separator
            // before the result text has to come from result itself.
            string text = Interpolate("{DESCRIPTION} cannot be published as part of a parameter{RESULT}.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0216__CANNOT_BE_PUBLISHED_AS_PART_OF_PARAMETER_AS_IT");
            // Translations are interpolated with the same dictionary, so a translated template
            // needs both {DESCRIPTION} and {RESULT}. A token the template leaves out simply
            // contributes nothing to that language's text.
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0216", detail);
        }
        /// <summary>
        /// Fixed-message property; no part of the check it reports is made here, only the message
        /// is built.
        /// </summary>
        public static ProblemDescription CE0221__VALIDATION_ONLY_SUPPORTED_FOR_MAPPINGS_THAT_ARE_BASED_ON_XML_SCHEMAS
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0221__VALIDATION_ONLY_SUPPORTED_FOR_MAPPINGS_THAT_ARE_BASED_ON_XML_SCHEMAS");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("Validation is only supported for mappings that are based on XML schemas") : CreateLocalizableString("Validation is only supported for mappings that are based on XML schemas", CleanTemplate(translation)));
                return new ProblemDescription("CE0221", detail);
            }
        }
        /// <summary>
        /// The phrase 'from parameter' is quoted literally in the English text; it has no token and
        /// no dictionary.
        /// </summary>
        public static ProblemDescription CE0222__YOU_SHOULD_NOT_USE_OPTION_FROM_PARAMETER_MORE_THAN_ONCE_IN_MAPPING
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0222__YOU_SHOULD_NOT_USE_OPTION_FROM_PARAMETER_MORE_THAN_ONCE_IN_MAPPING");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("You should not use the option 'from parameter' more than once in a mapping") : CreateLocalizableString("You should not use the option 'from parameter' more than once in a mapping", CleanTemplate(translation)));
                return new ProblemDescription("CE0222", detail);
            }
        }
        /// <summary>
        /// The property name is used unchanged, trailing double underscore included, as the lookup
        /// key. A translation entry has to match that exact spelling or the English-only branch is
        /// taken.
        /// </summary>
        public static ProblemDescription CE0223__IF_NO_OBJECTS_ARE_FOUND_CAN_ONLY_BE_SET_TO_IGNORE_IF_MINOCCURS__
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0223__IF_NO_OBJECTS_ARE_FOUND_CAN_ONLY_BE_SET_TO_IGNORE_IF_MINOCCURS__");
                // 'MinOccurs' = 0 is part of the literal message text, not a comparison this
                // getter evaluates.
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("'If no objects are found' can only be set to 'Ignore' if 'MinOccurs' = 0.") : CreateLocalizableString("'If no objects are found' can only be set to 'Ignore' if 'MinOccurs' = 0.", CleanTemplate(translation)));
                return new ProblemDescription("CE0223", detail);
            }
        }
        /// <summary>
        /// Fixed message with no tokens, built the same way as CE0231 and CE0238.
        /// </summary>
        public static ProblemDescription CE0224__NO_ASSOCIATION_SELECTED_FOR_OBTAINING_OBJECTS
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0224__NO_ASSOCIATION_SELECTED_FOR_OBTAINING_OBJECTS");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("No association selected for obtaining objects.") : CreateLocalizableString("No association selected for obtaining objects.", CleanTemplate(translation)));
                return new ProblemDescription("CE0224", detail);
            }
        }
        /// <summary>
        /// Two-token method. ENTITY is the entity the user selected, and DIRECT_PARENT is the
        /// generalization whose other specializations already use it.
        /// </summary>
        public static ProblemDescription CE0225__SELECTED_ENTITY_ALREADY_USED_IN_ONE_OF_OTHER_SPECIALIZATIONS_OF(string entity, string direct_parent)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "ENTITY",
                    entity
                },
                {
                    "DIRECT_PARENT",
                    direct_parent
                }
            };
            // The template quotes both tokens, so the entity and the parent appear between single
            // quotes in the fallback text.
            string text = Interpolate("The selected entity '{ENTITY}' is already used in one of the other specializations of '{DIRECT_PARENT}'.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0225__SELECTED_ENTITY_ALREADY_USED_IN_ONE_OF_OTHER_SPECIALIZATIONS_OF");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0225", detail);
        }
        /// <summary>
        /// Generic two-description message whose template has no quotes, so each description
        /// argument is inserted as written.
        /// </summary>
        public static ProblemDescription CE0226__DOES_NOT_CONTAIN(string description_1, string description_2)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "DESCRIPTION_1",
                    description_1
                },
                {
                    "DESCRIPTION_2",
                    description_2
                }
            };
            // DESCRIPTION_1 is the container and DESCRIPTION_2 the thing it lacks; swapping the
            // arguments at a call site reverses the meaning.
            string text = Interpolate("{DESCRIPTION_1} does not contain {DESCRIPTION_2}.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0226__DOES_NOT_CONTAIN");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0226", detail);
        }
        /// <summary>
        /// This is one of only two members here whose dictionary has three entries; the other is
        /// CE0239.
        /// </summary>
        public static ProblemDescription CE0227__OF_TYPE_NOT_COMPATIBLE_WITH_SCHEMA_DATA_TYPE(string description_1, string description_2, string data_type)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "DESCRIPTION_1",
                    description_1
                },
                {
                    "DESCRIPTION_2",
                    description_2
                },
                {
                    "DATA_TYPE",
                    data_type
                }
            };
            // Only DESCRIPTION_2 and DATA_TYPE are quoted in the template. DESCRIPTION_1 is
            // inserted bare at the start of the sentence.
            string text = Interpolate("{DESCRIPTION_1} of type '{DESCRIPTION_2}' is not compatible with schema data type '{DATA_TYPE}'.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0227__OF_TYPE_NOT_COMPATIBLE_WITH_SCHEMA_DATA_TYPE");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0227", detail);
        }
        /// <summary>
        /// The second key, PARAMETER_TYPES0, keeps the trailing digit of the parameter name; the
        /// key, the token and any translated token must spell it identically.
        /// </summary>
        public static ProblemDescription CE0228__CONVERTER_PARAMETER_TYPE_SHOULD_BE_OF_TYPE_BUT_OF_TYPE(string attribute_data_type, string parameter_types0)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "ATTRIBUTE_DATA_TYPE",
                    attribute_data_type
                },
                {
                    "PARAMETER_TYPES0",
                    parameter_types0
                }
            };
            // The order follows the template: attribute_data_type is the expected type, and
            // parameter_types0 is the type actually found.
            string text = Interpolate("Converter parameter type should be of type '{ATTRIBUTE_DATA_TYPE}', but is of type '{PARAMETER_TYPES0}'.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0228__CONVERTER_PARAMETER_TYPE_SHOULD_BE_OF_TYPE_BUT_OF_TYPE");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0228", detail);
        }
        /// <summary>
        /// Single-token method about the converter's parameter count and type; its steps match
        /// CE0178.
        /// </summary>
        public static ProblemDescription CE0229__CONVERTER_SHOULD_HAVE_EXACTLY_ONE_PARAMETER_OF_TYPE(string attribute_data_type)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "ATTRIBUTE_DATA_TYPE",
                    attribute_data_type
                }
            };
            string text = Interpolate("Converter should have exactly one parameter of type '{ATTRIBUTE_DATA_TYPE}'.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0229__CONVERTER_SHOULD_HAVE_EXACTLY_ONE_PARAMETER_OF_TYPE");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0229", detail);
        }
        /// <summary>
        /// data_type is the expected schema type and converter_return_type is the actual return
        /// type, in that order in both the signature and the template.
        /// </summary>
        public static ProblemDescription CE0230__CONVERTER_RETURN_TYPE_SHOULD_MATCH_SCHEMA_DATA_TYPE_BUT_OF_TYPE(string data_type, string converter_return_type)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "DATA_TYPE",
                    data_type
                },
                {
                    "CONVERTER_RETURN_TYPE",
                    converter_return_type
                }
            };
            string text = Interpolate("Converter return type should match schema data type '{DATA_TYPE}', but is of type '{CONVERTER_RETURN_TYPE}'.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0230__CONVERTER_RETURN_TYPE_SHOULD_MATCH_SCHEMA_DATA_TYPE_BUT_OF_TYPE");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0230", detail);
        }
        /// <summary>
        /// Fixed-message property; the English literal appears twice in its detail line, as in
        /// every property here.
        /// </summary>
        public static ProblemDescription CE0231__NO_FILE_DOCUMENT_SPECIFIED
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0231__NO_FILE_DOCUMENT_SPECIFIED");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("No file document specified.") : CreateLocalizableString("No file document specified.", CleanTemplate(translation)));
                return new ProblemDescription("CE0231", detail);
            }
        }
        /// <summary>
        /// Only the actual type is a token; the expected type is fixed text in the template, so a
        /// translation has to keep it literally.
        /// </summary>
        public static ProblemDescription CE0232__VARIABLE_TYPE_SHOULD_BE_OR_DERIVE_FROM_SYSTEM(string variable)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "VARIABLE",
                    variable
                }
            };
            // The VARIABLE key holds whatever type description the caller passes, inserted after
            // 'but is'.
            string text = Interpolate("Variable type should be or derive from System.FileDocument, but is {VARIABLE}.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0232__VARIABLE_TYPE_SHOULD_BE_OR_DERIVE_FROM_SYSTEM");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0232", detail);
        }
        /// <summary>
        /// The label 'Timeout (s)' is quoted literally, and the text contains no braces, so no
        /// interpolation is needed.
        /// </summary>
        public static ProblemDescription CE0233__EXPRESSION_FOR_TIMEOUT_S_SHOULD_BE_INTEGER
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0233__EXPRESSION_FOR_TIMEOUT_S_SHOULD_BE_INTEGER");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("The expression for 'Timeout (s)' should be an integer.") : CreateLocalizableString("The expression for 'Timeout (s)' should be an integer.", CleanTemplate(translation)));
                return new ProblemDescription("CE0233", detail);
            }
        }
        /// <summary>
        /// Forms a pair with CE0236. Both are fixed messages about HTTP authentication settings,
        /// one for the user name and one for the password.
        /// </summary>
        public static ProblemDescription CE0235__HTTP_AUTHENTICATION_USER_NAME_NOT_SPECIFIED
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0235__HTTP_AUTHENTICATION_USER_NAME_NOT_SPECIFIED");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("HTTP authentication user name not specified.") : CreateLocalizableString("HTTP authentication user name not specified.", CleanTemplate(translation)));
                return new ProblemDescription("CE0235", detail);
            }
        }
        /// <summary>
        /// Counterpart of CE0235; it differs in its code, lookup key and the word password.
        /// </summary>
        public static ProblemDescription CE0236__HTTP_AUTHENTICATION_PASSWORD_NOT_SPECIFIED
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0236__HTTP_AUTHENTICATION_PASSWORD_NOT_SPECIFIED");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("HTTP authentication password not specified.") : CreateLocalizableString("HTTP authentication password not specified.", CleanTemplate(translation)));
                return new ProblemDescription("CE0236", detail);
            }
        }
        /// <summary>
        /// The single KEY token holds the name of the custom header whose value is empty. The
        /// template quotes it and has no closing period.
        /// </summary>
        public static ProblemDescription CE0237__NO_VALUE_SPECIFIED_FOR_CUSTOM_HTTP_HEADER_KEY(string key)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "KEY",
                    key
                }
            };
            string text = Interpolate("No value specified for custom HTTP header key '{KEY}'", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0237__NO_VALUE_SPECIFIED_FOR_CUSTOM_HTTP_HEADER_KEY");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0237", detail);
        }
        /// <summary>
        /// Fixed-message property, built the same way as CE0231.
        /// </summary>
        public static ProblemDescription CE0238__NO_INPUT_VARIABLE_SPECIFIED
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0238__NO_INPUT_VARIABLE_SPECIFIED");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("No input variable specified.") : CreateLocalizableString("No input variable specified.", CleanTemplate(translation)));
                return new ProblemDescription("CE0238", detail);
            }
        }
        /// <summary>
        /// Three-token method. The first two arguments are the ids of the accepted system types,
        /// and the third is the type the variable actually has.
        /// </summary>
        public static ProblemDescription CE0239__VARIABLE_SHOULD_BE_STRING_OR_SPECIALIZATION_OF_TYPE_OR_BUT(string system_module_file_document_id, string system_module_http_request_id, string variable_data_type)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                {
                    "SYSTEM_MODULE_FILE_DOCUMENT_ID",
                    system_module_file_document_id
                },
                {
                    "SYSTEM_MODULE_HTTP_REQUEST_ID",
                    system_module_http_request_id
                },
                {
                    "VARIABLE_DATA_TYPE",
                    variable_data_type
                }
            };
            // All three tokens appear in single quotes. The accepted types are arguments rather
            // than literals, unlike the fixed System.FileDocument text in CE0232.
            string text = Interpolate("Variable should be a string or a specialization of type '{SYSTEM_MODULE_FILE_DOCUMENT_ID}' or '{SYSTEM_MODULE_HTTP_REQUEST_ID}', but is a '{VARIABLE_DATA_TYPE}'.", dictionary);
            string translation = translationCatalog.Value?.GetTranslation("CE0239__VARIABLE_SHOULD_BE_STRING_OR_SPECIALIZATION_OF_TYPE_OR_BUT");
            LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
            return new ProblemDescription("CE0239", detail);
        }
        /// <summary>
        /// Fixed message with no tokens, same shape as the other argument-free properties.
        /// </summary>
        public static ProblemDescription CE0240__NO_SERVICE_DESCRIPTION_IMPORTED
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0240__NO_SERVICE_DESCRIPTION_IMPORTED");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("No service description imported.") : CreateLocalizableString("No service description imported.", CleanTemplate(translation)));
                return new ProblemDescription("CE0240", detail);
            }
        }
        /// <summary>
        /// Fixed message; the lookup key and the code follow the same naming rule as every other
        /// member.
        /// </summary>
        public static ProblemDescription CE0241__NO_IMPORT_MAPPING_SPECIFIED
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0241__NO_IMPORT_MAPPING_SPECIFIED");
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("No import mapping specified.") : CreateLocalizableString("No import mapping specified.", CleanTemplate(translation)));
                return new ProblemDescription("CE0241", detail);
            }
        }
        /// <summary>
        /// Last member of this part of the class. A new member has to follow the same steps, with a
        /// lookup key equal to its own name and a code equal to that name's prefix.
        /// </summary>
        public static ProblemDescription CE0242__RESULT_OF_IMPORT_MAPPING_WITH_ZERO_OR_MORE_THAN_ONE_ROOT_ELEMENTS_CANNOT_BE_STORED_IN_VARIABLE
        {
            get
            {
                string translation = translationCatalog.Value?.GetTranslation("CE0242__RESULT_OF_IMPORT_MAPPING_WITH_ZERO_OR_MORE_THAN_ONE_ROOT_ELEMENTS_CANNOT_BE_STORED_IN_VARIABLE");
                // The English sentence covers both the zero-root and the many-root case in one
                // message, so callers use this single code for either case.
                LocalizableString detail = (string.IsNullOrEmpty(translation) ? CreateLocalizableString("The result of an import mapping with zero or more than one root elements cannot be stored in a variable.") : CreateLocalizableString("The result of an import mapping with zero or more than one root elements cannot be stored in a variable.", CleanTemplate(translation)));
                return new ProblemDescription("CE0242", detail);
            }
        }
    }
}
