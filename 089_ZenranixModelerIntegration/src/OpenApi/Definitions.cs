/*
 * Maps definition names to JSON schemas, adding no members.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.OpenApi;

public class Definitions : Dictionary<string, JSchema>
{
}
