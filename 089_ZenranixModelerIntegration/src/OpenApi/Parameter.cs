/*
 * Describes one operation parameter. Schema and Items pass through JsonSchemaConverter. Type,
 * Format, Default and Enum hold inline type details, which the parameter extensions fill through
 * IHasSchemaInfo for non-body parameters.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration.OpenApi;

public class Parameter : IHasSchemaInfo
{
	public string Name { get; set; }

	public ParameterLocation In { get; set; }

	public string Description { get; set; }

	/// <summary>
	/// Nullable so the flag can stay unset; the parameter extensions set it only to true, for path
	/// parameters.
	/// </summary>
	public bool? Required { get; set; }

	[JsonConverter(typeof(JsonSchemaConverter))]
	public OpenApiJsonSchema Schema { get; set; }

	public ParameterType? Type { get; set; }

	[UsedImplicitly]
	public string Format { get; set; }

	[UsedImplicitly]
	public string Default { get; set; }

	[UsedImplicitly]
	public List<string> Enum { get; set; }

	[JsonConverter(typeof(JsonSchemaConverter))]
	public OpenApiJsonSchema Items { get; set; }
}
