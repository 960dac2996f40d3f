/*
 * Represents a REST operation method without a request body, valid only for GET or DELETE. The
 * default constructor sets Get through UndoManager.JustDo, and the overload then applies the given
 * method. Check reports CE7064 for any method outside that pair, for example Post.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[ModelClassAttribute("Rest", "RestOperationMethodWithoutBody", SdkName = "Rest$RestOperationMethodWithoutBody", IndependentProperties = true)]
	public sealed class RestOperationMethodWithoutBody : RestOperationMethod, ICheckable
	{
		// <custom>

		private static IEnumerable<HttpMethod> SupportedMethod
		{
			get { return new[] { HttpMethod.Get, HttpMethod.Delete }; }
		}

		public RestOperationMethodWithoutBody(RestOperation container, HttpMethod httpMethod) : this(container)
		{
			this.HttpMethod = httpMethod;
		}

		public void Check(IProblems problems)
		{
			if (!SupportedMethod.Contains(HttpMethod))
			{
				problems.AddError(ProblemDescriptions.CE7064__HTTP_METHOD_MUST_HAVE_BODY(HttpMethod.ToString())).At(this);
			}
		}
		// </custom>

		public RestOperationMethodWithoutBody(RestOperation container) : base(container)
		{
			UndoManager.JustDo(this, () => this.HttpMethod = HttpMethod.Get);
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service";
		}
	}
}
