/*
 * Maps each path string to the operations offered under it.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.OpenApi;

public class Paths : Dictionary<string, PathItem>
{
}
