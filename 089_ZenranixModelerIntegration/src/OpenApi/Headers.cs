/*
 * Maps header names to headers, with a constant for the WWW-Authenticate name.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.OpenApi;

public class Headers : Dictionary<string, Header>
{
	public const string WWW_AUTHENTICATE = "WWW-Authenticate";
}
