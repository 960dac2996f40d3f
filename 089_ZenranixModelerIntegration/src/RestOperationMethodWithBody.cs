/*
 * Represents a REST operation method that carries a request body and accepts only POST, PUT or
 * PATCH. Construction starts from Post with a new StringBody; the overload then applies the given
 * method and body. Check reports CE7063 for any other method, such as Get. The body can never be
 * null, because the setter rejects null and claims each new body for this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[ModelClassAttribute("Rest", "RestOperationMethodWithBody", SdkName = "Rest$RestOperationMethodWithBody", IndependentProperties = true)]
	public sealed class RestOperationMethodWithBody : RestOperationMethod, ICheckable
	{
		// Mergeable(false) no attribute
		private readonly UndoAware<Body> _body;
		// <custom>
		private static IEnumerable<HttpMethod> SupportedMethod
		{
			get { return new[] { HttpMethod.Post, HttpMethod.Put, HttpMethod.Patch }; }
		}

		public RestOperationMethodWithBody(RestOperation container, HttpMethod httpMethod, Option<Body> body) : this(container)
		{
			// The chained constructor has already set Post and a default StringBody; these
			// assignments overwrite both, and an absent body is replaced by a new StringBody.
			this.HttpMethod = httpMethod;
			this.Body = body.ValueOrElse(() => new StringBody(this));
		}

		public void Check(IProblems problems)
		{
			if (!SupportedMethod.Contains(HttpMethod))
			{
				problems.AddError(ProblemDescriptions.CE7063__HTTP_METHOD_CANNOT_HAVE_BODY(HttpMethod.ToString())).At(this);
			}
		}
		// </custom>

		public RestOperationMethodWithBody(RestOperation container) : base(container)
		{
			this._body = new UndoAware<Body>(this, new StringBody(this));
			// The Post default is applied through UndoManager.JustDo rather than a plain
			// assignment, and it overrides the base default of Get.
			UndoManager.JustDo(this, () => this.HttpMethod = HttpMethod.Post);
		}

		[ModelPropertyAttribute("Body", RetentionType.Storage, SdkName = "body")]
		public Body Body
		{
			get { return this._body.Value; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				this._body.Value = value;
				value.Container = this;
			}
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service";
		}
	}
}
