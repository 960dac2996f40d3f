/*
 * Maps security scheme names to schemes; BASIC names the basic authentication scheme.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.OpenApi;

public class SecurityDefinitions : Dictionary<string, SecurityScheme>
{
	public const string BASIC = "basicAuth";
}
