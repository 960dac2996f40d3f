/*
 * An inline schema that holds its type details directly instead of wrapping a JSchema.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.OpenApi;

public class Schema : OpenApiJsonSchema, IHasSchemaInfo
{
	/// <summary>
	/// Builds a new instance on every read, so changing one result leaves later ones untouched.
	/// </summary>
	public static Schema FileSchema => new Schema
	{
		Type = ParameterType.File
	};

	public ParameterType? Type { get; set; }

	public string Default { get; set; }

	public string Format { get; set; }

	public List<string> Enum { get; set; }

	public OpenApiJsonSchema Items { get; set; }
}
