/*
 * Holds named shared responses, with a constant key for the unauthorized error response.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.OpenApi;

public class ResponsesDefinitions : Dictionary<string, Response>
{
	public const string UNAUTHORIZED_ERROR = "UnauthorizedError";
}
