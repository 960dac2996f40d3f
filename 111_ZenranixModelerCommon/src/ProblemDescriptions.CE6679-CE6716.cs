// ReSharper disable once CheckNamespace

namespace Zenranix.Modeler.Common
{
	// auto-generated code, please do not change manually
	public partial class ProblemDescriptions
	{
		/// <summary>
		/// Builds the ProblemDescription objects that report model validation problems: jump-to and
		/// boundary paths, microflows attached to workflow events, external entity keys, REST and
		/// web service parameters, widget containers and XPath constraints. Each one carries a CE
		/// code, a localizable message and an empty final argument. Messages without variables are
		/// properties. Messages with variables are methods that fill a dictionary keyed by the
		/// brace tokens of their English template. Each member asks translationCatalog.Value for a
		/// translation under a literal key equal to its own name, and uses it only when it is
		/// non-empty.
		/// </summary>
		public static ProblemDescription CE6679__JUMP_TO_ACTIVITY_CANNOT_HAVE_OUTGOING_FLOWS {
			// The getter runs on every access, so two reads give two separate ProblemDescription
			// objects, and each read consults the catalog again; nothing here caches the result.
			get {
				// The is-pattern with Length > 0 sends three cases to the English-only branch:
				// translationCatalog.Value is null so ?. yields null, GetTranslation returns null,
				// or it returns an empty string. Only the translation goes through CleanTemplate;
				// the English literal is passed as written. The lookup key is a string literal, so
				// renaming the property leaves the key unchanged unless the literal is edited too.
				return new ProblemDescription("CE6679", translationCatalog.Value?.GetTranslation("CE6679__JUMP_TO_ACTIVITY_CANNOT_HAVE_OUTGOING_FLOWS") is string translation && translation.Length > 0 ? CreateLocalizableString("A Jump-To activity can only be placed at the end of a path.", CleanTemplate(translation)) : CreateLocalizableString("A Jump-To activity can only be placed at the end of a path."), "");
			}
		}
		public static ProblemDescription CE6680__JUMP_TO_TARGET_ACTIVITY_REQUIRED {
			get {
				// Same shape as CE6679. The English sentence appears twice in the expression, once
				// beside the translation and once alone, so a wording change must edit both copies
				// or the two branches will disagree.
				return new ProblemDescription("CE6680", translationCatalog.Value?.GetTranslation("CE6680__JUMP_TO_TARGET_ACTIVITY_REQUIRED") is string translation && translation.Length > 0 ? CreateLocalizableString("The 'Target' property is required.", CleanTemplate(translation)) : CreateLocalizableString("The 'Target' property is required."), "");
			}
		}
		public static ProblemDescription CE6681__JUMP_TO_INVALID_TARGET {
			get {
				// One code covers both kinds of forbidden target, and the description takes no
				// argument, so it does not say which kind the user chose.
				return new ProblemDescription("CE6681", translationCatalog.Value?.GetTranslation("CE6681__JUMP_TO_INVALID_TARGET") is string translation && translation.Length > 0 ? CreateLocalizableString("It is not possible to jump to end activities or jump-to activities.", CleanTemplate(translation)) : CreateLocalizableString("It is not possible to jump to end activities or jump-to activities."), "");
			}
		}
		/// <summary>
		/// type_of_path becomes the value for TYPE_OF_PATH and is shared by the English text and
		/// the translated text, so both name the same kind of path.
		/// </summary>
		public static ProblemDescription CE6682__JUMP_OUTSIDE_OF_NON_LINEAR_BRANCH(string type_of_path) {
			// The collection initializer calls Add for each pair, so a repeated key would throw
			// ArgumentException. A null value is accepted by Dictionary; what it turns into in the
			// text is decided by Interpolate.
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "TYPE_OF_PATH", type_of_path } };
			// The English text is interpolated once, before the lookup, and the result is reused
			// in both branches of the return expression.
			var text = Interpolate("It is not possible to jump into or out of a {TYPE_OF_PATH} path.", namedArgs);
			// The translation is cleaned, interpolated with the same namedArgs, then cleaned
			// again. Its tokens must therefore use the same upper-case names as the English
			// template. For example, a call with "parallel" places "parallel" under TYPE_OF_PATH
			// for both texts.
			return new ProblemDescription("CE6682", translationCatalog.Value?.GetTranslation("CE6682__JUMP_OUTSIDE_OF_NON_LINEAR_BRANCH") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// S_IF_PLURAL sits directly after the word parameter with no space, so the caller supplies
		/// the plural ending itself: passing "s" gives parameters of type, and passing "" gives
		/// parameter of type.
		/// </summary>
		public static ProblemDescription CE6683__MICROFLOW_SELECTED_FOR_ON_CREATE_EVENT_SHOULD_ACCEPT(string s_if_plural, string expected_types, string selected_flow_type_and_name, string actual_types) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "S_IF_PLURAL", s_if_plural }, { "EXPECTED_TYPES", expected_types }, { "SELECTED_FLOW_TYPE_AND_NAME", selected_flow_type_and_name }, { "ACTUAL_TYPES", actual_types } };
			// The four tokens match the four dictionary keys one to one, and
			// SELECTED_FLOW_TYPE_AND_NAME is a single preformatted value, not two separate tokens.
			var text = Interpolate("The microflow selected to trigger after the user task is created should accept parameter{S_IF_PLURAL} of type {EXPECTED_TYPES}. Instead the selected {SELECTED_FLOW_TYPE_AND_NAME} expects {ACTUAL_TYPES}.", namedArgs);
			return new ProblemDescription("CE6683", translationCatalog.Value?.GetTranslation("CE6683__MICROFLOW_SELECTED_FOR_ON_CREATE_EVENT_SHOULD_ACCEPT") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// The three values fill three quoted tokens. Both key descriptions are handed to
		/// Interpolate as given, so any joining of several key parts into one string happens before
		/// this call.
		/// </summary>
		public static ProblemDescription CE6684__KEY_PARTS_DONT_MATCH_MAPPED_ENTITY(string entity, string key_parts_description, string remote_key_parts_description) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ENTITY", entity }, { "KEY_PARTS_DESCRIPTION", key_parts_description }, { "REMOTE_KEY_PARTS_DESCRIPTION", remote_key_parts_description } };
			// The sentence points the user to a right-click action, so this text assumes the
			// caller offers that action for CE6684.
			var text = Interpolate("External entity '{ENTITY}' with key '{KEY_PARTS_DESCRIPTION}' is not the same as entity key in the OData service which is '{REMOTE_KEY_PARTS_DESCRIPTION}'. Right-click this error to update the key.", namedArgs);
			return new ProblemDescription("CE6684", translationCatalog.Value?.GetTranslation("CE6684__KEY_PARTS_DONT_MATCH_MAPPED_ENTITY") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		public static ProblemDescription CE6685__PARAMETERS_OF_MICROFLOW_HAVE_CHANGED {
			get {
				// Unlike CE6683 and CE6688, this description carries no parameter names or types,
				// only the fixed sentence.
				return new ProblemDescription("CE6685", translationCatalog.Value?.GetTranslation("CE6685__PARAMETERS_OF_MICROFLOW_HAVE_CHANGED") is string translation && translation.Length > 0 ? CreateLocalizableString("The parameters of the selected microflow have changed, please update them in the properties.", CleanTemplate(translation)) : CreateLocalizableString("The parameters of the selected microflow have changed, please update them in the properties."), "");
			}
		}
		/// <summary>
		/// ACTIVITY_TYPE and SOURCE have no quotes around them in the template, so any quoting the
		/// message needs has to come with the values.
		/// </summary>
		public static ProblemDescription CE6686__CURRENT_OUTCOMES_NO_LONGER_MATCH_SOURCE(string activity_type, string source) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ACTIVITY_TYPE", activity_type }, { "SOURCE", source } };
			var text = Interpolate("The current outcomes of the {ACTIVITY_TYPE} activity do not match the configured {SOURCE}. Regenerate the outcomes.", namedArgs);
			return new ProblemDescription("CE6686", translationCatalog.Value?.GetTranslation("CE6686__CURRENT_OUTCOMES_NO_LONGER_MATCH_SOURCE") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// The entity and the key part are quoted. The schema type and model type appear side by
		/// side, each filled by exactly one of the four arguments.
		/// </summary>
		public static ProblemDescription CE6687__KEY_PART_TYPE_DOES_NOT_MATCH_SCHEMA(string entity, string key_part, string schema_type, string model_type) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ENTITY", entity }, { "KEY_PART", key_part }, { "SCHEMA_TYPE", schema_type }, { "MODEL_TYPE", model_type } };
			var text = Interpolate("External entity '{ENTITY}' with key part '{KEY_PART}' has type '{SCHEMA_TYPE}' in the schema, but '{MODEL_TYPE}' in the model. Right-click this error to update the key part type.", namedArgs);
			return new ProblemDescription("CE6687", translationCatalog.Value?.GetTranslation("CE6687__KEY_PART_TYPE_DOES_NOT_MATCH_SCHEMA") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// Takes the same four arguments and follows the same S_IF_PLURAL rule as CE6683. Only the
		/// sentence, the code and the lookup key differ.
		/// </summary>
		public static ProblemDescription CE6688__MICROFLOW_SELECTED_FOR_WORKFLOW_EVENT_SHOULD_ACCEPT(string s_if_plural, string expected_types, string selected_flow_type_and_name, string actual_types) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "S_IF_PLURAL", s_if_plural }, { "EXPECTED_TYPES", expected_types }, { "SELECTED_FLOW_TYPE_AND_NAME", selected_flow_type_and_name }, { "ACTUAL_TYPES", actual_types } };
			var text = Interpolate("The microflow selected to handle the workflow event should accept parameter{S_IF_PLURAL} of type {EXPECTED_TYPES}. Instead the selected {SELECTED_FLOW_TYPE_AND_NAME} expects {ACTUAL_TYPES}.", namedArgs);
			return new ProblemDescription("CE6688", translationCatalog.Value?.GetTranslation("CE6688__MICROFLOW_SELECTED_FOR_WORKFLOW_EVENT_SHOULD_ACCEPT") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// The activity value sits inside quotes, so passing Approve gives The 'Approve' cannot be
		/// reached; a value that already carries quotes would show them twice.
		/// </summary>
		public static ProblemDescription CE6689__ACTIVITY_IS_UNREACHABLE(string activity) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ACTIVITY", activity } };
			var text = Interpolate("The '{ACTIVITY}' cannot be reached because of the activities before it.", namedArgs);
			return new ProblemDescription("CE6689", translationCatalog.Value?.GetTranslation("CE6689__ACTIVITY_IS_UNREACHABLE") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// There is no S_IF_PLURAL token here. The template fixes the word parameters, so the text
		/// reads parameters even when only one type is expected.
		/// </summary>
		public static ProblemDescription CE6690__MICROFLOW_SELECTED_FOR_DECISION_METHOD_EVENT_SHOULD_ACCEPT(string expected_types, string selected_flow_type_and_name, string actual_types) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "EXPECTED_TYPES", expected_types }, { "SELECTED_FLOW_TYPE_AND_NAME", selected_flow_type_and_name }, { "ACTUAL_TYPES", actual_types } };
			var text = Interpolate("The microflow selected for the decision method should accept parameters of type {EXPECTED_TYPES}. Instead the selected {SELECTED_FLOW_TYPE_AND_NAME} expects {ACTUAL_TYPES}.", namedArgs);
			return new ProblemDescription("CE6690", translationCatalog.Value?.GetTranslation("CE6690__MICROFLOW_SELECTED_FOR_DECISION_METHOD_EVENT_SHOULD_ACCEPT") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// Takes the same three arguments as CE6690 and keeps the same fixed plural wording, under
		/// its own code and key.
		/// </summary>
		public static ProblemDescription CE6691__MICROFLOW_SELECTED_FOR_EVENT_HANDLER_SHOULD_ACCEPT(string expected_types, string selected_flow_type_and_name, string actual_types) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "EXPECTED_TYPES", expected_types }, { "SELECTED_FLOW_TYPE_AND_NAME", selected_flow_type_and_name }, { "ACTUAL_TYPES", actual_types } };
			var text = Interpolate("The microflow selected for the event handler should accept parameters of type {EXPECTED_TYPES}. Instead the selected {SELECTED_FLOW_TYPE_AND_NAME} expects {ACTUAL_TYPES}.", namedArgs);
			return new ProblemDescription("CE6691", translationCatalog.Value?.GetTranslation("CE6691__MICROFLOW_SELECTED_FOR_EVENT_HANDLER_SHOULD_ACCEPT") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// Takes no arguments, like the other path-position rules in this class. It is reported
		/// under CE6692, separate from the jump-to rule CE6679.
		/// </summary>
		public static ProblemDescription CE6692__END_OF_BOUNDARY_EVENT_SHOULD_BE_LAST_IN_BOUNDARY_FLOW {
			get {
				return new ProblemDescription("CE6692", translationCatalog.Value?.GetTranslation("CE6692__END_OF_BOUNDARY_EVENT_SHOULD_BE_LAST_IN_BOUNDARY_FLOW") is string translation && translation.Length > 0 ? CreateLocalizableString("An End of Boundary Event Path activity can only be placed at the end of a boundary path.", CleanTemplate(translation)) : CreateLocalizableString("An End of Boundary Event Path activity can only be placed at the end of a boundary path."), "");
			}
		}
		/// <summary>
		/// entity is the second parameter here, while CE6684 and CE6687 take it first. All three
		/// parameters are strings, so the compiler cannot catch swapped positions; named arguments
		/// at the call site prevent that.
		/// </summary>
		public static ProblemDescription CE6695__KEY_PART_TYPE_DOES_NOT_MATCH_REMOTE_ATTRIBUTE_TYPE(string remote_attribute, string entity, string remote_type) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "REMOTE_ATTRIBUTE", remote_attribute }, { "ENTITY", entity }, { "REMOTE_TYPE", remote_type } };
			var text = Interpolate("Key '{REMOTE_ATTRIBUTE}' of external entity '{ENTITY}' is not the same as in property type in the OData service which is '{REMOTE_TYPE}'. Right-click this error to update the key.", namedArgs);
			return new ProblemDescription("CE6695", translationCatalog.Value?.GetTranslation("CE6695__KEY_PART_TYPE_DOES_NOT_MATCH_REMOTE_ATTRIBUTE_TYPE") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// MAX_AMOUNT is a string, so the caller formats the number. Passing "2" makes the text
		/// read more than 2 boundary events.
		/// </summary>
		public static ProblemDescription CE6696__ACTIVITY_HAS_MORE_THAN_MAX_BOUNDARY_EVENTS(string max_amount) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "MAX_AMOUNT", max_amount } };
			var text = Interpolate("An activity is not allowed to have more than {MAX_AMOUNT} boundary events.", namedArgs);
			return new ProblemDescription("CE6696", translationCatalog.Value?.GetTranslation("CE6696__ACTIVITY_HAS_MORE_THAN_MAX_BOUNDARY_EVENTS") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// Takes the same single argument as CE6696 but has its own code and lookup key, so the
		/// general limit and the interrupting limit are reported separately.
		/// </summary>
		public static ProblemDescription CE6697__ACTIVITY_HAS_MORE_THAN_MAX_INTERRUPTING_BOUNDARY_EVENTS(string max_amount) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "MAX_AMOUNT", max_amount } };
			var text = Interpolate("An activity is not allowed to have more than {MAX_AMOUNT} interrupting boundary events.", namedArgs);
			return new ProblemDescription("CE6697", translationCatalog.Value?.GetTranslation("CE6697__ACTIVITY_HAS_MORE_THAN_MAX_INTERRUPTING_BOUNDARY_EVENTS") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		public static ProblemDescription CE6698__FORM_PARAMETER_FILE_DOCUMENT_OR_PRIMITIVE {
			get {
				// Takes no arguments, so the text names the required type but not the parameter
				// that broke the rule.
				return new ProblemDescription("CE6698", translationCatalog.Value?.GetTranslation("CE6698__FORM_PARAMETER_FILE_DOCUMENT_OR_PRIMITIVE") is string translation && translation.Length > 0 ? CreateLocalizableString("A form parameter should be a System.FileDocument or have a primitive type", CleanTemplate(translation)) : CreateLocalizableString("A form parameter should be a System.FileDocument or have a primitive type"), "");
			}
		}
		public static ProblemDescription CE6699__NO_FORM_AND_BODY_PARAMETERS {
			get {
				// Takes no arguments, so the message names neither the operation nor its
				// parameters.
				return new ProblemDescription("CE6699", translationCatalog.Value?.GetTranslation("CE6699__NO_FORM_AND_BODY_PARAMETERS") is string translation && translation.Length > 0 ? CreateLocalizableString("A REST operation can't use both form and body parameters", CleanTemplate(translation)) : CreateLocalizableString("A REST operation can't use both form and body parameters"), "");
			}
		}
		/// <summary>
		/// container names the enclosing widget and content the disallowed widget type. Both the
		/// signature and the template use that order, and neither token is quoted.
		/// </summary>
		public static ProblemDescription CE6700__COMPLEX_WIDGET_IN_PLUGIN_CONTAINER(string container, string content) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "CONTAINER", container }, { "CONTENT", content } };
			var text = Interpolate("Widget {CONTAINER} cannot contain widgets of type {CONTENT}", namedArgs);
			return new ProblemDescription("CE6700", translationCatalog.Value?.GetTranslation("CE6700__COMPLEX_WIDGET_IN_PLUGIN_CONTAINER") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		public static ProblemDescription CE6701__OBJECT_BACKUP_HANDLING_IS_NOT_SET {
			get {
				// CE6701 and CE6702 both report an unset choice, but for different properties, so
				// each has its own code and its own translation key.
				return new ProblemDescription("CE6701", translationCatalog.Value?.GetTranslation("CE6701__OBJECT_BACKUP_HANDLING_IS_NOT_SET") is string translation && translation.Length > 0 ? CreateLocalizableString("One of the options in the property 'If no object was found' must be selected.", CleanTemplate(translation)) : CreateLocalizableString("One of the options in the property 'If no object was found' must be selected."), "");
			}
		}
		public static ProblemDescription CE6702__OBJECT_HANDLING_IS_NOT_SET {
			get {
				return new ProblemDescription("CE6702", translationCatalog.Value?.GetTranslation("CE6702__OBJECT_HANDLING_IS_NOT_SET") is string translation && translation.Length > 0 ? CreateLocalizableString("One of the options in the method to obtain Zenranix object must be selected.", CleanTemplate(translation)) : CreateLocalizableString("One of the options in the method to obtain Zenranix object must be selected."), "");
			}
		}
		/// <summary>
		/// REASON is placed straight after the word operation with no separator. The caller passes
		/// an empty string for no reason, or a clause that brings its own leading space, for
		/// example " because it is a list".
		/// </summary>
		public static ProblemDescription CE6703__MICROFLOW_PARAMETER_CANNOT_BE_IN_PUBLISH_OPERATION(string parameter, string reason) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "PARAMETER", parameter }, { "REASON", reason } };
			var text = Interpolate("Microflow parameter '{PARAMETER}' cannot be used in a web service operation{REASON}.", namedArgs);
			return new ProblemDescription("CE6703", translationCatalog.Value?.GetTranslation("CE6703__MICROFLOW_PARAMETER_CANNOT_BE_IN_PUBLISH_OPERATION") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// The not-allowed types arrive as one preformatted string after the colon, so listing
		/// several types is left to the caller.
		/// </summary>
		public static ProblemDescription CE6704__THE_FOLLOWING_WIDGETS_ARE_NOT_ALLOWED_WITH_CONTAINER_WITH_A_CLICK_ACTION(string not_allowed_widgets_types) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "NOT_ALLOWED_WIDGETS_TYPES", not_allowed_widgets_types } };
			var text = Interpolate("The following widgets are not allowed to be used in a container with a click action: {NOT_ALLOWED_WIDGETS_TYPES}", namedArgs);
			return new ProblemDescription("CE6704", translationCatalog.Value?.GetTranslation("CE6704__THE_FOLLOWING_WIDGETS_ARE_NOT_ALLOWED_WITH_CONTAINER_WITH_A_CLICK_ACTION") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// Both tokens appear unquoted. widget comes first in the signature and first in the
		/// sentence.
		/// </summary>
		public static ProblemDescription CE6705__WIDGET_CANNOT_HAVE_DATA_SOURCE_OF_TYPE(string widget, string data_source_type) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "WIDGET", widget }, { "DATA_SOURCE_TYPE", data_source_type } };
			var text = Interpolate("Widget {WIDGET} cannot have a data source of type {DATA_SOURCE_TYPE}.", namedArgs);
			return new ProblemDescription("CE6705", translationCatalog.Value?.GetTranslation("CE6705__WIDGET_CANNOT_HAVE_DATA_SOURCE_OF_TYPE") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// CE6706 prints the attribute unquoted and takes nothing more. CE6713 quotes it and
		/// appends extra text, so the two codes give different messages for a missing attribute.
		/// </summary>
		public static ProblemDescription CE6706__COULD_NOT_FIND_ATTRIBUTE(string attribute) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ATTRIBUTE", attribute } };
			var text = Interpolate("Could not find attribute {ATTRIBUTE}.", namedArgs);
			return new ProblemDescription("CE6706", translationCatalog.Value?.GetTranslation("CE6706__COULD_NOT_FIND_ATTRIBUTE") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// The attribute opens the sentence unquoted, while its type is quoted. The value should
		/// already read as a noun phrase.
		/// </summary>
		public static ProblemDescription CE6707__ATTRIBUTE_TYPE_NOT_SUPPORTED_BY_MICROFLOW_EXPRESSIONS(string attribute, string attribute_type) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ATTRIBUTE", attribute }, { "ATTRIBUTE_TYPE", attribute_type } };
			var text = Interpolate("{ATTRIBUTE} is of type '{ATTRIBUTE_TYPE}', which is not supported in expressions.", namedArgs);
			return new ProblemDescription("CE6707", translationCatalog.Value?.GetTranslation("CE6707__ATTRIBUTE_TYPE_NOT_SUPPORTED_BY_MICROFLOW_EXPRESSIONS") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// The template is only the token plus a period, so the whole English message is the parse
		/// error text. An error string that already ends in a period gets a second one.
		/// </summary>
		public static ProblemDescription CE6708__INVALID_XPATH_EXPRESSION(string xpath_parse_error) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "XPATH_PARSE_ERROR", xpath_parse_error } };
			var text = Interpolate("{XPATH_PARSE_ERROR}.", namedArgs);
			return new ProblemDescription("CE6708", translationCatalog.Value?.GetTranslation("CE6708__INVALID_XPATH_EXPRESSION") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// No noun comes before the token, so the value names the association in full. The
		/// parameter and the token are both spelled ASSOCIATON, so a translation of this entry must
		/// use ASSOCIATON for the value to be filled.
		/// </summary>
		public static ProblemDescription CE6709__UNKNOWN_ASSOCIATION(string associaton) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ASSOCIATON", associaton } };
			var text = Interpolate("Unknown {ASSOCIATON}.", namedArgs);
			return new ProblemDescription("CE6709", translationCatalog.Value?.GetTranslation("CE6709__UNKNOWN_ASSOCIATION") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// Uses the same ASSOCIATON key as CE6709, with the same rule that the value carries the
		/// full wording of the association.
		/// </summary>
		public static ProblemDescription CE6710__CANNOT_TRAVERSE(string associaton) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ASSOCIATON", associaton } };
			var text = Interpolate("Cannot traverse {ASSOCIATON}.", namedArgs);
			return new ProblemDescription("CE6710", translationCatalog.Value?.GetTranslation("CE6710__CANNOT_TRAVERSE") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// The word Calculated comes before the token, so the value is the attribute reference
		/// alone.
		/// </summary>
		public static ProblemDescription CE6711__CALCULATED_NOT_SUPPORTED_XPATH_CONSTRAINT(string attribute) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ATTRIBUTE", attribute } };
			var text = Interpolate("Calculated {ATTRIBUTE} is not supported in an XPath constraint.", namedArgs);
			return new ProblemDescription("CE6711", translationCatalog.Value?.GetTranslation("CE6711__CALCULATED_NOT_SUPPORTED_XPATH_CONSTRAINT") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// The token is spelled ATTTRIBUTE_TYPE, with three Ts, in both the dictionary and the
		/// template. A translation must use that spelling to get the type filled in.
		/// </summary>
		public static ProblemDescription CE6712__TYPE_ATTTRIBUTE_TYPE_WHICH_NOT_SUPPORTED_XPATH_CONSTRAINTS(string attribute, string atttribute_type) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ATTRIBUTE", attribute }, { "ATTTRIBUTE_TYPE", atttribute_type } };
			var text = Interpolate("{ATTRIBUTE} is of type '{ATTTRIBUTE_TYPE}', which is not supported in XPath constraints.", namedArgs);
			return new ProblemDescription("CE6712", translationCatalog.Value?.GetTranslation("CE6712__TYPE_ATTTRIBUTE_TYPE_WHICH_NOT_SUPPORTED_XPATH_CONSTRAINTS") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// EXTRA_TEXT follows the closing quote with no separator and comes before the period. An
		/// empty string gives Could not find attribute 'Name'., and any other value brings its own
		/// leading space.
		/// </summary>
		public static ProblemDescription CE6713__COULD_NOT_FIND_ATTRIBUTE(string attribute, string extra_text) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ATTRIBUTE", attribute }, { "EXTRA_TEXT", extra_text } };
			var text = Interpolate("Could not find attribute '{ATTRIBUTE}'{EXTRA_TEXT}.", namedArgs);
			return new ProblemDescription("CE6713", translationCatalog.Value?.GetTranslation("CE6713__COULD_NOT_FIND_ATTRIBUTE") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// Like CE6709, the value supplies the whole phrase after Unknown, including any word that
		/// names it as an entity.
		/// </summary>
		public static ProblemDescription CE6714__UNKNOWN_ENTITY(string entity) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ENTITY", entity } };
			var text = Interpolate("Unknown {ENTITY}.", namedArgs);
			return new ProblemDescription("CE6714", translationCatalog.Value?.GetTranslation("CE6714__UNKNOWN_ENTITY") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
		/// <summary>
		/// Here both the parameter and the token are spelled ASSOCIATION, unlike CE6709 and CE6710.
		/// A translation of this entry must use ASSOCIATION rather than ASSOCIATON.
		/// </summary>
		public static ProblemDescription CE6716__ASSOCIATION_NOT_ALLOWED_XPATH_CONSTRAINT_BECAUSE_STARTS_ENTITY_NOT_PERSISTABLE(string association) {
			var namedArgs = new System.Collections.Generic.Dictionary<string, string> { { "ASSOCIATION", association } };
			var text = Interpolate("{ASSOCIATION} is not allowed in an XPath constraint, because it starts in an entity that is not persistable.", namedArgs);
			return new ProblemDescription("CE6716", translationCatalog.Value?.GetTranslation("CE6716__ASSOCIATION_NOT_ALLOWED_XPATH_CONSTRAINT_BECAUSE_STARTS_ENTITY_NOT_PERSISTABLE") is string translation && translation.Length > 0 ? CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), namedArgs))) : CreateLocalizableString(text), "");
		}
	}
}
