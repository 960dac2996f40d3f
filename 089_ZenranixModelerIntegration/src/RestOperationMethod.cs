/*
 * Abstract base for the HTTP method of a REST operation; the method is kept in an undo-aware field
 * that starts at Get, and subclasses check which methods they accept.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelClassAttribute("Rest", "RestOperationMethod", SdkName = "Rest$RestOperationMethod", IndependentProperties = true)]
	public abstract class RestOperationMethod : DocumentObject<RestOperation>
	{
		// Mergeable(false) no attribute
		private readonly UndoAware<HttpMethod> _httpMethod;

		protected RestOperationMethod(RestOperation container) : base(container)
		{
			this._httpMethod = new UndoAware<HttpMethod>(this, HttpMethod.Get);
		}

		[ModelPropertyAttribute("HttpMethod", RetentionType.Storage, SdkName = "httpMethod")]
		public HttpMethod HttpMethod
		{
			get { return this._httpMethod.Value; }
			set { this._httpMethod.Value = value; }
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service";
		}
	}
}
