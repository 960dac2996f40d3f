/*
 * Maps a security scheme name to a list of strings.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.OpenApi;

public class SecurityRequirement : Dictionary<string, List<string>>
{
}
