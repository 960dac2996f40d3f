/*
 * Builds the ProblemDescription values for codes CE6717 through CE6802, each pairing a fixed
 * English message with an optional translation from the shared translationCatalog. Messages that
 * take arguments are static methods that put the arguments into a name-keyed dictionary and fill
 * the English text from it. Messages without arguments are static properties whose English text is
 * a constant. Every member looks up its translation by a string key equal to its own name. It then
 * picks the English-only or the English-plus-translation form of CreateLocalizableString,
 * depending on whether a non-empty translation came back, and returns a new ProblemDescription
 * with the code and that string.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Internationalization.CustomCatalogs;

namespace Zenranix.Modeler.Common;

public partial class ProblemDescriptions
{
    /// <summary>
    /// The association and entity names are used as given. They go into the dictionary under
    /// ASSOCIATION and ENTITY, the same names that appear in braces in the English text, and a
    /// translated template needs those names to be filled from this dictionary.
    /// </summary>
    public static ProblemDescription CE6717__ASSOCIATION_NOT_REACHABLE_FROM_ENTITY(string association, string entity)
    {
        // The collection initializer calls Add for each pair, so the keys have to stay distinct: a
        // repeated key throws ArgumentException when the method runs, not when it compiles.
        var parameters = new Dictionary<string, string>
        {
            {"ASSOCIATION", association},
            {"ENTITY", entity},
        };
        // The English text is filled from the dictionary right away and is never passed through
        // CleanTemplate, unlike the translated text on the branch below.
        var locString = Interpolate("{ASSOCIATION} is not reachable from {ENTITY}.", parameters);
        // The key is a string literal copy of the method name, so renaming the method leaves the
        // lookup on the old key until the literal is changed too. The null-conditional operator
        // turns a null catalog Value into a null template rather than a NullReferenceException.
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6717__ASSOCIATION_NOT_REACHABLE_FROM_ENTITY");
        // A null or empty template selects the one-argument form, so the message stays English
        // only. Otherwise the translated template is cleaned, filled from the same dictionary as
        // the English text, and cleaned again, and both strings are handed to
        // CreateLocalizableString. The English text then comes first and the translation second.
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        // The code literal repeats the numeric prefix of the member name and has to be kept in
        // step with it and with the lookup key. The third argument is empty here, as it is in
        // every member except CE6777.
        return new ProblemDescription("CE6717", localizableString, "");
    }
    /// <summary>
    /// The two entity arguments need separate keys, ENTITY and ENTITY_2. In the English sentence
    /// the first is the target and the second the starting point, so swapping the arguments swaps
    /// their roles in the message.
    /// </summary>
    public static ProblemDescription CE6718__CANNOT_REACH_FROM_USING(string entity, string entity_2, string association)
    {
        var parameters = new Dictionary<string, string>
        {
            {"ENTITY", entity},
            {"ENTITY_2", entity_2},
            {"ASSOCIATION", association},
        };
        // The English text has three placeholders, one for each dictionary key, and each is filled
        // from the argument stored under that key.
        var locString = Interpolate("Cannot reach {ENTITY} from {ENTITY_2} using {ASSOCIATION}.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6718__CANNOT_REACH_FROM_USING");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6718", localizableString, "");
    }
    /// <summary>
    /// This is a getter rather than a method because the message has no arguments. Each read runs
    /// the catalog lookup again and constructs a new ProblemDescription, so nothing is cached
    /// between reads and a catalog change is seen on the next read.
    /// </summary>
    public static ProblemDescription CE6719__FUNCTION_REVERSED_TAKES_ARGUMENTS
    {
        get
        {
            const string locString = "Function 'reversed' takes no arguments.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6719__FUNCTION_REVERSED_TAKES_ARGUMENTS");
            // With no parameters there is no dictionary to fill, so the translated template goes
            // through CleanTemplate only once, while the constant English text is used unchanged.
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6719", localizableString, "");
        }
    }

    /// <summary>
    /// This follows the same argument-free pattern as the property above. Only the message, the
    /// lookup key and the code differ, and these three must be edited together.
    /// </summary>
    public static ProblemDescription CE6720__FUNCTION_REVERSED_ONLY_APPLIED_SELFREFERENCES
    {
        get
        {
            const string locString = "Function 'reversed' can only be applied to self-references.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6720__FUNCTION_REVERSED_ONLY_APPLIED_SELFREFERENCES");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6720", localizableString, "");
        }
    }

    /// <summary>
    /// The lookup key is the full long member name, so a catalog entry must carry exactly this name
    /// to be found. A shorter or reworded key falls back to English only.
    /// </summary>
    public static ProblemDescription CE6721__PREDICATE_ASSOCIATION_STEP_ONLY_CONTAIN_SINGLE_CALL_FUNCTION_REVERSED
    {
        get
        {
            const string locString = "The predicate of an association step can only contain a single call to function 'reversed'.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6721__PREDICATE_ASSOCIATION_STEP_ONLY_CONTAIN_SINGLE_CALL_FUNCTION_REVERSED");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6721", localizableString, "");
        }
    }
    /// <summary>
    /// This message takes no arguments, so the translated branch only cleans its template. Each
    /// read constructs the description anew.
    /// </summary>
    public static ProblemDescription CE6722__ASSOCIATION_STEP_VARIABLE_CANNOT_HAVE_PREDICATE
    {
        get
        {
            const string locString = "The association step of a variable cannot have a predicate.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6722__ASSOCIATION_STEP_VARIABLE_CANNOT_HAVE_PREDICATE");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6722", localizableString, "");
        }
    }
    /// <summary>
    /// The quotes around {TOKEN} belong to the template, not to the value. Callers pass the bare
    /// token, and a token that already has quotes would show doubled quotes.
    /// </summary>
    public static ProblemDescription CE6723__INVALID_TOKEN(string token)
    {
        var parameters = new Dictionary<string, string>
        {
            {"TOKEN", token},
        };
        var locString = Interpolate("Invalid token '{TOKEN}'.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6723__INVALID_TOKEN");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6723", localizableString, "");
    }
    /// <summary>
    /// {ROLE} follows "Unknown" directly with no quotes, so the caller's string forms the whole
    /// noun of the sentence, and a translated template gets the same bare value.
    /// </summary>
    public static ProblemDescription CE6724__UNKNOWN_ROLE(string role)
    {
        var parameters = new Dictionary<string, string>
        {
            {"ROLE", role},
        };
        var locString = Interpolate("Unknown {ROLE}.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6724__UNKNOWN_ROLE");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6724", localizableString, "");
    }
    /// <summary>
    /// The parameter data_type is stored under DATA_TYPE and appears unquoted after "of type".
    /// Callers pass the type name exactly as it should be shown.
    /// </summary>
    public static ProblemDescription CE6727__EXPRESSION_MUST_BE_OF_TYPE(string data_type)
    {
        var parameters = new Dictionary<string, string>
        {
            {"DATA_TYPE", data_type},
        };
        var locString = Interpolate("Expression must be of type {DATA_TYPE}.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6727__EXPRESSION_MUST_BE_OF_TYPE");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6727", localizableString, "");
    }
    /// <summary>
    /// All disallowed widget types arrive as one string and are placed after the colon as is.
    /// Joining several types and choosing separators is left to the caller, and the English text
    /// adds no closing punctuation.
    /// </summary>
    public static ProblemDescription CE6728__THE_FOLLOWING_WIDGETS_ARE_NOT_ALLOWED_IN_COMBINATION_WITH_LIST_VIEW_WITH_XPATH_VARIABLE(string not_allowed_widgets_types)
    {
        var parameters = new Dictionary<string, string>
        {
            {"NOT_ALLOWED_WIDGETS_TYPES", not_allowed_widgets_types},
        };
        var locString = Interpolate("The following widgets are not allowed to be used in combination with a list view with a data source using XPath variables: {NOT_ALLOWED_WIDGETS_TYPES}", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6728__THE_FOLLOWING_WIDGETS_ARE_NOT_ALLOWED_IN_COMBINATION_WITH_LIST_VIEW_WITH_XPATH_VARIABLE");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6728", localizableString, "");
    }
    /// <summary>
    /// The association name sits inside single quotes. Only the name is passed, so the message
    /// reads the same whichever direction was attempted.
    /// </summary>
    public static ProblemDescription CE6729__DIRECTION_OF_TRAVERSAL_NOT_SUPPORTED(string association)
    {
        var parameters = new Dictionary<string, string>
        {
            {"ASSOCIATION", association},
        };
        var locString = Interpolate("The association '{ASSOCIATION}' is one-way navigable, this direction is not supported.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6729__DIRECTION_OF_TRAVERSAL_NOT_SUPPORTED");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6729", localizableString, "");
    }
    /// <summary>
    /// This is an argument-free message built on each read. The English text is a constant, and a
    /// translation, when present, is cleaned once and passed alongside it.
    /// </summary>
    public static ProblemDescription CE6731__LIST_VIEW_ON_SELECT_PAGE_CANNOT_USE_DATA_SOURCE_WITH_XPATH_VARIABLE
    {
        get
        {
            const string locString = "A list view on a select page cannot have a data source using XPath variables.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6731__LIST_VIEW_ON_SELECT_PAGE_CANNOT_USE_DATA_SOURCE_WITH_XPATH_VARIABLE");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6731", localizableString, "");
        }
    }
    /// <summary>
    /// All duplicated key parts come in as a single NAMES string, so the message shows them exactly
    /// as the caller formatted them, followed by a period from the template.
    /// </summary>
    public static ProblemDescription CE6741__DUPLICATE_KEY_NAME(string names)
    {
        var parameters = new Dictionary<string, string>
        {
            {"NAMES", names},
        };
        var locString = Interpolate("Some key parts occur more than once: {NAMES}.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6741__DUPLICATE_KEY_NAME");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6741", localizableString, "");
    }
    /// <summary>
    /// This matches CE6760 below in wording but puts an attribute name, rather than an entity name,
    /// in quotes under the ATTRIBUTE_NAME key. The two keep separate codes and lookup keys.
    /// </summary>
    public static ProblemDescription CE6759__NON_FILTERABLE_NOT_SUPPORTED_XPATH_CONSTRAINT(string attribute_name)
    {
        var parameters = new Dictionary<string, string>
        {
            {"ATTRIBUTE_NAME", attribute_name},
        };
        var locString = Interpolate("Filtering is not supported for attribute '{ATTRIBUTE_NAME}' therefore it cannot be used in XPath constraints.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6759__NON_FILTERABLE_NOT_SUPPORTED_XPATH_CONSTRAINT");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6759", localizableString, "");
    }
    /// <summary>
    /// This is the entity counterpart of CE6759. The entity name is stored under ENTITY and shown
    /// in single quotes.
    /// </summary>
    public static ProblemDescription CE6760__NON_FILTERABLE_ENTITY_NOT_SUPPORTED_XPATH_CONSTRAINT(string entity)
    {
        var parameters = new Dictionary<string, string>
        {
            {"ENTITY", entity},
        };
        var locString = Interpolate("Filtering is not supported for entity '{ENTITY}' therefore it cannot be used in XPath constraints.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6760__NON_FILTERABLE_ENTITY_NOT_SUPPORTED_XPATH_CONSTRAINT");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6760", localizableString, "");
    }
    /// <summary>
    /// The message carries no name, so it does not say which view entity is affected. Each read
    /// repeats the catalog lookup and builds a new description.
    /// </summary>
    public static ProblemDescription CE6770__OQL_ENTITY_OUT_OF_SYNC
    {
        get
        {
            const string locString = "View Entity is out of sync with the OQL Query.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6770__OQL_ENTITY_OUT_OF_SYNC");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6770", localizableString, "");
        }
    }

    /// <summary>
    /// This is a constant message with no arguments, handled the same way as the other properties:
    /// a translation is cleaned once and passed next to the English text.
    /// </summary>
    public static ProblemDescription CE6771__OQL_ENTITY_UNABLE_TO_CREATE_ASSOCIATIONS
    {
        get
        {
            const string locString = "It is not possible to create associations to/from View Entities.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6771__OQL_ENTITY_UNABLE_TO_CREATE_ASSOCIATIONS");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6771", localizableString, "");
        }
    }

    /// <summary>
    /// The English text names no column, so a translated template for this key has no placeholders
    /// to fill and is only cleaned.
    /// </summary>
    public static ProblemDescription CE6772__OQL_QUERY_SHOULD_NOT_HAVE_DUPLICATE_COLUMN_NAMES
    {
        get
        {
            const string locString = "All columns must have a unique name.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6772__OQL_QUERY_SHOULD_NOT_HAVE_DUPLICATE_COLUMN_NAMES");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6772", localizableString, "");
        }
    }

    /// <summary>
    /// The ERROR value is appended after the first sentence, separated by a space, with no period
    /// after it. The caller's text therefore supplies its own closing punctuation, in the
    /// translated template as well as in English.
    /// </summary>
    public static ProblemDescription CE6773__OQL_QUERY_ALL_COLUMNS_FIRST_SELECT_MUST_HAVE_CORRECT_NAME(string error)
    {
        var parameters = new Dictionary<string, string>
        {
            {"ERROR", error},
        };
        var locString = Interpolate("All columns of the first select query must have a correct name. {ERROR}", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6773__OQL_QUERY_ALL_COLUMNS_FIRST_SELECT_MUST_HAVE_CORRECT_NAME");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6773", localizableString, "");
    }

    /// <summary>
    /// This is an argument-free message about UNION column types. The lookup key and the code
    /// literal must stay paired with the member name.
    /// </summary>
    public static ProblemDescription CE6774__OQL_QUERY_UNION_COLUMNS_HAVE_DIFFERENT_DATA_TYPES
    {
        get
        {
            const string locString = "When doing a UNION all unified columns must have the same data type.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6774__OQL_QUERY_UNION_COLUMNS_HAVE_DIFFERENT_DATA_TYPES");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6774", localizableString, "");
        }
    }

    /// <summary>
    /// The English constant has no closing period. The getter builds a new description on every
    /// access.
    /// </summary>
    public static ProblemDescription CE6775__VIEW_ENTITY_REQUIRES_OQL_QUERY
    {
        get
        {
            const string locString = "A view entity requires an OQL query";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6775__VIEW_ENTITY_REQUIRES_OQL_QUERY");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6775", localizableString, "");
        }
    }

    /// <summary>
    /// This is a constant message, so the translated template, when present, goes through
    /// CleanTemplate a single time.
    /// </summary>
    public static ProblemDescription CE6776__OQL_JOIN_REQUIRES_ON
    {
        get
        {
            const string locString = "A JOIN operation that is not using an association must have an ON clause";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6776__OQL_JOIN_REQUIRES_ON");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6776", localizableString, "");
        }
    }

    /// <summary>
    /// This is the only member here whose third ProblemDescription argument is not empty.
    /// </summary>
    public static ProblemDescription CE6777__OQL_ORDER_BY_REQUIRES_LIMIT_OR_OFFSET
    {
        get
        {
            const string locString = "An ORDER BY operation must have a LIMIT or OFFSET. View entities do not have an inherent order. Sorting is only necessary in combination with LIMIT or OFFSET to define data subsets. Data can be sorted at the presentation layer (e.g., Retieve microflow activity).";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6777__OQL_ORDER_BY_REQUIRES_LIMIT_OR_OFFSET");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            // ConvertDocCategoryToUrl.ViewEntitiesSorting is read on every access of this property
            // and passed as the third argument, where other members pass an empty string.
            return new ProblemDescription("CE6777", localizableString, ConvertDocCategoryToUrl.ViewEntitiesSorting);
        }
    }

    /// <summary>
    /// This is an argument-free message about UNION column counts, built afresh on each read.
    /// </summary>
    public static ProblemDescription CE6778__OQL_UNION_MUST_HAVE_SAME_AMOUNT_OF_COLUMNS
    {
        get
        {
            const string locString = "A UNION operation must have the same amount of columns on both sides";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6778__OQL_UNION_MUST_HAVE_SAME_AMOUNT_OF_COLUMNS");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6778", localizableString, "");
        }
    }
    /// <summary>
    /// The entity name is shown in single quotes under the ENTITY key, and the rest of the
    /// sentence, including the setting names in quotes, is fixed template text.
    /// </summary>
    public static ProblemDescription CE6779__OQL_VIEW_ENTITY_IN_DOMAIN_MODEL(string entity)
    {
        var parameters = new Dictionary<string, string>
        {
            {"ENTITY", entity},
        };
        var locString = Interpolate("View Entity '{ENTITY}' is only allowed in the domain model when 'OQL version 2' is set to 'Yes' in the runtime settings.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6779__OQL_VIEW_ENTITY_IN_DOMAIN_MODEL");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6779", localizableString, "");
    }
    /// <summary>
    /// The column name is stored under COLUMN and quoted in the English text. Only the column is
    /// passed, not the query or clause it came from.
    /// </summary>
    public static ProblemDescription CE6780__OQL_COLUMN_MUST_BE_AGGREGATE_OR_IN_GROUP_BY(string column)
    {
        var parameters = new Dictionary<string, string>
        {
            {"COLUMN", column},
        };
        var locString = Interpolate("Column '{COLUMN}' must either be aggregated or appear in the GROUP BY clause.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6780__OQL_COLUMN_MUST_BE_AGGREGATE_OR_IN_GROUP_BY");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6780", localizableString, "");
    }
    /// <summary>
    /// This is a constant message, so there is no dictionary and no interpolation. A translation is
    /// cleaned once when the catalog returns one.
    /// </summary>
    public static ProblemDescription CE6781__OQL_VIEW_ENTITY_SELF_REFERENCING
    {
        get
        {
            const string locString = "A view entity cannot refer to itself in the FROM clause.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6781__OQL_VIEW_ENTITY_SELF_REFERENCING");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6781", localizableString, "");
        }
    }

    /// <summary>
    /// Unlike the other members, the keys here are lowercase, attr and reason, matching the
    /// lowercase placeholders in the English text. A translated template needs the same lowercase
    /// spelling to be filled from this dictionary.
    /// </summary>
    public static ProblemDescription CE6782__OQL_UNSUPPORTED_ATTRIBUTE(string attr, string reason)
    {
        var parameters = new Dictionary<string, string>
        {
            {"attr", attr},
            {"reason", reason},
        };
        // The reason value completes "is ..." in the sentence, so callers pass a phrase that reads
        // as a predicate after the attribute name.
        var locString = Interpolate("{attr} is {reason}, which is not supported in OQL queries.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6782__OQL_UNSUPPORTED_ATTRIBUTE");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6782", localizableString, "");
    }

    /// <summary>
    /// This is an argument-free message about a SELECT clause ending in a comma, rebuilt on each
    /// read.
    /// </summary>
    public static ProblemDescription CE6783__OQL_SELECT_CLAUSE_WITH_TRAILING_COMMA
    {
        get
        {
            const string locString = "SELECT clause cannot end with comma.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6783__OQL_SELECT_CLAUSE_WITH_TRAILING_COMMA");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6783", localizableString, "");
        }
    }

    /// <summary>
    /// This is a constant message. Like CE6770 it names neither the entity nor the query, and it
    /// uses its own code and lookup key.
    /// </summary>
    public static ProblemDescription CE6784__OQL_ENTITY_NAME_OUT_OF_SYNC
    {
        get
        {
            const string locString = "The View Entity name is out of sync with the OQL query name.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6784__OQL_ENTITY_NAME_OUT_OF_SYNC");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6784", localizableString, "");
        }
    }

    /// <summary>
    /// The English constant ends without a period. No arguments are taken, so a translation is only
    /// cleaned.
    /// </summary>
    public static ProblemDescription CE6786__VIEW_ENTITY_DOCUMENT_REQUIRES_A_VIEW_ENTITY
    {
        get
        {
            const string locString = "Please delete the view entity document that is no longer linked to any view entity";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6786__VIEW_ENTITY_DOCUMENT_REQUIRES_A_VIEW_ENTITY");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6786", localizableString, "");
        }
    }
    /// <summary>
    /// The language value appears in square brackets at the end of the English text, after the
    /// sentence's period, and a translated template can place {LANGUAGE} wherever its wording
    /// needs.
    /// </summary>
    public static ProblemDescription CE6787__FALLBACK_TEXT_HAS_NO_EFFECT_WITHOUT_PARAMETERS(string language)
    {
        var parameters = new Dictionary<string, string>
        {
            {"LANGUAGE", language},
        };
        var locString = Interpolate("Specifying a fallback text has no effect if the caption template has no parameters. [{LANGUAGE}]", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6787__FALLBACK_TEXT_HAS_NO_EFFECT_WITHOUT_PARAMETERS");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6787", localizableString, "");
    }
    /// <summary>
    /// This shares the DATA_VARIABLE_NAME key with CE6799 and CE6801. The three differ only in the
    /// kind of entity named in the wording, in their codes and in their lookup keys.
    /// </summary>
    public static ProblemDescription CE6788__CANNOT_PUSH_NON_PERSISTABLE_ENTITIES_TO_CLIENT(string data_variable_name)
    {
        var parameters = new Dictionary<string, string>
        {
            {"DATA_VARIABLE_NAME", data_variable_name},
        };
        var locString = Interpolate("Cannot synchronize non-persistable entities to a device. Variable '{DATA_VARIABLE_NAME}' is a non-persistable object or list.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6788__CANNOT_PUSH_NON_PERSISTABLE_ENTITIES_TO_CLIENT");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6788", localizableString, "");
    }
    /// <summary>
    /// This is a constant message about a variable's kind. It names no variable, and the
    /// description is rebuilt each time it is read.
    /// </summary>
    public static ProblemDescription CE6789__SHOULD_BE_OBJECT_OR_LIST
    {
        get
        {
            const string locString = "Variable should be an object or a list.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6789__SHOULD_BE_OBJECT_OR_LIST");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6789", localizableString, "");
        }
    }

    /// <summary>
    /// This is an argument-free message, so the translated template is cleaned once and no
    /// parameters are interpolated.
    /// </summary>
    public static ProblemDescription CE6790__ONLY_TEMPLATE_OR_EXPRESSION
    {
        get
        {
            const string locString = "You cannot have both Attribute (path) and Expression configured";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6790__ONLY_TEMPLATE_OR_EXPRESSION");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6790", localizableString, "");
        }
    }
    /// <summary>
    /// There are two keys, ENTITY_NAME and WIDGET_NAME, and each value is shown in its own single
    /// quotes. Swapping the arguments puts the widget name where the entity name belongs.
    /// </summary>
    public static ProblemDescription CE6798__WIDGET_CANNOT_HAVE_ONLINE_DATA_SOURCE(string entity_name, string widget_name)
    {
        var parameters = new Dictionary<string, string>
        {
            {"ENTITY_NAME", entity_name},
            {"WIDGET_NAME", widget_name},
        };
        var locString = Interpolate("The entity '{ENTITY_NAME}' set to online synchronization mode cannot be used in the non-pluggable widget '{WIDGET_NAME}'.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6798__WIDGET_CANNOT_HAVE_ONLINE_DATA_SOURCE");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6798", localizableString, "");
    }
    /// <summary>
    /// The variable name is quoted under DATA_VARIABLE_NAME, as in CE6788. This member is a
    /// separate code for online-mode entities.
    /// </summary>
    public static ProblemDescription CE6799__CANNOT_PUSH_ONLINE_ENTITIES_TO_CLIENT(string data_variable_name)
    {
        var parameters = new Dictionary<string, string>
        {
            {"DATA_VARIABLE_NAME", data_variable_name},
        };
        var locString = Interpolate("Cannot synchronize online entities to a device. Variable '{DATA_VARIABLE_NAME}' is an object or list of entity with online synchronization mode.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6799__CANNOT_PUSH_ONLINE_ENTITIES_TO_CLIENT");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6799", localizableString, "");
    }
    /// <summary>
    /// This is a constant message built on each read. Like every other member, it gets its
    /// translation by the literal name key.
    /// </summary>
    public static ProblemDescription CE6800__RETRIEVING_OVER_ASSOCIATION_IS_NOT_ALLOWED_HERE
    {
        get
        {
            const string locString = "Retrieving over association is not allowed here.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6800__RETRIEVING_OVER_ASSOCIATION_IS_NOT_ALLOWED_HERE");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6800", localizableString, "");
        }
    }
    /// <summary>
    /// This is the external-file variant of the synchronization messages. The same key name carries
    /// the variable, and it is shown in single quotes.
    /// </summary>
    public static ProblemDescription CE6801__CANNOT_PUSH_EXTERNAL_FILE_ENTITIES_TO_CLIENT(string data_variable_name)
    {
        var parameters = new Dictionary<string, string>
        {
            {"DATA_VARIABLE_NAME", data_variable_name},
        };
        var locString = Interpolate("Cannot synchronize external file entities to a device. Variable '{DATA_VARIABLE_NAME}' is an external file object or list.", parameters);
        var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6801__CANNOT_PUSH_EXTERNAL_FILE_ENTITIES_TO_CLIENT");
        var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(Interpolate(CleanTemplate(translatedTemplate), parameters)));
        return new ProblemDescription("CE6801", localizableString, "");
    }
    /// <summary>
    /// This is an argument-free message. As with every property here, each access repeats the
    /// lookup and constructs a new ProblemDescription with an empty third argument.
    /// </summary>
    public static ProblemDescription CE6802__ACCESSING_MEMBER_OF_LIST_IS_NOT_ALLOWED
    {
        get
        {
            const string locString = "Accessing member of a List of objects is not allowed.";
            var translatedTemplate = translationCatalog.Value?.GetTranslation("CE6802__ACCESSING_MEMBER_OF_LIST_IS_NOT_ALLOWED");
            var localizableString = string.IsNullOrEmpty(translatedTemplate) ? CreateLocalizableString(locString) : CreateLocalizableString(locString, CleanTemplate(translatedTemplate));
            return new ProblemDescription("CE6802", localizableString, "");
        }
    }
}
