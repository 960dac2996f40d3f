using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// A header of a request relayed or checked for a REST editor, as sent in JSON
	/// ({"key": ..., "val": ...}).
	/// </summary>
	public class RequestHeader
	{
		public string Key { get; set; }

		public string Val { get; set; }
	}

	/// <summary>
	/// A parameter of a request to be checked, with the test value it is sent with.
	/// </summary>
	public class RequestParameter
	{
		public string Name { get; set; }

		public string TestValue { get; set; }
	}

	/// <summary>
	/// A request relayed on behalf of a REST editor; WebRequestValidator checks its JSON structure
	/// (requestId, url, method and headers are required) before it is read.
	/// </summary>
	public class RelayedRequest
	{
		public string RequestId { get; set; }

		public string BaseUrl { get; set; }

		public string Url { get; set; }

		public string Method { get; set; }

		public List<RequestHeader> Headers { get; set; } = new List<RequestHeader>();

		public string Body { get; set; }
	}

	/// <summary>
	/// A request as a REST editor describes it to have it checked before it is sent: its address,
	/// method, headers, parameters with test values, and body with the storage type of that body
	/// (e.g. "Rest$StringBody").
	/// </summary>
	public class RequestToBeChecked
	{
		public string BaseUrl { get; set; }

		public string Url { get; set; }

		public string Method { get; set; }

		public List<RequestHeader> Headers { get; set; } = new List<RequestHeader>();

		public List<RequestParameter> OperationParameters { get; set; } = new List<RequestParameter>();

		public List<RequestParameter> QueryParameters { get; set; } = new List<RequestParameter>();

		public string BodyType { get; set; }

		public string Body { get; set; }
	}
}
