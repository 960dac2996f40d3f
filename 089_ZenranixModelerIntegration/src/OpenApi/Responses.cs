/*
 * Maps status code strings to responses or references; the constants name 200 and 401.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.OpenApi;

public class Responses : Dictionary<string, ResponseOrReference>
{
	public const string OK = "200";

	public const string UNAUTHORIZED = "401";
}
