/*
 * Builds the modeler's ProblemDescription objects for codes CE7007 through CE7069. Each one pairs
 * an English message with an optional translation, looked up by the member's full name. Members
 * that take arguments put them in a dictionary keyed by placeholder name and fill the English
 * template with Interpolate. When the catalog returns a non-empty translation, they clean it, fill
 * it from the same dictionary and clean it again. Members without arguments are static properties
 * that clean the translation once and skip interpolation. Every member reads
 * translationCatalog.Value afresh and returns a new ProblemDescription whose third argument is an
 * empty string.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Common
{
	public partial class ProblemDescriptions
	{
		/// <summary>
		/// Reports an entity path with no source variable; the caller's path string goes between
		/// the single quotes of the message.
		/// </summary>
		public static ProblemDescription CE7007__NO_SOURCE_VARIABLE_HAS_BEEN_SELECTED_FOR_ENTITY_PATH(string entity_path)
		{
			// The key must match the brace placeholder in both the English template and any
			// translation, since both are filled from this one dictionary.
			var dict = new Dictionary<string, string> { {"ENTITY_PATH", entity_path} };
			// The English text is filled once here and stays the fallback; it is not passed
			// through CleanTemplate.
			var template = Interpolate("No source variable has been selected for entity path '{ENTITY_PATH}'. Select the entity path again from an available object.", dict);
			// The null-conditional means an unset catalog (Value null) yields a null translation,
			// which the next step treats like a missing entry.
			var translation = translationCatalog.Value?.GetTranslation("CE7007__NO_SOURCE_VARIABLE_HAS_BEEN_SELECTED_FOR_ENTITY_PATH");
			// A null or empty translation picks the one-argument CreateLocalizableString with only
			// the English text; otherwise the two-argument form gets both. The translation is
			// cleaned before interpolation and the filled result is cleaned again.
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			// The code string is only the numeric prefix of the member name, while the lookup key
			// above is the full name; they are separate literals, so renaming the member changes
			// neither.
			return new ProblemDescription("CE7007", text, "");
		}

		/// <summary>
		/// Takes the name of a widget that no longer exists; the value is inserted without quotes,
		/// unlike most messages in this file.
		/// </summary>
		public static ProblemDescription CE7008__WIDGET_DOES_NOT_EXIST(string container)
		{
			var dict = new Dictionary<string, string> { {"CONTAINER", container} };
			var template = Interpolate("Source widget {CONTAINER} does not exist anymore.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7008__WIDGET_DOES_NOT_EXIST");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7008", text, "");
		}

		/// <summary>
		/// A property rather than a method: each access repeats the catalog lookup and builds a new
		/// description, so two reads give distinct objects.
		/// </summary>
		public static ProblemDescription CE7009__PAGING_BAR_OPTION_ERROR
		{
			get
			{
				// With no placeholders there is no dictionary; the template literal is used as is.
				var template = "A widget with a datasource returning non-countable entities cannot set the paging bar option to 'yes with total count'.";
				var translation = translationCatalog.Value?.GetTranslation("CE7009__PAGING_BAR_OPTION_ERROR");
				// Translated text goes through CleanTemplate once only, since there is nothing to
				// interpolate.
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7009", text, "");
			}
		}

		/// <summary>
		/// Same property pattern as CE7009; the English message has no trailing period and is shown
		/// exactly as written when no translation is found.
		/// </summary>
		public static ProblemDescription CE7010__ROLE_BASED_HOME_PAGE_MUST_BE_VISIBLE_FOR_SELECTED_ROLE
		{
			get
			{
				var template = "Role-based home page must be visible for the selected role";
				var translation = translationCatalog.Value?.GetTranslation("CE7010__ROLE_BASED_HOME_PAGE_MUST_BE_VISIBLE_FOR_SELECTED_ROLE");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7010", text, "");
			}
		}

		/// <summary>
		/// Reports an empty service version; only this fixed text and code CE7030 are produced, and
		/// no version value is passed in.
		/// </summary>
		public static ProblemDescription CE7030__INVALID_PUBLISHED_ODATA_SERVICE_VERSION
		{
			get
			{
				var template = "The version of a service cannot be empty.";
				var translation = translationCatalog.Value?.GetTranslation("CE7030__INVALID_PUBLISHED_ODATA_SERVICE_VERSION");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7030", text, "");
			}
		}

		/// <summary>
		/// Takes two placeholders, the entity first and the generalization second; both values are
		/// filled by key from the dictionary below.
		/// </summary>
		public static ProblemDescription CE7031__GENERALIZATION_NOT_INCLUDED(string entity_name, string generalization_name)
		{
			// Example: entity_name "Order" and generalization_name "Document" give "Published
			// entity 'Order' has generalization 'Document', but that generalization is not
			// published."
			var dict = new Dictionary<string, string> { {"ENTITY_NAME", entity_name}, {"GENERALIZATION_NAME", generalization_name} };
			var template = Interpolate("Published entity '{ENTITY_NAME}' has generalization '{GENERALIZATION_NAME}', but that generalization is not published.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7031__GENERALIZATION_NOT_INCLUDED");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7031", text, "");
		}

		/// <summary>
		/// The caller supplies the parameter type as a string. For example, "Object" gives
		/// "Microflow parameters of type 'Object' are not compatible with background execution."
		/// </summary>
		public static ProblemDescription CE7032__PARAMETER_TYPE_IS_NOT_SUPPORTED_FOR_MICROFLOWS_TO_BE_EXECUTED_IN_BACKGROUND(string parameter_type)
		{
			var dict = new Dictionary<string, string> { {"PARAMETER_TYPE", parameter_type} };
			var template = Interpolate("Microflow parameters of type '{PARAMETER_TYPE}' are not compatible with background execution.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7032__PARAMETER_TYPE_IS_NOT_SUPPORTED_FOR_MICROFLOWS_TO_BE_EXECUTED_IN_BACKGROUND");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7032", text, "");
		}

		/// <summary>
		/// Fixed message for a microflow return type other than Nothing; it takes no argument, so
		/// the offending type is not named in the text.
		/// </summary>
		public static ProblemDescription CE7033__RETURN_TYPE_SHOULD_BE_VOID_FOR_MICROFLOWS_TO_BE_EXECUTED_IN_BACKGROUND
		{
			get
			{
				var template = "A microflow used for background execution must have a Microflow return type of 'Nothing'.";
				var translation = translationCatalog.Value?.GetTranslation("CE7033__RETURN_TYPE_SHOULD_BE_VOID_FOR_MICROFLOWS_TO_BE_EXECUTED_IN_BACKGROUND");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7033", text, "");
			}
		}

		/// <summary>
		/// CE7035 and CE7036 differ only in exposed name versus exposed set name; both are fixed
		/// texts without the conflicting name.
		/// </summary>
		public static ProblemDescription CE7035__PUBLISHED_ODATA_ENTITY_WITH_SAME_EXPOSED_NAME_EXISTS
		{
			get
			{
				var template = "A published entity with the same exposed name already exists.";
				var translation = translationCatalog.Value?.GetTranslation("CE7035__PUBLISHED_ODATA_ENTITY_WITH_SAME_EXPOSED_NAME_EXISTS");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7035", text, "");
			}
		}

		/// <summary>
		/// Paired with CE7035 above; the two lookup keys are distinct, so each can carry its own
		/// translation.
		/// </summary>
		public static ProblemDescription CE7036__PUBLISHED_ODATA_ENTITY_WITH_SAME_EXPOSED_SET_NAME_EXISTS
		{
			get
			{
				var template = "A published entity with the same exposed set name already exists.";
				var translation = translationCatalog.Value?.GetTranslation("CE7036__PUBLISHED_ODATA_ENTITY_WITH_SAME_EXPOSED_SET_NAME_EXISTS");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7036", text, "");
			}
		}

		/// <summary>
		/// Mirrors CE7032 for Java actions with its own code and lookup key, so its translation is
		/// found separately even though the wording is parallel.
		/// </summary>
		public static ProblemDescription CE7037__PARAMETER_TYPE_IS_NOT_SUPPORTED_FOR_JAVA_ACTIONS_TO_BE_EXECUTED_IN_BACKGROUND(string parameter_type)
		{
			var dict = new Dictionary<string, string> { {"PARAMETER_TYPE", parameter_type} };
			var template = Interpolate("Java action parameters of type '{PARAMETER_TYPE}' are not compatible with background execution.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7037__PARAMETER_TYPE_IS_NOT_SUPPORTED_FOR_JAVA_ACTIONS_TO_BE_EXECUTED_IN_BACKGROUND");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7037", text, "");
		}

		/// <summary>
		/// Java-action counterpart of CE7033; again there is no argument, so the return type found
		/// is not in the message.
		/// </summary>
		public static ProblemDescription CE7038__RETURN_TYPE_SHOULD_BE_VOID_FOR_JAVA_ACTIONS_TO_BE_EXECUTED_IN_BACKGROUND
		{
			get
			{
				var template = "A Java action used for background execution must have a return type of 'Nothing'.";
				var translation = translationCatalog.Value?.GetTranslation("CE7038__RETURN_TYPE_SHOULD_BE_VOID_FOR_JAVA_ACTIONS_TO_BE_EXECUTED_IN_BACKGROUND");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7038", text, "");
			}
		}

		/// <summary>
		/// Both values arrive as strings, so any number formatting is the caller's. Example:
		/// parallelism "12" and maximum_workflow_parallelism "8" give "The number of threads (12)
		/// for this queue is higher than the maximum (8)."
		/// </summary>
		public static ProblemDescription CE7039__GIVEN_THREAD_COUNT_IS_HIGHER_THAN_THE_MAXIMUM_FOR_WORKFLOW_QUEUES(string parallelism, string maximum_workflow_parallelism)
		{
			// The wording matches CE7052, but the second key here is MAXIMUM_WORKFLOW_PARALLELISM
			// rather than MAX_THREADS, so translations for the two codes must use their own
			// placeholder names.
			var dict = new Dictionary<string, string> { {"PARALLELISM", parallelism}, {"MAXIMUM_WORKFLOW_PARALLELISM", maximum_workflow_parallelism} };
			var template = Interpolate("The number of threads ({PARALLELISM}) for this queue is higher than the maximum ({MAXIMUM_WORKFLOW_PARALLELISM}).", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7039__GIVEN_THREAD_COUNT_IS_HIGHER_THAN_THE_MAXIMUM_FOR_WORKFLOW_QUEUES");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7039", text, "");
		}

		/// <summary>
		/// CE7040 to CE7043 cover an empty metric name, metric value, tag name and tag value; all
		/// four are argument-free properties with fixed text.
		/// </summary>
		public static ProblemDescription CE7040__EMPTY_METRIC_NAME
		{
			get
			{
				var template = "The metric name cannot be empty.";
				var translation = translationCatalog.Value?.GetTranslation("CE7040__EMPTY_METRIC_NAME");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7040", text, "");
			}
		}

		/// <summary>
		/// Value counterpart of CE7040; like it, this builds a new description on each read.
		/// </summary>
		public static ProblemDescription CE7041__INVALID_METRIC_VALUE
		{
			get
			{
				var template = "The metric value cannot be empty.";
				var translation = translationCatalog.Value?.GetTranslation("CE7041__INVALID_METRIC_VALUE");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7041", text, "");
			}
		}

		public static ProblemDescription CE7042__INVALID_TAG_NAME
		{
			get
			{
				var template = "The tag name cannot be empty.";
				var translation = translationCatalog.Value?.GetTranslation("CE7042__INVALID_TAG_NAME");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7042", text, "");
			}
		}

		public static ProblemDescription CE7043__INVALID_TAG_VALUE
		{
			get
			{
				var template = "The tag value cannot be empty.";
				var translation = translationCatalog.Value?.GetTranslation("CE7043__INVALID_TAG_VALUE");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7043", text, "");
			}
		}

		/// <summary>
		/// CE7044 to CE7047 state lower bounds in the text only: retries at least 1, interval at
		/// least 0, initial and maximum interval at least 1. Nothing here checks a value, and none
		/// of the four names the value that failed.
		/// </summary>
		public static ProblemDescription CE7044__RETRIES_AT_LEAST_1
		{
			get
			{
				var template = "Retries should be at least 1.";
				var translation = translationCatalog.Value?.GetTranslation("CE7044__RETRIES_AT_LEAST_1");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7044", text, "");
			}
		}

		/// <summary>
		/// This is the only bound of 0 in the group, so by the stated rule an interval of zero is
		/// allowed while a retry count of zero is not.
		/// </summary>
		public static ProblemDescription CE7045__INTERVAL_AT_LEAST_0
		{
			get
			{
				var template = "Interval should be at least 0.";
				var translation = translationCatalog.Value?.GetTranslation("CE7045__INTERVAL_AT_LEAST_0");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7045", text, "");
			}
		}

		public static ProblemDescription CE7046__INITIAL_INTERVAL_AT_LEAST_1
		{
			get
			{
				var template = "Initial interval should be at least 1.";
				var translation = translationCatalog.Value?.GetTranslation("CE7046__INITIAL_INTERVAL_AT_LEAST_1");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7046", text, "");
			}
		}

		public static ProblemDescription CE7047__MAXIMUM_INTERVAL_AT_LEAST_1
		{
			get
			{
				var template = "Maximum interval should be at least 1.";
				var translation = translationCatalog.Value?.GetTranslation("CE7047__MAXIMUM_INTERVAL_AT_LEAST_1");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7047", text, "");
			}
		}

		/// <summary>
		/// The reserved 'mx' prefix is part of the English literal, so a translation must carry it
		/// itself.
		/// </summary>
		public static ProblemDescription CE7048__RESTRICTED_METRIC_NAME
		{
			get
			{
				var template = "The metric name cannot start with 'mx'.";
				var translation = translationCatalog.Value?.GetTranslation("CE7048__RESTRICTED_METRIC_NAME");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7048", text, "");
			}
		}

		/// <summary>
		/// States the allowed characters as alphanumerics, dots and underscores; the rule is only
		/// worded here, with no pattern in this code.
		/// </summary>
		public static ProblemDescription CE7049__INVALID_METRIC_NAME
		{
			get
			{
				var template = "The metric name must contain only alpha-numeric characters, dots, or underscores.";
				var translation = translationCatalog.Value?.GetTranslation("CE7049__INVALID_METRIC_NAME");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7049", text, "");
			}
		}

		/// <summary>
		/// CE7050 to CE7052 cover an undefined, a too-low and a too-high thread count for a queue;
		/// only this first one has no argument.
		/// </summary>
		public static ProblemDescription CE7050__QUEUE_THREADS_UNDEFINED
		{
			get
			{
				var template = "The number of threads for this queue is undefined.";
				var translation = translationCatalog.Value?.GetTranslation("CE7050__QUEUE_THREADS_UNDEFINED");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7050", text, "");
			}
		}

		/// <summary>
		/// The too-low message gives the count but no lower bound. Example: parallelism "0" gives
		/// "The number of threads (0) for this queue is too low."
		/// </summary>
		public static ProblemDescription CE7051__QUEUE_THREADS_TOO_LOW(string parallelism)
		{
			var dict = new Dictionary<string, string> { {"PARALLELISM", parallelism} };
			var template = Interpolate("The number of threads ({PARALLELISM}) for this queue is too low.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7051__QUEUE_THREADS_TOO_LOW");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7051", text, "");
		}

		/// <summary>
		/// Example: parallelism "40" and max_threads "32" give "The number of threads (40) for this
		/// queue is higher than the maximum (32)."
		/// </summary>
		public static ProblemDescription CE7052__QUEUE_THREADS_TOO_HIGH(string parallelism, string max_threads)
		{
			var dict = new Dictionary<string, string> { {"PARALLELISM", parallelism}, {"MAX_THREADS", max_threads} };
			var template = Interpolate("The number of threads ({PARALLELISM}) for this queue is higher than the maximum ({MAX_THREADS}).", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7052__QUEUE_THREADS_TOO_HIGH");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7052", text, "");
		}

		/// <summary>
		/// Fixed text for a REST call with no request chosen; nothing in it identifies which
		/// activity is affected.
		/// </summary>
		public static ProblemDescription CE7053__NO_REST_OPERATION_SPECIFIED
		{
			get
			{
				var template = "No REST request specified.";
				var translation = translationCatalog.Value?.GetTranslation("CE7053__NO_REST_OPERATION_SPECIFIED");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7053", text, "");
			}
		}

		/// <summary>
		/// Names the operation whose parameters changed and asks for a refresh of the Send REST
		/// Request activity.
		/// </summary>
		public static ProblemDescription CE7054__REST_REQUEST_CALL_PARAMETERS(string operation_name)
		{
			var dict = new Dictionary<string, string> { {"OPERATION_NAME", operation_name} };
			var template = Interpolate("The parameters for '{OPERATION_NAME}' have been updated. Please refresh the Send REST Request activity.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7054__REST_REQUEST_CALL_PARAMETERS");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7054", text, "");
		}

		/// <summary>
		/// CE7055 and CE7056 both take a parameter name; one reports a missing value and the other
		/// a name that is not defined.
		/// </summary>
		public static ProblemDescription CE7055__PARAMETER_VALUE_REQUIRED(string parameter_name)
		{
			var dict = new Dictionary<string, string> { {"PARAMETER_NAME", parameter_name} };
			var template = Interpolate("The value for parameter '{PARAMETER_NAME}' is required.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7055__PARAMETER_VALUE_REQUIRED");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7055", text, "");
		}

		/// <summary>
		/// Example: parameter_name "limit" gives "Undefined parameter 'limit'."
		/// </summary>
		public static ProblemDescription CE7056__UNDEFINED_PARAMETER(string parameter_name)
		{
			var dict = new Dictionary<string, string> { {"PARAMETER_NAME", parameter_name} };
			var template = Interpolate("Undefined parameter '{PARAMETER_NAME}'.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7056__UNDEFINED_PARAMETER");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7056", text, "");
		}

		/// <summary>
		/// The request name appears in quotes; the text does not say which rule the name broke.
		/// </summary>
		public static ProblemDescription CE7058__REST_REQUEST_INVALID_NAME(string request_name)
		{
			var dict = new Dictionary<string, string> { {"REQUEST_NAME", request_name} };
			var template = Interpolate("Request name '{REQUEST_NAME}' is invalid.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7058__REST_REQUEST_INVALID_NAME");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7058", text, "");
		}

		/// <summary>
		/// CE7059 and CE7060 share their wording apart from response versus body entity, and both
		/// take only the request name.
		/// </summary>
		public static ProblemDescription CE7059__NO_RESPONSE_ENTITY_FOUND_FOR_REQUEST(string request_name)
		{
			var dict = new Dictionary<string, string> { {"REQUEST_NAME", request_name} };
			var template = Interpolate("Request '{REQUEST_NAME}' does not have a response entity associated to it.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7059__NO_RESPONSE_ENTITY_FOUND_FOR_REQUEST");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7059", text, "");
		}

		public static ProblemDescription CE7060__NO_BODY_ENTITY_FOUND_FOR_REQUEST(string request_name)
		{
			var dict = new Dictionary<string, string> { {"REQUEST_NAME", request_name} };
			var template = Interpolate("Request '{REQUEST_NAME}' does not have a body entity associated to it.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7060__NO_BODY_ENTITY_FOUND_FOR_REQUEST");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7060", text, "");
		}

		/// <summary>
		/// Fixed text stating that microflow publishing needs OData version 4; the service's actual
		/// version is not passed in.
		/// </summary>
		public static ProblemDescription CE7061__PUBLISHED_MICROFLOWS_ODATA_3
		{
			get
			{
				var template = "Publishing microflows is only supported for OData version 4.";
				var translation = translationCatalog.Value?.GetTranslation("CE7061__PUBLISHED_MICROFLOWS_ODATA_3");
				var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
					: CreateLocalizableString(template, CleanTemplate(translation));
				return new ProblemDescription("CE7061", text, "");
			}
		}

		/// <summary>
		/// The 'Accept' header name is fixed in this template, unlike CE7069, where the header is a
		/// parameter.
		/// </summary>
		public static ProblemDescription CE7062__NO_ACCEPT_HEADER_FOR_REQUEST(string request_name)
		{
			var dict = new Dictionary<string, string> { {"REQUEST_NAME", request_name} };
			var template = Interpolate("Request '{REQUEST_NAME}' does not have an 'Accept' header associated to it.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7062__NO_ACCEPT_HEADER_FOR_REQUEST");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7062", text, "");
		}

		/// <summary>
		/// CE7063 and CE7064 are opposites: one for a method that cannot have a body, one for a
		/// method that must. Example: "GET" gives "Http Method 'GET' cannot have a body."
		/// </summary>
		public static ProblemDescription CE7063__HTTP_METHOD_CANNOT_HAVE_BODY(string http_method)
		{
			var dict = new Dictionary<string, string> { {"HTTP_METHOD", http_method} };
			var template = Interpolate("Http Method '{HTTP_METHOD}' cannot have a body.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7063__HTTP_METHOD_CANNOT_HAVE_BODY");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7063", text, "");
		}

		/// <summary>
		/// Example: http_method "POST" gives "Http Method 'POST' must include a body."
		/// </summary>
		public static ProblemDescription CE7064__HTTP_METHOD_MUST_HAVE_BODY(string http_method)
		{
			var dict = new Dictionary<string, string> { {"HTTP_METHOD", http_method} };
			var template = Interpolate("Http Method '{HTTP_METHOD}' must include a body.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7064__HTTP_METHOD_MUST_HAVE_BODY");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7064", text, "");
		}

		/// <summary>
		/// Reports a request with both Basic authentication and an 'Authorization' header
		/// configured; only the request name varies.
		/// </summary>
		public static ProblemDescription CE7066__BASIC_AUTHENTICATION_AND_AUTHORIZATION_HEADER_FOR_REQUEST(string request_name)
		{
			var dict = new Dictionary<string, string> { {"REQUEST_NAME", request_name} };
			var template = Interpolate("Request '{REQUEST_NAME}' cannot have 'Basic authentication' configured and have an 'Authorization' header.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7066__BASIC_AUTHENTICATION_AND_AUTHORIZATION_HEADER_FOR_REQUEST");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7066", text, "");
		}

		/// <summary>
		/// Takes only the request name; unlike CE7068, it gives no expected or actual type.
		/// </summary>
		public static ProblemDescription CE7067__REQUEST_NOT_SUPPORT_BODY_ENTITY(string request_name)
		{
			var dict = new Dictionary<string, string> { {"REQUEST_NAME", request_name} };
			var template = Interpolate("Request '{REQUEST_NAME}' does not support body entity.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7067__REQUEST_NOT_SUPPORT_BODY_ENTITY");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7067", text, "");
		}

		/// <summary>
		/// The expected type comes first both in the argument list and in the English text.
		/// Example: expected_type "Customer" and actual_type "Order" give "The expected entity type
		/// for the request body is 'Customer', but it is 'Order' instead."
		/// </summary>
		public static ProblemDescription CE7068__INVALID_BODY_ENTITY_TYPE(string expected_type, string actual_type)
		{
			var dict = new Dictionary<string, string> { {"EXPECTED_TYPE", expected_type}, {"ACTUAL_TYPE", actual_type} };
			var template = Interpolate("The expected entity type for the request body is '{EXPECTED_TYPE}', but it is '{ACTUAL_TYPE}' instead.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7068__INVALID_BODY_ENTITY_TYPE");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7068", text, "");
		}

		/// <summary>
		/// Both the request name and the header are inserted in quotes. Example: request_name
		/// "GetUser" and header "Accept" give "Request 'GetUser' cannot have more than one 'Accept'
		/// header."
		/// </summary>
		public static ProblemDescription CE7069__NOT_ALLOWED_MULTIPLE_HEADERS_FOR_REQUEST(string request_name, string header)
		{
			var dict = new Dictionary<string, string> { {"REQUEST_NAME", request_name}, {"HEADER", header} };
			var template = Interpolate("Request '{REQUEST_NAME}' cannot have more than one '{HEADER}' header.", dict);
			var translation = translationCatalog.Value?.GetTranslation("CE7069__NOT_ALLOWED_MULTIPLE_HEADERS_FOR_REQUEST");
			var text = string.IsNullOrEmpty(translation) ? CreateLocalizableString(template)
				: CreateLocalizableString(template, CleanTemplate(Interpolate(CleanTemplate(translation), dict)));
			return new ProblemDescription("CE7069", text, "");
		}
	}
}
