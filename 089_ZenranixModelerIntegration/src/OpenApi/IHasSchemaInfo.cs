/*
 * Schema details shared by OpenAPI items: an optional type plus nullable default, format, enum
 * values and item schema.
 */
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.OpenApi
{
	public interface IHasSchemaInfo
	{
		ParameterType? Type { get; set; }
		[CanBeNull] string Default { get; set; }
		[CanBeNull] string Format { get; set; }
		[CanBeNull] List<string> Enum { get; set; }
		[CanBeNull] OpenApiJsonSchema Items { get; set; }
	}
}
