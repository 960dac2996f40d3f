/*
 * Document for a consumed REST service: a required base URL template, an optional OpenAPI file,
 * authentication scheme and base URL parameter, and a list of operations, all held in undo-aware
 * fields owned by this object. Setters for the child objects make this service their Container, so
 * the children stay attached to it. Check reports operation names that differ only in case and
 * validates the base URL. The operation helpers keep names unique when adding and keep at least
 * one operation after a delete. SetBaseUrlValue keeps the base URL and a string test value on the
 * base URL parameter in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ConsumedRestService", SdkName = "Rest$ConsumedRestService")]
	public sealed class ConsumedRestService : NamedDocument
	{
		private readonly UndoAware<OpenApiFile> _openApiFile;
		private readonly UndoAware<ValueTemplate> _baseUrl;
		private readonly UndoAware<AuthenticationScheme> _authenticationScheme;
		private readonly UndoAwareList<RestOperation> operations;
		private readonly UndoAware<RestParameter> _baseUrlParameter;

		[System.ComponentModel.Browsable(false)]
		public ConsumedRestServiceIdentifier Identifier => new(this.GetModule().Identifier, Name);

		[ModelProperty("OpenApiFile", RetentionType.IdCacheAndCommit, SdkName = "openApiFile", Optional = true)]
		public OpenApiFile OpenApiFile
		{
			get => _openApiFile.Value;
			set
			{
				_openApiFile.Value = value;
				// A null value just clears the field. A non-null value is also re-parented to this
				// service.
				if (value != null)
					value.Container = this;
			}
		}

		[ModelProperty("BaseUrl", RetentionType.IdCache, SdkName = "baseUrl")]
		public ValueTemplate BaseUrl
		{
			get => _baseUrl.Value;
			set
			{
				// The base URL is required, so null is rejected before anything is stored.
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				_baseUrl.Value = value;
				value.Container = this;
			}
		}

		public AuthenticationType AuthenticationType
		{
			get {
				// Derived rather than stored: only a basic scheme gives Basic, and null or any
				// other scheme gives None.
				return AuthenticationScheme is BasicAuthenticationScheme ?
					AuthenticationType.Basic : AuthenticationType.None;
			}
		}

		[ModelProperty("AuthenticationScheme", RetentionType.IdCache, SdkName = "authenticationScheme", Optional = true)]
		public AuthenticationScheme AuthenticationScheme
		{
			get => _authenticationScheme.Value;
			set
			{
				_authenticationScheme.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		[ModelProperty("Operations", RetentionType.IdCache, SdkName = "operations", IsPublic = true, Mergeable = true)]
		public IList<RestOperation> Operations => operations;

		[ModelProperty("BaseUrlParameter", RetentionType.IdCache, SdkName = "baseUrlParameter", IsPublic = true, Optional = true)]
		public RestParameter BaseUrlParameter
		{
			get => _baseUrlParameter.Value;
			set
			{
				_baseUrlParameter.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		public RestOperation SelectedOperation { get; set; }

		public override void Check(IProblems problems)
		{
			// Each group of clashing names yields one error that points at all its operations,
			// e.g. 'GetUser' and 'getuser' together.
			foreach (var (name, overloads) in DuplicateOperationNames)
				problems.AddError(ProblemDescriptions.CE0495__DUPLICATE_NAME(name)).AtMany(overloads);
			problems.AddErrorIfFailed(ValidateBaseUrl(BaseUrl.Value)).AtProperty(BaseUrl, "Base URL");
		}

		public Result ValidateBaseUrl(string baseUrl)
		{
			// An empty or null base URL passes. A non-empty one must start with http and then pass
			// the URI validator.
			if (string.IsNullOrEmpty(baseUrl))
				return Result.Success();

			// The prefix check uses the trimmed text, but the URI validator below gets the string
			// as passed.
			if (!UrlValidator.DoesUrlStartWithHttp(baseUrl.Trim()))
			{
				return Result.Failure("URL '{0}' is invalid. Make sure that you have added the http:// or https:// prefix.", baseUrl);
			}

			// File URLs are refused even when they are well formed. Only http and https are
			// allowed.
			if (!ServiceLocator.ObsoleteResolve<IUriValidator>().IsAllowed(baseUrl, allowHttp: true, allowHttps: true, allowFile: false))
			{
				return Result.Failure("URL '{0}' is invalid. Example 'https://www.example.com'", baseUrl);
			}

			return Result.Success();
		}

		/// <summary>
		/// Recomputed on every read, grouping names case-insensitively in the invariant culture.
		/// </summary>
		public IDictionary<string, IEnumerable<RestOperation>> DuplicateOperationNames =>
			Operations.DuplicatesAsDictionary(p => p.Name, StringComparer.InvariantCultureIgnoreCase);

		public void Cleanup()
		{
			Operations.ForEach(o => o.Cleanup());
		}

		public RestOperation AddOperation() => AddOperation("Request");

		public RestOperation AddOperation(string operationName)
		{
			// NameUtil derives a name not already in ExistingOperationNames, so calling
			// AddOperation() twice does not produce two operations with the same name.
			var name = NameUtil.GetValidUniqueName(operationName, ExistingOperationNames);
			var operation = new RestOperation(this, name);
			// Every new operation gets the default Accept header, whatever its method. The
			// conversion only backfills this header on GET operations.
			operation.AddDefaultAcceptHeader();
			Operations.Add(operation);
			return operation;
		}

		public void InsertOperation(int index, RestOperation operation)
		{
			// The operation is re-parented before insertion, so one taken from elsewhere ends up
			// owned by this service.
			operation.Container = this;
			Operations.Insert(index, operation);
		}

		public void DeleteOperation(RestOperation targetOperation)
		{
			Operations.Remove(targetOperation);
			// A service never stays empty: removing the last operation adds a fresh one named from
			// 'Request'.
			if (Operations.Count == 0)
				AddOperation();
		}

		/// <summary>
		/// A new set is built from the current names on each read.
		/// </summary>
		public HashSet<string> ExistingOperationNames => Operations.Select(operation => operation.Name).ToSet();

		public Result ValidateUniqueOperationName(string newOperationName)
		{
			// Fails when any existing name matches ignoring case, e.g. 'request' against
			// 'Request'. An operation's own current name is in the set too.
			return Result.Conditional(!ExistingOperationNames.Any(name =>
					name.Equals(newOperationName, StringComparison.OrdinalIgnoreCase)),
				"Request name '" + newOperationName + "' is not unique.");
		}

		public void SetBaseUrlValue(string baseUrl)
		{
			// Trims first. A null argument throws here.
			string trimmedBaseUrl = baseUrl.Trim();

			// Assigns only when the trimmed text differs from the stored template text.
			if (!BaseUrl.Value.Equals(trimmedBaseUrl, StringComparison.Ordinal))
				BaseUrl.Value = trimmedBaseUrl;

			// The base URL parameter's test value is kept equal to the trimmed URL, but only when
			// that test value is a StringValue.
			if (BaseUrlParameter?.TestValue is StringValue baseUrlStringTestValue && 
			    !baseUrlStringTestValue.Value.Equals(trimmedBaseUrl, StringComparison.Ordinal))
				baseUrlStringTestValue.Value = trimmedBaseUrl;
		}

		public ConsumedRestService(IFolder container, string name, [NotNull] ValueTemplate baseUrl) : base(container, name)
		{
			// The template is required, matching the BaseUrl setter's rule.
			if (baseUrl == null)
				throw new ArgumentNullException(nameof(baseUrl));

			_openApiFile = new UndoAware<OpenApiFile>(this, null);
			_baseUrl = new UndoAware<ValueTemplate>(this, baseUrl);
			_authenticationScheme = new UndoAware<AuthenticationScheme>(this, null);
			operations = new UndoAwareList<RestOperation>(this);
			_baseUrlParameter = new UndoAware<RestParameter>(this, null);

			// The template's Container is set only after every undo-aware field exists, and it
			// goes through JustDo on this object.
			this.JustDo(() => BaseUrl.Container = this);
		}

		[UsedImplicitly]
		// ReSharper disable once UnusedMember.Local (used by reflection)
		private ConsumedRestService(IFolder container) : this(container, "", new ValueTemplate(null, "")) {}

		public override string GetHelpPageName() => "consumed-rest-service";
	}
}
