/*
 * Models one REST request inside a ConsumedRestService: its name, path template, HTTP method,
 * timeout, headers, path and query parameters, response handling and tags. All of these are kept
 * in undo-aware holders, so edits are recorded by the undo manager. Check and CheckForSend
 * validate the request by turning {name} placeholders into parameter test values and reporting
 * problems with naming, duplicates, URLs and headers. The last HTTP response and the preview body
 * are held outside undo. SetHttpResponse and the BodyForPreview setter copy original values from
 * them into the model's mapping elements when the structures match. Cleanup clears that transient
 * state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using OperationParameter = Zenranix.Modeler.Integration.OperationParameter;

namespace Zenranix.Modeler.Integration {
	/// <summary>
	/// The SDK name and the model property attributes below tie each property to its serialized
	/// name, so renaming one affects storage and the SDK.
	/// </summary>
	[SelectableElement]
	[UINameAttribute("REST request")]
	[ModelClassAttribute("Rest", "RestOperation", SdkName = "Rest$RestOperation", IndependentProperties = true)]
	public sealed class RestOperation : DocumentObject<ConsumedRestService>, ICheckable, ISendChecker, IIdentifiable, IUndoManagerProvider, IHelpPageNameProvider {
		public new const string DEFAULT_UI_NAME = "Request";
		/// <summary>
		/// Set only by SetHttpResponse and cleared by Cleanup, so changes to it are never part of
		/// undo.
		/// </summary>
		public Option<HttpResponse> HttpResponse { get; private set; } = Option.None;
		/// <summary>
		/// Body kept by SetMethod when switching away from a method with a body, so switching back
		/// to POST, PUT or PATCH restores it; Cleanup forgets it.
		/// </summary>
		private Option<Body> oldBody = Option.None;
		private Option<ImplicitMappingBody> bodyForPreview;

		/// <summary>
		/// Gives a value only when the stored response is a CompletedResponse whose handling is
		/// implicit mapping; any other response or handling gives None.
		/// </summary>
		private Option<ImplicitMappingResponseHandling> ImplicitMappingResponseHandlingFromHttpResponse =>
			HttpResponse.Where(response => response is CompletedResponse).Select(response => ((CompletedResponse)response).ResponseHandling)
				.Where(handling => handling is ImplicitMappingResponseHandling).Select(handling => (ImplicitMappingResponseHandling)handling);

		public const string DEFAULT_NAME = "Operation";
		/// <summary>
		/// In seconds: TimeoutInMilliseconds turns the default 300 into 300000.
		/// </summary>
		public const int DEFAULT_TIMEOUT = 300;
		private readonly UndoAware<string> _name;
		private readonly UndoAware<ValueTemplate> _path;
		private readonly UndoAware<RestOperationMethod> _method;
		private readonly UndoAware<int> _timeout;
		private readonly UndoAwareList<HeaderWithValueTemplate> headers;
		private readonly UndoAwareList<OperationParameter> parameters;
		private readonly UndoAwareList<QueryParameter> queryParameters;
		private readonly UndoAware<RestOperationResponseHandling> _responseHandling;
		private readonly UndoAwareList<string> tags;

		/// <summary>
		/// Defaults are an empty path template, a method without body, the 300-second timeout and
		/// NoResponseHandling, so a new request has no body and no response mapping.
		/// </summary>
		public RestOperation(ConsumedRestService container, string name) : base(container) {
			_name = new UndoAware<string>(this, name, false);
			_path = new UndoAware<ValueTemplate>(this, new ValueTemplate(this, ""), false);
			_method = new UndoAware<RestOperationMethod>(this, new RestOperationMethodWithoutBody(this), false);
			_timeout = new UndoAware<int>(this, DEFAULT_TIMEOUT, false);
			headers = new UndoAwareList<HeaderWithValueTemplate>(this);
			parameters = new UndoAwareList<OperationParameter>(this);
			queryParameters = new UndoAwareList<QueryParameter>(this);
			_responseHandling = new UndoAware<RestOperationResponseHandling>(this, new NoResponseHandling(this), false);
			tags = new UndoAwareList<string>(this);
		}

		[UsedImplicitly]
		private RestOperation(ConsumedRestService container) : this(container, DEFAULT_NAME) {
		}

		[ModelProperty("Name", RetentionType.Edit, SdkName = "name", IsPublic = true)]
		public string Name {
			get { return this._name.Value; }
			set { this._name.Value = value; }
		}

		[ModelProperty("Path", RetentionType.Edit, SdkName = "path")]
		public ValueTemplate Path {
			get { return this._path.Value; }
			// Rejects null and re-parents the template to this operation after storing it; Method
			// and ResponseHandling below follow the same rule.
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				this._path.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("Method", RetentionType.Edit, SdkName = "method")]
		public RestOperationMethod Method {
			get { return _method.Value; }
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				_method.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("Timeout", RetentionType.Edit, SdkName = "timeout")]
		public int Timeout {
			get { return this._timeout.Value; }
			set { this._timeout.Value = value; }
		}

		[ModelProperty("Headers", RetentionType.Edit, SdkName = "headers", IsPublic = true, Mergeable = true)]
		public IList<HeaderWithValueTemplate> Headers { get { return headers; } }

		[ModelProperty("Parameters", RetentionType.Edit, SdkName = "parameters", IsPublic = true, Mergeable = true)]
		public IList<OperationParameter> Parameters {
			get { return parameters; }
		}

		[ModelProperty("QueryParameters", RetentionType.Basic, SdkName = "queryParameters", IsPublic = true)]
		public IList<QueryParameter> QueryParameters {
			get { return queryParameters; }
		}

		/// <summary>
		/// Lazy and in fixed order: the container's base URL parameter if present, then path
		/// parameters, then query parameters, read from the lists at enumeration time.
		/// </summary>
		public IEnumerable<IRestParameter> AllParameters {
			get {
				if (Container.BaseUrlParameter != null) {
					yield return Container.BaseUrlParameter;
				}
				foreach (var parameter in Parameters) {
					yield return parameter;
				}
				foreach (var queryParameter in QueryParameters) {
					yield return queryParameter;
				}
			}
		}

		[ModelProperty("ResponseHandling", RetentionType.Edit, SdkName = "responseHandling")]
		public RestOperationResponseHandling ResponseHandling {
			get { return _responseHandling.Value; }
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				_responseHandling.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("Tags", RetentionType.Basic, SdkName = "tags")]
		public IList<string> Tags { get { return tags; } }

		public override string GetHelpPageName() {
			return "consumed-rest-service";
		}

		/// <summary>
		/// A new list is built on every read, so callers can change it without affecting other
		/// callers.
		/// </summary>
		public static List<HttpMethod> SupportedHttpMethods => new[] {
			HttpMethod.Get,
			HttpMethod.Post,
			HttpMethod.Put,
			HttpMethod.Patch,
			HttpMethod.Delete
		}.ToList();

		/// <summary>
		/// Built from the container identifier and Name, so a rename changes the identifier.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public RestOperationIdentifier Identifier => new RestOperationIdentifier(Container.Identifier, Name);

		[System.ComponentModel.Browsable(false)]
		Identifier IIdentifiable.Identifier => this.Identifier;

		/// <summary>
		/// The as-cast yields null for any other handling type, and the Option is built from that.
		/// </summary>
		public Option<ImplicitMappingResponseHandling> ImplicitMappingResponseHandling => ResponseHandling as ImplicitMappingResponseHandling;

		public Option<ImportObjectMappingElement> ResponseRootMappingElement =>
			ImplicitMappingResponseHandling.Select(handling => handling.RootMappingElement);

		public Option<ExportObjectMappingElement> BodyRootMappingElement => ImplicitMappingBody.Select(handling => handling.RootMappingElement);

		/// <summary>
		/// False both when there is no implicit-mapping body and when its root element has no
		/// entity.
		/// </summary>
		public bool MappedBodyEntityExists => BodyRootMappingElement.Exists(element => element.Entity != null);

		/// <summary>
		/// Setting a preview body pushes its original values into the model's body root when the
		/// structures match, recorded as a "request body" undo step.
		/// </summary>
		public Option<ImplicitMappingBody> BodyForPreview {
			get => bodyForPreview;
			set {
				bodyForPreview = value;
				UpdateOriginalValues(BodyRootMappingElement.Select(element => (IMappingElement)element), bodyForPreview.Select(body => (IMappingElement)body.RootMappingElement),
					"request body");
			}
		}

		public Option<ImportObjectMappingElement> ResponseRootMappingElementFromHttpResponse =>
			ImplicitMappingResponseHandlingFromHttpResponse.Select(handling => handling.RootMappingElement);

		/// <summary>
		/// With no handling yet, entities can be generated only if a completed response brought
		/// implicit mapping. With implicit mapping, they can be generated only while it is not yet
		/// mapped.
		/// </summary>
		public bool CanGenerateResponseEntities => ResponseHandling switch {
			NoResponseHandling _ => ResponseRootMappingElementFromHttpResponse.HasValue,
			ImplicitMappingResponseHandling handling => !handling.IsMapped,
			_ => false
		};

		/// <summary>
		/// Null when the method has no body or the body is not implicit mapping.
		/// </summary>
		public Option<ImplicitMappingBody> ImplicitMappingBody => (Method as RestOperationMethodWithBody)?.Body as ImplicitMappingBody;

		/// <summary>
		/// Name followed by the method caption in parentheses, marked as not to be translated.
		/// </summary>
		public LocalizableString GetCaption() => Localizations.NotI18n(Name + " (" + EnumUtil.GetCaption(Method.HttpMethod) + ")");

		public string BaseUrl {
			get => this.Container.BaseUrl.Value;
			set => this.Container.BaseUrl.Value = value;
		}

		/// <summary>
		/// Throws InvalidOperationException when a path placeholder has no matching parameter or
		/// the URL with test values fails validation (empty not allowed), so callers must validate
		/// first.
		/// </summary>
		public string GetExpandedPath() {
			var validateExpandUrl = ValidateExpandedUrl();
			if (validateExpandUrl.Failed) {
				throw new InvalidOperationException($"Get Expanded Path is allowed only when Expanded Path is valid. {validateExpandUrl.ErrorMessage}");
			}
			return Path.ResolvedValue(Parameters);
		}

		/// <summary>
		/// Except compares case-sensitively, so a placeholder {ID} with a parameter named "id"
		/// counts as undefined here.
		/// </summary>
		private IEnumerable<string> GetUndefinedParametersInPath() {
			return Path.Parameters.Except(Parameters.Select(p => p.Name));
		}

		private IEnumerable<string> GetParametersFromHeaders() {
			return headers.SelectMany(header => header.Value.Parameters).Distinct();
		}

		/// <summary>
		/// Undefined placeholders are reported before any URL check, and empty URLs are not allowed
		/// on this path.
		/// </summary>
		private Result ValidateExpandedUrl() {
			var undefinedParameters = this.GetUndefinedParametersInPath();
			if (undefinedParameters.Any()) {
				return Result.Failure("There are undefined parameters.");
			}
			return ValidateResolvedPathUrl(false);
		}

		/// <summary>
		/// The current body is saved before the method is replaced, so POST, then GET, then PUT
		/// keeps the same body. Values outside the five supported methods keep the current Method
		/// object.
		/// </summary>
		public void SetMethod(HttpMethod method) {
			if (Method is RestOperationMethodWithBody methodWithBody) {
				oldBody = methodWithBody.Body;
			}

			RestOperationMethod restOperationMethod;
			switch (method) {
				case HttpMethod.Get:
					restOperationMethod = new RestOperationMethodWithoutBody(this, HttpMethod.Get);
					break;
				case HttpMethod.Post:
					restOperationMethod = new RestOperationMethodWithBody(this, HttpMethod.Post, oldBody);
					break;
				case HttpMethod.Put:
					restOperationMethod = new RestOperationMethodWithBody(this, HttpMethod.Put, oldBody);
					break;
				case HttpMethod.Patch:
					restOperationMethod = new RestOperationMethodWithBody(this, HttpMethod.Patch, oldBody);
					break;
				case HttpMethod.Delete:
					restOperationMethod = new RestOperationMethodWithoutBody(this, HttpMethod.Delete);
					break;
				default:
					restOperationMethod = Method;
					break;
			}
			// Goes through the Method setter, so the change is recorded for undo and the new
			// method is re-parented.
			Method = restOperationMethod;
		}

		public static Eto.Drawing.Image Image => Theming.EtoIcons.MFCallRestOperation;

		public int TimeoutInMilliseconds => Timeout * 1000;

		/// <summary>
		/// Lazy: each header value is resolved against Parameters when enumerated, not when this
		/// property is read.
		/// </summary>
		public IEnumerable<KeyValuePair<string, string>> GetResolvedHeaderKeyValuePairs => this.Headers.Select(
			headerWithValueTemplate => new KeyValuePair<string, string>(
				headerWithValueTemplate.Name,
				headerWithValueTemplate.Value.ResolvedValue(this.Parameters)));

		public void MoveUp(HeaderWithValueTemplate header) {
			ListUtil.MoveUp(Headers, header);
		}

		public void MoveDown(HeaderWithValueTemplate header) {
			ListUtil.MoveDown(Headers, header);
		}

		public void Add(HeaderWithValueTemplate header) {
			Headers.Add(header);
		}

		/// <summary>
		/// Each pair goes through AddHeader, so exact duplicates are skipped.
		/// </summary>
		public void AddHeaders(IEnumerable<(string, string)> nameValueHeaders) {
			nameValueHeaders.ForEach(nameValueHeader => AddHeader(nameValueHeader.Item1, nameValueHeader.Item2));
		}

		/// <summary>
		/// Skips a header only if both name and value match, ignoring case. The same name with
		/// another value is still added, and CheckForSend then reports multiple headers.
		/// </summary>
		public void AddHeader(string headerName, string headerValue) {
			if (!Headers.Any(h => h.Name.EqualsIgnoreCase(headerName) && h.Value.Value.EqualsIgnoreCase(headerValue))) {
				Headers.Add(new HeaderWithValueTemplate(this, headerName, new ValueTemplate(null, headerValue)));
			}
		}

		private static List<string> KnownSingleValueHttpHeaders { get; } =
			EnumUtil.GetCaptions<KnownSingleValueHttpHeaders>().ToList();

		/// <summary>
		/// Each name becomes a candidate with an empty test value.
		/// </summary>
		public void AddParameters(IEnumerable<string> parameterCandidates) {
			AddParameters(parameterCandidates.Select(name => (name, string.Empty)));
		}

		/// <summary>
		/// Where is lazy, so each candidate is checked after earlier ones were added; ["id", "ID"]
		/// adds only "id".
		/// </summary>
		public void AddParameters(IEnumerable<(string name, string testValue)> parameterCandidates) {
			parameterCandidates
				.Where(candidate => IsNewParameter(candidate.name))
				.ForEach(parameter => AddParameter(parameter.name, parameter.testValue));
		}

		private bool IsNewParameter(string newName) {
			// Case-insensitive, unlike the path checks, so "Id" is not new when "id" exists.
			return !Parameters.Any(p => newName.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
		}

		private void AddParameter(string name, string testValue) {
			Parameters.Add(new OperationParameter(this, name, new StringValue(null, testValue)));
		}

		public void Update(int index, HeaderWithValueTemplate header) {
			Headers[index] = header;
		}

		public void Remove(HeaderWithValueTemplate header) {
			Headers.Remove(header);
		}

		/// <summary>
		/// Matches the Accept header name ignoring case; HasContentTypeHeader does the same for
		/// Content-Type.
		/// </summary>
		public bool HasAcceptHeader =>
			Headers.Any(headerValue => headerValue.Name.Equals(KnownHttpHeaders.Accept.GetCaption(), StringComparison.OrdinalIgnoreCase));

		public bool HasContentTypeHeader =>
			Headers.Any(headerValue => headerValue.Name.Equals(KnownHttpHeaders.ContentType.GetCaption(), StringComparison.OrdinalIgnoreCase));

		/// <summary>
		/// Adds unconditionally; checking HasAcceptHeader first avoids the duplicate-header error
		/// in CheckForSend.
		/// </summary>
		public void AddDefaultAcceptHeader() {
			Headers.Add(new HeaderWithValueTemplate(this, KnownHttpHeaders.Accept.GetCaption(), new ValueTemplate(this, KnownAccepts.ApplicationJson.GetCaption())));
		}

		public void AddDefaultContentTypeHeader() {
			Headers.Add(new HeaderWithValueTemplate(this, KnownHttpHeaders.ContentType.GetCaption(), new ValueTemplate(this, KnownContentTypes.ApplicationJson.GetCaption())));
		}

		public static Result ValidateName(string name) {
			return NameUtil.IsValidName(NameConfig.Strict, name);
		}

		/// <summary>
		/// Full model check: name, unused parameters and entity name, then the send checks with an
		/// empty URL allowed, since only sending needs one.
		/// </summary>
		public void Check(IProblems problems) {
			if (ValidateName(Name).Failed) {
				problems.AddError(ProblemDescriptions.CE7058__REST_REQUEST_INVALID_NAME(Name)).At(this);
			}

			foreach (var unusedParameter in GetUnusedParameters()) {
				problems.AddWarning(ProblemDescriptions.CW9510__CONSUMED_REST_OPERATION_PARAMETER_IS_UNUSED(unusedParameter.Name)).At(unusedParameter);
			}

			// When no entity is mapped for the body, its exposed root name must be a valid entity
			// name in the module.
			if (!MappedBodyEntityExists) {
				ImplicitMappingBody.Do(handling => problems.AddErrorIfFailed(this.GetModule().ValidateEntityName(handling.RootMappingElement.ExposedName)).At(this));
			}

			CheckForSend(problems, true);
		}

		public void CheckForSend(IProblems problems) {
			CheckForSend(problems, false);
		}

		/// <summary>
		/// Checks shared by model checking and sending; allowEmptyUrl is true only when called from
		/// Check.
		/// </summary>
		private void CheckForSend(IProblems problems, bool allowEmptyUrl) {
			CheckDuplicates(problems);

			var pathUrlValidation = this.ValidateResolvedPathUrl(allowEmptyUrl);
			problems.AddErrorIfFailed(pathUrlValidation).At(this);

			// Every storage object under this operation that implements IHasParameters has its
			// referenced parameters checked.
			this.GetAllStorageObjects<IHasParameters>().ForEach(pu => CheckParameterUsage(problems, pu));

			// Only GET requests must have an Accept header.
			if (Method.HttpMethod == HttpMethod.Get) {
				if (!HasAcceptHeader) {
					problems.AddError(ProblemDescriptions.CE7062__NO_ACCEPT_HEADER_FOR_REQUEST(Name)).At(this);
				}
			}

			// Names are grouped ignoring case, so "Accept" and "accept" give one error for that
			// group.
			headers.Select(header => header.Name)
				.GroupBy(headerName => headerName,
					StringComparer.OrdinalIgnoreCase)
				.Where(group => group.Count() > 1)
				.ForEach(group => problems.AddError(ProblemDescriptions.CE7069__NOT_ALLOWED_MULTIPLE_HEADERS_FOR_REQUEST(this.Name, group.Key)).At(this));

			// Basic authentication on the service conflicts with an explicit Authorization header,
			// judged after resolving header values.
			if (Container.AuthenticationType == AuthenticationType.Basic && this.GetAuthorizationHeaders().Any()) {
				problems.AddError(ProblemDescriptions.CE7066__BASIC_AUTHENTICATION_AND_AUTHORIZATION_HEADER_FOR_REQUEST(Name)).At(this);
			}
		}

		/// <summary>
		/// The first pass finds case-insensitive duplicates among path parameters and offers a
		/// merge task. The second adds query parameters and skips names already reported, so each
		/// name gets one error. A query parameter "Id" next to a path parameter "id" gets an error
		/// with no merge task.
		/// </summary>
		private void CheckDuplicates(IProblems problems) {
			var duplicateParameters = Parameters.OfType<IRestParameter>().DuplicatesAsDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);

			duplicateParameters.ForEach(duplicate => {
				string names = duplicate.Value.GroupBy(x => x.Name)
					.Select(x => "'" + x.Key + "'")
					.CommasAnd();
				problems.AddError(ProblemDescriptions.CE7070__DUPLICATE_NAMES(names))
					.AtMany(duplicate.Value.OfType<IDocumentObject>())
					.AddTasks((t, u) => RestParameterModifier.MergeDuplicateParametersTask(this, t, u, duplicate));
			});

			var duplicateQueryParameters =
				QueryParameters.OfType<IRestParameter>()
					.Union(Parameters)
					.DuplicatesAsDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);

			duplicateQueryParameters
				.Where(p => !duplicateParameters.Keys.ContainsIgnoreCase(p.Key))
				.ForEach(duplicate => {
					string names = duplicate.Value.GroupBy(x => x.Name)
						.Select(x => "'" + x.Key + "'")
						.CommasAnd();
					problems.AddError(ProblemDescriptions.CE7070__DUPLICATE_NAMES(names))
						.AtMany(duplicate.Value.OfType<IDocumentObject>());
				});
		}

		/// <summary>
		/// Except is case-sensitive and the following Contains is not. A reference "ID" with a
		/// defined "id" is a casing mismatch and gets a rename task. A name with no match at all
		/// gets an add-parameter task.
		/// </summary>
		private void CheckParameterUsage(IProblems problems, IHasParameters parameterUsage) {
			var definedParameters = Parameters.Select(p => p.Name).ToList();
			foreach (var undefinedParameter in parameterUsage.Parameters.Except(definedParameters).ToList()) {
				if (definedParameters.Contains(undefinedParameter, StringComparer.OrdinalIgnoreCase)) {
					problems.AddError(ProblemDescriptions.CE0495__DUPLICATE_NAME(undefinedParameter))
						.At(parameterUsage)
						.AddTasks((t, u) => RestParameterModifier.RenameParameterUsageTask(this, t, u, parameterUsage, undefinedParameter));
					continue;
				}

				problems.AddError(ProblemDescriptions.CE7056__UNDEFINED_PARAMETER(undefinedParameter))
					.At(this)
					.AddTasks((t, u) => RestParameterModifier.AddParameterTask(this, t, u, undefinedParameter));
			}
		}

		/// <summary>
		/// A parameter counts as used only if the path or a header template names it; the Contains
		/// check is case-sensitive and query parameters are not considered.
		/// </summary>
		private IEnumerable<OperationParameter> GetUnusedParameters() {
			var usedParameters =
				this.Path.Parameters.Concat(GetParametersFromHeaders()).Distinct().ToList();

			return Parameters.Where(p => !usedParameters.Contains(p.Name));
		}

		private Result ValidateResolvedPathUrl(bool allowEmptyUrl) {
			StringBuilder builder = new StringBuilder(this.Path.Value);

			Parameters.ForEach(p => builder.Replace("{" + p.Name + "}", p.TestValue.GetValue()));

			var expandedPathWithoutHoles = builder.ToString();
			var invalidPathMessage = Localizations.I18n("URL Path '{0}' is invalid.", expandedPathWithoutHoles);

			// Fails only when both base URL and path are empty and an empty URL is not allowed.
			if (!allowEmptyUrl && string.IsNullOrEmpty(this.BaseUrl) && string.IsNullOrEmpty(expandedPathWithoutHoles)) {
				return Result.Failure("URL cannot be empty.");
			}

			// With a base URL, or with an empty path, the path only needs to be a well-formed
			// relative or absolute URI.
			if (!string.IsNullOrEmpty(this.BaseUrl) || string.IsNullOrEmpty(expandedPathWithoutHoles)) {
				return Result.Conditional(Uri.IsWellFormedUriString(expandedPathWithoutHoles, UriKind.RelativeOrAbsolute), invalidPathMessage);
			}

			// Without a base URL the path must be a full absolute URL, so "api/5" fails here for
			// lacking the http prefix.
			if (!UrlValidator.DoesUrlStartWithHttp(expandedPathWithoutHoles)) {
				return Result.Failure("URL '{0}' is invalid. Make sure that you have added the http:// or https:// prefix.", expandedPathWithoutHoles);
			}

			if (!Uri.TryCreate(expandedPathWithoutHoles, UriKind.Absolute, out _)) {
				return Result.Failure(invalidPathMessage);
			}

			return Result.Conditional(Uri.IsWellFormedUriString(expandedPathWithoutHoles, UriKind.RelativeOrAbsolute), invalidPathMessage);
		}

		private IEnumerable<KeyValuePair<string, string>> GetAuthorizationHeaders() {
			return this.GetResolvedHeaderKeyValuePairs.Where(entry => entry.Key.EqualsIgnoreCase("Authorization"));
		}

		/// <summary>
		/// Same name is a no-op; the renamer gets do and undo actions that set the new and old
		/// names.
		/// </summary>
		public void Rename(string newName, IRenamer renamer) {
			if (this.Name == newName) {
				return;
			}

			var oldName = this.Name;
			renamer.Rename(GetProject(), ActionMode.Do, this, NameConfig.Strict, this.Name, newName, Array.Empty<string>(), () => this.Name = newName,
				() => this.Name = oldName, null);
		}

		/// <summary>
		/// The response is stored before original values are copied, and its handling is
		/// re-parented to this operation only afterwards.
		/// </summary>
		public void SetHttpResponse(HttpResponse newHttpResponse) {
			HttpResponse = newHttpResponse;
			UpdateOriginalValues(ResponseRootMappingElement.Select(element => (IMappingElement)element), ResponseRootMappingElementFromHttpResponse.Select(element => (IMappingElement)element),
				"response handling");
			HttpResponse.Where(response => response is CompletedResponse).Do(response => ((CompletedResponse)response).ResponseHandling.Container = this);
		}

		/// <summary>
		/// Setting BodyForPreview to the current body makes both roots the same object, so
		/// UpdateOriginalValues returns without changes.
		/// </summary>
		public void Cleanup() {
			HttpResponse = Option.None;
			BodyForPreview = ImplicitMappingBody;
			oldBody = Option.None;
		}

		/// <summary>
		/// Whitespace at both ends is trimmed and the existing template's Value is set directly.
		/// </summary>
		public void SetPathValue(string pathValue) {
			this.Path.Value = pathValue.Trim();
		}

		/// <summary>
		/// Does nothing if either root is missing, both are the same object, or the structures
		/// differ.
		/// </summary>
		private void UpdateOriginalValues(Option<IMappingElement> leftRoot, Option<IMappingElement> rightRoot, string undoDescription) {
			if (leftRoot.IsNone() || rightRoot.IsNone()) {
				return;
			}

			IMappingElement left = leftRoot.Value;
			IMappingElement right = rightRoot.Value;

			if (left == right || !left.IsSameStructure(right)) {
				return;
			}

			// The exposed name is copied to the right side outside undo; original values are
			// written into the left side only when they differ, as one undo step.
			right.ExposedName = left.ExposedName;

			if (!left.AreSameOriginalValues(right)) {
				UndoManager.PropDo(this, undoDescription, () => left.UpdateOriginalValues(right));
			}
		}

		/// <summary>
		/// True when no preview body exists; otherwise the content is parsed and compared to the
		/// preview by structure and original values.
		/// </summary>
		public bool StructureOrValuesDifferent(string content) {
			if (!BodyForPreview.HasValue) {
				return true;
			}

			ImplicitMappingBody before = BodyForPreview.Value;
			ImplicitMappingBody after = ImplicitMappingBodyFactory.From(content);
			return !(before.RootMappingElement.IsSameStructure(after.RootMappingElement) &&
				before.RootMappingElement.AreSameOriginalValues(after.RootMappingElement));
		}
	}
}
